/*
 * Drives a PQM701 meter over a serial link: it tests the port, searches for a working port, reads
 * the device name and serial number, and fetches measurement, configuration and calibration data.
 * Most methods pass the request on to SerialCommunication. The byte arrays that come back are
 * handed to a cached object's parsing method, so callers read results from the properties after
 * the matching Read or Load call returns. TestClosedController opens the port named in
 * ControllerSettings, asks for the device name, closes the port and records whether it is busy.
 * AutoDetectSettings repeats that test over every port in priority order until one succeeds. The
 * constructor fills a name-to-address table that GetMemoryLocation looks up.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Detection;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication.PQM;
using Telbetor.Devices.Properties;
using Telbetor.IO;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.SF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Telbetor.Devices.Products.Major.PQM.PQM701
{
    /// <summary>
    ///     Контроллер серийного порта для устройства PQM701.
    /// </summary>
    [ComponentDescription("CID_PQM701SerialController")]
    [ComponentDataStoragePlace(nameof(PQM701SerialController))]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Slow)]
    public class PQM701SerialController : SerialPortDeviceController<PQM701SerialPortCommunication, PQM701FrameBuilder, SerialPortDeviceControllerSettings>, IControllerTestability, ISettingsAutodetection, IDiscoverableDeviceController
    {
        #region Full fields & properties of сlass PQM701SerialController
        //---------------------------------------------------------------------------
        // Работаем с памятью устройства
        //---------------------------------------------------------------------------
        /// <summary>
        /// Словарь для работы с памятью устройства
        /// </summary>
        private Dictionary<string, ushort> m_DeviceParameterMemoryLocation;
        /// <summary>
        /// Словарь для работы с памятью устройства
        /// </summary>
        public Dictionary<string, ushort> DeviceParameterMemoryLocation => m_DeviceParameterMemoryLocation;
        //---------------------------------------------------------------------------
        // Мгновенные значения фазных наблюдений
        //---------------------------------------------------------------------------

        private PQM701PhaseActual m_PhaseActualL1;

        /// <summary>
        ///Получение данных для L1
        /// </summary>
        public PQM701PhaseActual PhaseActualL1 {
            get
            {
                return m_PhaseActualL1;
            }
            set
            {
                m_PhaseActualL1 = value;
            }
        }

        private PQM701PhaseActual m_PhaseActualL2;

        /// <summary>
        ///Получение данных для L2
        /// </summary>
        public PQM701PhaseActual PhaseActualL2
        {
            get
            {
                return m_PhaseActualL2;
            }
            set
            {
                m_PhaseActualL2 = value;
            }
        }

        private PQM701PhaseActual m_PhaseActualL3;

        /// <summary>
        ///Получение данных для L3
        /// </summary>
        public PQM701PhaseActual PhaseActualL3
        {
            get
            {
                return m_PhaseActualL3;
            }
            set
            {
                m_PhaseActualL3 = value;
            }
        }

        private PQM701PhaseActual m_PhaseActualNPe;

        /// <summary>
        ///Получение данных для N(pe)
        /// </summary>
        public PQM701PhaseActual PhaseActualNPE
        {
            get
            {
                return m_PhaseActualNPe;
            }
            set
            {
                m_PhaseActualNPe = value;
            }
        }

        /// <summary>
        /// The harmonic caches are created here, while the phase caches are created in the
        /// constructor; either way every cache exists before the first Read call. The Read methods
        /// fill whichever instance the field holds at that moment, so an object swapped in through
        /// the setter receives the next frame.
        /// </summary>
        private PQM701HarmonicActuall m_HarmonicL1  = new PQM701HarmonicActuall();

        /// <summary>
        ///Получение данных для гармоник L1
        /// </summary>
        public PQM701HarmonicActuall HarmonicL1
        {
            get
            {
                return m_HarmonicL1;
            }
            set
            {
                m_HarmonicL1 = value;
            }
        }

        private PQM701HarmonicActuall m_HarmonicL2 = new PQM701HarmonicActuall();

        /// <summary>
        ///Получение данных для гармоник L2
        /// </summary>
        public PQM701HarmonicActuall HarmonicL2
        {
            get
            {
                return m_HarmonicL2;
            }
            set
            {
                m_HarmonicL2 = value;
            }
        }

        private PQM701HarmonicActuall m_HarmonicL3 = new PQM701HarmonicActuall();

        /// <summary>
        ///Получение данных для гармоник L3
        /// </summary>
        public PQM701HarmonicActuall HarmonicL3
        {
            get
            {
                return m_HarmonicL3;
            }
            set
            {
                m_HarmonicL3 = value;
            }
        }

        private PQM701HarmonicActuall m_HarmonicNPe  = new PQM701HarmonicActuall();

        /// <summary>
        ///Получение данных для гармоник N(pe)
        /// </summary>
        public PQM701HarmonicActuall HarmonicNPe
        {
            get
            {
                return m_HarmonicNPe;
            }
            set
            {
                m_HarmonicNPe = value;
            }
        }

        /// <summary>
        /// Shared by all the type-0 frame reads: ReadPhaseL1, L2, L3, NPe and ReadAllSystemActual
        /// each overwrite it. Its contents therefore reflect the most recent of those reads,
        /// whichever channel that was.
        /// </summary>
        private PQM701AllSystemActuall m_AllSystemActuall;

        /// <summary>
        ///Получение данных для всей системы
        /// </summary>
        public PQM701AllSystemActuall AllSystemActuall
        {
            get
            {
                return m_AllSystemActuall;
            }
            set
            {
                m_AllSystemActuall = value;
            }
        }

        /// <summary>
        /// LoadConfigurationPoint fills this object and SaveConfigurationPoint serialises it
        /// through ChangeFrame. Edits made to it between those two calls are what gets written to
        /// the device.
        /// </summary>
        private PQM701CofigurationPoint m_ActualConfigurationPoint;

        /// <summary>
        ///Получение данных для конфигурации
        /// </summary>
        public PQM701CofigurationPoint ActualConfigurationPoint
        {
            get
            {
                return m_ActualConfigurationPoint;
            }
            set
            {
                m_ActualConfigurationPoint = value;
            }
        }
        //---------------------------------------------------------------------------
        #endregion
        public PQM701SerialController()
        {
            //Регистры устройства
            PQMMap = new PQMMap(200);
            //Словарь уставок
            m_DeviceParameterMemoryLocation = new Dictionary<string, ushort>();
            //Получение мгновенных фазных данных для L1
            m_PhaseActualL1 = new PQM701PhaseActual();
            //Получение мгновенных фазных данных для L2
            m_PhaseActualL2 = new PQM701PhaseActual();
            //Получение мгновенных фазных данных для L3
            m_PhaseActualL3 = new PQM701PhaseActual();
            //Получение мгновенных фазных данных для NPE
            m_PhaseActualNPe = new PQM701PhaseActual();
            //Получение данных всей системы
            m_AllSystemActuall = new PQM701AllSystemActuall();
            //Данные для конфигурации
            m_ActualConfigurationPoint = new PQM701CofigurationPoint();

            //Работаем с калибровочные значения
            DeviceParameterMemoryLocation.Add("coef.a.l1", 0x0000);
            // Addresses step by 4, so each entry spans 4 bytes. For example coef.a.l2 = 2 × 8 =
            // 0x0008, since each channel takes one A/B pair of 8 bytes. The 34 entries run from
            // 0x0000 to 0x0087, or 136 bytes. Dictionary.Add throws ArgumentException if a name
            // repeats, so a duplicate key fails at construction.
            DeviceParameterMemoryLocation.Add("coef.b.l1", 0x0004);
            DeviceParameterMemoryLocation.Add("coef.a.l2", 0x0008);
            DeviceParameterMemoryLocation.Add("coef.b.l2", 0x000C);
            DeviceParameterMemoryLocation.Add("coef.a.l3", 0x0010);
            DeviceParameterMemoryLocation.Add("coef.b.l3", 0x0014);
            DeviceParameterMemoryLocation.Add("coef.a.pe", 0x0018);
            DeviceParameterMemoryLocation.Add("coef.b.pe", 0x001C);
            DeviceParameterMemoryLocation.Add("coef.a.i1.f", 0x0020);
            DeviceParameterMemoryLocation.Add("coef.b.i1.f", 0x0024);
            DeviceParameterMemoryLocation.Add("coef.a.i2.f", 0x0028);
            DeviceParameterMemoryLocation.Add("coef.b.i2.f", 0x002C);
            DeviceParameterMemoryLocation.Add("coef.a.i3.f", 0x0030);
            DeviceParameterMemoryLocation.Add("coef.b.i3.f", 0x0034);
            DeviceParameterMemoryLocation.Add("coef.a.i4.f", 0x0038);
            DeviceParameterMemoryLocation.Add("coef.b.i4.f", 0x003C);
            DeviceParameterMemoryLocation.Add("coef.a.i1.h", 0x0040);
            DeviceParameterMemoryLocation.Add("coef.b.i1.h", 0x0044);
            DeviceParameterMemoryLocation.Add("coef.a.i2.h", 0x0048);
            DeviceParameterMemoryLocation.Add("coef.b.i2.h", 0x004C);
            DeviceParameterMemoryLocation.Add("coef.a.i3.h", 0x0050);
            DeviceParameterMemoryLocation.Add("coef.b.i3.h", 0x0054);
            DeviceParameterMemoryLocation.Add("coef.a.i4.h", 0x0058);
            DeviceParameterMemoryLocation.Add("coef.b.i4.h", 0x005C);
            // The PROBE entries continue the same 4-byte sequence straight after the current
            // coefficients, with no gap.
            DeviceParameterMemoryLocation.Add("PROBE_F_A", 0x0060);
            DeviceParameterMemoryLocation.Add("PROBE_F_B", 0x0064);
            DeviceParameterMemoryLocation.Add("PROBE_C4_A", 0x0068);
            DeviceParameterMemoryLocation.Add("PROBE_C4_B", 0x006C);
            DeviceParameterMemoryLocation.Add("PROBE_C5_A", 0x0070);
            DeviceParameterMemoryLocation.Add("PROBE_C5_B", 0x0074);
            DeviceParameterMemoryLocation.Add("PROBE_C6_A", 0x0078);
            DeviceParameterMemoryLocation.Add("PROBE_C6_B", 0x007C);
            // The battery pair comes last. CoeffABattery and CoeffBBattery return exactly these
            // two names, so GetMemoryLocation(CoeffABattery) yields 0x0080.
            DeviceParameterMemoryLocation.Add("coef.a.bat", 0x0080);
            DeviceParameterMemoryLocation.Add("coef.b.bat", 0x0084);


        }

        #region Overrides of DeviceController

        #region Implementation of IControllerTestability

        /// <summary>
        ///     Выполнить проверку закрытого интерфейса с устройством.
        /// </summary>
        /// <returns>Результат проверки.</returns>
        public ControllerTestResult TestClosedController()
        {
            var result = new ControllerTestResult();
            try
            {
                // The settings name is applied before initialization, so the test runs against the
                // configured port. AutoDetectSettings relies on this by changing
                // ControllerSettings.PortName before each call.
                SerialPort.PortName = ControllerSettings.PortName;
                // The result is the initialization outcome. A successful initialization with an
                // empty name reply still gives true with no message, whereas TestOpenedController
                // treats that case as failure.
                result.TestResult = InitializeSerialPort();
                if (result.TestResult)
                {
                    var deviceName = SerialCommunication.ObtainDeviceName();
                    if (deviceName.Length > 0)
                    {
                        result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.M_ConnectionSetWith, deviceName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, from initialization or from the name query, becomes a false
                // result carrying its message instead of propagating.
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }
            // Runs after the catch, so the port is closed on both success and failure. The port is
            // left closed as it was before the test.
            if (SerialPort.IsOpen) { SerialPort.Close(); }
            // Records this port as busy for this device only when the test passed.
            // AutoDetectSettings reads these records through GetBusyPortName and GetBusyPortsNames
            // to order its search.
            SerialPort.SetBusyPortName(this.Device.Name, SerialPort.PortName, result.TestResult);
            return result;
        }

        /// <summary>
        ///     Выполнить проверку открытого интерфейса с устройством.
        /// </summary>
        /// <returns>Результат проверки.</returns>
        public ControllerTestResult TestOpenedController()
        {
            var result = new ControllerTestResult();
            try
            {
                // The port is neither initialized nor closed here; the exchange runs on whatever
                // port state is current.
                var deviceName = SerialCommunication.ObtainDeviceName();
                if (deviceName.Length > 0)
                {
                    result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.M_ConnectionSetWith, deviceName);
                }
                // Success is defined by a non-empty message, which is set only when the device
                // returned a non-empty name.
                result.TestResult = result.TestMessage.Length > 0;
            }
            catch (Exception ex)
            {
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }
            SerialPort.SetBusyPortName(this.Device.Name, SerialPort.PortName, result.TestResult);
            return result;
        }

        /// <summary>
        ///     Выполнить проверку закрытого интерфейса с устройством в отдельном потоке.
        /// </summary>
        /// <returns>Результат проверки.</returns>
        public ControllerTestResult TestClosedControllerInBackground()
        {
            var result = new ControllerTestResult();
            // The lambda replaces the captured local and returns null as its own result, so the
            // test result travels through the closure. The value returned is the test's result
            // only once Run has completed the procedure; before that it is the fresh default
            // instance.
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                result = TestClosedController();
                return null;
            }), Resources.M_TestingDeviceControllerSettings);
            return result;
        }

        /// <summary>
        ///     Выполнить проверку открытого интерфейса с устройством в отдельном потоке.
        /// </summary>
        /// <returns>Результат проверки.</returns>
        public ControllerTestResult TestOpenedControllerInBackground()
        {
            var result = new ControllerTestResult();
            // Same closure pattern as TestClosedControllerInBackground, wrapping the test of the
            // already opened interface.
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                result = TestOpenedController();
                return null;
            }), Resources.M_TestingDeviceControllerSettings);
            return result;
        }

        #endregion

        

        #region Implementation of ISettingsAutodetection

        /// <summary>
        ///     Выполнить автоопределения настроек интерфейса с устройством.
        /// </summary>
        /// <param name="worker">The worker that is performing the task</param>
        /// <returns>true - автоопределения настроек выполнены; false - автоопределения настроек не выполнены.</returns>
        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            // Starts as true so the search still runs when the port is already closed.
            bool result = true;
            // Закрыть открытый порт.
            if (SerialPort.IsOpen)
            {
                // If closing fails, the search is skipped and false is returned with
                // ControllerSettings left untouched.
                result = SerialPort.Close();
            }
            if (result)
            {
                Dictionary<string, string> portNamesWithDescriptions = SerialPortHelpers.GetPortNamesWithDescription();
                // The counter is 1-based, so the first report reads 1 of N.
                int progress = 1;
                int progressMax = SerialPortHelpers.GetPortNames().Count();
                string currentPortName = ControllerSettings.PortName;
                // Matches a run of capital letters at the start of the name or after a non-word
                // character. For a device named PQM701, Regex.Match returns the first such run,
                // PQM.
                string pattern = @"(^|\W)[A-Z]+";
                string shortDeviceName = Regex.Match(Device.Name, pattern).Value;
                // Selects ports whose description contains the short name. DefaultIfEmpty leaves a
                // single empty string when none match, and that matches no real port name. If the
                // regex found nothing, the short name is empty and Contains is true for every
                // description, so all ports share priority 0.
                string[] portsWithDeviceName = portNamesWithDescriptions.Where(x => x.Value.Contains(shortDeviceName)).Select(x => x.Key).DefaultIfEmpty(string.Empty).ToArray();
                // Для получения очередности перебора устройств отфильтровать данные, полученные из интерфейса программы.
                string occupiedPortName = SerialPort.GetBusyPortsName(Device.Name);
                // Ports held by other devices. The current settings port and this device's own
                // recorded port are excluded, so they are not pushed to the end.
                List<string> busyPortNames = SerialPort.GetBusyPortsNames().Where(port => port != currentPortName && port != occupiedPortName).ToList();
                // Sort keys are 0 for a description match, 1 for the current settings port, 2 for
                // any other port and 3 for a port busy with another device. OrderBy is stable, so
                // equal keys keep the enumeration order. Example: COM1 busy elsewhere, COM3
                // current and COM5 matching are tried as COM5, COM3, COM1.
                IOrderedEnumerable<string> sortedPortNames = SerialPortHelpers.GetPortNames().OrderBy(x => portsWithDeviceName.Contains(x) ? 0 : x == currentPortName ? 1 : busyPortNames.Contains(x) ? 3 : 2);
                // Reset so that an empty port list ends with false.
                result = false;
                foreach (var portName in sortedPortNames)
                {
                    if (!worker.CancellationPending)
                    {
                        // Integer percentage. With three ports the reports are 33, 66 and 100,
                        // each with a label such as COM5, [1/3].
                        worker.ReportProgress(progress * 100 / progressMax, $"{portName}, [{progress}/{progressMax}]");
                        progress++;
                        try
                        {
                            // Changing the setting is what points TestClosedController at this
                            // port. The first port that passes ends the loop.
                            ControllerSettings.PortName = portName;
                            result = TestClosedController().TestResult;
                            if (result)
                            {
                                break;
                            }
                        }
                        catch (Exception)
                        {
                            // A failure on one port does not stop the scan; the loop moves on to
                            // the next port.
                            result = false;
                        }
                    }
                    else
                    {
                        // Cancellation ends the scan as a failure, and the original port name is
                        // restored below.
                        result = false;
                        break;
                    }
                }
                if (result)
                {
                    // On success SerialPort.PortName still holds the port that
                    // TestClosedController just tested, so that port is kept.
                    ControllerSettings.PortName = SerialPort.PortName;
                }
                else
                {
                    // Any failure or cancellation puts back the port name that was configured
                    // before the search.
                    ControllerSettings.PortName = currentPortName;
                }
            }
            return result;
        }

        #endregion

        #region Implementation of IDiscoverableDeviceController

        /// <summary>
        ///     Получить дополнительную информацию об устройстве.
        /// </summary>
        /// <returns>Дополнительная информация об устройстве.</returns>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {

            var result = new DeviceDiscoveryResult();
            try
            {
                // Despite its name, this holds the index of the first space in the device name
                // reply.
                var fullDeviceName = -1;
                result.OperationResult = true;
                result.DeviceName = SerialCommunication.ObtainDeviceName();
                // ObtainSerialNumber sends PIN 0 before reading, so discovery also performs that
                // PIN exchange.
                result.SerialNumber = ObtainSerialNumber();
                // For a reply "AB CD" the index is 2, giving DeviceName "AB" and SoftwareVersion
                // "CD".
                fullDeviceName = result.DeviceName.IndexOf(' ');
                // With no space (index -1), or a space at index 0, the whole reply stays in
                // DeviceName and SoftwareVersion is not set.
                if (fullDeviceName > 0)
                {
                    result.SoftwareVersion = result.DeviceName.Substring(fullDeviceName + 1);
                    result.DeviceName = result.DeviceName.Substring(0, fullDeviceName);
                }
            }
            catch (Exception ex)
            {
                // OperationResult was set to true up front and is reset on any exception. Fields
                // filled before the exception keep their values.
                result.OperationResult = false;
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        ///     Получить дополнительную информацию об устройстве в отдельном потоке.
        /// </summary>
        /// <returns>Дополнительная информация об устройстве.</returns>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            var result = new DeviceDiscoveryResult();
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                result = ObtainDeviceDiscoveryParameters();
                return null;
            }), Resources.M_GettingDeviceAdditionalInformations);
            return result;
        }

        /// <summary>
        ///     Получить наименование устройства.
        /// </summary>
        /// <returns>Наименование устройства.</returns>
        public string ObtainDeviceName()
        {
            return SerialCommunication.ObtainDeviceName();
        }

        #endregion

        /// <summary>
        ///     Получить адрес параметра в памяти устройства.
        /// </summary>
        /// <param name="parameterName">Имя параметра.</param>
        /// <returns>Адрес параметра в памяти устройства.</returns>
        public ushort GetMemoryLocation(string parameterName)
        {
            // An unknown name throws instead of returning 0, because 0 is a real address
            // (coef.a.l1). A null name makes TryGetValue throw ArgumentNullException.
            ushort location = 0;
            if (!DeviceParameterMemoryLocation.TryGetValue(parameterName, out location))
            {
                throw new ArgumentException(Resources.M_InvalidDeviceParameterName, nameof(parameterName));
            }
            return location;
        }

        #region Implementation of ICommunicationControlBlockImporter

        /// <summary>
        ///     Импортировать конфигурационный блок связи из устройства в COM-порт.
        /// </summary>
        /// <returns>true - конфигурационный блок связи импортирован; иначе - false.</returns>
        public override bool ConfigureSerialPortInitialParameters()
        {
            // If importing the current port properties fails, nothing is changed and false is
            // returned.
            if (SerialPort.ImportPortProperties())
            {
                // The control block and timeouts are edited here and only take effect once
                // SetDeviceControlBlock, SetTimeouts and SetPortProperties have run below.
                var deviceControlBlock = SerialPort.DeviceControlBlock;
                var timeouts = SerialPort.Timeouts;
                // Sets 921600 baud, 8 data bits, even parity and one stop bit, with CTS, DSR and
                // XON/XOFF flow control all off.
                deviceControlBlock.BaudRate = Baudrate.Bauds921600;
                deviceControlBlock.Parity = Parity.Even;
                deviceControlBlock.StopBits = StopBits.One;
                deviceControlBlock.ByteSize = 8;
                deviceControlBlock.EofCharacter = 0xC8;
                deviceControlBlock.OutXCtsFlow = false;
                deviceControlBlock.OutXDsrFlow = false;
                deviceControlBlock.InX = false;
                deviceControlBlock.OutX = false;
                // With zero multipliers the total read and write limits are fixed per call, 400 ms
                // and 100 ms, whatever the byte count.
                timeouts.ReadIntervalTimeout = 0;
                timeouts.ReadTotalTimeoutConstant = 400;
                timeouts.ReadTotalTimeoutMultiplier = 0;
                timeouts.WriteTotalTimeoutConstant = 100;
                timeouts.WriteTotalTimeoutMultiplier = 0;
                SerialPort.SetDeviceControlBlock(deviceControlBlock);
                SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
                SerialPort.Purge(true, true, true, true);
                if (SerialPort.SetPortProperties())
                {
                    return true;
                }
                else
                {
                    // A failure to apply the properties throws, while a failure to import them
                    // returns false. RestartConnection turns that false into
                    // CannotOpenSerialPortException.
                    throw new InvalidPortSettingsException();
                }
            }
            return false;
        }

        #endregion

        #region Implementation of ISerialNumberProducer

        /// <summary>
        ///     Получить серийный номер устройства.
        /// </summary>
        /// <returns>Серийный номер устройства.</returns>
        public string ObtainSerialNumber()
        {
            // PIN 0 is sent before every serial-number request.
            SerialCommunication.EnterPin(0x00);
            int number = SerialCommunication.GetSerialNumber();
            // The "d" format gives plain decimal digits with no separators; 12345 becomes "12345"
            // and a negative value keeps its minus sign.
            return string.Format(CultureInfo.InvariantCulture, "{0:d}", number);
        }
        #endregion

        /// <summary>
        /// Подтверждение входа под пин-кодом.
        /// </summary>
        public void EnterPIN(int pin)
        {
            SerialCommunication.EnterPin(pin);
        }

        /// <summary>
        /// Закрыть соединение с прибором.
        /// </summary>
        public void CloseConnection()
        {
            SerialCommunication.CloseConnection();
        }

        /// <summary>
        /// Возобновить соединение с прибором.
        /// </summary>
        public void RestartConnection()
        {
            SerialCommunication.RestartConnection();
            // The port is reconfigured after the restart. An import failure becomes
            // CannotOpenSerialPortException, and InvalidPortSettingsException from applying the
            // settings propagates unchanged.
            if (!ConfigureSerialPortInitialParameters())
            {
                throw new CannotOpenSerialPortException();
            }
        }

        /// <summary>
        /// Считывает фазу L1 для гармоник
        /// </summary>
        public void ReadHarmonicL1()
        {
            // Both buffers are replaced by the out arguments, so their sizes of 1400 and 104 are
            // not enforced here.
            var data = new byte[1400];
            var arrayValueTemp = new byte[104];
            // Harmonic channel selectors are 0, 1, 2 and 3 for L1, L2, L3 and N(pe). Only the
            // first out array is parsed, as RMS values; the second is discarded.
            SerialCommunication.ReadFrameOdType1(0, out arrayValueTemp, out data);
            m_HarmonicL1.SetFromFrameValuesUrms(arrayValueTemp);
        }

        /// <summary>
        /// Считывает фазу L2 для гармоник
        /// </summary>
        public void ReadHarmonicL2()
        {
            var data = new byte[1400];
            var arrayValueTemp = new byte[104];
            // Selector 1 reads L2, with the same buffer handling as ReadHarmonicL1.
            SerialCommunication.ReadFrameOdType1(1, out arrayValueTemp, out data);
            m_HarmonicL2.SetFromFrameValuesUrms(arrayValueTemp);
        }

        /// <summary>
        /// Считывает фазу L3 для гармоник
        /// </summary>
        public void ReadHarmonicL3()
        {
            var data = new byte[1400];
            var arrayValueTemp = new byte[104];
            // Selector 2 reads L3, with the same buffer handling as ReadHarmonicL1.
            SerialCommunication.ReadFrameOdType1(2, out arrayValueTemp, out data);
            m_HarmonicL3.SetFromFrameValuesUrms(arrayValueTemp);
        }

        /// <summary>
        /// Считывает фазу N (или pE) для гармоник
        /// </summary>
        public void ReadHarmonicNPe()
        {
            var data = new byte[1400];
            var arrayValueTemp = new byte[104];
            // Selector 3 reads N(pe), with the same buffer handling as ReadHarmonicL1.
            SerialCommunication.ReadFrameOdType1(3, out arrayValueTemp, out data);
            m_HarmonicNPe.SetFromFrameValuesUrms(arrayValueTemp);
        }

        /// <summary>
        /// Считывает фазу L1
        /// </summary>
        public void ReadPhaseL1()
        {
            var data = new byte[104];
            var dataTemp = new byte[96];
            // Type-0 selectors are 1, 2, 4 and 8 for L1, L2, L3 and N(pe), and 0 in
            // ReadAllSystemActual, one distinct bit per phase. The first out array refreshes the
            // shared system values and the second fills the phase object.
            SerialCommunication.ReadFrameOdType0(1, out dataTemp, out data);
            AllSystemActuall.SetAllValues(dataTemp);
            PhaseActualL1.SetFromFrameValues(data);
        }

        /// <summary>
        /// Считывает фазу L2
        /// </summary>
        public void ReadPhaseL2()
        {
            var data = new byte[104];
            var dataTemp = new byte[96];
            // Selector 2 reads L2; as in every phase read, the system-wide cache is refreshed as
            // well.
            SerialCommunication.ReadFrameOdType0(2, out dataTemp, out data);
            AllSystemActuall.SetAllValues(dataTemp);
            PhaseActualL2.SetFromFrameValues(data);
        }

        /// <summary>
        /// Считывает фазу L3
        /// </summary>
        public void ReadPhaseL3()
        {
            var data = new byte[104];
            var dataTemp = new byte[96];
            // Selector 4 reads L3; as in every phase read, the system-wide cache is refreshed as
            // well.
            SerialCommunication.ReadFrameOdType0(4, out dataTemp, out data);
            AllSystemActuall.SetAllValues(dataTemp);
            PhaseActualL3.SetFromFrameValues(data);
        }

        /// <summary>
        /// Считывает фазу N (или pE)
        /// </summary>
        public void ReadPhaseNPe()
        {
            var data = new byte[104];
            var dataTemp = new byte[96];
            // Selector 8 reads N(pe); as in every phase read, the system-wide cache is refreshed
            // as well.
            SerialCommunication.ReadFrameOdType0(8, out dataTemp, out data);
            AllSystemActuall.SetAllValues(dataTemp);
            PhaseActualNPE.SetFromFrameValues(data);
        }

        /// <summary>
        /// Считывает всю систему
        /// </summary>
        public void ReadAllSystemActual()
        {
            var data = new byte[104];
            var dataTemp = new byte[96];
            // Selector 0 refreshes only the system-wide values; the phase-specific array is
            // discarded.
            SerialCommunication.ReadFrameOdType0(00, out dataTemp, out data);
            AllSystemActuall.SetAllValues(dataTemp);
        }

        /// <summary>
        /// Загружаем номер конфигураций.
        /// </summary>
        public void LoadConfigurationPoint(byte numberPoint)
        {
            // The 988-byte buffer is replaced by the out argument. The parsed result replaces the
            // cached configuration that SaveConfigurationPoint later sends.
            var data = new byte[988];
            SerialCommunication.LoadConfigurationPoint(numberPoint, out data);
            m_ActualConfigurationPoint.SetAllValues(data);
        }

        /// <summary>
        /// Сохраняем номер конфигураций.
        /// </summary>
        public void SaveConfigurationPoint()
        {
            // No configuration number is passed; whatever ChangeFrame builds from the cached
            // object is what gets sent.
            SerialCommunication.SaveConfigurationPoint(m_ActualConfigurationPoint.ChangeFrame());
        }

        /// <summary>
        /// Запуск или остановка регистрации для выбранной конфигурации.
        /// </summary>
        public void ChangeConfigurationPoint(byte configurationPoint)
        {
            // The second argument is always 0 here; only the configuration number varies.
            SerialCommunication.StartStopLogging(configurationPoint, 0);
        }

        /// <summary>
        /// Вход в калибровку.
        /// </summary>
        public void EnterCalibration()
        {
            SerialCommunication.EnterCalibration();
        }

        /// <summary>
        /// Чтение коэффициентов калибровки из прибора.
        /// </summary>
        public byte[] LoadCoefficients()
        {
            return SerialCommunication.LoadCoefficients();
        }
        /// <summary>
        /// Загрузка коэффициентов калибровки в прибор
        /// </summary>
        public void WriteCoefficients(byte[] coefficients)
        {
            // Exactly 140 bytes are required, otherwise the method throws before anything is sent.
            // A null array throws NullReferenceException when its length is read.
            if (coefficients.Length != 140) throw new ArgumentOutOfRangeException();

            SerialCommunication.WriteCoefficients(coefficients);
        }

        /// <summary>
        /// Установка выбранного канала.
        /// </summary>
        public void SetCalibrationChannel(byte calibrationChannel)
        {
            SerialCommunication.SetCalibrationChannel(calibrationChannel);
        }

        /// <summary>
        /// Запрос измеряемой величины
        /// </summary>
        public float MeasureCalibrationParameters(byte measureChannel)
        {
            return SerialCommunication.MeasureCalibrationParameters(measureChannel);
        }

        /// <summary>
        /// Получение напряжения питания прибора (в отсчётах 16 бит АЦП, 0...65535).
        /// </summary>
        public virtual float GetSupplyVoltageBit()
        {
            // Uses a fixed measurement channel through MeasureCalibrationParameters. The method is
            // virtual, so a derived controller can choose another channel.
            return MeasureCalibrationParameters(0x42);
        }

        /// <summary>
        /// Метод проверки питания.
        /// </summary>
        public virtual CheckSupplyResult CheckSupply()
        {
            var supplyVoltage = double.NaN;
            CheckStateResult checkStateResult;
            try
            {
                // Any failure of the state query yields a result with NaN voltage rather than an
                // exception.
                checkStateResult = CheckPqmState();
            }
            catch (Exception)
            {
                return new CheckSupplyResult(MinimalSupplyVoltage, WarningSupplyVoltage, MaximalSupplyVoltage, double.NaN);
            }
            supplyVoltage = checkStateResult.SupplyVoltage;
            // Readings below 0.1 count as no reading; 0.05 gives NaN, while 4.2 is passed on with
            // the limits 3.8, 4 and 5. A NaN reading fails this comparison and is passed on as NaN
            // anyway.
            if (supplyVoltage < 0.1)
            {
                return new CheckSupplyResult(MinimalSupplyVoltage, WarningSupplyVoltage, MaximalSupplyVoltage, double.NaN);
            }
            return new CheckSupplyResult(MinimalSupplyVoltage, WarningSupplyVoltage, MaximalSupplyVoltage, supplyVoltage);
        }

        /// <summary>
        /// Limits are given on the same scale as CheckStateResult.SupplyVoltage and are put into
        /// every CheckSupplyResult. They are virtual so derived controllers can change them.
        /// </summary>
        public virtual double MinimalSupplyVoltage => 3.8;

        public virtual double WarningSupplyVoltage => 4;

        public virtual double MaximalSupplyVoltage => 5;

        /// <summary>
        /// Must match a key added in the constructor, or GetMemoryLocation throws ArgumentException
        /// for it.
        /// </summary>
        public virtual string CoeffABattery => "coef.a.bat";

        public virtual string CoeffBBattery => "coef.b.bat";

        /// <summary>
        /// Проверка состояния прибора.
        /// </summary>
        public CheckStateResult CheckPqmState()
        {
            return SerialCommunication.CheckPqmState();
        }

        /// <summary>
        /// Created once in the constructor with the argument 200. It is protected so that derived
        /// controllers can reach it.
        /// </summary>
        protected PQMMap PQMMap { get; set; }

        #endregion
    }
}
