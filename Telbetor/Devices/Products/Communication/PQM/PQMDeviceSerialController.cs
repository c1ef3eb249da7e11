/*
 * Drives a serial-connected measuring device: it sets up the port, checks the battery from stored
 * calibration coefficients, tests and auto-detects the connection, and passes measurement,
 * configuration and calibration commands to SerialCommunication. Many calls go through
 * VirtualModuleExecutor, which gets both a real-device call and a virtual counterpart built on one
 * shared fake-data collection. Where that counterpart is passed as a plain value rather than a
 * lambda, it is computed on every call, even when the real path runs. ReadHarmonics sends the
 * frame revision of the point last fetched by GetConfigurationPoint, so fetch a point first.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Communication.Frames;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication.PQM.Containers;
using Telbetor.Devices.Products.Communication.PQM.Enums;
using Telbetor.Devices.Products.Major.PQM.Virtual;
using Telbetor.Devices.Products.Properties;
using Telbetor.Devices.SystemCommon.Communication;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Telbetor.Devices.Products.Communication.PQM
{
    public abstract class PQMDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        : SerialPortDeviceController<TSerialPortCommunication, TFrameBuilder, SerialPortDeviceControllerSettings>, IControllerTestability, ISettingsAutodetection, IDiscoverableDeviceController, IVirtualableModule
        where TFrameBuilder : PQMDeviceFrameBuilder, new()
        where TSerialPortCommunication : PQMDeviceSerialPortCommunication<TFrameBuilder>, new()
    {
        /// <summary>
        /// Maps a parameter name to its byte offset inside the coefficient array from
        /// LoadCoefficients. CheckSupply seeks to these offsets. It starts empty, and a name
        /// missing from it makes GetMemoryLocation throw.
        /// </summary>
        private Dictionary<string, ushort> m_DeviceParameterMemoryLocation;

        #region Поля и свойства

        /// <summary>
        /// Set by every GetConfigurationPoint call, virtual or real. Only ReadHarmonics reads it,
        /// for FrameRevision.
        /// </summary>
        private ConfigurationPoint m_LastConfigurationPoint;

        public Dictionary<string, ushort> DeviceParameterMemoryLocation => m_DeviceParameterMemoryLocation;

        /// <summary>
        /// CheckSupply copies these three thresholds into every result it returns, including those
        /// whose voltage is NaN.
        /// </summary>
        public virtual double MinimalSupplyVoltage => 3.6;

        public virtual double WarningSupplyVoltage => 3.9;

        public virtual double MaximalSupplyVoltage => 5;

        /// <summary>
        /// Keys into DeviceParameterMemoryLocation for the gain and offset of the battery voltage
        /// formula in CheckSupply.
        /// </summary>
        public virtual string CoeffABattery => "coef.a.bat";

        public virtual string CoeffBBattery => "coef.b.bat";
        public bool VirtualModule { get; set; }

        #endregion

        #region Конструкторы

        protected PQMDeviceSerialController() : base()
        {
            PQMMap = new PQMMap(200);  //карта памяти по умолчанию на 200 ячеек
            m_DeviceParameterMemoryLocation = new Dictionary<string, ushort>();
            // Field initializers run before this body, so _pqmFakeDataCollection already exists
            // here. Both virtual readers get that same instance, and the phases reader also gets
            // the harmonics reader.
            _virtualReadHarmonics = new VirtualReadHarmonics(_pqmFakeDataCollection);
            _virtualReadPhases = new VirtualReadPhases(_pqmFakeDataCollection, _virtualReadHarmonics);
        }

        #endregion

        #region Методы
        /// <summary>
        /// Throws ArgumentException for an unknown name. Dictionary lookup throws
        /// ArgumentNullException for a null name.
        /// </summary>
        public ushort GetMemoryLocation(string parameterName)
        {
            ushort memLocation = 0;
            if (!DeviceParameterMemoryLocation.TryGetValue(parameterName, out memLocation))
            {
                throw new ArgumentException(Telbetor.Devices.Properties.Resources.M_InvalidDeviceParameterName, "parameterName");
            }
            return memLocation;
        }

        /// <summary>
        /// On a miss, location is left at 0 by TryGetValue. Callers must check the return value,
        /// because 0 is also a legal offset.
        /// </summary>
        public bool TryGetMemoryLocation(string parameterName, out ushort location)
        {
            if (!DeviceParameterMemoryLocation.TryGetValue(parameterName, out location))
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Реализация абстр. методов
        /// <summary>
        /// Returns false without changing anything when the current port properties can't be
        /// imported. A failure in the final SetPortProperties is thrown instead. The frame is fixed
        /// at 921600 baud, 8 data bits, even parity, one stop bit, with no CTS/DSR or XON/XOFF flow
        /// control.
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            if (!SerialPort.ImportPortProperties())
            {
                return false;
            }
            DeviceControlBlock dcb = SerialPort.DeviceControlBlock;
            CommunicationTimeouts timeouts = SerialPort.Timeouts;
            dcb.BaudRate = Baudrate.Bauds921600;
            dcb.Parity = Parity.Even;
            dcb.StopBits = Telbetor.IO.SerialCommunication.Advanced.StopBits.One;
            dcb.ByteSize = 8;
            dcb.EofCharacter = 200;
            dcb.OutXCtsFlow = false;
            dcb.OutXDsrFlow = false;
            dcb.InX = false;
            dcb.OutX = false;
            // A read may take up to 1000 ms in total, with no per-byte interval or per-byte
            // multiplier. A write gets a flat 100 ms.
            timeouts.ReadIntervalTimeout = 0;
            timeouts.ReadTotalTimeoutConstant = 1000;
            timeouts.ReadTotalTimeoutMultiplier = 0;
            timeouts.WriteTotalTimeoutConstant = 100;
            timeouts.WriteTotalTimeoutMultiplier = 0;
            SerialPort.SetDeviceControlBlock(dcb);
            SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
            // Clears pending input and output before the settings are committed, so stale bytes
            // can't be read as a reply.
            SerialPort.Purge(true, true, true, true);
            if (!SerialPort.SetPortProperties())
                throw new InvalidPortSettingsException();
            return true;
        }

        /// <summary>
        /// Loads the coefficient array into a stream, reads two little-endian floats at the offsets
        /// of the battery coefficients, and computes voltage = a * raw + b. Example: a = 0.002, b =
        /// 0.1, raw = 2000 gives 4.1 V, between the 3.9 warning and the 5 maximum. An offset within
        /// 4 bytes of the array end makes ReadSingle throw EndOfStreamException.
        /// </summary>
        public CheckSupplyResult CheckSupply()
        {
            double suppVoltage = double.NaN;
            MemoryStream stream = new MemoryStream();
            BinaryReader reader = new BinaryReader(stream);
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(LoadCoefficients());
            // After the write the stream sits at its end, so it must be repositioned before each
            // read.
            stream.Position = GetMemoryLocation(CoeffABattery);
            float coefA = reader.ReadSingle();
            stream.Position = GetMemoryLocation(CoeffBBattery);
            float coefB = reader.ReadSingle();

            // A NaN coefficient gives a NaN voltage without querying the battery channel.
            if (float.IsNaN(coefA) || float.IsNaN(coefB))
            {
                return new CheckSupplyResult(MinimalSupplyVoltage, WarningSupplyVoltage, MaximalSupplyVoltage, double.NaN);
            }

            suppVoltage = coefA * GetSupplyVoltageBit() + coefB;
            // Any result outside 0.1 to 1000 V is reported as NaN instead of as a reading.
            if (suppVoltage < 0.1 || suppVoltage > 1000)
            {
                return new CheckSupplyResult(MinimalSupplyVoltage, WarningSupplyVoltage, MaximalSupplyVoltage, double.NaN);
            }

            return new CheckSupplyResult(MinimalSupplyVoltage, WarningSupplyVoltage, MaximalSupplyVoltage, suppVoltage);
        }

        #region коэффициенты, пароли, калибровка

        /// <summary>
        /// Загружает коэффициэнты во временный массив коэффициэнтов
        /// </summary>
        public byte[] LoadCoefficients()
        {
            // Rejects a reply whose length differs from CoefficientArraySize, so offsets from the
            // map always index an array of the expected size.
            byte[] coefs = SerialCommunication.LoadCoefficients();
            if (coefs.Length != SerialCommunication.CoefficientArraySize)
                throw new ArgumentOutOfRangeException();
            return coefs;
        }

        /// <summary>
        /// Производит сохранение коэффициентов
        /// </summary>
        public virtual void WriteCoefficients(byte[] coefficients)
        {
            // The array must be exactly CoefficientArraySize bytes. A null array fails on .Length
            // with NullReferenceException before anything is sent.
            if (coefficients.Length != SerialCommunication.CoefficientArraySize)
                throw new ArgumentOutOfRangeException();
            SerialCommunication.WriteCoefficients(coefficients);
        }
        #endregion

        #region Информация об устройстве
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            // The lambda overwrites this captured local. The method returns what it holds when Run
            // returns, which is this empty result if the procedure has not assigned it yet.
            var result = new DeviceDiscoveryResult();

            BackgroundProcedureController.Run(
                new BackgroundProcedure(() =>
                {
                    result = ObtainDeviceDiscoveryParameters();
                    return null;
                }), Resources.M_GettingDeviceAdditionalInformations);

            return result;
        }

        /// <summary>
        /// Opens the port named in the settings, asks the device for its name and closes the port
        /// again; failures come back in the result.
        /// </summary>
        public virtual ControllerTestResult TestClosedController()
        {
            // The port is closed after the try, whether the test passed, failed or threw. If
            // InitializeSerialPort returns false, the default result comes back with no message.
            var result = new ControllerTestResult();
            try
            {
                SerialPort.PortName = ControllerSettings.PortName;
                if (InitializeSerialPort())
                {
                    result = TestOpenedController();
                }
            }
            catch (Exception ex)
            {
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }
            if (SerialPort.IsOpen) { SerialPort.Close(); }
            return result;
        }

        /// <summary>
        /// Succeeds when the opened device answers the identification with a non-empty name.
        /// </summary>
        public virtual ControllerTestResult TestOpenedController()
        {
            // A null name throws on .Length inside the try, so it is reported as a failed test
            // with that exception's message.
            var result = new ControllerTestResult();
            try
            {
                var deviceName = ObtainDeviceName();
                result.TestResult = deviceName.Length > 0;
                if (result.TestResult)
                {
                    result.TestMessage = Telbetor.Devices.Properties.Resources.M_ConnectionSetWith + " " + deviceName;
                }
            }
            catch (Exception ex)
            {
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }
            // Records the outcome for this device name and port whether or not the test passed.
            // AutoDetectSettings later asks for this device's entry through GetBusyPortsName.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);
            return result;
        }

        public ControllerTestResult TestClosedControllerInBackground()
        {
            // Same captured-local pattern as ObtainDeviceDiscoveryParametersInBackground: the
            // default result is returned if the procedure has not assigned one.
            ControllerTestResult result = new ControllerTestResult();

            BackgroundProcedureController.Run(
                new BackgroundProcedure(() =>
                {
                    result = TestClosedController();
                    return null;
                }), Resources.M_TestingDeviceControllerSettings);

            return result;
        }

        public ControllerTestResult TestOpenedControllerInBackground()
        {
            ControllerTestResult result = new ControllerTestResult();

            BackgroundProcedureController.Run(
                new BackgroundProcedure(() =>
                {
                    result = TestOpenedController();
                    return null;
                }), Resources.M_TestingDeviceControllerSettings);

            return result;
        }

        public virtual string ObtainDeviceName()
        {
            string result = string.Empty;
            try
            {
                // In virtual mode the name comes from PqmVirtualHelper and the serial call is not
                // made. The catch rethrows unchanged, so callers see every exception.
                result = this.VirtualModuleExecutor(() => SerialCommunication.ObtainDeviceName(), PqmVirtualHelper.GetDeviceName);
            }
            catch (Exception)
            {
                throw;
            }

            return result;
        }

        public virtual float GetSupplyVoltageBit()
        {
            // Raw battery channel value, turned into volts by the coefficients in CheckSupply.
            return MeasureCalibrationParameter(MeasureChannelEnum.Batt);
        }


        /// <summary>
        /// The fixed virtual discovery result is built on every call, and is used only in virtual
        /// mode.
        /// </summary>
        public virtual DeviceDiscoveryResult ObtainDeviceDiscoveryParameters() => this.VirtualModuleExecutor(ObtainDeviceDiscoveryParametersReal, PqmVirtualHelper.Pqm707DeviceDiscoveryResult());

        #endregion

        #region Автоопределение настроек

        /// <summary>
        /// If closing an open port fails, this returns false without probing any port. Otherwise
        /// ports are tried in priority order until TestClosedController succeeds. On failure or
        /// cancellation the previous port name is put back in the settings.
        /// </summary>
        public virtual bool AutoDetectSettings(System.ComponentModel.BackgroundWorker worker)
        {
            /*
             * Метод пытается автоопределить настройки прибора пробегая по всем имеющимся на компьютере портам и
             * пытаясь совершить соединение с устройством. Прибор считается найденным, если метод TestClosedController
             * отработал нормально. 
             * 
             * Масложирная точка - поиск порта у прибора с помошью описания порта в ОС Windows. Эти описания не всегда дают
             * правильный результат
             * 
             * Крайний случай - перебор всех портов вплоть до нахождения устройства
             */
            //закрыть порт (если открыт)
            bool result = true;
            if (SerialPort.IsOpen)
            {
                result = SerialPort.Close();
            }
            //если порт закрылся нормально, запускается автопоиск
            if (result)
            {
                Dictionary<string, string> ports = SerialPortHelpers.GetPortNamesWithDescription();
                int j = 1;
                // Only used for the progress text and percentage. With 3 ports the reports are 33,
                // 66 and 100 percent, from integer division j * 100 / 3.
                int portsCount = SerialPortHelpers.GetPortNames().Count(); //список портов системы
                //1. Главный приоритет - последний используемый порт
                string currentPortName = ControllerSettings.PortName;

                //2. Ищем порты с тем же именем, что у Прибора
                string seachPattern = "(^|\\W)[A-Z]+"; // PQM -> PQM | PQM707v2.02 -> PQM | PQM-1111 -> PQM
                // Takes the first run of capital letters, for example PQM707v2.02 gives PQM. A
                // name with no capital letters gives an empty match, and every description
                // contains the empty string, so every port with a description would then rank
                // first.
                string shortDeviceName = Regex.Match(Device.Name, seachPattern).Value;

                string[] portsWithDeviceName = ports.Where(x => x.Value.Contains(shortDeviceName)).Select(x => x.Key).DefaultIfEmpty(string.Empty).ToArray();

                //3. Иначе - все остальные порты

                //4. Порт - занят другим процессом
                string occupiedPortName = SerialPort.GetBusyPortsName(Device.Name);

                //5. Порты занятые другими процессами
                var busyPortNames = SerialPort.GetBusyPortsNames().Where(port => port != currentPortName && port != occupiedPortName).ToList();

                // Ranks are 0 for ports whose description holds the short name, 1 for the
                // last-used port, 2 for the rest, and 3 for ports busy elsewhere. OrderBy is
                // stable, so ports with the same rank keep the system's order. The port this
                // device itself holds is left out of busyPortNames, so it ranks 2, not 3.
                var fullDetectSequrence = SerialPortHelpers.GetPortNames().OrderBy(x => portsWithDeviceName.Contains(x) ? 0
                                                                                        : x == currentPortName ? 1
                                                                                        : busyPortNames.Contains(x) ? 3 : 2);

                result = false;
                foreach (string portName in fullDetectSequrence)
                {
                    // A cancel request ends the search as a failure, even if an earlier port was
                    // not yet tried.
                    if (!worker.CancellationPending)
                    {
                        worker.ReportProgress(j * 100 / portsCount, portName + ", " + "[" + j + "/" + portsCount + "]");
                        j++;
                        try
                        {
                            //пробуем выставить новый порт в настройках
                            ControllerSettings.PortName = portName;
                            //пробуем определить настройки устройства
                            result = TestClosedController().TestResult;
                            //если результат получен - выходим из алгаритма автоопределения настроек
                            if (result)
                            {
                                break;
                            }
                            else
                            {
                                continue;
                            }
                        }
                        catch (AnswerIncorrectException)
                        {
                            result = false;
                            continue;
                        }
                        catch (NoResponseException)
                        {
                            result = false;
                            continue;
                        }
                        catch (PortOperationException)
                        {
                            result = false;
                            continue;
                        }
                        catch (ArgumentNullException)
                        {
                            result = false;
                            continue;
                        }
                    }
                    else
                    {
                        result = false;
                        break;
                    }
                }
                if (result)
                {
                    // TestClosedController copied the settings' port name into SerialPort.PortName
                    // before probing, so this keeps the port that answered. The port itself was
                    // closed by that test.
                    ControllerSettings.PortName = SerialPort.PortName; //выставляем порт, на котором найдено устройство
                }
                else //восстанавливаем порт, с которым работали. тот же порт, на который закрывали
                {
                    ControllerSettings.PortName = currentPortName;
                }
            }
            return result;
        }
        #endregion

        #endregion

        public virtual void EnterPin(byte[] PinNumber)
        {
            // The PIN must be exactly 3 bytes, or ArgumentOutOfRangeException is thrown before
            // anything is sent.
            if (PinNumber.Length != 3)
                throw new ArgumentOutOfRangeException();
            SerialCommunication.EnterPin(PinNumber);
        }

        public void CloseConnection()
        {
            SerialCommunication.CloseConnection();
        }

        public virtual ReadHarmonicsResult ReadHarmonics(PhaseConnectorsEnum phase, HarmonicCountEnum harmonicCount, bool iharmi, bool iharmu, bool harmq, bool harmp, bool harmAngUI, bool harmAngI, bool harmAngU, bool harmAmpI, bool harmAmpU)
        {
            // The real path sends the FrameRevision of m_LastConfigurationPoint. The virtual path
            // ignores it and builds the data from the shared fake collection.
            return this.VirtualModuleExecutor(
                () => SerialCommunication.ReadHarmonics(m_LastConfigurationPoint.FrameRevision, harmonicCount, phase, iharmi, iharmu, harmq, harmp, harmAngUI, harmAngI, harmAngU, harmAmpI, harmAmpU),
                () => _virtualReadHarmonics.ReadHarmonics(phase, harmonicCount, iharmi, iharmu, harmq, harmp, harmAngUI, harmAngI, harmAngU, harmAmpI, harmAmpU));
        }

        public virtual ReadPhasesResult ReadPhases(bool isPhaseL1, bool isPhaseL2, bool isPhaseL3, bool isPhaseN, bool isPhaseTotal)
        {
            // The virtual phase data is computed before VirtualModuleExecutor runs, so it is built
            // even when the device is read.
            return this.VirtualModuleExecutor(
                () =>SerialCommunication.ReadPhases(isPhaseL1, isPhaseL2, isPhaseL3, isPhaseN, isPhaseTotal),
                _virtualReadPhases.ReadPhases(isPhaseL1, isPhaseL2, isPhaseL3, isPhaseN, isPhaseTotal, _virtualReadHarmonics)
                );
        }
        
        public ReadAccessoriesResult ReadAccessories()
        {
            return SerialCommunication.ReadAccessories();
        }

        private readonly VirtualConfigurationPoint _virtualConfigurationPoint = new VirtualConfigurationPoint();

        /// <summary>
        /// The same instance is handed to both virtual readers in the constructor and is the one
        /// that GetFakeValue and SetFakeValue access.
        /// </summary>
        private readonly Devices.Products.Major.PQM.Virtual.EditVirtualReadPhases _pqmFakeDataCollection = new Devices.Products.Major.PQM.Virtual.EditVirtualReadPhases();
        private readonly VirtualReadPhases _virtualReadPhases;
        private readonly VirtualReadHarmonics _virtualReadHarmonics;


        public virtual ConfigurationPoint GetConfigurationPoint(byte PointNumber)
        {
            // The virtual point is fetched eagerly as an argument. Either way the result is cached
            // in m_LastConfigurationPoint for ReadHarmonics.
            var result = this.VirtualModuleExecutor(() => SerialCommunication.GetConfigurationPoint(PointNumber), _virtualConfigurationPoint.GetConfigurationPoint(PointNumber));
            m_LastConfigurationPoint = result;
            return result;
        }

        public Status GetStatus()
        {
            return SerialCommunication.GetStatus();
        }

        public virtual void SetConfigurationPoint(ConfigurationPoint configurationPoint)
        {
            // Here the virtual setter is wrapped in a lambda, so it runs only when
            // VirtualModuleExecutor calls it.
            this.VirtualModuleExecutor(
                () => SerialCommunication.SetConfigurationPoint(configurationPoint),
                () => _virtualConfigurationPoint.SetConfigurationPoint(configurationPoint));
        }

        public float GetFakeValue(PqmFakeData fake)
        {
            return _pqmFakeDataCollection.GetFakeValue(fake);
        }

        public void SetFakeValue(PqmFakeData fake, float value)
        {
            _pqmFakeDataCollection.SetFakeValue(fake, value);
        }

        public void ControlRegistrationState(byte pointNumber, RegistrationStateEnum state)
        {
            SerialCommunication.ControlRegistrationState(pointNumber, state);
        }

        public void SetCalibrationChannel(CalibrationChannelDecoder calibrationChannelDecoder)
        {
            // Only the decoder's Index is sent to the device.
            SerialCommunication.SetCalibrationChannel(calibrationChannelDecoder.Index);
        }

        public void EnterCalibration()
        {
            SerialCommunication.EnterCalibration();
        }

        public string ObtainVersionModuleWifi()
        {
            return SerialCommunication.ObtainVersionModuleWifi();
        }

        public float MeasureCalibrationParameter(MeasureChannelEnum measureChannel)
        {
            // The channel enum is cast to byte, so its numeric value is what the device receives.
            return SerialCommunication.MeasureCalibrationParameter((byte)measureChannel);
        }

        protected PQMMap PQMMap { get; set; }

        public void SoftwareUpdateFromCard()
        {
            SerialCommunication.SoftwareUpdateFromCard();
        }

        /// <summary>
        /// Splits the device's identification string at fixed positions: characters 0 to 7 are the
        /// name, 8 to 16 the version and 17 to 22 the serial number. The reply needs at least 23
        /// characters. A shorter one throws ArgumentOutOfRangeException, which the filter does not
        /// catch.
        /// </summary>
        private DeviceDiscoveryResult ObtainDeviceDiscoveryParametersReal()
        {
            var result = new DeviceDiscoveryResult();

            try
            {
                // Set to true before the exchange, then cleared in the catch, so it stays true
                // only when every step succeeds.
                result.OperationResult = true;
                result.DeviceName = SerialCommunication.ObtainDeviceName();
                result.SoftwareVersion = result.DeviceName.Substring(8, 9);
                result.SerialNumber = result.DeviceName.Substring(17, 6);
                // The name is cut last, because the two Substring calls above need the full reply.
                result.DeviceName = result.DeviceName.Substring(0, 8);
            }
            catch (Exception e) when (
                e is InvalidPortSettingsException ||
                e is AnswerIncorrectException ||
                e is NoResponseException ||
                e is PortOperationException ||
                e is ArgumentNullException ||
                e is PortClosedException)
            {

                result.OperationResult = false;
                result.ErrorMessage = e.Message;
            }

            return result;
        }
    }
}
