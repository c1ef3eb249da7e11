/*
 * Builds the byte requests sent to MIC2501 devices. Each method lays out a leading request byte
 * and a small fixed payload, passes the array to StandardCrcHelper.AppendCrc and returns the
 * helper's result. Multi-byte values are always stored low byte first, whether BinaryWriter writes
 * them or explicit shifts do. Every frame ends in two bytes that are still zero when the helper is
 * called. The methods use no fields, so one instance can build any number of requests;
 * MIC2501SerialPortCommunication calls them and sends what they return.
 */
using System.IO;
using Telbetor.Devices.Eeprom;
using Telbetor.Security;
using System.Runtime.CompilerServices;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501
{
    /// <summary>
    /// Low level builder of requests frames for MIC2501.
    /// </summary>
    /// <seealso cref="Telbetor.Devices.Eeprom.EepromDeviceFrameBuilder" />
    public class MIC2501FrameBuilder : EepromDeviceFrameBuilder
    {
        #region [Methods]

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal byte[] CreateHVSetVoltageCurrentCalibrationFrame(ushort HV_Voltage)
        {
            // The stream is a scratch buffer. BinaryWriter fills it, and BinaryReader, which
            // shares the same stream, copies it out once the position is rewound.
            MemoryStream mstream = new();
            BinaryWriter writer = new(mstream);
            BinaryReader reader = new(mstream);

            // BinaryWriter.Write(ushort) writes little-endian, so HV_Voltage 0x1234 gives 55 34
            // 12. The finished frame before the CRC step is 55 34 12 00 00.
            writer.Write((byte)0x55);
            writer.Write(HV_Voltage);

            // The rewind is needed because the writer leaves the position at the end. Without it,
            // the first ReadByte would throw EndOfStreamException.
            mstream.Position = 0;

            // Allocating Length + 2 leaves the last two bytes zero, which matches the trailing
            // zeros of the literal frames below.
            byte[] frame = new byte[mstream.Length + 2];
            for (int i = 0; i < mstream.Length; i++)
            {
                frame[i] = reader.ReadByte();
            }

            return StandardCrcHelper.AppendCrc(frame);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal byte[] CreateSwitchHVOffFrame()
        {
            // Switching HV off sends the calibration request with a value of zero, so the bytes
            // are 55 00 00 00 00 before the CRC step. Any change to that method's layout changes
            // this request too.
            return CreateHVSetVoltageCurrentCalibrationFrame(0);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal byte[] CreateSwitchCurrentSourceRCONTOffFrame()
        {
            byte[] frame = [
                (byte)0x51,
                (byte)0,
                (byte)0
                ];

            return StandardCrcHelper.AppendCrc(frame);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal byte[] CreateSwitchCurrentSourceRCONTFrame()
        {
            // Differs from CreateSwitchCurrentSourceRCONTOffFrame only in its leading byte.
            byte[] frame = [
                (byte)0x59,
                (byte)0,
                (byte)0
                ];

            return StandardCrcHelper.AppendCrc(frame);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal byte[] CreateMeasureNoScaleFrame(byte channel)
        {
            // The channel byte goes into the second position with no range check, so any value
            // from 0 to 255 is encoded as given.
            byte[] frame = [
                (byte)0x41,
                channel,
                (byte)0,
                (byte)0
                ];

            return StandardCrcHelper.AppendCrc(frame);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal byte[] CreateCheckMeasureFrame(byte channel)
        {
            // Same layout as CreateMeasureNoScaleFrame with a different leading byte.
            // MIC2501SerialPortCommunication uses it both for the single-value check and for the
            // two-value calibration verify.
            byte[] frame = [
                (byte)0x42,
                channel,
                (byte)0,
                (byte)0
                ];

            return StandardCrcHelper.AppendCrc(frame);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal byte[] CreateResetDiagnosticTimersFrame()
        {
            byte[] frame = [
                (byte)0x4B,
                (byte)0x31,
                (byte)0x00,
                (byte)0x00
                ];

            return StandardCrcHelper.AppendCrc(frame);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal byte[] CreateGetMeasureFrame()
        {
            byte[] frame = [
                (byte)0x4D,
                (byte)0,
                (byte)0
                ];

            return StandardCrcHelper.AppendCrc(frame);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal byte[] CreateSetSubStateFrame(MeasureTypeEnum measureType, ushort voltageNominal)
        {

            // voltageNominal is split low byte first, so 5000 (0x1388) becomes 88 13. The cast of
            // measureType keeps only the low byte of the enum value. This builder does not limit
            // the voltage; the 0 to 5000 bound is enforced in MIC2501SerialController.SetSubState.
            byte[] frame = [
               (byte)0x53,
               (byte)measureType,
               (byte)(voltageNominal >> 0),
               (byte)(voltageNominal >> 8),
               (byte)0,
               (byte)0
                ];

            return StandardCrcHelper.AppendCrc(frame);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal byte[] CreateSetVoltageVoltgeHv(ushort dacValue)
        {
            MemoryStream mstream = new();
            BinaryWriter writer = new(mstream);
            BinaryReader reader = new(mstream);

            // dacValue is stored low byte first, so 0x0ABC gives 48 BC 0A 00 00 before the CRC
            // step.
            byte[] frame = [
               (byte)0x48,
               (byte)(dacValue >> 0),
               (byte)(dacValue >> 8),
               (byte)0,
               (byte)0
               ];

            return StandardCrcHelper.AppendCrc(frame);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal byte[] CreateSetVoltageVoltgeLv(ushort dacValue)
        {
            MemoryStream mstream = new();
            BinaryWriter writer = new(mstream);
            BinaryReader reader = new(mstream);

            // Identical to the HV variant except for the leading byte.
            byte[] frame = [
               (byte)0x4C,
               (byte)(dacValue >> 0),
               (byte)(dacValue >> 8),
               (byte)0,
               (byte)0
               ];

            return StandardCrcHelper.AppendCrc(frame);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal byte[] CreateSetLedStateFrame(byte stateLed, bool stateBacklight)
        {
            // The array is zero-initialised, so only the first three bytes are set and the last
            // two stay zero for the CRC step.
            byte[] frame = new byte[5];
            frame[0] = 0x63;
            frame[1] = stateLed;

            // The backlight flag is encoded as exactly 1 or 0, never as any other non-zero value.
            if (stateBacklight)
                frame[2] = 1;
            else
                frame[2] = 0;

            return StandardCrcHelper.AppendCrc(frame);
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal byte[] CreateSetCalibrationModeMicRs()
        {
            byte[] frame =
                [
                    0x6D,
                    0x0C,
                    0,
                    0
                ];

            return StandardCrcHelper.AppendCrc(frame);
        }
        #endregion [Methods]
    }
}
