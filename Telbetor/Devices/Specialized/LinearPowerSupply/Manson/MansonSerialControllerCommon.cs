/*
 * Finds and tests the serial port of a Manson supply. AutoDetectSettings tries port names in turn
 * through TestClosedController. TestClosedController opens the port named in the settings, calls
 * TestOpenedController, and closes the port again on every path. TestOpenedController counts the
 * port as working when GetRSAddress returns without throwing, and it registers the outcome with
 * SetBusyPortName. The two InBackground methods run a test through BackgroundProcedureController
 * and return whatever result the delegate stored.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.IO.SerialCommunication;

namespace Telbetor.Devices.Specialized.LinearPowerSupply.Manson
{
    public partial class MansonSerialController
    {
        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            bool result = true;

            // The port is closed first so each candidate can be opened by TestClosedController. If
            // Close fails, no port is tried and false is returned.
            if (SerialPort.IsOpen)
            {
                result = SerialPort.Close();
            }
            int progress = 1;
            // Progress is reported as progress * 100 / allProgress: with four ports the steps are
            // 25, 50, 75 and 100.
            int allProgress = SerialPortHelpers.GetPortNames().Count();

            if (result)
            {
                var currentPortName = ControllerSettings.PortName;
                var occupiedPortName = SerialPort.GetBusyPortsName(Device.Name);
                var busyPortNames = SerialPort.GetBusyPortsNames().Where(port => port != currentPortName && port != occupiedPortName).ToList();

                result = false;
                // The sort key puts the configured port first (0), free ports next (1) and ports
                // busy with other devices last (2). OrderBy is stable, so ties keep the
                // GetPortNames order.
                foreach (var serialPortName
                         in
                             SerialPortHelpers.GetPortNames()
                                 .OrderBy(x => x == currentPortName ? 0 : busyPortNames.Contains(x) ? 2 : 1)
                    )
                {
                    if (!worker.CancellationPending)
                    {
                        worker.ReportProgress(progress * 100 / allProgress, serialPortName + ", [" + progress + "/" + allProgress + "]");
                        progress++;
                        try
                        {                          
                            // TestClosedController reads the port name from the settings, so the
                            // candidate must be written there first.
                            ControllerSettings.PortName = serialPortName;
                            result = TestClosedController().TestResult;
                            if (result)
                            {
                                break;
                            }
                        }
                        catch (Exception)
                        {
                            // An exception on one port only marks that port as failed; the search
                            // goes on.
                            result = false;
                        }
                    }
                    else
                    {
                        // Cancellation stops the search and reports failure, so the original port
                        // name is restored below.
                        result = false;
                        break;
                    }
                }

                if (result)
                {
                    // TestClosedController copied the passing candidate into SerialPort.PortName
                    // before the loop broke.
                    ControllerSettings.PortName = SerialPort.PortName;
                }
                else
                {
                    ControllerSettings.PortName = currentPortName;
                }
            }

            return result;
        }

        /// <summary>
        /// Выполняет тестирование контроллера устройства с открытым портом.        
        /// </summary>        
        /// <returns>Возвращает информацию о результатах проверки работоспособности контроллера.</returns>
        public ControllerTestResult TestOpenedController()
        {
            ControllerTestResult result = new ControllerTestResult();

            try
            {
                // Only the call's success matters here; the returned address bytes are not
                // checked, unlike in ObtainDeviceDiscoveryParameters.
                SerialCommunication.GetRSAddress();

                result.TestResult = true;
                result.TestMessage = "[" + Device.Name + "]";
            }
            catch (Exception ex)
            {
                result.TestMessage = "[" + Device.Name + "]" + ex.Message;
                result.TestResult = false;
            }

            // The port is registered whether the test passed or failed, with the result passed
            // along.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName,
                result.TestResult);

            return result;

        }

        /// <summary>
        /// Выполняет тестирование контроллера устройства с закрытым портом.        
        /// </summary>        
        /// <returns>Возвращает информацию о результатах проверки работоспособности контроллера.</returns>
        public ControllerTestResult TestClosedController()
        {
            ControllerTestResult result = new ControllerTestResult();
            try
            {
                SerialPort.PortName = ControllerSettings.PortName;
                result.TestResult = InitializeSerialPort();
                if (result.TestResult)
                {
                    result = TestOpenedController();
                }
            }
            catch (Exception ex)
            {
                result.TestMessage = "[" + Device.Name + "]" + ex.Message;
                result.TestResult = false;
            }
            finally
            {
                // This runs on every path, so the port is closed on return whether the test
                // passed, failed or threw.
                if (SerialPort.IsOpen)
                {
                    SerialPort.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Инициирует фоновую задачу тестирования контроллера устройства с закрытым портом, с последующим управлением.
        /// </summary>
        /// <returns>Возвращает информацию о результатах проверки работоспособности контроллера.</returns>
        public ControllerTestResult TestClosedControllerInBackground()
        {
            // If the delegate never assigns result, the caller gets this fresh default object.
            ControllerTestResult result = new ControllerTestResult();
            BackgroundProcedureController.Run(() =>
            {
                result = TestClosedController();
                return null;
            }, Resources.M_TestingDeviceControllerSettings);
            return result;
        }

        /// <summary>
        /// Инициирует фоновую задачу тестирования контроллера устройства с открытым портом, с последующим управлением.
        /// </summary>
        /// <returns>Возвращает информацию о результатах проверки работоспособности контроллера.</returns>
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

    }
}
