/*
 * Exchanges MIC2510 requests over the serial port using the static MIC2510FrameBuilder methods.
 * Because they are called through the class name, the TFrameBuilder parameter does not affect
 * which bytes are sent. The properties fix a 32768-byte big-endian EEPROM with the serial number
 * at 0x98 and an 18-byte device-name reply, and leave the attempt count to the base class. All
 * methods except ResetDiagnosticTimers use the CRC-checked exchange; the set and switch calls then
 * run CheckConfirmation, while the measuring calls decode floats from the reply.
 */
using Telbetor.Devices.Eeprom;
using Telbetor.Utilities;
using System.Collections.ObjectModel;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2510
{
    public class MIC2510SerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : MIC2510FrameBuilder, new()
    {
        #region [Fields]
        internal static readonly ushort s_EEPROMSize = 32768;
        #endregion [Fields]

        #region [Properites]
        public override uint EepromSize => s_EEPROMSize;
        public override ushort SerialNumberAddress => 0x98;

        public override MemoryValueRepresentation MemoryValueRepresentation => MemoryValueRepresentation.BigEndian;

        protected override int ObtaintDeviceNameReceiveLength => 18;
        #endregion [Properites]

        #region [Methods]
        /// <summary>
        /// One CRC region covering 0x00B1 to 0x00B2, eight bytes above the MIC2501 region, with the
        /// check value at 0x0000.
        /// </summary>
        public override Collection<CrcInfo> InitCrcInfo()
        {
            return
            [
            //--------------------------------------------- Communication CRC.
            new CrcInfo(
                0x0000, //Адрес первого байта CRC.
                0x00B1, //Адрес первого байта блока под CRC.
                0x00B2  //Адрес последнего байта блока под CRC.
                ),
            //--------------------------------------------- End.
            ];
        }

        #region [Overriden methods]

        internal void SwitchCurrentSourceRContOff()
        {
            CommunicateWithCrcConfirmation(MIC2510FrameBuilder.CreateSwitchCurrentSourceRContOffFrame(), 3);
            CheckConfirmation();
        }

        internal void SwitchCurrentSourceRCont()
        {
            CommunicateWithCrcConfirmation(MIC2510FrameBuilder.CreateSwitchCurrentSourceRContFrame(), 3);
            CheckConfirmation();
        }

        internal void CheckMeasure(byte channel, out float measuredValue)
        {
            CommunicateWithCrcConfirmation(MIC2510FrameBuilder.CreateCheckMeasureFrame(channel), 10);
            measuredValue = ExtractReceivedSingle();
        }

        /// <summary>
        /// Returns the float instead of using an out parameter, which is why the controller assigns
        /// the result directly.
        /// </summary>
        internal float VoltageNoScaleMeasure(byte channel)
        {
            CommunicateWithCrcConfirmation(MIC2510FrameBuilder.CreateMeasureNoScaleFrame(channel), 6);
            return ExtractReceivedSingle();
        }

        internal void MeasureVerifyCalibration(byte channel, out float measureValueAverage, out float measureValueRMS)
        {
            // Decodes the average and then the RMS, and also calls CheckConfirmation, which the
            // MIC2501 version does not do.
            CommunicateWithCrcConfirmation(MIC2510FrameBuilder.CreateCheckMeasureFrame(channel), 10);
            float[] values = ExtractReceivedSingle(2);
            measureValueAverage = values[0];
            measureValueRMS = values[1];
            CheckConfirmation();
        }

        internal void ResetDiagnosticTimers()
        {
            // Uses the exchange without CRC confirmation and passes 3, then confirms; the MIC2501
            // version passes 1 and does not confirm.
            CommunicateWithoutCrcConfirmation(MIC2510FrameBuilder.CreateResetDiagnosticTimersFrame(), 3);
            CheckConfirmation();
        }

        internal void HVSetVoltageCalibration(ushort HvVoltage)
        {
            CommunicateWithCrcConfirmation(MIC2510FrameBuilder.CreateHVSetVoltageCalibrationFrame(HvVoltage), 3);
            CheckConfirmation();
        }

        internal void HVSetCurrentCalibration(ushort HvVoltage)
        {
            CommunicateWithCrcConfirmation(MIC2510FrameBuilder.CreateHVSetCurrentCalibrationFrame(HvVoltage), 3);
            CheckConfirmation();
        }

        internal void SwitchHVOff()
        {
            CommunicateWithCrcConfirmation(MIC2510FrameBuilder.CreateSwitchHVOffFrame(), 3);
            CheckConfirmation();
        }
        #endregion [Overriden methods]
        #endregion [Methods]
    }
}
