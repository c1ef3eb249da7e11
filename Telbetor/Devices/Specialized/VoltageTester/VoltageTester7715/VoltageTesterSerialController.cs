/*
 * Presents the stand-alone voltage tester as a serial device controller built on
 * VoltageTesterSerialCommunication. It configures the port, finds the device by probing ports,
 * tests and identifies the connection, and forwards manual and memory-based operations. Test
 * set-up and results go through numbered memory cells in the device. Parameters are stored, a cell
 * is selected with LoadFile, and results and the process status register are read back. Most
 * device operations run through BackgroundProcedureController and return what their lambda left in
 * a captured local. The immediate-result members return placeholders: an empty ManualTestResult
 * and NaN.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.Devices.Specialized.VoltageTester.GWINSTEKGPT9802;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.SF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Main = Telbetor.Devices.Properties.Resources;

namespace Telbetor.Devices.Specialized.VoltageTester.VoltageTester7715
{
    /// <summary>
    /// Контроллер порта для самостоятельного тестера напряжения.
    /// </summary>
    [ComponentDataStoragePlace("VoltageTester7715")]
    [ComponentDescription("CID_VoltageTesterSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Long)]
    public class VoltageTesterSerialController : SerialPortDeviceController<VoltageTesterSerialCommunication,
        VoltageTesterFrameBuilder, SerialPortDeviceControllerSettings>,
        IVoltageTesterFunctionality,
        ISettingsAutodetection,
        IControllerTestability,
        IDiscoverableDeviceController
    {
        #region initialization

        /// <summary>
        /// Инициализация свойств класса.
        /// </summary>
        public VoltageTesterSerialController()
        {
            SchemaImage = null;
        }

        /// <summary>
        /// Конфигурация последовательного порта прибора.
        /// </summary>
        /// <returns>Результат операции.</returns>
        public override bool ConfigureSerialPortInitialParameters()
        {
            // чтение параметров последовательного порта
            if (!SerialPort.ImportPortProperties())
            {
                // A failure to read the port properties returns false, while a failure to apply
                // them below throws instead.
                return false;
            }

            // установка параметров связи с последовательным портом
            DeviceControlBlock dcb = SerialPort.DeviceControlBlock;
            CommunicationTimeouts timeouts = SerialPort.Timeouts;

            // установка параметров последовательного порта
            dcb.BaudRate = Baudrate.Bauds9600;
            // The line is 9600 baud with 8 data bits, no parity and one stop bit, DTR on and RTS
            // off, and 0x0A is the end-of-file character.
            dcb.Parity = Parity.NoParity;
            dcb.StopBits = StopBits.OneStopBit;
            dcb.ByteSize = 8;
            dcb.EofCharacter = 0x0A;
            dcb.RtsControl = RtsControl.Disable;
            dcb.DtrControl = DtrControl.Enable;

            // установка таймаутов
            timeouts.ReadIntervalTimeout = 300;
            // A read may last 20000 ms plus 30 ms per requested byte, for example up to 20300 ms
            // for 10 bytes, and a gap of more than 300 ms between bytes ends it. Writes get only
            // 100 ms plus 30 ms per byte.
            timeouts.ReadTotalTimeoutConstant = 20000;
            timeouts.ReadTotalTimeoutMultiplier = 30;
            timeouts.WriteTotalTimeoutConstant = 100;
            timeouts.WriteTotalTimeoutMultiplier = 30;

            SerialPort.SetDeviceControlBlock(dcb);
            SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
            SerialPort.Purge(true, true, true, true);

            // установка свойств последовательного порта
            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }

            return true;
        }

        #endregion

        #region communication

        /// <summary>
        /// Поиск контроллера.
        /// </summary>
        /// <param name="worker"/>
        /// <returns>Успешна ли операция.</returns>
        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            bool retVal = true;

            if (SerialPort.IsOpen)
            {
                // A failed close makes retVal false, so the scan is skipped and the port setting
                // is left as it was.
                retVal = SerialPort.Close();
            }

            int index = 1;
            int portsCount = SerialPortHelpers.GetPortNames().Count();
            if (retVal)
            {
                // получение имени выбранного порта
                string currentPortName = ControllerSettings.PortName;
                // получение имени занятого порта
                string occupiedPortName = SerialPort.GetBusyPortsName(Device.Name);
                // получение списка занятых портов
                List<string> busyPortNames = SerialPort.GetBusyPortsNames().Where(port => port != currentPortName && port != occupiedPortName).ToList();

                // Ranking is 0 for the configured port, 2 for ports in the busy list and 1 for the
                // rest. The busy list excludes the configured port and this device's own port. So
                // with COM1 to COM3, COM2 configured and COM3 held by another device, the order is
                // COM2, COM1, COM3.
                retVal = false;
                // обработка портов в порядке - текущий, свободные, занятые
                foreach (
                    string portName in
                        SerialPortHelpers.GetPortNames()
                            .OrderBy(
                                x =>
                                    x == currentPortName
                                        ? 0
                                        : busyPortNames.Contains(x) ? 2 : 1)) {
                    if (!worker.CancellationPending)
                    {
                        // The percentage uses integer division by the port count taken before the
                        // loop, so 4 ports report 25, 50, 75 and 100.
                        worker.ReportProgress(index * 100 / portsCount, portName + ", [" + index + "/" + portsCount + "]");
                        index++;

                        try
                        {
                            // Setting ControllerSettings.PortName before probing is what makes
                            // TestClosedController open this port. An exception from the probe
                            // counts as a miss.
                            ControllerSettings.PortName = portName;
                            retVal = TestClosedController().TestResult;

                            if (retVal)
                            {
                                break;
                            }
                        }
                        catch (Exception)
                        {
                            // если это плохой порт, скорее его надо пропустить, а не заваливать всё
                            retVal = false;
                        }
                    }
                    else
                    {
                        // A cancellation request stops at the next port and reports failure, and
                        // the original port name is restored below.
                        retVal = false;
                        break;
                    }
                }

                if (retVal)
                {
                    // SerialPort.PortName holds the port of the successful probe, because
                    // TestClosedController copies the setting into it.
                    ControllerSettings.PortName = SerialPort.PortName;
                }
                else
                {
                    ControllerSettings.PortName = currentPortName;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Протестировать закрытый контроллер.
        /// </summary>
        /// <returns>Результат операции.</returns>
        public ControllerTestResult TestClosedController()
        {
            var operationResult = new ControllerTestResult();

            try
            {
                // The closed test opens the port, checks that a serial number comes back and
                // closes the port again, including after a caught exception.
                SerialPort.PortName = ControllerSettings.PortName;

                operationResult.TestResult = InitializeSerialPort();
                if (operationResult.TestResult)
                {
                    // проверка на связь
                    if (SerialCommunication.GetSerialNumber().Length > 0)
                    {
                        operationResult.TestResult = true;
                        operationResult.TestMessage = string.Format("{0} {1}",
                            Main.M_ConnectionSetWith,
                            Resources.C_VoltageTester7715);
                    }
                    else
                    {
                        // An empty serial number fails the test without setting a message.
                        // Exceptions instead put their message into the result.
                        operationResult.TestResult = false;
                    }
                }
            }
            catch (Exception ex)
            {
                operationResult.TestMessage = ex.Message;
                operationResult.TestResult = false;
            }

            if (SerialPort.IsOpen)
            {
                SerialPort.Close();
            }

            // The pass or fail outcome is recorded for this device and port in both the closed and
            // the open test.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, operationResult.TestResult);

            return operationResult;
        }

        /// <summary>
        /// Протестировать открытый контроллер.
        /// </summary>
        /// <returns>Результат операции.</returns>
        public ControllerTestResult TestOpenedController()
        {
            var operationResult = new ControllerTestResult();

            try
            {
                // проверка на связь
                string deviceIdentification = SerialCommunication.CheckIdentification();
                // The open test uses the port as it already is, and passes only when a non-empty
                // identification produced the connection message.
                if (deviceIdentification.Length > 0)
                {
                    operationResult.TestMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}",
                        Main.M_ConnectionSetWith, deviceIdentification);
                }
                operationResult.TestResult = operationResult.TestMessage.Length > 0;
            }
            catch (Exception ex)
            {
                operationResult.TestMessage = ex.Message;
                operationResult.TestResult = false;
            }

            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, operationResult.TestResult);

            return operationResult;
        }

        /// <summary>
        /// Протестировать закрытый контроллер в фоновом режиме.
        /// </summary>
        /// <returns>Результат операции.</returns>
        public ControllerTestResult TestClosedControllerInBackground()
        {
            ControllerTestResult result = new ControllerTestResult();

            // The lambda replaces the captured result. If it does not run, the freshly constructed
            // result is returned.
            BackgroundProcedureController.Run(() =>
            {
                result = TestClosedController();
                return null;
            }, Resources.M_TestingDeviceControllerSettings);

            return result;
        }


        /// <summary>
        /// Протестировать открытый контроллер в фоновом режиме.
        /// </summary>
        /// <returns>Результат операции.</returns>
        public ControllerTestResult TestOpenedControllerInBackground()
        {
            ControllerTestResult result = new ControllerTestResult();

            BackgroundProcedureController.Run(() =>
            {
                result = TestOpenedController();
                return null;
            }, Resources.M_TestingDeviceControllerSettings);

            return result;
        }

        /// <summary>
        /// Получить информацию об устройстве.
        /// </summary>
        /// <returns>Результат операции.</returns>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            DeviceDiscoveryResult operationResult = new DeviceDiscoveryResult();

            try
            {
                // The device name starts as the whole identification text; the serial number and
                // the version are split out of it below.
                operationResult.OperationResult = true;
                operationResult.DeviceName = SerialCommunication.CheckIdentification();
            }
            catch (Exception ex)
            {
                operationResult.OperationResult = false;
                operationResult.ErrorMessage = ex.Message;

                return operationResult;
            }

            // OperationResult can only be true here, because the failed identification path
            // returned above.
            if (operationResult.OperationResult)
            {
                try
                {
                    operationResult.SerialNumber = SerialCommunication.GetSerialNumber();
                    // The serial number and the one character after it are cut out of the name. If
                    // the serial number is absent, IndexOf gives -1 and Remove throws
                    // ArgumentOutOfRangeException. An empty serial number matches at index 0 and
                    // removes only the first character.
                    operationResult.DeviceName = operationResult.DeviceName.Remove(
                        operationResult.DeviceName.IndexOf(operationResult.SerialNumber),
                            operationResult.SerialNumber.Length + 1); // восклицательный знак
                    // After the cut, "AB 12 Version 3.4" has versionIndex 6, so SoftwareVersion
                    // becomes " 3.4" with its leading space. The name becomes the first 5
                    // characters, "AB 12", with spaces removed: "AB12". A name that starts with or
                    // lacks "Version" is left whole.
                    int versionIndex = operationResult.DeviceName.IndexOf("Version");
                    if(versionIndex > 0) {
                        operationResult.SoftwareVersion = operationResult.DeviceName.Substring(versionIndex + "Version".Length);
                        operationResult.DeviceName = operationResult.DeviceName.Substring(0, versionIndex - 1)
                            .Replace(" ", string.Empty);
                    }
                }
                catch (ArgumentNullException ex)
                {
                    // All three handlers end discovery with OperationResult false and the
                    // exception message, and keep any fields already set by the splitting above.
                    operationResult.OperationResult = false;
                    operationResult.ErrorMessage = ex.Message;

                    return operationResult;
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    operationResult.OperationResult = false;
                    operationResult.ErrorMessage = ex.Message;

                    return operationResult;
                }
                catch (Exception ex)
                {
                    operationResult.OperationResult = false;
                    operationResult.ErrorMessage = ex.Message;

                    return operationResult;
                }
            }

            return operationResult;
        }

        /// <summary>
        /// Получить информацию об устройстве в фоновом режиме.
        /// </summary>
        /// <returns>Результат операции.</returns>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();

            BackgroundProcedureController.Run(() =>
            {
                result = ObtainDeviceDiscoveryParameters();
                return null;
            }, Telbetor.Devices.Specialized.Properties.Resources.M_GettingDeviceAdditionalInformations);

            return result;
        }

        /// <summary>
        /// Получить модель прибора.
        /// </summary>
        /// <returns>Результат операции.</returns>
        public string ObtainDeviceName()
        {
            // Returns the identification text as the communication layer gives it, without the
            // serial number and version split that discovery applies.
            return SerialCommunication.CheckIdentification();
        }

        #endregion

        #region manual testing

        /// <summary>
        /// Запустить тестирование.
        /// </summary>
        public void ExecuteTest()
        {
            BackgroundProcedureController.Run(() =>
            {
                SerialCommunication.ExecuteTest();
                return null;
            }, Telbetor.Devices.Specialized.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Прервать тестирование.
        /// </summary>
        public void AbortTest()
        {
            BackgroundProcedureController.Run(() =>
            {
                SerialCommunication.AbortTest();
                return null;
            }, Telbetor.Devices.Specialized.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Сохранить в памяти прибора.
        /// </summary>
        /// <param name="parameters">Параметры тестирования.</param>
        public void AddParameters(MemoryParameters parameters)
        {
            BackgroundProcedureController.Run(() =>
            {
                // The parameters are passed unchanged. The DC controller, by contrast, scales the
                // voltage before use.
                SerialCommunication.AddParameters(parameters);
                return null;
            }, Telbetor.Devices.Specialized.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Загрузить параметры из памяти прибора.
        /// </summary>
        /// <returns>Параметры тестирования.</returns>
        public MemoryParameters LoadParameters()
        {
            MemoryParameters retVal = null;
            BackgroundProcedureController.Run(() =>
            {
                // retVal stays null unless the lambda assigns it, so a caller can receive null.
                retVal = SerialCommunication.LoadParameters();
                return null;
            }, Telbetor.Devices.Specialized.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return retVal;
        }
        /// <summary>
        /// Загрузить параметры тестирования из памяти прибора.
        /// </summary>
        /// <param name="memoryNumber">Номер ячейки памяти.</param>
        /// <returns>Параметры тестирования.</returns>
        public MemoryParameters LoadParameters(uint memoryNumber)
        {
            MemoryParameters retVal = null;
            BackgroundProcedureController.Run(() =>
            {
                // Reads the given memory cell; null is returned if the lambda does not reach the
                // assignment.
                retVal = SerialCommunication.LoadParameters(memoryNumber);
                return null;
            }, Telbetor.Devices.Specialized.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return retVal;
        }

        /// <summary>
        /// Загрузить набор параметров из памяти прибора.
        /// </summary>
        /// <param name="memoryNumber">Номер ячейки памяти.</param>
        public void LoadFile(uint memoryNumber)
        {
            // выбрать файл в памяти прибора и начать тестирование
            BackgroundProcedureController.Run(() =>
            {
                SerialCommunication.SetMemoryNumber(memoryNumber);
                return null;
            }, Telbetor.Devices.Specialized.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Прочитать результаты тестирования из памяти прибора.
        /// </summary>
        /// <param name="memoryNumber">Номер ячейки памяти.</param>
        /// <returns>Результаты тестирования.</returns>
        public MemoryResult ReadMemoryResults(uint memoryNumber)
        {
            MemoryResult retVal = null;
            BackgroundProcedureController.Run(() =>
            {
                // Results for the cell come back through the captured local, which is null if the
                // read never assigns it.
                retVal = SerialCommunication.GetMemoryResults(memoryNumber);
                return null;
            }, Telbetor.Devices.Specialized.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return retVal;
        }

        /// <summary>
        /// Прочитать статус процесса тестирования.
        /// </summary>
        /// <returns>Состояния регистра испытаний.</returns>
        public RegisterResult CheckProcessStatus()
        {
            RegisterResult retVal = null;

            BackgroundProcedureController.Run(() =>
            {
                // The status register is read inside the background procedure and handed back
                // through the captured local.
                retVal = SerialCommunication.CheckProcessStatus();
                return null;
            }, Telbetor.Devices.Specialized.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return retVal;
        }

        /// <summary>
        /// Сбросить все регистры прибора.
        /// </summary>
        public void ClearRegisters()
        {
            BackgroundProcedureController.Run(() =>
            {
                SerialCommunication.Clear();
                return null;
            }, Telbetor.Devices.Specialized.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Перегрузить устройство.
        /// </summary>
        public void ResetDevice()
        {
            BackgroundProcedureController.Run(() =>
            {
                SerialCommunication.ResetDevice();
                return null;
            }, Telbetor.Devices.Specialized.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Получить результат тестирования.
        /// </summary>
        /// <returns/>
        public ManualTestResult GetTestResult()
        {
            // No exchange with the device is made here. The only device results in this class are
            // read through ReadMemoryResults.
            return new ManualTestResult();
        }

        public double GetOutputVoltage()
        {
            // No voltage is queried, so callers get NaN.
            return double.NaN;
        }

        public ManualTestResult GetTestResult(int testTime)
        {
            // Returns the same default result whatever testTime is.
            return GetTestResult();
        }

        public bool IsDcTester()
        {
            // Returns false, so this controller is not reported as a DC tester.
            return false;
        }
        #endregion
    }
}
