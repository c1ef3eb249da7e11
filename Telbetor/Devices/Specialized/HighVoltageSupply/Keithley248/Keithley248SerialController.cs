/*
 * Controls a Keithley Model 248 high-voltage supply over a VISA session and implements testing,
 * resource autodetection, discovery and ISecureDevice on top of Keithley248SerialCommunication.
 * The device's identity comes from VisaCommunication.ObtainName. The tests accept it when it
 * contains "Keithley Model 248", and discovery splits it on commas. TestClosedController opens and
 * closes its own connection. TestOpenedController and the output methods use a connection that is
 * already open. Most output commands clear device errors first, and SecureDevice switches the
 * output off.
 */
using NationalInstruments.VisaNS;
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.SF;

using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

using DeviceResources = Telbetor.Devices.Properties.Resources;

namespace Telbetor.Devices.Specialized.HighVoltageSupply.Keithley248
{
    [ComponentDataStoragePlaceAttribute("Keithley248")]
    [ComponentDescription("CID_Keithley248SerialController")]
    [DeviceControllerOpenAccessTimeAttribute(DeviceControllerOpenAccessTime.OnDemand)]
    public class Keithley248SerialController : VisaController<Keithley248SerialCommunication, Keithley248FrameBuilder>, IHighVoltagerSupplyFunctionality, ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, ISecureDevice
    {
        /// <summary>
        /// Retry counter for GetDCVoltage. The finally block of every call resets it to 0, so it
        /// only counts within one chain of nested retries.
        /// </summary>
        private int m_Attemps;

        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            var result = true;

            if (result)
            {
                // The pattern lists GPIB and other INSTR resources alike. With no resources the
                // loop never runs and the method returns false.
                var resources = ResourceManager.GetLocalManager().FindResources("(GPIB)?*INSTR");
                int i = 1;
                int Count = resources.Count();
                if (Count == 0) result = false;

                foreach (var resource in resources)
                {
                    if (worker.CancellationPending == false)
                    {
                        // Progress is the share of resources tried, by integer division: with 3
                        // resources it reports 33, 66 and 100.
                        worker.ReportProgress(i * 100 / Count, $"{resource}, [{i}/{Count}]");
                        i++;
                        try
                        {
                            ControllerSettings.VisaIdentityPath = resource;
                            // Each candidate gets a full open, query and close cycle, and an
                            // exception counts as a failed resource.
                            result = TestClosedController().TestResult;
                            if (result == true) break;
                        }
                        catch (Exception)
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
                // When nothing matches or the scan is cancelled, the path is cleared rather than
                // restored to its earlier value.
                if (result == false) ControllerSettings.VisaIdentityPath = string.Empty;
            }

            return result;
        }

        public ControllerTestResult TestClosedController()
        {
            var result = new ControllerTestResult();

            try
            {
                InitializeVisaConnection();
                string name = VisaCommunication.ObtainName();
                // The match is by substring, so any identity reply containing "Keithley Model 248"
                // passes; a reply that fails is still shown in the failure message.
                if (name.Contains("Keithley Model 248"))
                {
                    result.TestResult = true;
                    result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", DeviceResources.M_ConnectionSetWith, name);
                }
                else
                {
                    result.TestResult = false;
                    result.TestMessage = $"[{Device.Name}]{DeviceResources.M_ConnectionSetWith}{name}";
                }
                // The connection is closed in finally, whether or not an exception occurs.
            }
            catch (Exception exception)
            {
                result.TestResult = false;
                result.TestMessage  = $"[{Device.Name}]{exception.Message}{Environment.NewLine}({MethodInfo.GetCurrentMethod()}) - ({exception.TargetSite.Name})";
            }
            finally
            {
                CloseVisaConnection();
            }

            return result;
        }

        public ControllerTestResult TestOpenedController()
        {
            var result = new ControllerTestResult();

            try
            {
                // The open connection is used as it is; nothing is opened or closed here.
                string name = VisaCommunication.ObtainName();
                if (name.Contains("Keithley Model 248"))
                {
                    result.TestResult = true;
                    result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", DeviceResources.M_ConnectionSetWith, name);
                }
                else
                {
                    result.TestResult = false;
                    result.TestMessage = $"[{Device.Name}]{DeviceResources.M_ConnectionSetWith}{name}";
                }
            }
            catch (Exception exception)
            {
                result.TestResult = false;
                result.TestMessage = $"[{Device.Name}]{exception.Message}{Environment.NewLine}({MethodInfo.GetCurrentMethod()}) - ({exception.TargetSite.Name})";
            }

            return result;
        }

        public ControllerTestResult TestClosedControllerInBackground()
        {
            var result = new ControllerTestResult();

            // The delegate stores its result in the captured local; if the delegate never runs,
            // the new empty result is returned.
            BackgroundProcedureController.Run(() =>
            {
                result = TestClosedController();
                return null;
            }, Resources.M_TestingDeviceControllerSettings);

            return result;
        }

        public ControllerTestResult TestOpenedControllerInBackground()
        {
            var result = new ControllerTestResult();

            BackgroundProcedureController.Run(() =>
            {
                result = TestOpenedController();
                return null;
            }, Resources.M_TestingDeviceControllerSettings);

            return result;
        }

        public void SetDCVoltage(double voltage, double maxCurrent)
        {
            // The current limit is set before the voltage, and SetDCVoltage switches the output on
            // last, so the limit is already in place when the output is enabled.
            SetDCMaxCurrent(maxCurrent);
            SetDCVoltage(voltage);
        }

        public void SetDCVoltage(double voltage)
        {
            // Every call ends by switching the output on, even if it was off before.
            VisaCommunication.ClearAllErrors();
            VisaCommunication.SetVoltage(voltage);
            VisaCommunication.SetOutPutOn();
        }

        public double GetDCVoltage()
        {
            // A VisaException from clearing errors or from reading is retried by recursion. The
            // first failure sets the counter to 1 and retries, the second sets it to 2 and
            // retries, and the third sets it to 3 and rethrows, so at most three reads are made.
            // Other exceptions propagate at once.
            try
            {
                VisaCommunication.ClearAllErrors();
                return VisaCommunication.GetMeasureVoltage();
            }
            catch (VisaException)
            {
                m_Attemps++;
                if (m_Attemps < 3)
                {
                    return GetDCVoltage();
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // This runs at each level as the recursion unwinds, so the next top-level call
                // starts from zero.
                m_Attemps = 0;
            }
        }

        public void SetDCMaxCurrent(double current)
        {
            VisaCommunication.ClearAllErrors();
            VisaCommunication.SetCurrentLimit(current);
        }

        public void SetAllPowerSupplyOutputsOff()
        {
            VisaCommunication.SetOutPutOff();
        }

        public void SetPowerSupplyStandby(bool state)
        {
            // Standby true switches the output off; false switches it back on.
            if (state)
            {
                VisaCommunication.ClearAllErrors();
                VisaCommunication.SetOutPutOff();
            }
            else
            {
                VisaCommunication.ClearAllErrors();
                VisaCommunication.SetOutPutOn();
            }
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            var result = new DeviceDiscoveryResult();

            try
            {
                // The identity reply is split on commas: for "A,B,C" the name is A, the serial
                // number B and the version C. Fewer than three fields throw
                // IndexOutOfRangeException, which is caught and reported as a failed operation.
                var parameters = Regex.Split(VisaCommunication.ObtainName(), ",");
                result.DeviceName = parameters[0];
                result.SerialNumber = parameters[1];
                result.SoftwareVersion = parameters[2];
                result.ErrorMessage = $"[{Device.Name}]{Resources.M_OperationComplete}";
                result.OperationResult = true;
            }
            catch (Exception exception)
            {
                result.OperationResult = false;
                result.ErrorMessage = $"[{Device.Name}]{exception.Message}{Environment.NewLine}({MethodInfo.GetCurrentMethod()}) - ({exception.TargetSite.Name})";
            }

            return result;
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            var result = new DeviceDiscoveryResult();

            BackgroundProcedureController.Run(() =>
            {
                result = ObtainDeviceDiscoveryParameters();
                return null;
            }, Resources.M_GettingDeviceAdditionalInformations);

            return result;
        }

        public string ObtainDeviceName()
        {
            return VisaCommunication.ObtainName();
        }

        public void SecureDevice()
        {
            SetAllPowerSupplyOutputsOff();
        }
    }
}
