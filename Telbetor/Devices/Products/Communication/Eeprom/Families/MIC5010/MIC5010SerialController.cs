/*
 * Drives one device family over a serial port. It sets the port parameters, identifies the
 * connected device, checks that it matches the expected device, and exposes measurement,
 * high-voltage, relay and calibration commands. Nearly all device work is forwarded to
 * SerialCommunication, of type TSerialPortCommunication. This class adds the port settings, the
 * splitting of the reported name into name and version, the name matching and a linear scaling of
 * the temperature reading. Discovery and the connection test catch every exception and report it
 * in their result object rather than throwing.
 */
using System;
using System.Collections.Generic;

using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010
{
    public abstract class MIC5010SerialController<TSerialPortCommunication, TFrameBuilder> :
        EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : MIC5010SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : MIC5010FrameBuilder, new()
    {

        public override string CoeffABattery => string.Empty;

        public override string CoeffBBattery => string.Empty;

        public override double GetSupplyVoltageBit()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Обнаружить прибор данного типа
        /// </summary>
        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            var deviceDiscoveryResult = new DeviceDiscoveryResult();
            try
            {
                int index = -1;
                // OperationResult is set to true before any call. A later failure flips it to
                // false, but fields filled earlier, such as DeviceName, keep their values.
                deviceDiscoveryResult.OperationResult = true;
                deviceDiscoveryResult.DeviceName = SerialCommunication.ObtainDeviceName();
                deviceDiscoveryResult.SerialNumber = ObtainSerialNumber();

                // This check runs on the raw reply, before the NUL trim below.
                if (deviceDiscoveryResult.DeviceName.Contains("GMC MP10"))
                {
                    // The name is cut at the first NUL. A NUL at index 0 gives posZero 0 and
                    // leaves the string whole.
                    var posZero = deviceDiscoveryResult.DeviceName.IndexOf('\0');

                    deviceDiscoveryResult.DeviceName = posZero > 0
                        ? deviceDiscoveryResult.DeviceName.Substring(0, posZero)
                        : deviceDiscoveryResult.DeviceName;

                    // The split is at the second space, so the name keeps its own space. "GMC MP10
                    // 1.2" has spaces at 3 and 8, giving name "GMC MP10" and version "1.2". With
                    // only one space, IndexOf returns -1 and nothing is split.
                    index = deviceDiscoveryResult.DeviceName.IndexOf(' ', deviceDiscoveryResult.DeviceName.IndexOf(' ') + 1);
                    if (index > 0)
                    {
                        deviceDiscoveryResult.SoftwareVersion = deviceDiscoveryResult.DeviceName.Substring(index + 1);
                        deviceDiscoveryResult.DeviceName = deviceDiscoveryResult.DeviceName.Substring(0, index);
                    }
                }
                else
                {
                    var posZero = deviceDiscoveryResult.DeviceName.IndexOf('\0');
                    deviceDiscoveryResult.DeviceName = posZero > 0
                        ? deviceDiscoveryResult.DeviceName.Substring(0, posZero)
                        : deviceDiscoveryResult.DeviceName;
                    // The split is at the first space, so "AB12 3.4" gives name "AB12" and version
                    // "3.4". With no space, or a space at index 0, SoftwareVersion is left unset.
                    index = deviceDiscoveryResult.DeviceName.IndexOf(' ');
                    if (index > 0)
                    {
                        deviceDiscoveryResult.SoftwareVersion = deviceDiscoveryResult.DeviceName.Substring(index + 1);
                        deviceDiscoveryResult.DeviceName = deviceDiscoveryResult.DeviceName.Substring(0, index);
                    }
                }
            }
            catch (Exception exception)
            {
                deviceDiscoveryResult.OperationResult = false;
                deviceDiscoveryResult.ErrorMessage = exception.Message;
            }
            return deviceDiscoveryResult;
        }
        /// <summary>
        /// Этот метод конфигурирует последовательный порт для обмена с прибором данного типа
        /// Признак успешного выполнения включается в возвращаемом объекте
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            // If the current properties cannot be read, the method returns false without changing
            // the port. If the new ones cannot be applied at the end, it throws
            // InvalidPortSettingsException instead.
            if (SerialPort.ImportPortProperties() == false) return false;

            var dcb = SerialPort.DeviceControlBlock;
            var timeouts = SerialPort.Timeouts;
            var delays = SerialPort.Delays;

            // These settings give 9600 baud, 8 data bits, even parity and one stop bit, with RTS
            // enabled, DTR disabled and no CTS, DSR or XON/XOFF flow control.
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

            // Under the Win32 COMMTIMEOUTS rule, a read of n bytes may take 25000 + 500 × n ms,
            // e.g. 30000 ms for 10 bytes. A zero interval timeout leaves gaps between bytes
            // unchecked.
            timeouts.ReadIntervalTimeout = 0;
            timeouts.ReadTotalTimeoutConstant = 25000;
            timeouts.ReadTotalTimeoutMultiplier = 500;
            timeouts.WriteTotalTimeoutConstant = 500;
            timeouts.WriteTotalTimeoutMultiplier = 100;

            // This delay is passed to SetTimeouts together with the timeouts below.
            delays.DelayMsBeforeSerialPortWrite = 300;

            SerialPort.SetDeviceControlBlock(dcb);
            SerialPort.SetTimeouts(timeouts, delays);

            // The purge runs after the control block and timeouts are set but before
            // SetPortProperties.
            SerialPort.Purge(true, true, true, true);

            if (SerialPort.SetPortProperties() == false) throw new InvalidPortSettingsException();

            return true;
        }

        /// <summary>
        /// This and the following commands pass their arguments and results to and from
        /// SerialCommunication unchanged, with no checks here.
        /// </summary>
        public void SetMeasureVoltageChannel(byte range, byte track)
        {
            SerialCommunication.SetMeasureVoltageChannel(range, track);
        }

        public void SetMeasureCurrentChannel(byte range, byte track)
        {
            SerialCommunication.SetMeasureCurrentChannel(range, track);
        }

        public MakeMeasuresVoltageCurrentMeasurementResult MakeMeasuresVoltageCurrent()
        {
            return SerialCommunication.MakeMeasuresVoltageCurrent();
        }

        public MakeMeasuresResistanceMeasurementResult MakeMeasuresResistance()
        {
            return SerialCommunication.MakeMeasuresResistance();
        }

        public void SetHV(ushort voltage, bool trim)
        {
            SerialCommunication.SetHV(voltage, trim);
        }

        public void ResetRelays()
        {
            SerialCommunication.ResetRelays();
        }

        public void SetRcontGenerator(byte state)
        {
            SerialCommunication.SetRcontGenerator(state);
        }

        public void ReloadCoefficientsInRAM()
        {
            SerialCommunication.ReloadCoefficientsInRAM();
        }

        public void EnterCalibration()
        {
            SerialCommunication.EnterCalibration();
        }

        /// <summary>
        /// Результат измерения температуры платы питания
        /// </summary>
        /// <returns></returns>
        public double GetTemperatureFromSupplyBoard()
        {
            // The raw reading is scaled linearly: 30000 gives 30000 × 0.00211669 − 50 ≈ 13.50, and
            // 0 gives −50.
            return (SerialCommunication.GetTemperatureDegree() * 0.00211669 - 50);
        }

        public List<ServiceCountersContainer> ServiceCountersGet()
        {
            return SerialCommunication.GetServiceCounters();
        }

        public void ResetDiagnosticTimers()
        {
            SerialCommunication.ResetDiagnosticTimers();
        }

        /// <summary>
        /// Протестировать связь с открытым прибором связи
        /// </summary>
        /// <returns>Объект, характеризующий результат операции</returns>
        public override ControllerTestResult TestOpenedController()
        {
            var controllerTestResult = new ControllerTestResult();
            try
            {

                // Hyphens are removed from both the expected name and the reply, so "MIC-5050" and
                // "MIC5050" compare equal. The message still shows the reply as received.
                var device = Device.Name;
                device = device.Replace("-", string.Empty);
                var result = SerialCommunication.ObtainDeviceName();
                // An empty reply, like a reply that matches no case, sets neither field, so the
                // result keeps the values a new ControllerTestResult starts with.
                if (result.Length > 0)
                {
                    var data = result;
                    data = data.Replace("-", string.Empty);

                    // Matching is by substring, and some expected names accept several replies.
                    // For example, "MIC10k1" passes for a reply containing "MIC10k1", "MIC10s1" or
                    // "GMC MP10". Any other expected name needs the reply to contain that name
                    // without hyphens.
                    switch (device)
                    {
                        case "GMC MP10":
                            if (data.Contains("GMC MP10"))
                            {
                                controllerTestResult.TestMessage = $"{Resources.M_ConnectionSetWith} {result}";
                                controllerTestResult.TestResult = true;
                            }

                            break;

                        case "MIC10k1":
                            if (data.Contains("MIC10k1") || data.Contains("MIC10s1") || data.Contains("GMC MP10"))
                            {
                                controllerTestResult.TestMessage = $"{Resources.M_ConnectionSetWith} {result}";
                                controllerTestResult.TestResult = true;
                                break;
                            }

                            break;

                        case "MIC5050":
                            if (data.Contains("MIC5050") || data.Contains("MIC05s1"))
                            {
                                controllerTestResult.TestMessage = $"{Resources.M_ConnectionSetWith} {result}";
                                controllerTestResult.TestResult = true;
                                break;
                            }
                            break;

                        default:
                            if (data.Contains(device))
                            {
                                controllerTestResult.TestMessage = $"{Resources.M_ConnectionSetWith} {result}";
                                controllerTestResult.TestResult = true;
                                break;
                            }

                            break;

                    }
                }
            }
            catch (Exception exception)
            {
                controllerTestResult.TestMessage = exception.Message;
                controllerTestResult.TestResult = false;
            }

            // This runs after both success and an exception, recording the port name for this
            // device together with the test outcome.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, controllerTestResult.TestResult);
            return controllerTestResult;
        }
    }
}
