/*
 * Drives a multimeter over a serial port: it sets fixed framing and timeouts, probes and
 * auto-detects the port, and carries out the IMultimeterFunctionality measurement and mode calls.
 * The probing methods ask SerialCommunication for identification, version and serial number. They
 * turn the listed exception types into a failed ControllerTestResult or DeviceDiscoveryResult and
 * report the outcome through SetBusyPortName. AutoDetectSettings rewrites
 * ControllerSettings.PortName for each candidate port and calls TestClosedController, restoring
 * the old name when no port passes. Measurement and mode methods first query the selected function
 * and switch only when its token is missing. They run their device traffic inside
 * BackgroundProcedureController.Run and pass results out through captured locals.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.Multimeter.Agilent;

[ComponentDataStoragePlace("Agilent")]
[ComponentDescription("CID_AgilentSerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.FOR_COMMAND)]
public class AgilentSerialController :
    SerialPortDeviceController<AgilentSerialCommunication, AgilentFrameBuilder,
        SerialPortDeviceControllerSettings>, IMultimeterFunctionality, ISettingsAutodetection, IControllerTestability,
    IDiscoverableDeviceController, ISecureDevice
{
    /// <summary>
    /// Обновляет настройки последовательного порта: скорость обмена, ...
    /// конфигурирует Таймауты по умолчанию
    /// </summary>
    public override bool ConfigureSerialPortInitialParameters()
    {
        // The port's current properties are loaded first. If that fails, the method returns false
        // without changing anything, so only a failure at the final commit is reported by
        // exception.
        if (!SerialPort.ImportPortProperties())
            return false;

        DeviceControlBlock deviceControlBlock = SerialPort.DeviceControlBlock;
        CommunicationTimeouts timeouts = SerialPort.Timeouts;
            
        // Fixed link framing: 9600 baud, 8 data bits, no parity and two stop bits, with RTS held
        // off and DTR asserted.
        deviceControlBlock.BaudRate = Baudrate.Bauds9600;
        deviceControlBlock.Parity = Parity.None;
        deviceControlBlock.StopBits = StopBits.TwoStopBits;
        deviceControlBlock.ByteSize = 8;
        deviceControlBlock.EofCharacter = 200;
        deviceControlBlock.RtsControl = RtsControl.Disable;
        deviceControlBlock.DtrControl = DtrControl.Enable;

        // These fields mirror the Win32 timeout scheme, where a read of n bytes may take 30·n +
        // 100 in total, with at most 30 between bytes. For example, a 20-byte reply has a budget
        // of 30·20 + 100 = 700.
        timeouts.ReadIntervalTimeout = 30;
        timeouts.ReadTotalTimeoutMultiplier = 30;
        timeouts.ReadTotalTimeoutConstant = 100;
        timeouts.WriteTotalTimeoutMultiplier = 30;
        timeouts.WriteTotalTimeoutConstant = 100;

        // Changes are applied in this order: control block, then timeouts (keeping the port's
        // existing Delays), then purge, then the SetPortProperties commit, which throws
        // InvalidPortSettingsException instead of returning false.
        SerialPort.SetDeviceControlBlock(deviceControlBlock);
        SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
        SerialPort.Purge(true,true,true,true);

        if (!this.SerialPort.SetPortProperties()) throw new InvalidPortSettingsException();

        return true;
    }

    public AgilentSerialController()
    {
        // Only assigns the schema image resource; the constructor does no port work.
        SchemaImage = Resources.I_AgilentSchemaImage;
    }

    #region Реализация ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController

    /// <summary>
    /// Проверяет открытый последовательный порт 
    /// </summary>
    public ControllerTestResult TestOpenedController()
    {
        // Assumes the port is already open. The test passes only when identification and
        // serial-number replies are both non-empty, giving a message such as "<ConnectionSetWith>
        // ID VER [SN]". TestResult is then set from whether that message has text.
        ControllerTestResult controllerTestResult = new();

        try
        {
            string identificationResponse = SerialCommunication.CheckIdentification();
            // An empty identification reply skips the version and serial queries and leaves
            // TestResult at the ControllerTestResult default.
            if (identificationResponse.Length > 0)
            {
                string versionFrame = SerialCommunication.CheckVersion();
                string serialNumberFrame = SerialCommunication.CheckSerialNumber();
                //если серийный член не проходит - значит что то не так...
                if(serialNumberFrame.Length > 0)
                    controllerTestResult.TestMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2} [{3}]", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, identificationResponse, versionFrame, serialNumberFrame);

                controllerTestResult.TestResult = controllerTestResult.TestMessage.Length > 0;
            }

            // Runs whether or not identification returned text and returns the meter to local
            // mode. It is skipped only if an earlier query threw.
            SerialCommunication.SetLocalMode();
        }
        catch (AnswerIncorrectException ex)
        {
            // Each of the five caught exception types ends the test with its message and a false
            // result. Any other type escapes to the caller and skips the busy-port update below.
            controllerTestResult.TestMessage = ex.Message;
            controllerTestResult.TestResult = false;
        }
        catch (NoResponseException ex)
        {
            controllerTestResult.TestMessage = ex.Message;
            controllerTestResult.TestResult = false;
        }
        catch (PortOperationException ex)
        {
            controllerTestResult.TestMessage = ex.Message;
            controllerTestResult.TestResult = false;
        }
        catch (ArgumentNullException ex)
        {
            controllerTestResult.TestMessage = ex.Message;
            controllerTestResult.TestResult = false;
        }
        catch (PortClosedException ex)
        {
            controllerTestResult.TestMessage = ex.Message;
            controllerTestResult.TestResult = false;
        }


        // Passes the device name, port name and test outcome to SetBusyPortName.
        // AutoDetectSettings reads busy ports through GetBusyPortsName and GetBusyPortsNames.
        SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, controllerTestResult.TestResult);

        return controllerTestResult;

    }

    /// <summary>
    /// Проверяет параметры работы контроллера, который еще открыт не был не разу
    /// </summary>
    public ControllerTestResult TestClosedController()
    {
        ControllerTestResult controllerTestResult = new();

        try
        {
            // Tests from scratch: the port name is copied from ControllerSettings and
            // InitializeSerialPort opens the port. Queries are sent only if that returned true.
            SerialPort.PortName = ControllerSettings.PortName;
            controllerTestResult.TestResult = this.InitializeSerialPort() ;

            if (controllerTestResult.TestResult)
            {
                string identificationResponse = SerialCommunication.CheckIdentification();
                // The identification reply must contain HEWLETT, compared after upper-casing, so
                // any letter case matches. A device that answers with anything else fails even
                // though it responded.
                if (identificationResponse.ToUpper(System.Globalization.CultureInfo.CurrentCulture).Contains("HEWLETT"))
                {
                    string versionFrame = SerialCommunication.CheckVersion();
                    string serialNumberFrame = SerialCommunication.CheckSerialNumber();
                    //если серийный член не проходит - значит что то не так...
                    if (serialNumberFrame.Length > 0)
                    {
                        // The message format and the non-empty serial rule match
                        // TestOpenedController. Here, however, success is set explicitly rather
                        // than derived from the message.
                        controllerTestResult.TestMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2} [{3}]", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, identificationResponse, versionFrame, serialNumberFrame);
                        controllerTestResult.TestResult = true;
                    }
                    else
                        controllerTestResult.TestResult = false;
                }
                else
                    controllerTestResult.TestResult = false;

                // Local mode is restored only on the branch where the port was opened, after the
                // queries.
                SerialCommunication.SetLocalMode();
            }
        }
        catch (AnswerIncorrectException ex)
        {
            // The same five exception types as TestOpenedController become a false result with the
            // exception's message.
            controllerTestResult.TestMessage = ex.Message;
            controllerTestResult.TestResult = false;
        }
        catch (NoResponseException ex)
        {
            controllerTestResult.TestMessage = ex.Message;
            controllerTestResult.TestResult = false;
        }
        catch (PortOperationException ex)
        {
            controllerTestResult.TestMessage = ex.Message;
            controllerTestResult.TestResult = false;
        }
        catch (ArgumentNullException ex)
        {
            controllerTestResult.TestMessage = ex.Message;
            controllerTestResult.TestResult = false;
        }
        catch (PortClosedException ex)
        {
            controllerTestResult.TestMessage = ex.Message;
            controllerTestResult.TestResult = false;
        }


        // The port is closed whatever the outcome, so even a passing test leaves it closed.
        // AutoDetectSettings afterwards reads SerialPort.PortName, not the open state.
        if(SerialPort.IsOpen)
        {
            SerialPort.Close();
        }

        SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, controllerTestResult.TestResult);

        return controllerTestResult;
    }

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        // Collects the identification reply as DeviceName and then the serial number, using the
        // port as it currently stands.
        DeviceDiscoveryResult deviceDiscoveryResult = new();

        try
        {
            // OperationResult is set true before the call, so it stays true only if none of the
            // caught types is thrown. An empty reply still counts as success. PortClosedException
            // is not caught here and propagates.
            deviceDiscoveryResult.OperationResult = true;
            deviceDiscoveryResult.DeviceName = SerialCommunication.CheckIdentification();
        }
        catch (AnswerIncorrectException ex)
        {
            deviceDiscoveryResult.OperationResult = false;
            deviceDiscoveryResult.ErrorMessage = ex.Message;
        }
        catch (NoResponseException ex)
        {
            deviceDiscoveryResult.OperationResult = false;
            deviceDiscoveryResult.ErrorMessage = ex.Message;
        }
        catch (PortOperationException ex)
        {
            deviceDiscoveryResult.OperationResult = false;
            deviceDiscoveryResult.ErrorMessage = ex.Message;
        }
        catch (ArgumentNullException ex)
        {
            deviceDiscoveryResult.OperationResult = false;
            deviceDiscoveryResult.ErrorMessage = ex.Message;
        }

        // The serial number is requested only after identification succeeded. A failure here keeps
        // DeviceName but sets OperationResult false and overwrites ErrorMessage.
        if (deviceDiscoveryResult.OperationResult)
        {
            try
            {
                deviceDiscoveryResult.SerialNumber = SerialCommunication.CheckSerialNumber();
            }
            catch (AnswerIncorrectException ex)
            {
                deviceDiscoveryResult.OperationResult = false;
                deviceDiscoveryResult.ErrorMessage = ex.Message;
            }
            catch (NoResponseException ex)
            {
                deviceDiscoveryResult.OperationResult = false;
                deviceDiscoveryResult.ErrorMessage = ex.Message;
            }
            catch (PortOperationException ex)
            {
                deviceDiscoveryResult.OperationResult = false;
                deviceDiscoveryResult.ErrorMessage = ex.Message;
            }
            catch (ArgumentNullException ex)
            {
                deviceDiscoveryResult.OperationResult = false;
                deviceDiscoveryResult.ErrorMessage = ex.Message;
            }
        }

        return deviceDiscoveryResult;
    }

    /// <summary>
    /// Обнаруживает устройство и возвращает основные параметры
    /// </summary>
    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
    {
        // The lambda replaces the captured local. The value returned is the discovery result only
        // if Run has completed the procedure by the time it returns; otherwise it is this fresh,
        // empty result.
        DeviceDiscoveryResult result = new();
        BackgroundProcedureController.Run(() =>
        {
            result = ObtainDeviceDiscoveryParameters();
            return null;
        }, Resources.M_GettingDeviceAdditionalInformations);
        return result;
    }

    /// <summary>
    /// Sends the identification query directly, without the background wrapper or any exception
    /// handling.
    /// </summary>
    public string ObtainDeviceName() => SerialCommunication.CheckIdentification();

    public bool AutoDetectSettings(BackgroundWorker worker)
    {
        // An open port is closed first because each test reopens it through TestClosedController.
        // If closing fails, no port is scanned and false is returned.
        bool result = true;
        if (SerialPort.IsOpen)
            result = SerialPort.Close();


        int currentTry = 1;
        // The count of available port names feeds the progress display. With no ports the loop
        // never runs, so no division happens and the original port name is restored.
        int attemps = SerialPortHelpers.GetPortNames().Count();

        if (result)
        {
            string currentPortName = ControllerSettings.PortName;
            // This device's own busy port and the configured port are excluded from busyPortNames,
            // so neither is pushed to the back of the search.
            string occupiedPortName = SerialPort.GetBusyPortsName(Device.Name);

            var busyPortNames = SerialPort.GetBusyPortsNames()
                .Where(port => port != currentPortName && port != occupiedPortName)
                .ToList();

            // Reset so that an empty port list, or a loop that ends without a pass, gives false.
            result = false;

            // Search order is the configured port first, then ports not busy for other devices,
            // then ports busy for them. OrderBy is stable, so ties keep GetPortNames order.
            // Example: COM1..COM4 with COM3 configured and COM2 busy elsewhere is searched as
            // COM3, COM1, COM4, COM2.
            foreach (string port in SerialPortHelpers.GetPortNames().OrderBy(x => x == currentPortName ? 0 : (busyPortNames.Contains(x) ? 2 : 1)))
            {
                // Cancellation stops the search with false, which restores the original port name
                // below.
                if (worker.CancellationPending)
                {
                    result = false;
                    break;
                }

                string progressMessage = $"{port}, [{currentTry.ToString()}/{attemps.ToString()}]";
                // Integer percent of the attempt being started. With 3 ports the reports are
                // 1·100/3 = 33, 66 and 100.
                worker.ReportProgress(currentTry * 100 / attemps, progressMessage);
                currentTry++;

                try
                {
                    // TestClosedController takes the port from ControllerSettings, so the setting
                    // must change before each call. Each failing port is also reported with a
                    // false result to SetBusyPortName.
                    ControllerSettings.PortName = port;
                    result = TestClosedController().TestResult;

                    if (result)
                        break; // Найдено подходящее устройство, выходим из цикла
                }
                catch (AnswerIncorrectException)
                {
                    // These handlers matter only if a caught type escapes TestClosedController,
                    // whose own handlers do not enclose its close and busy-port steps. A failing
                    // port just moves the loop on.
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

            if (result)
            {
                // After a pass, SerialPort.PortName holds the port just tested, because
                // TestClosedController copied it from the setting.
                ControllerSettings.PortName = SerialPort.PortName; //Нашли новый, обновляем
            }
            else
            {
                // On failure or cancellation, the setting reverts to the port configured before
                // the search, undoing the per-attempt assignments.
                ControllerSettings.PortName = currentPortName; //Подходящего контроллера нет
            }
        }

        return result;
    }

    public ControllerTestResult TestClosedControllerInBackground()
    {
        // Same background pattern as ObtainDeviceDiscoveryParametersInBackground: the returned
        // object is the test result only if Run has completed the lambda by the time it returns.
        ControllerTestResult result = new();
        BackgroundProcedureController.Run(() =>
        {
            result = TestClosedController();
            return null;
        }, Resources.M_TestingDeviceControllerSettings);
        return result;
    }

    public ControllerTestResult TestOpenedControllerInBackground()
    {
        // Background counterpart of TestOpenedController, built like
        // TestClosedControllerInBackground with the same status message.
        ControllerTestResult result = new();
        BackgroundProcedureController.Run(() =>
        {
            result = TestOpenedController();
            return null;
        }, Resources.M_TestingDeviceControllerSettings);

        return result;
    }

    #endregion

    #region Implementation of IMultimeterFunctionality

    public double GetACVoltage(bool useAutoRange = true)
    {
        // NaN is returned when the function reply is empty, because no reading is then requested.
        double measurement = double.NaN;   
        // All device traffic for the reading runs inside BackgroundProcedureController.Run, with a
        // status line naming this controller. The value leaves the lambda through the captured
        // local.
        BackgroundProcedureController.Run(() =>
        {
            string mode = SerialCommunication.CheckFunctionSelected();
            if (mode.Length > 0)
            {
                // When the reported function lacks VOLT:AC, the dedicated GetVAC call supplies the
                // reading. Otherwise the meter is already in AC voltage and the generic
                // GetMeasurementValue is enough.
                if (mode.IndexOf("VOLT:AC", StringComparison.Ordinal) < 0)//Если оказались не в том режиме - переключаемся в нужный 
                {
                    measurement = SerialCommunication.GetVAC();
                }
                else
                {
                    measurement = SerialCommunication.GetMeasurementValue();
                }
            }
            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));

        return measurement;

    }

    public double GetACVoltage(MeasurementRate rate, bool useAutoRange = true)
    {
        return GetACVoltage(useAutoRange);
    }

    public double GetDCVoltage(bool useAutoRange = true)
    {
        // Same pattern as GetACVoltage, using the VOLT:DC token and GetVDC.
        double measurement = double.NaN;
        BackgroundProcedureController.Run(() =>
        {
            string mode = SerialCommunication.CheckFunctionSelected();

            if (mode.Length > 0)
            {
                if (mode.IndexOf("VOLT:DC", StringComparison.Ordinal) < 0)//Если оказались не в том режиме - переключаемся в нужный 
                {
                    measurement = SerialCommunication.GetVDC();
                }
                else
                {
                    measurement = SerialCommunication.GetMeasurementValue();
                }
            }
            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));

        return measurement;
    }

    public double GetDCVoltage(MeasurementRate rate, bool useAutoRange = true)
    {
        // Unlike the plain overload, switching and reading are separate steps. SetVDC is sent only
        // when VOLT:DC is missing, then SetRate applies the rate, then one generic read follows.
        double measurment = double.NaN;

        BackgroundProcedureController.Run(() =>
        {
            string mode = SerialCommunication.CheckFunctionSelected();

            if (mode.Length > 0)
            {
                if (mode.IndexOf("VOLT:DC", StringComparison.Ordinal) < 0)
                {
                    SerialCommunication.SetVDC();
                }

                // SetRate queries the function again, so it sees a switch made just above.
                SetRate(rate);
                measurment = SerialCommunication.GetMeasurementValue();
            }

            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));

        return measurment;
    }

    public double GetACCurrent(CurrentRangeEnum range)
    {
        // NaN stays the result when the function reply is empty.
        double measurment = double.NaN;

        BackgroundProcedureController.Run(() =>
        {
            string mode = SerialCommunication.CheckFunctionSelected();

            if (mode.Length > 0)
            {
                if (mode.IndexOf("CURR:AC", StringComparison.Ordinal) < 0)
                {
                    SerialCommunication.SetIAC();
                }
                
                // The range is sent on every call, even when no switch was needed, and always
                // before the read.
                SerialCommunication.SetIACRange(range);
                measurment = SerialCommunication.GetMeasurementValue();
            }

            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));

        return measurment;

    }

    public double GetDCCurrent(CurrentRangeEnum range)
    {
        // Mirrors GetACCurrent with the CURR:DC token, SetIDC and SetIDCRange.
        double measurment = double.NaN;

        BackgroundProcedureController.Run(() =>
        {
            string mode = SerialCommunication.CheckFunctionSelected();

            if (mode.Length > 0)
            {
                if (mode.IndexOf("CURR:DC", StringComparison.Ordinal) < 0)
                {
                    SerialCommunication.SetIDC();
                }

                SerialCommunication.SetIDCRange(range);
                measurment = SerialCommunication.GetMeasurementValue();
            }

            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));

        return measurment;
    }

    public double GetResistance()
    {
        double measurement = double.NaN;
        BackgroundProcedureController.Run(() =>
        {

            string mode = SerialCommunication.CheckFunctionSelected();
            if (mode.Length > 0)
            {
                // Any reply containing RES counts as resistance mode. Otherwise
                // SerialCommunication.GetResistance supplies the reading instead of the generic
                // read.
                if (mode.IndexOf("RES", StringComparison.Ordinal) < 0)//Если оказались не в том режиме - переключаемся в нужный 
                {
                    measurement = SerialCommunication.GetResistance();
                }
                else
                {
                    measurement = SerialCommunication.GetMeasurementValue();
                }
            }

            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));

        return measurement;
    }

    public double GetResistance(MeasurementRate rate)
    {
        // Mirrors the rated GetDCVoltage: switch to resistance only when needed, apply the rate,
        // then take one generic read.
        double measurment = double.NaN;

        BackgroundProcedureController.Run(() =>
        {
            string mode = SerialCommunication.CheckFunctionSelected();

            if (mode.Length > 0)
            {
                if (mode.IndexOf("RES", StringComparison.Ordinal) < 0)
                {
                    SerialCommunication.SetResistance();
                }

                SetRate(rate);
                measurment = SerialCommunication.GetMeasurementValue();
            }

            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));

        return measurment;
    }

    /// <summary>
    /// Запрос значения
    /// Если верхний уровень знает что снимаемое значение ток, напряжение, то можно не запрашивать режим 
    /// работы устройства
    /// </summary>
    public double ObtainValue()
    {
        double measurement = double.NaN;
        BackgroundProcedureController.Run(() =>
        {
            // Sends no function query, so the reading is taken in whatever function the meter
            // currently has selected.
            measurement = SerialCommunication.CheckMeasurement();
            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));

        return measurement;
    }

    public void SetModeACVoltage()
    {
        BackgroundProcedureController.Run(() =>
        {
            string mode = SerialCommunication.CheckFunctionSelected();
            // Unlike the getters, an empty function reply counts as no response and raises
            // NoResponseException inside the background procedure. A reply that already matches
            // sends nothing.
            if (mode.Length > 0)
            {
                if (mode.IndexOf("VOLT:AC", StringComparison.Ordinal) < 0)//Если оказались не в том режиме - переключаемся в нужный 
                {
                    SerialCommunication.SetVAC();
                }
            }
            else
            {
                throw new NoResponseException(Device);
            }
            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));
    }

    public void SetModeDCVoltage()
    {
        BackgroundProcedureController.Run(() =>
        {
            // Same check-then-switch as SetModeACVoltage, using the VOLT:DC token and SetVDC.
            string mode = SerialCommunication.CheckFunctionSelected();

            if (mode.Length > 0)
            {
                if (mode.IndexOf("VOLT:DC", StringComparison.Ordinal) < 0)
                {
                    SerialCommunication.SetVDC();
                }
            }
            else
            {
                throw new NoResponseException(Device);
            }
            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));
    }

    public void SetModeACCurrent()
    {
        BackgroundProcedureController.Run(() =>
        {
            // Same check-then-switch as SetModeACVoltage, using the CURR:AC token and SetIAC.
            string mode = SerialCommunication.CheckFunctionSelected();

            if (mode.Length > 0)
            {
                if (mode.IndexOf("CURR:AC", StringComparison.Ordinal) < 0)
                {
                    SerialCommunication.SetIAC();
                }
            }
            else
            {
                throw new NoResponseException(Device);
            }
            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));
    }

    public void SetModeDCCurrent()
    {
        BackgroundProcedureController.Run(() =>
        {
            // Same check-then-switch as SetModeACVoltage, using the CURR:DC token and SetIDC.
            string mode = SerialCommunication.CheckFunctionSelected();
            if (mode.Length > 0)
            {
                if (mode.IndexOf("CURR:DC", StringComparison.Ordinal) < 0)
                {
                    SerialCommunication.SetIDC();
                }
            }
            else
            {
                throw new NoResponseException(Device);
            }
            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));
    }

    public void SetModeResistance()
    {
        BackgroundProcedureController.Run(() =>
        {
            // Same check-then-switch as SetModeACVoltage; any reply containing RES already counts
            // as resistance mode.
            string mode = SerialCommunication.CheckFunctionSelected();
            if (mode.Length > 0)
            {
                if (mode.IndexOf("RES", StringComparison.Ordinal) < 0)
                {
                    SerialCommunication.SetResistance();
                }
            }
            else
            {
                throw new NoResponseException(Device);
            }
            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));
    }

    public void SetModeACVoltage(MeasurementRate rate)
    {
        SetModeACVoltage();
    }

    public void SetModeDCVoltage(MeasurementRate rate)
    {
        BackgroundProcedureController.Run(() =>
        {
            // The rate is applied after any switch, and only when the function reply is non-empty;
            // an empty reply raises NoResponseException instead.
            string mode = SerialCommunication.CheckFunctionSelected();

            if (mode.Length > 0)
            {
                if (mode.IndexOf("VOLT:DC", StringComparison.Ordinal) < 0)
                {
                    SerialCommunication.SetVDC();
                }

                SetRate(rate);
            }
            else
            {
                throw new NoResponseException(Device);
            }
            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));
    }

    public void SetModeACCurrent(MeasurementRate rate)
    {
        SetModeACCurrent();
    }

    public void SetModeDCCurrent(MeasurementRate rate)
    {
        BackgroundProcedureController.Run(() =>
        {
            // Rated variant of SetModeDCCurrent: the switch, if any, comes before SetRate, which
            // then reads the new function.
            string mode = SerialCommunication.CheckFunctionSelected();
            if (mode.Length > 0)
            {
                if (mode.IndexOf("CURR:DC", StringComparison.Ordinal) < 0)
                {
                    SerialCommunication.SetIDC();
                }

                SetRate(rate);
            }
            else
            {
                throw new NoResponseException(Device);
            }
            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));
    }

    public void SetModeResistance(MeasurementRate rate)
    {
        BackgroundProcedureController.Run(() =>
        {
            // Rated variant of SetModeResistance, built like the rated DC voltage and DC current
            // setters.
            string mode = SerialCommunication.CheckFunctionSelected();
            if (mode.Length > 0)
            {
                if (mode.IndexOf("RES", StringComparison.Ordinal) < 0)
                {
                    SerialCommunication.SetResistance();
                }

                SetRate(rate);
            }
            else
            {
                throw new NoResponseException(Device);
            }
            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));
    }

    public void PrepareRemoteMode()
    {
        BackgroundProcedureController.Run(() =>
        {
            // Both steps run in one background procedure, with the error frame cleared before
            // remote mode is set.
            SerialCommunication.ClearAllErrorFrame();
            SerialCommunication.SetRemoteMode();
            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));
    }

    public void SetReset()
    {
        BackgroundProcedureController.Run(() =>
        {
            SerialCommunication.SystemReset();
            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));
    }

    public double GetFrequency()
    {
        double measurment = double.NaN;
        BackgroundProcedureController.Run(() =>
        {
            // Unlike the other getters, there is no function check or switch; the frequency query
            // is sent as it is.
            measurment = SerialCommunication.GetFrequency();
            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));

        return measurment;
    }

    public void SetTrigger(TriggerEnum triggerSettings)
    {
        BackgroundProcedureController.Run(() =>
        {
            // The trigger setting is passed through unchanged inside a background procedure.
            SerialCommunication.SetTrigger(triggerSettings);
            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));
    }

    public double GetTriggerMeasurment(int delay)
    {
        double measurment = double.NaN;
        BackgroundProcedureController.Run(() =>
        {
            // delay is forwarded unchanged to GetTriggeredMeasurement, and the reading returns
            // through the captured local.
            measurment = SerialCommunication.GetTriggeredMeasurement(delay);
            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));

        return measurment;
    }

    public void PrepareLocalMode()
    {
        BackgroundProcedureController.Run(() =>
        {
            SerialCommunication.SetLocalMode();
            return null;
        }, Resources.M_Operating + " : " + Device.GetControllerName(this.GetType()));
    }

    private void SetRate(MeasurementRate rate)
    {
        // Has no background wrapper of its own; callers run it inside theirs after confirming a
        // non-empty function reply. The rate goes to the setter for the first token found, checked
        // in the order VOLT:DC, VOLT:AC, CURR:DC, CURR:AC, RES.
        string mode = SerialCommunication.CheckFunctionSelected();
        // A token counts only at index 1 or later, so a reply that begins with the token matches
        // none of these checks.
        if (mode.IndexOf("VOLT:DC", StringComparison.Ordinal) > 0)
        {
            SerialCommunication.SetVDCRate(rate);
            return;
        }

        if (mode.IndexOf("VOLT:AC", StringComparison.Ordinal) > 0)
        {
            SerialCommunication.SetVACRate(rate);
            return;
        }

        if (mode.IndexOf("CURR:DC", StringComparison.Ordinal) > 0)
        {
            SerialCommunication.SetIDCRate(rate);
            return;
        }

        if (mode.IndexOf("CURR:AC", StringComparison.Ordinal) > 0)
        {
            SerialCommunication.SetIACRate(rate);
            return;
        }

        if (mode.IndexOf("RES", StringComparison.Ordinal) > 0)
        {
            SerialCommunication.SetResistanceRate(rate);
            return;
        }

        // Reached when no checked token qualifies, which raises AnswerIncorrectException for the
        // device.
        throw new AnswerIncorrectException(Device, "Incorect mode");
    }

    public void SecureDevice()
    {
        // Puts the meter into the AC voltage function through SetModeACVoltage, so an empty
        // function reply raises NoResponseException here too.
        SetModeACVoltage();
    }

    #endregion

}
