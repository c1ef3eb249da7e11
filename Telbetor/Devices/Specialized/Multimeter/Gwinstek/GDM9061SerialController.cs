/*
 * Drives a GDM9061 bench multimeter over a serial port, covering connection tests, device
 * discovery, port auto-detection, single readings, function and rate setup, ranges, series
 * measurements and uncertainty. Most device operations put the meter in remote mode, work through
 * the SerialCommunication object and then return it to local mode. Many run inside
 * BackgroundProcedureController.Run: the lambda writes into a captured local, and the method
 * returns that local once Run has returned. Measurement getters clear the error queue, read the
 * selected function string, switch function only when it differs, may apply a rate through the
 * private SetRate dispatcher, and then read one value. Test and discovery methods turn the
 * communication exceptions they catch into a false result carrying the exception message instead
 * of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;

using Telbetor.ComponentModel;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.Multimeter.Gwinstek;

/// <summary>Serial port multimeter Gwinstek GDM9061</summary>
[ComponentDescription(nameof(Resources.CID_GwinstekGDM9061SerialController))]
[ComponentDataStoragePlace("GwinstekGDM9061")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnBeginWork)]
public class GDM9061SerialController : SerialPortDeviceController<GDM9061SerialCommunication, GDM9061FrameBuilder, SerialPortDeviceControllerSettings>, IMultimeterFunctionality,
                                       ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, ISeriesMeasurements, IUncertaintyOfMeasurement,
                                       IMeasurementRange, ISecureDevice
{
    #region Constructors

    /// <summary>Инициализирует новый экземпляр класса DeviceController</summary>
    public GDM9061SerialController() => SchemaImage = Resources.I_AgilentSchemaImage;

    #endregion

    /// <inheritdoc />
    public override bool ConfigureSerialPortInitialParameters()
    {
        // The port's current properties are imported first, so the control block and timeouts
        // edited below start from the port's actual state. A failed import returns false before
        // anything is changed.
        if (!SerialPort.ImportPortProperties()) return false;
        // Both structures are edited field by field and then handed back through
        // SetDeviceControlBlock and SetTimeouts before SetPortProperties applies them.
        DeviceControlBlock deviceControlBlock = SerialPort.DeviceControlBlock;
        CommunicationTimeouts pTimeouts = SerialPort.Timeouts;

        // Line settings are 9600 baud, 8 data bits, no parity and one stop bit (8N1). RTS is held
        // disabled and DTR enabled.
        deviceControlBlock.BaudRate = Baudrate.Bauds9600;
        deviceControlBlock.Parity = Parity.NoParity;
        deviceControlBlock.StopBits = StopBits.One;
        deviceControlBlock.ByteSize = 8;
        deviceControlBlock.EofCharacter = 0xC8;
        deviceControlBlock.RtsControl = RtsControl.Disable;
        deviceControlBlock.DtrControl = DtrControl.Enable;

        // Total read and write limits are a constant plus a per-byte multiplier: a 20-byte reply
        // may take up to 8000 + 20 × 30 = 8600 ms. During a read, a gap of more than 30 ms between
        // two bytes also ends the read.
        pTimeouts.ReadIntervalTimeout = 30;
        pTimeouts.ReadTotalTimeoutConstant = 8000;
        pTimeouts.ReadTotalTimeoutMultiplier = 30;
        pTimeouts.WriteTotalTimeoutConstant = 8000;
        pTimeouts.WriteTotalTimeoutMultiplier = 30;

        // The edited block and timeouts are pushed back here, and the buffers are purged before
        // the settings are committed. A failed commit throws InvalidPortSettingsException rather
        // than returning false, so callers see two different failure forms from this method.
        SerialPort.SetDeviceControlBlock(deviceControlBlock);
        SerialPort.SetTimeouts(pTimeouts, SerialPort.Delays);

        //очищаем буферы порта
        SerialPort.Purge(true, true, true, true);

        if (!SerialPort.SetPortProperties())
            throw new InvalidPortSettingsException();

        return true;
    }

    /// <summary>
    /// Checks a port that is already open. The meter is put in remote mode and its identification
    /// is read. Version and serial number are read only when the identification is non-empty. A
    /// success message is built only when the identification contains GDM9061. The port is not
    /// closed here, unlike in TestClosedController.
    /// </summary>
    public ControllerTestResult TestOpenedController()
    {
        ControllerTestResult result = new ControllerTestResult();

        try
        {
            SerialCommunication.SetRemoteMode();
            string strID = SerialCommunication.CheckIdentification();
            string ver;
            string serialNumber;
            if (strID.Length > 0)
            {
                ver = SerialCommunication.CheckVersion();
                serialNumber = SerialCommunication.CheckSerialNumber();

                // Upper-casing the reply lets 'gdm9061' or 'Gdm9061' match as well. A reply naming
                // another model leaves no message, so the test fails.
                if (strID.ToUpper(CultureInfo.CurrentCulture).Contains("GDM9061"))
                {
                    result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} [{3}]", Devices.Properties.Resources.M_ConnectionSetWith, strID, ver, serialNumber);
                }

                // Success is derived from whether a message was written, not from a separate flag.
                // An empty identification skips this line and leaves TestResult at its default.
                result.TestResult = result.TestMessage.Length > 0;
            }
            // Return to local mode sits inside the try. After any of the caught exceptions it is
            // skipped, and the meter stays in remote mode.
            SerialCommunication.SetLocalMode();
        }
        catch (AnswerIncorrectException ex)
        {
            result.TestMessage = ex.Message;
            result.TestResult = false;
        }
        catch (NoResponseException ex)
        {
            result.TestMessage = ex.Message;
            result.TestResult = false;
        }
        catch (PortOperationException ex)
        {
            result.TestMessage = ex.Message;
            result.TestResult = false;
        }
        catch (ArgumentNullException ex)
        {
            result.TestMessage = ex.Message;
            result.TestResult = false;
        }
        catch (PortClosedException ex)
        {
            result.TestMessage = ex.Message;
            result.TestResult = false;
        }
        //записываем уникальное имя в хранилище об актуальном состоянии
        SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);
        return result;
    }

    /// <summary>
    /// Tests the configured port from a closed state. It opens the port through
    /// InitializeSerialPort, checks that the identification contains GDM9061, and succeeds only if
    /// a non-empty serial number also comes back. The port is closed again on success, mismatch and
    /// caught exceptions alike, which lets AutoDetectSettings call this once per candidate port.
    /// </summary>
    public ControllerTestResult TestClosedController()
    {
        ControllerTestResult result = new ControllerTestResult();
        try
        {
            // The port name from the settings is assigned before initialization, so the port that
            // is opened is the one the settings name. AutoDetectSettings relies on this by writing
            // each candidate into ControllerSettings.PortName first.
            SerialPort.PortName = ControllerSettings.PortName;
            // If initialization fails, TestResult stays false and no exchange or message follows.
            // The close and port record below still run.
            result.TestResult = InitializeSerialPort();
            if (result.TestResult)
            {
                SerialCommunication.SetRemoteMode();
                string strID = SerialCommunication.CheckIdentification();

                // Version and serial number are only queried once the model matches. A
                // non-matching device gets just the identification request.
                if (strID.ToUpper(CultureInfo.CurrentCulture).Contains("GDM9061"))
                {
                    string ver = SerialCommunication.CheckVersion();
                    string serialNumber = SerialCommunication.CheckSerialNumber();
                    // A matching identification with an empty serial number still fails, and no
                    // message is set in that case.
                    if (serialNumber.Length > 0)
                    {
                        result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} [{3}]", Devices.Properties.Resources.M_ConnectionSetWith, strID, ver, serialNumber);
                        result.TestResult = true;
                    }
                    else
                    {
                        result.TestResult = false;
                    }

                    // Local mode is restored only on the matching-model path. For another model,
                    // or after an exception, the meter is left in remote mode.
                    SerialCommunication.SetLocalMode();
                }
                else
                {
                    result.TestResult = false;
                }
            }
        }
        catch (AnswerIncorrectException ex)
        {
            result.TestMessage = ex.Message;
            result.TestResult = false;
        }
        catch (NoResponseException ex)
        {
            result.TestMessage = ex.Message;
            result.TestResult = false;
        }
        catch (PortOperationException ex)
        {
            result.TestMessage = ex.Message;
            result.TestResult = false;
        }
        catch (ArgumentNullException ex)
        {
            result.TestMessage = ex.Message;
            result.TestResult = false;
        }
        catch (PortClosedException ex)
        {
            result.TestMessage = ex.Message;
            result.TestResult = false;
        }

        // Placed after the try so that success, mismatch and all five caught exceptions close the
        // port the same way.
        if (SerialPort.IsOpen) SerialPort.Close();

        //записываем уникальное имя в хранилище об актуальном состоянии
        SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);
        return result;
    }

    #region Реализация IDiscoverableDeviceController

    /// <summary>
    /// Fills a discovery result in two stages. First the identification string becomes DeviceName,
    /// with remote mode set before it and local mode after it. Only if that stage succeeded is the
    /// serial number read, after the meter is already back in local mode. Each stage maps its four
    /// caught exception types to OperationResult false plus the message.
    /// </summary>
    public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        DeviceDiscoveryResult result = new DeviceDiscoveryResult();

        try
        {
            // Set to true up front, so only a catch below can turn it false.
            result.OperationResult = true;
            SerialCommunication.SetRemoteMode();
            result.DeviceName = SerialCommunication.CheckIdentification();
            SerialCommunication.SetLocalMode();
        }
        catch (AnswerIncorrectException ex)
        {
            result.OperationResult = false;
            result.ErrorMessage = ex.Message;
        }
        catch (NoResponseException ex)
        {
            result.OperationResult = false;
            result.ErrorMessage = ex.Message;
        }
        catch (PortOperationException ex)
        {
            result.OperationResult = false;
            result.ErrorMessage = ex.Message;
        }
        catch (ArgumentNullException ex)
        {
            result.OperationResult = false;
            result.ErrorMessage = ex.Message;
        }
        // A failed identification stage leaves SerialNumber unset and skips the second exchange
        // entirely. A failure in the second stage keeps the DeviceName already read but marks the
        // whole result as failed.
        if (result.OperationResult)
        {
            try
            {
                result.SerialNumber = SerialCommunication.CheckSerialNumber();
            }
            catch (AnswerIncorrectException ex)
            {
                result.OperationResult = false;
                result.ErrorMessage = ex.Message;
            }
            catch (NoResponseException ex)
            {
                result.OperationResult = false;
                result.ErrorMessage = ex.Message;
            }
            catch (PortOperationException ex)
            {
                result.OperationResult = false;
                result.ErrorMessage = ex.Message;
            }
            catch (ArgumentNullException ex)
            {
                result.OperationResult = false;
                result.ErrorMessage = ex.Message;
            }
        }
        return result;
    }

    /// <summary>
    /// Runs discovery as a background procedure labelled with the additional-information message.
    /// The lambda replaces the result created here, and the method returns whatever the variable
    /// holds once Run returns.
    /// </summary>
    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
    {
        DeviceDiscoveryResult result = new DeviceDiscoveryResult();
        BackgroundProcedureController.Run(() =>
        {
            SerialCommunication.SetRemoteMode();
            result = ObtainDeviceDiscoveryParameters();
            SerialCommunication.SetLocalMode();
            // Null is returned because the outcome travels out through the captured variable, not
            // through Run's return value. The same pattern is used by every background lambda in
            // this class.
            return null;
        }, Resources.M_GettingDeviceAdditionalInformations);

        return result;
    }
    #endregion

    /// <inheritdoc />
    public string ObtainDeviceName() => SerialCommunication.CheckIdentification();

    /// <inheritdoc />
    public bool AutoDetectSettings(BackgroundWorker worker)
    {
        //close port
        bool operationResult = true;
        // Closes the port first because each candidate is tested with TestClosedController, which
        // opens and closes the port itself. If closing fails, the method returns false without
        // trying any port and without touching the settings.
        if (SerialPort.IsOpen) operationResult = SerialPort.Close();

        // Counts candidates from 1. It feeds both the percentage and the 'n/total' text reported
        // for each port.
        int index = 1;
        // With no ports on the system the loop body never runs, so the division by totalPortsCount
        // below is never reached. The method then restores the original port name and returns
        // false.
        int totalPortsCount = SerialPortHelpers.GetPortNames().Count();
        if (operationResult)
        {
            string currentPortName = ControllerSettings.PortName;
            // This is the port recorded for this device's own name. It is excluded from
            // busyPortNames together with the configured port, so neither is pushed to the end of
            // the order.
            string occupiedPortName = SerialPort.GetBusyPortsName(Device.Name);
            // Ordering key: the configured port gets 0, ports recorded as busy for other devices
            // get 2, and all others get 1. With COM1 to COM4, COM3 configured and COM1 busy
            // elsewhere, the order is COM3, COM2, COM4, COM1, because OrderBy keeps the original
            // order within equal keys.
            List<string> busyPortNames = SerialPort.GetBusyPortsNames().Where(port => port != currentPortName && port != occupiedPortName).ToList();
            // Reset so that an empty port list or a run where every port fails ends with false.
            operationResult = false;
            //получаем список из всех доступных портов. Ставим на первое место порт, который является текущим, далее - все остальные
            foreach (string port in SerialPortHelpers.GetPortNames().OrderBy(x => x == currentPortName ? 0 : busyPortNames.Contains(x) ? 2 : 1))
            {
                // Cancellation is checked before each port. Once it is pending, the result is
                // forced to false and the search stops, so the original port name is restored
                // below.
                if (!worker.CancellationPending)
                {
                    // Progress is the share of ports started, using integer division. With 3
                    // ports, the first reports 1 × 100 / 3 = 33 with text like 'COM1, [1/3]', and
                    // the last reports 100.
                    worker.ReportProgress(index * 100 / totalPortsCount, port + ", [" + index + "/" + totalPortsCount + "]");
                    index++;
                    // The candidate is written into the settings because TestClosedController
                    // reads the port name from ControllerSettings.PortName.
                    ControllerSettings.PortName = port;
                    operationResult = TestClosedController().TestResult;
                    // A failing port moves on to the next one, and the first success ends the
                    // search.
                    if (!operationResult) continue;
                    break;
                }
                operationResult = false;
                break;
            }

            if (operationResult)
            {
                // On success the settings keep the port SerialPort last used, which is the one
                // that just passed. On failure or cancellation the configured port from before the
                // search is put back.
                ControllerSettings.PortName = SerialPort.PortName;
            }
            else
            {
                ControllerSettings.PortName = currentPortName;
            }
        }
        return operationResult;
    }

    /// <summary>
    /// Runs TestClosedController as a background procedure labelled with the settings-testing
    /// message, and returns its result through the captured variable.
    /// </summary>
    public ControllerTestResult TestClosedControllerInBackground()
    {
        #region Фоновая операция

        ControllerTestResult result = new ControllerTestResult();
        BackgroundProcedureController.Run(() =>
                                         {
                                             result = TestClosedController();
                                             return null;
                                         }, Resources.M_TestingDeviceControllerSettings);
        #endregion

        return result;
    }

    public ControllerTestResult TestOpenedControllerInBackground()
    {
        // Same wrapping as TestClosedControllerInBackground, but for the already-open port test.
        ControllerTestResult result = new ControllerTestResult();
        BackgroundProcedureController.Run(() =>
                                         {
                                             result = TestOpenedController();
                                             return null;
                                         }, Resources.M_TestingDeviceControllerSettings);

        return result;
    }

    /// <summary>
    /// Set device in remote mode and reset configurations
    /// </summary>
    public void SetReset()
    {
        // Runs on the calling thread rather than in a background procedure. The reset is sent
        // between entering remote mode and returning to local mode.
        SerialCommunication.SetRemoteMode();
        SerialCommunication.SystemReset();
        SerialCommunication.SetLocalMode();
    }

    /// <summary>
    /// Returns voltage measured in mode AC. Automatically takes mean value and converts it to RMS
    /// </summary>
    /// <param name="useAutoRange">Automatically changes a range for better resolution</param>
    /// <returns>
    /// Vrms
    /// </returns>
    public double GetACVoltage(bool useAutoRange = true)
    {
        // NaN is the value returned when the meter reports an empty function string, because no
        // reading is taken then.
        double value = double.NaN;
        BackgroundProcedureController.Run(() =>
                                          {
                                              SerialCommunication.SetRemoteMode();
                                              // Errors left from earlier commands are cleared
                                              // before the function query and the reading.
                                              SerialCommunication.ClearAllErrorFrame();

                                              // The reply is compared as an exact string such as
                                              // 'VOLT:AC'. Any other spelling counts as a
                                              // different function and causes a switch.
                                              string function = SerialCommunication.CheckFunctionSelected();
                                              if (function.Length > 0)
                                              {
                                                  if (!function.Equals("VOLT:AC")) value = SerialCommunication.GetVAC();
                                                  value = SerialCommunication.GetMeasurementValue();
                                              }

                                              SerialCommunication.SetLocalMode();
                                              return null;
                                          }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");

        return value;
    }

    /// <summary>
    /// Returns voltage measured in mode AC. Automatically takes mean value and converts it to RMS
    /// </summary>
    /// <param name="rate">Rate of measurements</param>
    /// <param name="useAutoRange">Automatically changes a range for better resolution</param>
    /// <returns>
    /// Vrms
    /// </returns>
    public double GetACVoltage(MeasurementRate rate, bool useAutoRange = true)
    {
        // When the function reply is empty, NaN is returned, and neither the switch nor the rate
        // is applied.
        double value = double.NaN;
        BackgroundProcedureController.Run(() =>
                                          {
                                              SerialCommunication.SetRemoteMode();
                                              SerialCommunication.ClearAllErrorFrame();

                                              string function = SerialCommunication.CheckFunctionSelected();
                                              if (function.Length > 0)
                                              {
                                                  // The rate is applied after any switch to VOLT:AC.
                                                  if (!function.Equals("VOLT:AC")) SerialCommunication.SetVAC();
                                                  // The function name is passed explicitly, so SetRate
                                                  // skips its own query and goes straight to the AC
                                                  // filter setup for VOLT:AC.
                                                  SetRate(rate, "VOLT:AC");
                                                  value = SerialCommunication.GetMeasurementValue();
                                              }

                                              SerialCommunication.SetLocalMode();
                                              return null;
                                          }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");

        return value;
    }

    /// <summary>
    /// Returns voltage measured in mode DC.
    /// </summary>
    /// <param name="useAutoRange">Automatically changes a range for better resolution</param>
    /// <returns>Vdc</returns>
    public double GetDCVoltage(bool useAutoRange = true)
    {
        double value = double.NaN;
        BackgroundProcedureController.Run(() =>
                                         {
                                             SerialCommunication.SetRemoteMode();
                                             SerialCommunication.ClearAllErrorFrame();

                                             string function = SerialCommunication.CheckFunctionSelected();
                                             if (function.Length > 0)
                                             {
                                                 // 'VOLT' is the DC voltage function, as the SetRate
                                                 // cases show. Any other reply, 'VOLT:AC' included,
                                                 // switches to DC.
                                                 if (!function.Equals("VOLT"))
                                                 {
                                                     SerialCommunication.SetVDC();
                                                     // Only when a switch was made, the first reading is
                                                     // delayed by three seconds. When the meter was
                                                     // already in DC voltage, the reading follows at
                                                     // once.
                                                     Thread.Sleep(3000);
                                                 }
                                                 value = SerialCommunication.GetMeasurementValue();
                                             }

                                             SerialCommunication.SetLocalMode();
                                             return null;
                                         }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");

        return value;
    }

    /// <summary>
    /// Returns voltage measured in mode DC.
    /// </summary>
    /// <param name="rate">Rate of measurements</param>
    /// <param name="useAutoRange">Automatically changes a range for better resolution</param>
    /// <returns>Vdc</returns>
    public double GetDCVoltage(MeasurementRate rate, bool useAutoRange = true)
    {
        double value = double.NaN;
        BackgroundProcedureController.Run(() =>
                                         {
                                             SerialCommunication.SetRemoteMode();
                                             SerialCommunication.ClearAllErrorFrame();

                                             string function = SerialCommunication.CheckFunctionSelected();
                                             if (function.Length > 0)
                                             {
                                                 if (!function.Equals("VOLT")) SerialCommunication.SetVDC();
                                                 // No wait follows the switch in this overload.
                                                 // SetRate queries the function again, and for 'VOLT'
                                                 // it sets the DC rate and turns off the digital and
                                                 // analog DC filters.
                                                 SetRate(rate);
                                                 value = SerialCommunication.GetMeasurementValue();
                                             }

                                             SerialCommunication.SetLocalMode();
                                             return null;
                                         }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");

        return value;
    }

    /// <summary>
    /// Returns current measured in mode AC
    /// </summary>
    /// <param name="range">Desired range to measure</param>
    /// <returns>Iac</returns>
    public double GetACCurrent(CurrentRangeEnum range)
    {
        double value = double.NaN;
        BackgroundProcedureController.Run(() =>
                                         {
                                             SerialCommunication.SetRemoteMode();
                                             SerialCommunication.ClearAllErrorFrame();

                                             string function = SerialCommunication.CheckFunctionSelected();
                                             if (function.Length > 0)
                                             {
                                                 if (!function.Equals("CURR:AC")) SerialCommunication.SetIAC();
                                                 // The range is sent on every call, whether or not
                                                 // the function was switched, so each reading uses
                                                 // the range the caller asked for.
                                                 SerialCommunication.SetIACRange(range);
                                                 value = SerialCommunication.GetMeasurementValue();
                                             }

                                             SerialCommunication.SetLocalMode();
                                             return null;
                                         }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");

        return value;
    }

    /// <summary>
    /// Returns current measured in mode DC
    /// </summary>
    /// <param name="range">Desired range to measure</param>
    /// <returns>Idc</returns>
    public double GetDCCurrent(CurrentRangeEnum range)
    {
        double value = double.NaN;
        BackgroundProcedureController.Run(() =>
                                         {
                                             SerialCommunication.SetRemoteMode();
                                             SerialCommunication.ClearAllErrorFrame();

                                             string function = SerialCommunication.CheckFunctionSelected();
                                             if (function.Length > 0)
                                             {
                                                 if (!function.Equals("CURR")) SerialCommunication.SetIDC();
                                                 // As in the AC variant, the DC range is applied on
                                                 // every call, after any switch to 'CURR'.
                                                 SerialCommunication.SetIDCRange(range);
                                                 value = SerialCommunication.GetMeasurementValue();
                                             }

                                             SerialCommunication.SetLocalMode();
                                             return null;
                                         }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");

        return value;
    }

    /// <summary>
    /// Returns frequency measured
    /// </summary>
    /// <returns>Frequency in Hz</returns>
    public double GetFrequency()
    {
        double value = double.NaN;
        BackgroundProcedureController.Run(() =>
                                         {
                                             SerialCommunication.SetRemoteMode();
                                             SerialCommunication.ClearAllErrorFrame();

                                             string function = SerialCommunication.CheckFunctionSelected();
                                             if (function.Length > 0)
                                             {
                                                 // No rate or range is set for frequency. SetRate has
                                                 // no 'FREQ' case and would throw for it.
                                                 if (!function.Equals("FREQ")) SerialCommunication.SetFrequency();
                                                 value = SerialCommunication.GetMeasurementValue();
                                             }

                                             SerialCommunication.SetLocalMode();
                                             return null;
                                         }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
        return value;
    }

    /// <summary>
    /// Returns resistance measured
    /// </summary>
    /// <returns>Resistance in ohms</returns>
    public double GetResistance()
    {
        double value = double.NaN;
        BackgroundProcedureController.Run(() =>
                                         {
                                             SerialCommunication.SetRemoteMode();
                                             SerialCommunication.ClearAllErrorFrame();

                                             string function = SerialCommunication.CheckFunctionSelected();
                                             if (function.Length > 0)
                                             {
                                                 // The reading uses whatever range and rate the meter
                                                 // already has for resistance.
                                                 if (!function.Equals("RES")) SerialCommunication.SetResistance();
                                                 value = SerialCommunication.GetMeasurementValue();
                                             }

                                             SerialCommunication.SetLocalMode();
                                             return null;
                                         }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");

        return value;
    }

    /// <summary>Returns resistance measured</summary>
    /// <param name="rate">Rate of measurements</param>
    /// <returns>Resistance in ohms</returns>
    public double GetResistance(MeasurementRate rate)
    {
        double value = double.NaN;
        BackgroundProcedureController.Run(() =>
                                         {
                                             SerialCommunication.SetRemoteMode();
                                             SerialCommunication.ClearAllErrorFrame();

                                             string function = SerialCommunication.CheckFunctionSelected();
                                             if (function.Length > 0)
                                             {
                                                 // Matches only the exact "RES", as GetResistance()
                                                 // does.
                                                 if (!function.Equals("RES")) SerialCommunication.SetResistance();

                                                 // SetRate re-reads the function after the switch.
                                                 // For 'RES' it sets the resistance rate and disables
                                                 // both filters, and any other reply throws
                                                 // AnswerIncorrectException inside the background
                                                 // procedure.
                                                 SetRate(rate);
                                                 value = SerialCommunication.GetMeasurementValue();
                                             }

                                             SerialCommunication.SetLocalMode();
                                             return null;
                                         }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");

        return value;
    }

    /// <summary>
    /// Read measurment result from device's display
    /// </summary>
    public double ObtainValue()
    {
        // Reads whatever the meter currently measures. It neither clears errors nor checks the
        // function, so the value's unit depends on the mode left by earlier calls.
        double value = double.NaN;
        BackgroundProcedureController.Run(() =>
                                         {
                                             SerialCommunication.SetRemoteMode();
                                             value = SerialCommunication.GetMeasurementValue();
                                             SerialCommunication.SetLocalMode();
                                             return null;
                                         }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");

        return value;
    }
    /// <summary>
    /// Set multimeter to AC voltage mode
    /// </summary>
    public void SetModeACVoltage()
    {
        // Each parameterless SetMode method only switches the function, wrapped in remote and
        // local mode inside a background procedure. Range and rate are not touched.
        BackgroundProcedureController.Run(() =>
                                         {
                                             SerialCommunication.SetRemoteMode();
                                             SerialCommunication.SetVAC();
                                             SerialCommunication.SetLocalMode();
                                             return null;
                                         }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
    }

    /// <summary>
    /// Set multimeter to DC voltage mode
    /// </summary>
    public void SetModeDCVoltage()
    {
        BackgroundProcedureController.Run(() =>
                                         {
                                             SerialCommunication.SetRemoteMode();
                                             SerialCommunication.SetVDC();
                                             SerialCommunication.SetLocalMode();
                                             return null;
                                         }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
    }

    /// <summary>
    /// Set multimeter to AC current mode
    /// </summary>
    public void SetModeACCurrent()
    {
        BackgroundProcedureController.Run(() =>
                                         {
                                             SerialCommunication.SetRemoteMode();
                                             SerialCommunication.SetIAC();
                                             SerialCommunication.SetLocalMode();
                                             return null;
                                         }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
    }

    /// <summary>
    /// Set multimeter to DC current mode
    /// </summary>
    public void SetModeDCCurrent()
    {
        BackgroundProcedureController.Run(() =>
                                         {
                                             SerialCommunication.SetRemoteMode();
                                             SerialCommunication.SetIDC();
                                             SerialCommunication.SetLocalMode();
                                             return null;
                                         }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
    }

    /// <summary>
    /// Set multimeter to resistance mode
    /// </summary>
    public void SetModeResistance()
    {
        BackgroundProcedureController.Run(() =>
                                         {
                                             SerialCommunication.SetRemoteMode();
                                             SerialCommunication.SetResistance();
                                             SerialCommunication.SetLocalMode();
                                             return null;
                                         }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
    }

    /// <summary>
    /// Set multimeter to AC voltage mode
    /// </summary>
    /// <param name="rate">Rate of measurements</param>
    public void SetModeACVoltage(MeasurementRate rate)
    {
        SetModeACVoltage();
        // The rate is applied as a separate step after the mode switch has finished, with SetRate
        // querying the meter for its current function.
        SetRate(rate);
    }

    /// <summary>
    /// Set multimeter to DC voltage mode
    /// </summary>
    /// <param name="rate">Rate of measurements</param>
    public void SetModeDCVoltage(MeasurementRate rate)
    {
        // The rate is applied after the function is switched.
        BackgroundProcedureController.Run(() =>
                                         {
                                             SerialCommunication.SetRemoteMode();
                                             SerialCommunication.SetVDC();
                                             // Passing 'VOLT' skips the function query and selects
                                             // the DC voltage rate and filter settings while still
                                             // in remote mode.
                                             SetRate(rate, "VOLT");
                                             SerialCommunication.SetLocalMode();
                                             return null;
                                         }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
    }

    /// <summary>
    /// Set multimeter to AC current mode
    /// </summary>
    /// <param name="rate">Rate of measurements</param>
    public void SetModeACCurrent(MeasurementRate rate)
    {
        SetModeACCurrent();
        // Applied after the background switch has returned. SetRate queries the function and
        // dispatches on the reply, so 'CURR:AC' is expected here.
        SetRate(rate);
    }

    /// <summary>
    /// Set multimeter to DC current mode
    /// </summary>
    /// <param name="rate">Rate of measurements</param>
    public void SetModeDCCurrent(MeasurementRate rate)
    {
        BackgroundProcedureController.Run(() =>
                                         {
                                             SerialCommunication.SetRemoteMode();
                                             SerialCommunication.SetIDC();
                                             // Passing 'CURR' picks the DC current rate and
                                             // disables the digital and analog DC filters.
                                             SetRate(rate, "CURR");
                                             SerialCommunication.SetLocalMode();
                                             return null;
                                         }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
    }

    /// <summary>
    /// Set multimeter to resistance mode
    /// </summary>
    /// <param name="rate">Rate of measurements</param>
    public void SetModeResistance(MeasurementRate rate)
    {
        BackgroundProcedureController.Run(() =>
                                         {
                                             SerialCommunication.SetRemoteMode();
                                             SerialCommunication.SetResistance();
                                             // Passing 'RES' picks the resistance rate and
                                             // disables both filters before returning to local
                                             // mode.
                                             SetRate(rate, "RES");
                                             SerialCommunication.SetLocalMode();
                                             return null;
                                         }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
    }

    /// <summary>
    /// Clear error queue, set remote mode, set operation format
    /// </summary>
    public void PrepareRemoteMode()
    {
        BackgroundProcedureController.Run(() =>
                                         {
                                             // Clears the error queue before entering remote mode.
                                             // The meter then stays in remote mode until
                                             // SetLocalMode is called, for example through
                                             // PrepareLocalMode or any measurement getter.
                                             SerialCommunication.ClearAllErrorFrame();
                                             SerialCommunication.SetRemoteMode();
                                             return null;
                                         }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
    }

    /// <summary>
    /// Clear error queue, set local mode, set operation format
    /// </summary>
    public void PrepareLocalMode()
    {
        BackgroundProcedureController.Run(() =>
                                         {
                                             SerialCommunication.SetLocalMode();
                                             return null;
                                         }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
    }

    /// <summary>
    /// Set the source event required to trigger the multimeter. This command also sets value for
    /// TRIG:COUN to 1 and TRIG:DEL to zero (no trigger delay).
    /// </summary>
    /// <param name="settlingDelay">The delay to wait measurement</param>
    public void SetTrigger(TriggerEnum settlingDelay)
    {
        // Runs on the calling thread and leaves the meter in remote mode for the triggered
        // readings that follow.
        SerialCommunication.SetRemoteMode();
        SerialCommunication.SetTrigger(settlingDelay);
    }

    /// <summary>
    /// Events need to be triggered
    /// </summary>
    /// <param name="delayms">Delay prior to call reading not lower than 90 [ms]</param>
    /// <returns>Current value</returns>
    public double GetTriggerMeasurment(int delayms) =>
        SerialCommunication.GetTriggeredMeasurement(delayms);

    /// <summary>
    /// Set rate measurements
    /// </summary>
    /// <param name="rate">Rate of measurements</param>
    private void SetRate(MeasurementRate rate)
    {
        // Queries the active function so the rate goes to the matching setting. Callers that
        // already know the function use the two-argument overload and save this exchange.
        string function = SerialCommunication.CheckFunctionSelected();
        SetRate(rate, function);
    }

    private void SetRate(MeasurementRate rate, string function)
    {
        // Dispatches on the exact function string. DC voltage, DC current and resistance each get
        // their own rate call, followed by disabling the digital and analog DC filters. The two AC
        // functions only get an AC filter derived from the rate. Any other string, such as 'FREQ'
        // or an empty reply, throws AnswerIncorrectException.
        switch (function)
        {
            case "VOLT":
                SerialCommunication.SetVDCRate(rate);
                SerialCommunication.SetEnableDigitalFilter(function, false);
                SerialCommunication.SetEnableAnalogDCFilter(function, false);
                break;
            case "VOLT:AC":
                SerialCommunication.SetACFilter(rate, function);
                break;
            case "CURR":
                SerialCommunication.SetIDCRate(rate);
                SerialCommunication.SetEnableDigitalFilter(function, false);
                SerialCommunication.SetEnableAnalogDCFilter(function, false);
                break;
            case "CURR:AC":
                SerialCommunication.SetACFilter(rate);
                break;
            case "RES":
                SerialCommunication.SetResistanceRate(rate);
                SerialCommunication.SetEnableDigitalFilter(function, false);
                SerialCommunication.SetEnableAnalogDCFilter(function, false);
                break;
            default:
                throw new AnswerIncorrectException(Device, "Incorect mode");
        }
    }

    /// <summary>
    /// PrepareForSeriesMeasurements
    /// </summary>
    void ISeriesMeasurements.PrepareForSeriesMeasurements(int timeSpanMiliSeconds, int samples) => SerialCommunication.PrepareForSeriesMeasurements(timeSpanMiliSeconds, samples);

    /// <summary>
    /// TriggerMeasurementSeries
    /// </summary>
    void ISeriesMeasurements.TriggerMeasurementSeries() => SerialCommunication.TriggerSeriesMeasurement();

    /// <summary>
    /// GetWholeDataSeries
    /// </summary>
    List<double> ISeriesMeasurements.GetWholeDataSeries() => SerialCommunication.GetBufferSamples();

    /// <summary>
    /// Set range for measurement to save time before measurement.
    /// </summary>
    /// <param name="MaxExpectedValue">The most expected value of measurment in the working mode</param>
    void IMeasurementRange.SetManualRange(double MaxExpectedValue) => SerialCommunication.SetManualRange(MaxExpectedValue);

    public void SetRange(VoltageRangeEnum voltageRange)
    {
        // Maps the enum to the value sent to the meter, taking the second figure of each range
        // name. For example, Range300mV_100mV gives 0.1 and Range300V_100V gives 100. Range1000V
        // and any unlisted value give 1000.
        double V_Max = voltageRange switch
        {
            VoltageRangeEnum.Range300mV_100mV => 0.1,
            VoltageRangeEnum.Range3V_1V => 1,
            VoltageRangeEnum.Range30V_10V => 10,
            VoltageRangeEnum.Range300V_100V => 100,
            VoltageRangeEnum.Range1000V => 1000,
            _ => 1000
        };
        SerialCommunication.SetRange(V_Max);
    }

    /// <summary>
    /// Hands automatic ranging to the communication layer. The overload below passes a function
    /// name, so automatic ranging can be set for that function.
    /// </summary>
    public void SetAutoRange() => SerialCommunication.SetAutoRange();

    public void SetAutoRange(string function) => SerialCommunication.SetAutoRange(function);

    /// <summary>
    /// Get MesurementRange
    /// </summary>
    double IMeasurementRange.GetMeasurementRange() => SerialCommunication.GetRange();

    /// <inheritdoc />
    public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction) =>
        UncertaintyOfMeasurement.UncertaintyGwinstekGDM9061(measurmentValue, measurementFunction);

    /// <inheritdoc />
    public void SecureDevice() => SetModeACVoltage();
}
