/*
 * Splits a status frame into a DebugCharging block followed directly by an RtcTime block, both
 * read from the start of the frame.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers
{
    using System.IO;

    public class DebugStatus
    {
        public DebugStatus(byte[] frame)
        {
            var memory = new MemoryStream();
            var reader = new BinaryReader(memory);
            new BinaryWriter(memory).Write(frame);
            memory.Position = 0;

            // The overall length is not checked: a frame shorter than DebugCharging.Size makes
            // ReadBytes return fewer bytes, so the DebugCharging constructor throws, while bytes
            // after both blocks are ignored.
            this.Charging = new DebugCharging(reader.ReadBytes(DebugCharging.Size));
            this.Rtc = new RtcTime(reader.ReadBytes(RtcTime.Size));
        }

        public DebugCharging Charging { get; private set; }

        public RtcTime Rtc { get; private set; }
    }
}
