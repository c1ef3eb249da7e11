/*
 * Builds MIC2510 request frames with the same layout as the MIC2501 builder: a leading byte, a
 * small payload with 16-bit values written low byte first, two trailing zero bytes, then a call to
 * StandardCrcHelper.AppendCrc. All methods are static, so MIC2510SerialPortCommunication calls
 * them through the class name and a derived TFrameBuilder cannot replace them. Each method returns
 * the same array it created and passed to the helper.
 */
using System.IO;
using Telbetor.Devices.Eeprom;
using Telbetor.Security;
using System.Runtime.CompilerServices;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2510
{
    public class MIC2510FrameBuilder : EepromDeviceFrameBuilder
    {
        #region [Methods]

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static byte[] CreateHVSetVoltageCalibrationFrame(ushort HvVoltage)
        {
            MemoryStream mstream = new();
            BinaryWriter writer = new(mstream);
            BinaryReader reader = new(mstream);

            // Write(ushort) is little-endian, so HvVoltage 1000 (0x03E8) yields 48 E8 03 00 00
            // before the CRC step.
            writer.Write((byte)0x48);
            writer.Write(HvVoltage);

            mstream.Position = 0;

            // Length + 2 adds the two zero bytes that every frame here ends with.
            byte[] frame = new byte[mstream.Length + 2];
            for (int i = 0; i < mstream.Length; i++)
            {
                frame[i] = reader.ReadByte();
            }

            StandardCrcHelper.AppendCrc(frame);

            return frame;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static byte[] CreateHVSetCurrentCalibrationFrame(ushort HvVoltage)
        {
            MemoryStream mstream = new();
            BinaryWriter writer = new(mstream);
            BinaryReader reader = new(mstream);

            // Same construction as CreateHVSetVoltageCalibrationFrame with a different leading
            // byte.
            writer.Write((byte)0x4C);
            writer.Write(HvVoltage);

            mstream.Position = 0;

            byte[] frame = new byte[mstream.Length + 2];

            for (int i = 0; i < mstream.Length; i++)
            {
                frame[i] = reader.ReadByte();
            }

            StandardCrcHelper.AppendCrc(frame);

            return frame;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static byte[] CreateSwitchHVOffFrame()
        {
            byte[] frame = [
                (byte)0x51,
                (byte)0,
                (byte)0
                ];

            StandardCrcHelper.AppendCrc(frame);

            return frame;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static byte[] CreateSwitchCurrentSourceRContOffFrame()
        {
            // Produces exactly the same bytes as CreateSwitchHVOffFrame, so the device receives
            // the same request for both calls.
            byte[] frame = [
                (byte)0x51,
                (byte)0,
                (byte)0
                ];

            StandardCrcHelper.AppendCrc(frame);

            return frame;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static byte[] CreateSwitchCurrentSourceRContFrame()
        {
            // Matches the MIC2501 RCONT-on frame byte for byte.
            byte[] frame = [
                (byte)0x59,
                (byte)0,
                (byte)0
                ];

            StandardCrcHelper.AppendCrc(frame);

            return frame;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static byte[] CreateMeasureNoScaleFrame(byte channel)
        {
            // The channel goes into the second byte without any check.
            byte[] frame = [
                (byte)0x41,
                channel,
                (byte)0,
                (byte)0
                ];

            StandardCrcHelper.AppendCrc(frame);

            return frame;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static byte[] CreateCheckMeasureFrame(byte channel)
        {
            byte[] frame = [
                (byte)0x42,
                channel,
                (byte)0,
                (byte)0
                ];

            StandardCrcHelper.AppendCrc(frame);

            return frame;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static byte[] CreateResetDiagnosticTimersFrame()
        {
            byte[] frame = [
                (byte)0x4B,
                (byte)0x31,
                (byte)0x00,
                (byte)0x00
                ];

            StandardCrcHelper.AppendCrc(frame);

            return frame;
        }
        #endregion [Methods]
    }


}
