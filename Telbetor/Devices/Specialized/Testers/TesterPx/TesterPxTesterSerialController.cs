/*
 * Connects the serial communication object to the controller interfaces: identification tests,
 * port autodetection, discovery, port configuration and device commands. Most command methods pass
 * their call to BackgroundWorkerExecutor, which runs it through BackgroundProcedureController.Run
 * with a status text and rethrows any failure as a plain Exception prefixed with the controller
 * name. AutoDetectSettings tries each listed port through TestClosedController, which points the
 * port at ControllerSettings.PortName, initializes it, checks the identification reply and closes
 * the port again. ConfigureSerialPortInitialParameters holds the line settings and timeouts that
 * the exchanges rely on.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.CrossDevice.Containers;
using Telbetor.Devices.CrossDevice.Interfaces;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Specialized.Testers.TesterPx.Containers;
using Telbetor.Devices.Specialized.Testers.TesterPx.Interfaces;
using Telbetor.IO.SerialCommunication;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;

namespace Telbetor.Devices.Specialized.Testers.TesterPx
{
    /// <summary>
    /// класс, расширяющий стандартный функционал последовательного контроллера устройства
    /// в расчете на использование по последовательному порту
    /// </summary>
    /// <typeparam name="TSerialCommunication">
    /// тип, используемый для взаимодействия с устройством по последовательному порту
    /// </typeparam>
    /// <typeparam name="TFrameBuilder">
    /// тип, используемый для построения кадра
    /// </typeparam>
    [CLSCompliant(false)]
    public class TesterPxTesterSerialController
        <TSerialCommunication, TFrameBuilder>
        : SerialPortDeviceController
        <TSerialCommunication, TFrameBuilder, SerialPortDeviceControllerSettings>,
        IControllerTestability,
        ISettingsAutodetection, IDiscoverableDeviceController,
        ITesterPxDeviceFunctionality,
        IVoltagesMeasures
        where TSerialCommunication : TesterPxTesterSerialCommunication<TFrameBuilder>, new()
        where TFrameBuilder : TesterPxTesterFrameBuilder, new()
    {
        #region Публичные методы


        /// <summary>
        /// метод тестирования контроллера на его открытом
        /// состоянии
        /// </summary>
        /// <returns>
        /// результат тестирования
        /// </returns>
        public ControllerTestResult TestOpenedController()
        {
            // The result is only filled in when the reply contains DeviceNameToSearch, matched
            // case-sensitively here; otherwise it stays as constructed. Any exception becomes a
            // failed result whose message carries the controller name.
            var result = new ControllerTestResult();

            try
            {
                //Попробовать определить имя устройства
                var answer = SerialCommunication.ObtainDeviceName();
                if (answer.Contains(SerialCommunication.DeviceNameToSearch))
                {
                    result.TestMessage = answer;
                    result.TestResult = true;
                }
            }
            catch (Exception exception)
            {
                result.TestResult = false;
                result.TestMessage = "[" + Device.GetControllerName(GetType()) + "]" + exception.Message;
            }

            return result;
        }

        /// <summary>
        /// метод тестирования контроллера на его закрытом
        /// состоянии
        /// </summary>
        /// <returns>
        /// результат тестирования
        /// </returns>
        public ControllerTestResult TestClosedController()
        {
            ControllerTestResult result = new ControllerTestResult();
            try
            {
                //Изменяем COM-порт передаем последовательному контроллеру
                SerialPort.PortName = ControllerSettings.PortName;
                //Иницилизация порта
                result.TestResult = InitializeSerialPort();
                if (result.TestResult)
                {
                    //Попробовать определить имя устройства 
                    var answer = SerialCommunication.ObtainDeviceName();
                    // The reply is upper-cased with the current culture before the search, so
                    // DeviceNameToSearch must be upper case for this test to pass.
                    if (answer.ToUpper(CultureInfo.CurrentCulture).Contains(SerialCommunication.DeviceNameToSearch))
                    {
                        result.TestMessage = String.Format("{0} {1}", Devices.Specialized.Properties.Resources.M_ConnectionSetWith, answer);
                        result.TestResult = true;
                    }
                    else
                        result.TestResult = false;
                }
            }
            catch (Exception exception)
            {
                result.TestResult = false;
                result.TestMessage = "[" + Device.GetControllerName(GetType()) + "]" + exception.Message;
            }

            // Closes the port whether the test passed or failed, so even a successful test leaves
            // the port closed.
            if (SerialPort.IsOpen)
            {
                SerialPort.Close();
            }
            return result;
        }

        /// <summary>
        /// метод тестирования контроллера на его закрытом
        /// состоянии в фоновом потоке, с синхронным ожиданием результатов тестирования
        /// </summary>
        /// <returns>
        /// результат тестирования
        /// </returns>
        public ControllerTestResult TestClosedControllerInBackground()
        {
            var result = new ControllerTestResult();
            // The lambda overwrites the captured result, and the value returned is what it holds
            // once BackgroundWorkerExecutor returns. TestClosedController catches its own
            // exceptions, so its failures come back in the result.
            BackgroundWorkerExecutor(() => { result = TestClosedController(); return null; });
            return result;
        }

        /// <summary>
        /// метод тестирования контроллера на его открытом
        /// состоянии в фоновом потоке, с синхронным ожиданием результатов тестирования
        /// </summary>
        /// <returns>
        /// результат тестирования
        /// </returns>
        public ControllerTestResult TestOpenedControllerInBackground()
        {
            var result = new ControllerTestResult();
            // Same pattern as TestClosedControllerInBackground, wrapped around
            // TestOpenedController.
            BackgroundWorkerExecutor(() => { result = TestOpenedController(); return null; });
            return result;
        }

        /// <summary>
        /// метод автоматического определения параметров коммуникации
        /// с устройством
        /// </summary>
        /// <returns>
        /// признак успешного определения параметров
        /// </returns>
        public Boolean AutoDetectSettings(BackgroundWorker worker)
        {
            // An open port is closed first so TestClosedController can reopen it for each
            // candidate; if Close fails, the method returns false without scanning.
            var result = true;

            //закрыть порт, если он был открыт
            if (SerialPort.IsOpen)
                result = SerialPort.Close();

            if (result)
            {
                //запоминаем последние значение порта
                string storedPortName = ControllerSettings.PortName;

                // Reset so that an empty port list gives false and the stored name is restored.
                result = false;
                //начинаем жадно перебирать все доступные для коммуникации COM-порты
                foreach (String portName in SerialPortHelpers.GetPortNames())
                {
                    // worker is read once per port, so it must not be null when any port is
                    // listed; a pending cancellation stops the scan with false.
                    if (worker.CancellationPending == false)
                    {
                        try
                        {
                            ControllerSettings.PortName = portName;
                            // The first port whose identification succeeds wins and stops the
                            // scan; the listed exceptions count as a miss for that port.
                            result = TestClosedController().TestResult;

                            //если ответ получен,
                            //то дальнейший перебор никакого смысла не имеет
                            if (result == true)
                                break;
                        }
                        catch (AnswerIncorrectException)
                        {
                            result = false;
                        }
                        catch (NoResponseException)
                        {
                            result = false;
                        }
                        catch (PortOperationException)
                        {
                            result = false;
                        }
                        catch (ArgumentNullException)
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
                        break;
                    }
                }
                // On success TestClosedController has already set SerialPort.PortName to the
                // winning port, so the settings keep it; otherwise the name saved before the scan
                // is restored.
                if (result == true)
                    ControllerSettings.PortName = SerialPort.PortName;
                else
                    ControllerSettings.PortName = storedPortName;

            }
            return result;
        }

        /// <summary>
        /// получить от устройства его название, определенное его производителем
        /// </summary>
        /// <returns>
        /// название устройства
        /// </returns>
        public String ObtainDeviceName()
        {
            return SerialCommunication.ObtainDeviceName();
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            var result = new DeviceDiscoveryResult();

            // The name is read before the serial number, and OperationResult is set true in
            // between. A failure in GetSerialNumber still lands in the catch, which sets
            // OperationResult back to false while DeviceName stays filled.
            try
            {
                result.DeviceName = SerialCommunication.ObtainDeviceName();
                result.OperationResult = true;
                result.SerialNumber = SerialCommunication.GetSerialNumber();
            }
            catch (Exception exception)
            {
                result.OperationResult = false;
                result.ErrorMessage = "[" + Device.GetControllerName(GetType()) + "]" + exception.Message;
            }

            return result;
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            var result = new DeviceDiscoveryResult();
            BackgroundWorkerExecutor(() => { result = ObtainDeviceDiscoveryParameters(); return null; });
            return result;
        }

        public override Boolean ConfigureSerialPortInitialParameters()
        {
            // Returns false when the current port properties cannot be imported, and throws
            // InvalidPortSettingsException when they import but cannot be applied.
            if (SerialPort.ImportPortProperties())
            {
                DeviceControlBlock deviceControlBlock = SerialPort.DeviceControlBlock;
                CommunicationTimeouts timeouts = SerialPort.Timeouts;

                // Line settings: 9600 baud, 8 data bits, no parity, two stop bits, RTS and DTR
                // disabled.
                deviceControlBlock.BaudRate = Advanced.Baudrate.Bauds9600;
                deviceControlBlock.Parity = Advanced.Parity.NoParity;
                deviceControlBlock.StopBits = Advanced.StopBits.TwoStopBits;
                deviceControlBlock.ByteSize = 8;
                deviceControlBlock.EofCharacter = 200;
                deviceControlBlock.RtsControl = Advanced.RtsControl.Disabled;
                deviceControlBlock.DtrControl = Advanced.DtrControl.Disabled;

                SerialPort.SetDeviceControlBlock(deviceControlBlock);

                timeouts.ReadIntervalTimeout = 30;
                // This read total-timeout constant of 1000 is the value that the three-argument
                // CommunicateWithCrcConfirmation replaces for a single exchange; the timeouts are
                // stored with the port's current Delays.
                timeouts.ReadTotalTimeoutConstant = 1000;
                timeouts.ReadTotalTimeoutMultiplier = 30;
                timeouts.WriteTotalTimeoutConstant = 100;
                timeouts.WriteTotalTimeoutMultiplier = 30;

                SerialPort.SetTimeouts(timeouts, SerialPort.Delays);

                SerialPort.Purge(true, true, true, true);

                if (SerialPort.SetPortProperties())
                    return true;

                throw new InvalidPortSettingsException();
            }

            return false;
        }
        #endregion

        #region Экранирование методов определения настроек и диагностики

        public virtual void ClearAll()
        {
            // Like the other wrappers in this region, errors that Run passes out reach the caller
            // as an Exception whose InnerException is the original.
            BackgroundWorkerExecutor(() => { SerialCommunication.ClearAll();  return null; });
        }

        /// <summary>
        /// установить состояние порта устройства
        /// </summary>
        /// <param name="resultParamatersPort">
        /// объект с параметрами порта
        /// </param>
        /// <param name="state">
        /// состояние порта
        /// </param>
        public void SetState(ResultParametersPort resultParamatersPort, Boolean state)
        {
            // Address and port number are copied before the background call. The read-only check
            // runs inside the procedure, so no frame is sent for a read-only port and its
            // ArgumentOutOfRangeException is wrapped like any other failure.
            Byte address = resultParamatersPort.Address;
            Byte numberPort = resultParamatersPort.NumberOfPort;
            BackgroundWorkerExecutor(() =>
            {
                if (resultParamatersPort.ReadOnlyValue == true)
                    throw new ArgumentOutOfRangeException();
                SerialCommunication.SetState(address, numberPort, state);
                return null;
            });
        }

        public void SetSupply(Byte number, Boolean state)
        {
            BackgroundWorkerExecutor(() =>
            {
                SerialCommunication.SetSupply(number, state);
                return null;
            });
        }

        public Boolean GetState(ResultParametersPort resultParamatersPort)
        {
            // Stays false unless the procedure runs and assigns the device's answer.
            Boolean result = false;
            BackgroundWorkerExecutor(() =>
            {
                Byte address = resultParamatersPort.Address;
                Byte numberPort = resultParamatersPort.NumberOfPort;
                result = SerialCommunication.GetState(address, numberPort);
                return null;
            });
            return result;
        }

        public Collection<PortStates> GetStates(Collection<ResultParametersPort> resultsParametersPort)
        {
            Collection<PortStates> portStatesList = new Collection<PortStates>();
            // Each entry costs its own background run and exchange, in input order. An empty input
            // yields an empty collection, and the first failure ends the loop with its exception.
            foreach (var resultParamatersPort in resultsParametersPort)
            {
                var state = GetState(resultParamatersPort);
                portStatesList.Add(new PortStates(resultParamatersPort, state));
            }
            return portStatesList;
        }

        public FlashingResults ReadFlashing()
        {
            FlashingResults result = new FlashingResults();
            BackgroundWorkerExecutor(() =>
            {
                System.Collections.Generic.List<Boolean> LedsState;
                System.Collections.Generic.List<Single> LedsTime;
                SerialCommunication.ReadFlashingLeds(out LedsTime, out LedsState);
                // Count comes from the number of decoded records, which ReadFlashingLeds has
                // already matched against the device's count byte.
                result.Count = LedsState.Count;
                result.LedsState = LedsState;
                result.LedsTime = LedsTime;
                return null;
            });
            return result;
        }

        public void SetVoltmeter(Byte setting)
        {
            BackgroundWorkerExecutor(() =>
            {
                SerialCommunication.SetVoltmeter(setting);
                return null;
            });
        }

        public void SetOscilloscope(Byte setting)
        {
            BackgroundWorkerExecutor(() =>
            {
                SerialCommunication.SetOscilloscope(setting);
                return null;
            });
        }

        public void SetSwitch(Byte setting, Boolean state)
        {
            BackgroundWorkerExecutor(() =>
            {
                SerialCommunication.SetSwitch(setting, state);
                return null;
            });
        }

        public void Set2_5VadjVoltage(Byte setting)
        {
            BackgroundWorkerExecutor(() =>
            {
                SerialCommunication.Set2_5VadjVoltage(setting);
                return null;
            });
        }

        public void SetFlasingLeds(Byte flashingLeds)
        {
            BackgroundWorkerExecutor(() =>
            {
                SerialCommunication.SetFlashingLeds(flashingLeds);
                return null;
            });
        }

        public void SetSerialNumber(String serialNumber)
        {
            BackgroundWorkerExecutor(() =>
            {
                SerialCommunication.SetSerialNumber(serialNumber);
                return null;
            });
        }

        public void GetCoefficients(Byte canal, out Double coeffA, out Double coeffB)
        {
            // A lambda cannot capture out parameters, so the procedure writes to these locals,
            // which are copied out after the executor returns.
            Double localCoeffA = Double.NaN;
            Double localCoeffB = Double.NaN;
            BackgroundWorkerExecutor(() =>
            {
                SerialCommunication.GetCoeffValues(canal, out localCoeffA, out localCoeffB);
                return null;
            });
            coeffA = localCoeffA;
            coeffB = localCoeffB;
        }

        public void SetCoefficients(Byte canal, Double coeffA, Double coeffB)
        {
            BackgroundWorkerExecutor(() =>
            {
                SerialCommunication.SetCoeffValues(canal, coeffA, coeffB);
                return null;
            });
        }
        #endregion

        #region Методы из CrossDevice.Interfaces.IVoltagesMeasures

        public Single GetVoltageBit(Byte canal)
        {
            // Calls the communication object directly, without BackgroundWorkerExecutor, so errors
            // arrive unwrapped; each call makes a full exchange and keeps only the unscaled value.
            Single bit, scale;
            SerialCommunication.GetVoltage(canal, out bit, out scale);
            return bit;
        }

        public Single GetVoltageScale(Byte canal)
        {
            // Makes its own exchange and keeps only the scaled value; getting both values through
            // these two methods costs two exchanges.
            Single bit, scale;
            SerialCommunication.GetVoltage(canal, out bit, out scale);
            return scale;
        }
        #endregion
        #region Методы от контроллера

        public virtual Array GetCanalsValues()
        {
            // Throws in this class, so a derived controller must override it before use.
            throw new NotImplementedException();
        }

        public virtual String[] GetCanalsNames()
        {
            throw new NotImplementedException();
        }

        public virtual Boolean IsCoeffConst(Byte id)
        {
            // Returns false for every channel id unless a derived controller overrides it.
            return false;
        }
        #endregion
        #region Закрытые методы
        protected void BackgroundWorkerExecutor(BackgroundProcedure procedure)
        {
            try
            {
                // The procedure is wrapped in a new lambda and run with a status text made of the
                // operating message and the controller name.
                BackgroundProcedureController.Run(() => { procedure(); return null; }, Devices.Specialized.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            }
            catch (Exception ex)
            {
                // Any exception becomes a plain Exception with the controller name prefixed to the
                // message and the original kept as InnerException. Callers that need
                // AnswerIncorrectException or NoResponseException must inspect InnerException.
                throw new Exception("[" + Device.GetControllerName(GetType()) + "]" + ex.Message, ex);
            }        
        }
        #endregion
    }
}
