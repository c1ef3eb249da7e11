/*
 * Adapts the shared EEPROM serial controller to the MZC305. It names the battery coefficients and
 * configures the port for 19200 baud with no parity. Its voltage, impedance, relay and RPE
 * operations cast their enum arguments to byte and hand them to SerialCommunication. The supply
 * value comes from the BATT pre-voltage channel.
 */
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using static Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305.MZC305Parameters;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305
{
    public abstract class MZC305SerialController<TSerialPortCommunication, TFrameBuilder> : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : MZC305SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : MZC305FrameBuilder, new()
    {
        #region Переопределённые свойства

        public override string CoeffABattery
        {
            get { return "EE_A_U_BATT_INT"; }
        }

        public override string CoeffBBattery
        {
            get { return "EE_B_U_BATT_INT"; }
        }

        #endregion

        /// <summary>
        /// Измерение напряжения датчиком
        /// </summary>
        /// <param name="measureChannel"></param>
        /// <returns></returns>
        public int MeasurePreVoltage(PreVoltageMeasureChannel measureChannel)
        {
            // The channel enum is sent as a byte, and the raw integer from the device is returned
            // unchanged.
            return SerialCommunication.MeasurePreVoltage((byte)measureChannel);
        }

        /// <summary>
        /// Измерение однофазного напряжения
        /// </summary>
        /// <param name="measureChannel"></param>
        /// <returns></returns>
        public int MeasureVoltage_1p(VoltageMeasure_1pChannel measureChannel)
        {
            // The communication layer throws AnswerIncorrectException when the status byte after
            // the value is not zero.
            return SerialCommunication.MeasureVoltage_1p((byte)measureChannel);
        }

        /// <summary>
        /// Измерение двухфазного напряжения
        /// </summary>
        /// <param name="MeasureChannel"></param>
        /// <returns></returns>
        public int MeasureVoltage_2p(VoltageMeasure_2pChannel MeasureChannel)
        {
            return SerialCommunication.MeasureVoltage_2p((byte)MeasureChannel);
        }

        public void SetRelays(RelayMask mask, bool state)
        {
            // The mask and the state go to the device in one frame; any first reply byte other
            // than the acknowledge signal throws AnswerIncorrectException.
            SerialCommunication.SetRelays((byte)mask, state);
        }

		public int Meas_Z_UP()
        {
            return SerialCommunication.Meas_Z_UP();
        }

        public void MeasRpe(RpeRange range, out float r, out float u)
        {
            // These NaN presets are overwritten by the call below. That call blocks for at least
            // 25 seconds and throws on a failed or flagged reply.
            r = float.NaN;
            u = float.NaN;
            SerialCommunication.MeasRPE((byte)range, out r, out u);
        }

        #region Переопределённые методы

        /// <summary>
        /// Follows the same sequence as the MZC20E setup: import, edit, apply, purge and commit. It
        /// returns false if the import fails and throws InvalidPortSettingsException if the commit
        /// fails.
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            var result = SerialPort.ImportPortProperties();

            if (!result)
                return result;

            var dcb = SerialPort.DeviceControlBlock;
            var timeOuts = SerialPort.Timeouts;

            dcb.BaudRate = Baudrate.Bauds19200;
            dcb.Parity = Parity.None;
            dcb.StopBits = StopBits.OneStopBit;
            dcb.ByteSize = 8;
            dcb.EofCharacter = 200;
            dcb.RtsControl = RtsControl.Enable;
            dcb.DtrControl = DtrControl.Disable;
            dcb.OutXCtsFlow = false;
            dcb.OutXDsrFlow = false;
            dcb.InX = false;
            dcb.OutX = false;

            // The read interval timeout is 20 here, where the MZC20E setup uses 0, and the read
            // total constant is 2000 rather than 15000.
            timeOuts.ReadIntervalTimeout = 20;
            timeOuts.ReadTotalTimeoutConstant = 2000;
            timeOuts.ReadTotalTimeoutMultiplier = 60;
            timeOuts.WriteTotalTimeoutConstant = 2000;
            timeOuts.WriteTotalTimeoutMultiplier = 100;

            SerialPort.SetDeviceControlBlock(dcb);
            SerialPort.SetTimeouts(timeOuts, SerialPort.Delays);
            SerialPort.Purge(true, true, true, true);

            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }

            return result;
        }

        public override double GetSupplyVoltageBit()
        {
            // The integer BATT reading is widened to double and used as the raw supply value.
            return MeasurePreVoltage(PreVoltageMeasureChannel.BATT);
        }

        #endregion
    }
}
