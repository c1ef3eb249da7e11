/*
 * Builds the battery tester's command frames as byte arrays. Each frame starts with one ASCII
 * command letter, followed by its arguments, and is passed to the inherited ResultFrameCreator to
 * finish. The serial controller reaches these methods through its communication object's
 * FrameBuilder and sends what they return.
 */
using System;
using System.Linq;
using Telbetor.Devices.Eeprom;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.AKUTESTER1
{
    /// <summary>
    /// Frames of the battery tester: a command letter, its arguments with multi-byte values low
    /// byte first, then the CRC. Identification and memory access use the common EEPROM frames.
    /// </summary>
    public class AKUTESTER1FrameBuilder : EepromDeviceFrameBuilder
    {
        /// <summary>
        /// The 16-bit value is split low byte first, so 0x1234 goes out as 0x34, 0x12 after the
        /// letter.
        /// </summary>
        internal byte[] CreateSetControlLineFrame(ushort controlLine) => ResultFrameCreator(new byte[] { (byte)'C', (byte)controlLine, (byte)(controlLine >> 8) });

        internal byte[] CreateSetCurrentFrame(float current) => ResultFrameCreator(new[] { (byte)'I' }.Concat(BitConverter.GetBytes(current)).ToArray());

        internal byte[] CreateSetCurrentDacFrame(ushort bit) => ResultFrameCreator(new byte[] { (byte)'i', (byte)bit, (byte)(bit >> 8) });

        internal byte[] CreateSetVoltageFrame(float voltage) => ResultFrameCreator(new[] { (byte)'U' }.Concat(BitConverter.GetBytes(voltage)).ToArray());

        internal byte[] CreateSetVoltageDacFrame(ushort bit) => ResultFrameCreator(new byte[] { (byte)'u', (byte)bit, (byte)(bit >> 8) });

        internal byte[] CreateSetWorkModeFrame(byte mode) => ResultFrameCreator(new byte[] { (byte)'M', mode });

        internal byte[] CreateMeasureNoScaleFrame(byte channel) => ResultFrameCreator(new byte[] { (byte)'N', channel });

        internal byte[] CreateMeasureScaleFrame(byte channel) => ResultFrameCreator(new byte[] { (byte)'S', channel });

        internal byte[] CreateBatmanWriteFrame(byte address, byte data) => ResultFrameCreator(new byte[] { (byte)'W', address, data });

        internal byte[] CreateBatmanReadFrame(byte address) => ResultFrameCreator(new byte[] { (byte)'R', address });

        /// <summary>
        /// Only the low 16 bits of year are sent, low byte first; the other fields go out as single
        /// bytes.
        /// </summary>
        internal byte[] CreateSetRtcFrame(int year, byte month, byte day, byte hour, byte minute, byte second) =>
            ResultFrameCreator(new byte[] { (byte)'T', (byte)year, (byte)(year >> 8), month, day, hour, minute, second });
    }
}
