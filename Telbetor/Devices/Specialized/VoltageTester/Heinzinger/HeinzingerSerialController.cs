/*
 * Presents the tester as a serial device controller. It configures the port, finds the device by
 * probing ports, and tests and identifies the connection. It maps the voltage-tester operations
 * onto HeinzingerSerialCommunication. Only DC withstand tests are driven: SetTestDCW resets the
 * device and then programs current and voltage, and ExecuteTest and AbortTest switch the output.
 * GetTestResult samples readings for a number of seconds and switches the output off. Most
 * operations run through BackgroundProcedureController under a progress label and return whatever
 * the lambda stored in a captured local.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices;
using Telbetor.Devices.Communication.Exceptions;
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

namespace Telbetor.Devices.Specialized.VoltageTester.Heinzinger
{
    /// <summary>
    /// Контроллер порта для пробойных стендов Heinzinger.
    /// </summary>
    [ComponentDataStoragePlace("Heinzinger")]
    [ComponentDescription("CID_HeinzingerSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Long)]
    public class HeinzingerSerialController : SerialPortDeviceController<HeinzingerSerialCommunication,
        HeinzingerFrameBuilder, SerialPortDeviceControllerSettings>,
        IVoltageTesterFunctionality,
        ISettingsAutodetection,
        IControllerTestability,
        IDiscoverableDeviceController
    {
        #region initialization

        /// <summary>
        /// Инициализация свойств класса.
        /// </summary>
        public HeinzingerSerialController()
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
                // Returns false instead of throwing when the port properties cannot be read, so
                // none of the settings below are applied.
                return false;
            }

            // установка параметров связи с последовательным портом
            DeviceControlBlock dcb = SerialPort.DeviceControlBlock;
            // The line runs at 9600 baud with 8 data bits, no parity and one stop bit, DTR raised
            // and RTS off. 0x0A, set as the end-of-file character, is the same line feed the frame
            // builder puts after each command.
            CommunicationTimeouts timeouts = SerialPort.Timeouts;

            // установка параметров последовательного порта
            dcb.BaudRate = Baudrate.Bauds9600;
            dcb.Parity = Parity.NoParity;
            dcb.StopBits = StopBits.OneStopBit;
            dcb.ByteSize = 8;
            dcb.EofCharacter = 0x0A;
            dcb.RtsControl = RtsControl.Disable;
            dcb.DtrControl = DtrControl.Enable;

            // установка таймаутов
            timeouts.ReadIntervalTimeout = 300;
            // Under the Win32 timeout scheme a read may last up to 1000 ms plus 30 ms per
            // requested byte, for example 1300 ms for 10 bytes. A gap of more than 300 ms between
            // received bytes ends the read early.
            timeouts.ReadTotalTimeoutConstant = 1000;
            timeouts.ReadTotalTimeoutMultiplier = 30;
            timeouts.WriteTotalTimeoutConstant = 1000;
            timeouts.WriteTotalTimeoutMultiplier = 30;

            SerialPort.SetDeviceControlBlock(dcb);
            SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
            SerialPort.Purge(true, true, true, true);

            // установка свойств последовательного порта
            if (!SerialPort.SetPortProperties())
            {
                // Unlike an import failure, failing to apply the properties throws
                // InvalidPortSettingsException.
                throw new InvalidPortSettingsException();
            }

            return true;
        }

        #endregion

        #region communication

        /// <summary>
        /// Поиск прибора.
        /// </summary>
        /// <param name="worker">Ссылка на фоновый процесс.</param>
        /// <returns>Успешна ли операция.</returns>
        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            bool retVal = true;

            // если контроллер открыт - закрыть его
            if (SerialPort.IsOpen)
            {
                // If an open port cannot be closed, retVal becomes false, the scan is skipped and
                // the port setting is left unchanged.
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

                // The busy list leaves out the configured port and the port this device already
                // holds. In the ordering below, the configured port therefore comes first, this
                // device's own port ranks with the free ports, and ports held by others come last.
                // OrderBy keeps the enumeration order within each rank.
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
                        // Progress is a whole percentage of ports tried, so 3 ports report 33, 66
                        // and 100. With no ports the loop body never runs, so the division by zero
                        // cannot occur.
                        worker.ReportProgress(index * 100 / portsCount, portName + ", [" + index + "/" + portsCount + "]");
                        index++;

                        try
                        {
                            ControllerSettings.PortName = portName;
                            // Each candidate is probed by TestClosedController, which opens,
                            // queries and closes the port. A probe that throws counts as a miss,
                            // and the scan moves on.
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
                        // Cancellation ends the scan as a failure, and the original port name is
                        // then restored below.
                        retVal = false;
                        break;
                    }
                }

                if (retVal)
                {
                    // On success the probed port name is kept; TestClosedController copied it into
                    // SerialPort. Otherwise the setting goes back to the port configured before
                    // the scan.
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
                // The closed test opens the configured port, asks for the serial number and then
                // closes the port on every path that reaches the end.
                SerialPort.PortName = ControllerSettings.PortName;

                operationResult.TestResult = InitializeSerialPort();
                // Success needs a port that InitializeSerialPort opens and a non-empty serial
                // number. An exception from either step, such as a short reply or no response,
                // becomes the test message with a failed result.
                if (operationResult.TestResult)
                {
                    // проверка на связь
                    if (SerialCommunication.GetSerialNumber().Length > 0)
                    {
                        operationResult.TestResult = true;
                        operationResult.TestMessage = string.Format("{0} {1}",
                            Main.M_ConnectionSetWith,
                            Resources.CID_HeinzingerSerialController);
                    }
                    else
                    {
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

            // The pass or fail outcome is recorded for this device and port, including failures.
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
                // The open test neither opens nor closes the port; it reuses whatever state the
                // port is in. An empty identification leaves the message unset, and the test then
                // fails.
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

            // The lambda overwrites the captured result. The freshly constructed
            // ControllerTestResult is returned only if the lambda never assigns it.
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
                // Discovery makes two identification exchanges. The first gives the device name as
                // the reply text up to the line feed, and the second cuts the serial number from
                // fixed positions. A failure in either returns at once with OperationResult false
                // and the exception message; if only the second fails, the name already found
                // stays set.
                operationResult.OperationResult = true;
                operationResult.DeviceName = SerialCommunication.CheckIdentification();
            }
            catch (Exception ex)
            {
                operationResult.OperationResult = false;
                operationResult.ErrorMessage = ex.Message;

                return operationResult;
            }

            // OperationResult is necessarily true here, because the failure path above has already
            // returned.
            if (operationResult.OperationResult)
            {
                try
                {
                    operationResult.SerialNumber = SerialCommunication.GetSerialNumber();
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
            // Returns an empty string rather than throwing when the port properties cannot be
            // applied.
            return SerialCommunication.CheckIdentification();
        }

        #endregion

        #region auto testing

        public double GetOutputVoltage()
        {
            // Unlike the manual operations, this query runs on the calling thread, not through
            // BackgroundProcedureController.
            return SerialCommunication.GetVoltage();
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
                // The output-on command is sent without waiting for a reply; the only delay is the
                // 300 ms pause after writing.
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
        /// Сбросить все регистры прибора.
        /// </summary>
        public void ClearRegisters()
        {
            BackgroundProcedureController.Run(() =>
            {
                // Sends only the reset frame, whereas ResetDevice first switches the output off.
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
        /// Загрузить параметры тестирования.
        /// </summary>
        /// <param name="voltage">Напряжения тестирования.</param>
        /// <param name="currentLimitHigh">Верхний порог ступени тока.</param>
        /// <param name="currentLimitLow">Нижний порог ступени тока.</param>
        /// <param name="rampTime">Нарастающее напряжение.</param>
        /// <param name="testTime">Время тестирования.</param>
        public void SetTestDCW(double voltage, double currentLimitHigh, double currentLimitLow, double rampTime, double testTime)
        {
            BackgroundProcedureController.Run(() =>
            {
                // в случае, когда верхний ток выше порога и нижний отрицательный, нижний ток выставить в ноль, так как его невозможно отобразить
                if (currentLimitHigh > 0.011
                    && currentLimitLow < 0)
                {
                    // With a high limit of 0.015 and a low limit of -0.001, the low limit becomes
                    // 0. A high limit of 0.011 or less leaves the low limit unchanged.
                    currentLimitLow = 0;
                }

                // The device is reset first, so current and voltage are programmed onto its
                // default settings. A value outside the frame builder's ranges throws inside the
                // background procedure after the reset has already been sent.
                SerialCommunication.Clear();
                SerialCommunication.SetTestDCW(voltage, currentLimitHigh, currentLimitLow, rampTime, testTime);
                return null;
            }, Telbetor.Devices.Specialized.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public void SetTestACW(double voltage, double currentLimitHigh, double currentLimitLow, double rampTime, double testTime, int frequency)
        {
            throw new NotSupportedException();
        }

        public void SetTestACW(double voltage, double currentLimitHigh, double currentLimitLow, double rampTime, double testTime, ManualTestTypes testType, int frequency)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Получить результат тестирования.
        /// </summary>
        /// <returns>Результат тестирования.</returns>
        public ManualTestResult GetTestResult()
        {
            // Five seconds of sampling, which at 250 ms per cycle gives 20 current and voltage
            // pairs.
            return GetTestResult(5);
        }

        public ManualTestResult GetTestResult(int testTime)
        {
            ManualTestResult retVal = null;
            BackgroundProcedureController.Run(() =>
            {
                double testVoltage, testCurrent;

                // The readings are the mean voltage and the peak current from the sampling loop,
                // which switches the output off when it ends. retVal stays null if the lambda does
                // not reach the assignment.
                SerialCommunication.GetTestResult(out testVoltage, out testCurrent, testTime);
                retVal = new ManualTestResult(ManualTestTypes.DCW, true,
                    testVoltage, testCurrent, testTime);

                return null;
            }, Telbetor.Devices.Specialized.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return retVal;
        }

        #endregion

        #region automatic testing

        /// <summary>
        /// Загрузить параметры тестирования.
        /// </summary>
        /// <param name="parameters">Параметры тестирования.</param>
        public void AddParameters(MemoryParameters parameters)
        {
            // Voltage is multiplied by 1000 before the voltage frame's range check of 100 to
            // 30000, so values from 0.1 to 30 pass and 5 becomes VOLT 5000. HiLimit is passed
            // unscaled and must lie between 0.001 and 20.
            SetTestDCW(parameters.Voltage * 1000, parameters.HiLimit,
                parameters.LoLimit, parameters.RampUp, parameters.DwellTime);
        }

        public void LoadFile(uint memoryNumber)
        {
            
        }

        public MemoryParameters LoadParameters()
        {
            return null;
        }

        public MemoryParameters LoadParameters(uint memoryNumber)
        {
            return null;
        }

        public MemoryResult ReadMemoryResults(uint memoryNumber)
        {
            throw new NotSupportedException();
        }

        public RegisterResult CheckProcessStatus()
        {
            throw new NotSupportedException();
        }
        public bool IsDcTester()
        {
            // Reports a DC tester; both AC set-up methods above throw NotSupportedException.
            return true;
        }
        #endregion
    }
}
