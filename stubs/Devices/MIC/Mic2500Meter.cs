// Stand-in for a MIC-2500 insulation meter: the Eeprom protocol of MicMeter with no orders of its own.
// It identifies itself with 23 characters; numbers in memory are big-endian, the serial number is a
// 32-bit number kept as two words at 0x70 (low word first); four calibration blocks are guarded by
// CRCs: 0x000..0x07D at 0x07E, 0x080..0x0FD at 0x0FE, 0x100..0x2ED at 0x2EE, 0x300..0x4ED at 0x4EE.
// The blocks come filled (calibrated), their CRCs not yet stored.
namespace Stubs.Devices.MIC
{
    public sealed class Mic2500Meter : MicMeter
    {
        public Mic2500Meter(string identity = "MIC-2500 3.14", uint serial = 123456)
            : base(identity, true, 0x000, 0x07D, 0x07E, 0x080, 0x0FD, 0x0FE, 0x100, 0x2ED, 0x2EE, 0x300, 0x4ED, 0x4EE)
        {
            for (var i = 0; i < 0x4EE; i++)
            {
                Memory[i] = (byte)(i * 7);
            }
            new[] { (byte)(serial >> 8), (byte)serial, (byte)(serial >> 24), (byte)(serial >> 16) }.CopyTo(Memory, 0x70);
        }

        protected override int IdentityLength => 23;
    }
}
