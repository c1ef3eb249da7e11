/*
 * Adapts the shared EEPROM serial controller to the MZC20E. It names the battery coefficients and
 * fixes the supply-voltage limits. It sets up the serial port for 9600 baud with even parity, and
 * it passes measurement and diagnostic-timer-reset calls on to SerialCommunication.
 */
using Telbetor.Devices.Eeprom;
using Telbetor.IO;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using RangeEnum = Telbetor.Devices.Products.Communication.Eeprom.Families.MZC20E.Enums.RangeEnum;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC20E
{
    public abstract class MZC20ESerialController<TSerialPortCommunication, TFrameBuilder> : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : MZC20ESerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : MZC20EFrameBuilder, new()
    {
        #region Переопределённые свойства

        public override string CoeffABattery
        {
            get { return "COEFF_U_BATTERY_A"; }
        }

        public override string CoeffBBattery
        {
            get { return "COEFF_U_BATTERY_B"; }
        }

        /// <summary>
        /// The supply limits rise in order: minimal 4.0, warning 4.2, maximal 6.5.
        /// </summary>
        public override double MinimalSupplyVoltage
        {
            get { return 4.0; }
        }

        public override double WarningSupplyVoltage
        {
            get { return 4.2; }
        }

        public override double MaximalSupplyVoltage
        {
            get { return 6.5; }
        }

        #endregion

        #region Переопределённые методы

        /// <summary>
        /// Reads the current port settings first and returns false without changing anything if
        /// that read fails. Otherwise it edits the control block and timeouts, applies both, purges
        /// the port and commits. If the commit fails, it throws InvalidPortSettingsException rather
        /// than returning false.
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            var result = SerialPort.ImportPortProperties();

            if (!result)
                return result;

            var dcb = SerialPort.DeviceControlBlock;
            var timeOuts = SerialPort.Timeouts;

            // Sets 9600 baud, even parity, one stop bit and 8 data bits, with RTS on, DTR off and
            // all CTS, DSR and XON/XOFF flow control disabled.
            dcb.BaudRate = Baudrate.Bauds9600;
            dcb.Parity = Parity.Even;
            dcb.StopBits = StopBits.OneStopBit;
            dcb.ByteSize = 8;
            dcb.EofCharacter = 200;
            dcb.RtsControl = RtsControl.Enable;
            dcb.DtrControl = DtrControl.Disable;
            dcb.OutXCtsFlow = false;
            dcb.OutXDsrFlow = false;
            dcb.InX = false;
            dcb.OutX = false;

            timeOuts.ReadIntervalTimeout = 0;
            timeOuts.ReadTotalTimeoutConstant = 15000;
            // Both multipliers are integer constant expressions: 10 / 10 gives 1, and 2 / 1 gives
            // 2.
            timeOuts.ReadTotalTimeoutMultiplier = 10 / 10;
            timeOuts.WriteTotalTimeoutConstant = 1000;
            timeOuts.WriteTotalTimeoutMultiplier = 2 / 1;

            SerialPort.SetDeviceControlBlock(dcb);
            SerialPort.SetTimeouts(timeOuts, SerialPort.Delays);
            SerialPort.Purge(true, true, true, true);

            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }
            return result;
        }

        /// <summary>
        /// Uses the unscaled reading of the RANGE_BATT range as the raw supply value and widens the
        /// float to double.
        /// </summary>
        public override double GetSupplyVoltageBit()
        {
            return MeasureNoScaled(RangeEnum.RANGE_BATT);
        }

        #endregion

        public float MeasureNoScaled(RangeEnum range)
        {
            return SerialCommunication.MeasureNoScaled(range);
        }

        public float MeasureScaled(RangeEnum range)
        {
            return SerialCommunication.MeasureScaled(range);
        }

        public void ResetDiagnosticTimers()
        {
            SerialCommunication.ResetDiagnosticTimers();
        }
    }
}
