/*
 * Controls MRU-family meters over a serial port and serves as the base for the MRU-10 controller.
 * Most public methods are thin pass-throughs: they unwrap a decoder's Index or an enum and forward
 * it to SerialCommunication, which builds the frame and handles the reply. Measurement results
 * come back through out parameters or return values. Port set-up and the name-based device test
 * are separate methods from these orders. The class also supplies fixed supply-voltage limits,
 * battery-coefficient names, supported meter names and a firmware file name for this family.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;

using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.Enums;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU
{
    /// <summary>
    /// MRU serial controller.
    /// </summary>
    public abstract class MRUSerialController<TSerialPortCommunication, TFrameBuilder> : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
                                                                                              where TSerialPortCommunication : MRUSerialPortCommunication<TFrameBuilder>, new()
                                                                                              where TFrameBuilder : MRUFrameBuilder, new()
    {
        /// <summary>
        /// Supported meter device names.
        /// </summary>
        public virtual List<string> MeterDeviceNames { get { return new List<string> {
                    "MRU11ME",
                    "MRU1xME"
        }; } }

        /// <summary>
        /// Supported meter hw types.
        /// </summary>
        public virtual List<string> MeterHwTypes { get { return new List<string> { string.Empty }; } }

        /// <summary>
        /// Firmware file name.
        /// </summary>
        public virtual string FirmwareFileName { get { return "MRU-12_MB_Firmware.hex"; } }

        /// <summary>
        /// Property returning the name of the coefficient 'A' used to calculate battery voltage.
        /// </summary>
        public override string CoeffABattery { get { return "COEFF_U_BATTERY_A"; } }

        /// <summary>
        /// Property returning the name of the coefficient 'B' used to calculate battery voltage.
        /// </summary>
        public override string CoeffBBattery { get { return "COEFF_U_BATTERY_B"; } }
        /// <summary>
        /// Property returning the minimal supply voltage for given device.
        /// </summary>
        public override double MinimalSupplyVoltage { get { return 9.8; } }
        /// <summary>
        /// Minimal 9.8 &lt; warning 10.0 &lt; maximal 12.4; MRU10SerialController replaces all
        /// three with lower values.
        /// </summary>
        public override double WarningSupplyVoltage { get { return 10.0; } }
        /// <summary>
        /// Property returning the maximal supply voltage for given device.
        /// </summary>
        public override double MaximalSupplyVoltage { get { return 12.4; } }

        /// <summary>
        /// Configures the serial port initial parameters.
        /// </summary>
        /// <returns>True if the operation has been successful, false otherwise.</returns>
        public override bool ConfigureSerialPortInitialParameters()
        {
            // A failed import returns false before any setting is touched; a failure to apply the
            // settings at the end throws instead.
            if (!SerialPort.ImportPortProperties())
                return false;

            DeviceControlBlock dcb = SerialPort.DeviceControlBlock;
            CommunicationTimeouts timeouts = SerialPort.Timeouts;

            // 9600 baud, even parity, 8 data bits and one stop bit; RTS is enabled, DTR disabled,
            // and CTS/DSR output flow and InX/OutX are all off.
            dcb.BaudRate = Baudrate.Bauds9600;
            dcb.Parity = Parity.EvenParity;
            dcb.StopBits = StopBits.OneStopBit;
            dcb.ByteSize = 8;
            dcb.EofCharacter = 0xC8;

            dcb.RtsControl = RtsControl.Enable;
            dcb.DtrControl = DtrControl.Disable;
            dcb.OutXCtsFlow = false;
            dcb.OutXDsrFlow = false;
            dcb.InX = false;
            dcb.OutX = false;

            // The read constant of 20000 is much larger than the 100 that MRU10SerialController
            // uses temporarily around serial-number reads.
            timeouts.ReadIntervalTimeout = 0;
            timeouts.ReadTotalTimeoutConstant = 20000;
            timeouts.ReadTotalTimeoutMultiplier = 1;
            timeouts.WriteTotalTimeoutConstant = 1000;
            timeouts.WriteTotalTimeoutMultiplier = 2;

            SerialPort.SetDeviceControlBlock(dcb);
            // The port's existing delays are passed through unchanged together with the new
            // timeouts.
            SerialPort.SetTimeouts(timeouts, SerialPort.Delays);

            SerialPort.Purge(true, true, true, true);

            if (!SerialPort.SetPortProperties())
                throw new InvalidPortSettingsException();

            return true;
        }

        /// <summary>
        /// Takes the supply reading from MeasureLowBatt, so each call costs one measurement
        /// exchange with the device; the float is widened to double.
        /// </summary>
        public override double GetSupplyVoltageBit()
        {
            return MeasureLowBatt();
        }

        public void UnSetAllRelay()
        {
            SerialCommunication.UnSetAllRelay();
        }

        public void SetGenerator(FrequencyEnum frequency, VoltageEnum voltage)
        {
            SerialCommunication.SetGenerator(frequency, voltage);
        }

        /// <summary>
        /// Only the decoder's Index byte is sent, so MRU-10, MRU-30 and universal relay decoders
        /// all work here.
        /// </summary>
        public void SetRealy(CalibrationRelayDecoder relayId, bool state)
        {
            SerialCommunication.SetRelay(relayId.Index, state);
        }

        /// <summary>
        /// The range decoder's Index is sent unchanged, and the port communication then ORs
        /// integration-time bits into it. An Index that already uses the top two bits therefore
        /// merges with those flags.
        /// </summary>
        public void MeasureNoScaled(CalibrationRangeDecoder range, IntegrationTypeEnum integrationType, out float measuredValue)
        {
            float MeasuredValue = float.NaN;

            SerialCommunication.MeasureNoScaled(range.Index, integrationType, out MeasuredValue);
            measuredValue = MeasuredValue;
        }

        /// <summary>
        /// Follows the same flow as MeasureNoScaled but asks for the scaled measurement frame.
        /// </summary>
        public void MeasureScaled(CalibrationRangeDecoder range, IntegrationTypeEnum integrationType, out float measuredValue)
        {
            float MeasuredValue = float.NaN;

            SerialCommunication.MeasureScaled(range.Index, integrationType, out MeasuredValue);
            measuredValue = MeasuredValue;
        }

        public float MeasureLowBatt()
        {
            return SerialCommunication.MeasureLowBatt();
        }

        public float MeasureCharger()
        {
            return SerialCommunication.MeasureCharger();
        }

        public void ResetDiagnosticTimers()
        {
            SerialCommunication.ResetDiagnosticTimers();
        }

        /// <summary>
        /// Always requests 264 bytes from the given bank and cell, then wraps whatever comes back
        /// in a MeasureMemoryResultContainer.
        /// </summary>
        public MeasureMemoryResultContainer ReadMeasureMemoryPage(byte bank, byte cell)
        {
            byte[] memoryData = SerialCommunication.ReadMeasureMemoryPage(bank, cell, 264);
            return new MeasureMemoryResultContainer(memoryData);
        }

        /// <summary>
        /// Tests the opened controller by checking the reported device name.
        /// </summary>
        /// <returns>The test result.</returns>
        public override ControllerTestResult TestOpenedController()
        {
            var result = new ControllerTestResult();
            try
            {
                var name = SerialCommunication.ObtainDeviceName();
                if (name.Length > 0)
                {
                    // Accepts only names containing "MRU-30" or "TE-30", using an ordinal,
                    // case-sensitive match. An empty name or any other name leaves the result as
                    // constructed.
                    if (name.Contains(@"MRU-30") || name.Contains(@"TE-30"))
                    {
                        result.TestMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, @"{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, name);
                        result.TestResult = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // An exception from the name query becomes a failed result carrying its message
                // instead of propagating.
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }

            // Runs on both paths, so the port is always recorded with this device and the test
            // outcome.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);

            return result;
        }

        public string ObtainDeviceType()
        {
            // Resolves to MRUSerialPortCommunication's non-virtual method, which returns an empty
            // string without any device exchange.
            return SerialCommunication.ObtainDeviceType();
        }
        public void UpgradeSendCrcAndComplete(ushort crc)
        {
            // Sends the final CRC of an upgrade; the port layer uses the upgrade read timeout and
            // then checks the confirmation.
            SerialCommunication.UpgradeSendCrcAndComplete(crc);

        }
        public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)
        {
            // The byte array goes to the frame builder unchanged, and the builder decides the
            // frame layout.
            SerialCommunication.UpgradeSendPage(pageNumber, quarterPage);
        }

        public void ResetAllSetup()
        {
            // This order and the two below use the exchange without CRC confirmation, then check
            // the confirmation in the port layer.
            SerialCommunication.ResetAllSetup();
        }

        public void BluetoothUpdateName()
        {
            SerialCommunication.BluetoothUpdateName();
        }

        public void ClearMenory()
        {
            SerialCommunication.ClearMenory();
        }
    }
}
