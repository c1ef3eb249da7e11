/*
 * Exchanges MIC2501 requests over the serial port. Each method builds a frame with FrameBuilder,
 * sends it through one of the base class's communicate calls, and then either checks the
 * confirmation or decodes floats from the reply. The overridden properties fix the memory layout
 * (a 32768-byte EEPROM, the serial number at 0x90, big-endian values), the 18-byte device-name
 * reply and five communication attempts. The number passed with each frame is 6 for the unscaled
 * measurement, 10 for the check-measure frame and 27 for the raw record that the controller
 * decodes.
 */
using Telbetor.Devices.Eeprom;
using Telbetor.Utilities;
using System.Collections.ObjectModel;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501
{
    /// <summary>Низкоуровневый коммуникатор по последовательному порту для семейства MIC2501.</summary>
    /// <seealso cref="Telbetor.Devices.Eeprom.EepromDeviceSerialPortCommunication" />
    public class MIC2501SerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : MIC2501FrameBuilder, new()
    {
        #region [Fields]
        /// <summary>
        /// Static size returned by EepromSize; 32768 bytes means addresses run from 0x0000 to
        /// 0x7FFF.
        /// </summary>
        internal static readonly ushort s_EEPROMSize = 32768;
        #endregion [Fields]

        #region [Properites]
        public override uint EepromSize => s_EEPROMSize;
        public override ushort SerialNumberAddress => 0x90;

        public override MemoryValueRepresentation MemoryValueRepresentation => MemoryValueRepresentation.BigEndian;

        protected override int ObtaintDeviceNameReceiveLength => 18;

        protected override int CommunicationAttempts => 5;
        #endregion [Properites]

        #region [Methods]
        /// <summary>
        /// Only one region is declared, so no CRC from this list covers EEPROM bytes outside 0x00A9
        /// to 0x00AA. The MIC2510 variant uses 0x00B1 to 0x00B2.
        /// </summary>
        public override Collection<CrcInfo> InitCrcInfo()
        {
            return
            [
            //--------------------------------------------- Communication CRC.
            new CrcInfo(
                0x0000, //Адрес первого байта CRC.
                0x00A9, //Адрес первого байта блока под CRC.
                0x00AA  //Адрес последнего байта блока под CRC.
                ),
            //--------------------------------------------- End.
            ];
        }

        #region [Overriden methods]

        internal void SetLedState(byte stateLed, bool stateBacklight)
        {
            // The set requests go through the exchange without CRC confirmation, passing 1, and
            // then CheckConfirmation. The switch requests below use the CRC-checked exchange and
            // pass 3.
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateSetLedStateFrame(stateLed, stateBacklight), 1);
            CheckConfirmation();
        }
        internal void HVSetVoltageCurrentCalibration(ushort hvVoltage)
        {
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateHVSetVoltageCurrentCalibrationFrame(hvVoltage), 1);
            CheckConfirmation();
        }

        internal void SetVoltageVoltgeHv(ushort dacValue)
        {
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateSetVoltageVoltgeHv(dacValue), 1);
            CheckConfirmation();
        }
        internal void SetVoltageVoltgeLv(ushort dacValue)
        {
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateSetVoltageVoltgeLv(dacValue), 1);
            CheckConfirmation();
        }

        internal void SwitchHVOff()
        {
            // Sends the HV calibration frame with value 0 (see CreateSwitchHVOffFrame), but
            // through the CRC-checked exchange, unlike HVSetVoltageCurrentCalibration.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSwitchHVOffFrame(), 3);
            CheckConfirmation();
        }

        internal void SwitchCurrentSourceRCONTOff()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSwitchCurrentSourceRCONTOffFrame(), 3);
            CheckConfirmation();
        }

        internal void SwitchCurrentSourceRCONT()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSwitchCurrentSourceRCONTFrame(), 3);
            CheckConfirmation();
        }

        internal void CheckMeasure(byte channel, out float measuredValue)
        {
            // Reads one float from the reply. MeasureVerifyCalibration sends the identical frame
            // and reads two, so both methods share one device request.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateCheckMeasureFrame(channel), 10);
            measuredValue = ExtractReceivedSingle();
        }
        internal void VoltageNoScaleMeasure(byte channel, out float value)
        {
            value = float.NaN;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureNoScaleFrame(channel), 6);
            value = ExtractReceivedSingle();
        }

        internal void MeasureVerifyCalibration(byte channel, out float measureValueAverage, out float measureValueRMS)
        {
            measureValueAverage = float.NaN;
            measureValueRMS = float.NaN;

            CommunicateWithCrcConfirmation(FrameBuilder.CreateCheckMeasureFrame(channel), 10);
            // ExtractReceivedSingle(2) yields the average first and the RMS second; swapping these
            // assignments would swap the outputs.
            float[] values = ExtractReceivedSingle(2);
            measureValueAverage = values[0];
            measureValueRMS = values[1];
        }

        internal void ResetDiagnosticTimers()
        {
            // No CheckConfirmation follows, so this method does not validate the reply;
            // SetSubState below works the same way.
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateResetDiagnosticTimersFrame(), 1);
        }
        internal byte[] GetMeasure()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateGetMeasureFrame(), 27);
            // Returns the port's whole input buffer; MIC2501SerialController.GetMeasure decodes
            // its first 25 bytes.
            return SerialPort.GetInputBuffer();
        }

        internal void SetSubState(MeasureTypeEnum measureType, ushort voltageNominal)
        {
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateSetSubStateFrame(measureType, voltageNominal), 1);
        }

        internal void SetCalibrationModeMicRs()
        {
            // The reply is checked, since the controller raises its supply limit whenever this
            // returns without throwing.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetCalibrationModeMicRs(), 3);
            CheckConfirmation();
        }
        #endregion [Overriden methods]
        #endregion [Methods]
    }
}
