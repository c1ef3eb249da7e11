/*
 * Presents a multimeter to the host through the measurement, autodetection, test, discovery and
 * securing interfaces. Measurement and mode calls pass straight to Keysight3458SerialCommunication
 * over the VISA connection that the base controller holds. Autodetection walks the local VISA
 * resources and stores each one in the settings. It then runs the closed-controller test, which
 * opens the connection, checks the identity reply for DM3D or DM3L and closes it again. The
 * opened-controller test and discovery instead use a connection that is already open. The
 * background variants run the same work through BackgroundProcedureController and return whatever
 * the lambda stored.
 */
using System;
using System.Linq;
using Telbetor.ComponentModel;
using Telbetor.Devices.Properties;
using Telbetor.SF;
using NationalInstruments.VisaNS;
using System.ComponentModel;
using System.Globalization;

namespace Telbetor.Devices.Specialized.Multimeter.Keysight3458
{
    [ComponentDataStoragePlace("Keysight3458")]
    [ComponentDescription("CID_Keysight3458SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Long)]
    public class Keysight3458SerialController : VisaController<Keysight3458SerialCommunication, Keysight3458FrameBuilder>, IMultimeterFunctionality, ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, ISecureDevice
    {
        public Keysight3458SerialController()
        {
            SchemaImage = null;
        }

        public void SetReset()
        {
            throw new NotImplementedException();
        }
        public double GetACVoltage(bool useAutoRange = true)
        {
            return VisaCommunication.GetACVoltage();
        }

        /// <summary>
        /// Of the voltage methods, only this one forwards the rate. The rate selects the AC filter
        /// and the timeout used for the reading.
        /// </summary>
        public double GetACVoltage(MeasurementRate rate, bool useAutoRange = true)
        {
            return VisaCommunication.GetACVoltage(rate);
        }

        public double GetDCVoltage(bool useAutoRange = true)
        {
            return VisaCommunication.GetDCVoltage();
        }

        /// <summary>
        /// Calls the rate-free overload, so the reading uses the same mode check and timeout as
        /// GetDCVoltage().
        /// </summary>
        public double GetDCVoltage(MeasurementRate rate, bool useAutoRange = true)
        {
            return GetDCVoltage(true);
        }

        public double GetACCurrent(CurrentRangeEnum range)
        {
            return VisaCommunication.GetACCurrent();
           
        }

        public double GetFrequency()
        {
            return VisaCommunication.GetFrequency();
        }
        public double GetDCCurrent(CurrentRangeEnum range)
        {
            return VisaCommunication.GetDCCurrent();
        }
        public double GetResistance()
        {
            return VisaCommunication.GetResistance();
        }
        public double GetResistance(MeasurementRate rate)
        {
            return GetResistance();
        }
        public double ObtainValue()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// The mode setters only switch the instrument function. Each one queries :FUNC? first and
        /// writes a command only when the reply does not match.
        /// </summary>
        public void SetModeACVoltage()
        {
            VisaCommunication.SetModeACV();
        }
        public void SetModeDCVoltage()
        {
            VisaCommunication.SetModeDCV();
        }
        public void SetModeACCurrent()
        {
            VisaCommunication.SetModeACCurrent();
        }
        public void SetModeDCCurrent()
        {
            VisaCommunication.SetModeDCCurrent();
        }
        public void SetModeResistance()
        {
            VisaCommunication.SetModeResistance();
        }
        /// <summary>
        /// Sets AC voltage mode and then the AC filter for the given rate.
        /// </summary>
        public void SetModeACVoltage(MeasurementRate rate)
        {
            VisaCommunication.SetModeACV(rate);
        }
        public void SetModeDCVoltage(MeasurementRate rate)
        {
            SetModeDCVoltage();
        }
        public void SetModeACCurrent(MeasurementRate rate)
        {
            SetModeACCurrent();
        }
        public void SetModeDCCurrent(MeasurementRate rate)
        {
            SetModeDCCurrent();
        }
        public void SetModeResistance(MeasurementRate rate)
        {
            SetModeResistance();
        }
        public void PrepareRemoteMode()
        {
          
        }
        public void PrepareLocalMode()
        {

          
        }
        public void SetTrigger(TriggerEnum settlingDelay)
        {
            throw new NotImplementedException();
        }
        public double GetTriggerMeasurment(int delay)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Returns true as soon as one resource passes TestClosedController, and that resource's
        /// path stays in ControllerSettings.VisaIdentityPath. On cancellation, with no resources,
        /// or with no match, it returns false and clears the path.
        /// </summary>
        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            bool result = true;
            if (result)                                                     
            {
                // The pattern "(USB)?*INSTR" is a VISA resource expression, and the matches are
                // probed in the order returned.
                string[] resources = ResourceManager.GetLocalManager().FindResources("(USB)?*INSTR");

                int k = 1;

                int total = resources.Count();
                // With no resources the result is false, the loop body never runs, and the path is
                // cleared below.
                result = total > 0;
                foreach (string resource in resources)
                {
                    if (!worker.CancellationPending)
                    {
                        // Progress is k*100/total; with 4 resources the first probe reports 25 and the
                        // last 100. The loop is only entered when total > 0, so there is no division
                        // by zero.
                        worker.ReportProgress(k * 100 / total, resource + ", [" + k + "/" + total + "]");

                        k++;
       
                        try
                        {
                            // The candidate path is stored before the test runs. When the test
                            // passes, the loop breaks and the path is kept.
                            ControllerSettings.VisaIdentityPath = resource;
                            result = TestClosedController().TestResult;
                            if (result)
                               break;
                        }
                        catch (Exception)
                        {
                            // An exception while probing one resource counts as a miss, and the
                            // loop moves on to the next resource.
                            result = false;
                        }
                    }
                    else
                    {
                        // Cancellation stops the search and counts as failure, so the path is
                        // cleared below.
                        result = false;
                        break;
                    }

                }

                if (!result)
                    ControllerSettings.VisaIdentityPath = string.Empty;
             
            }
            return result;
        }
        /// <summary>
        /// Opens the connection, checks the identity string for "DM3D" or "DM3L", then closes it.
        /// If an exception is thrown, the connection is still closed.
        /// </summary>
        public ControllerTestResult TestClosedController()
        {
            ControllerTestResult result = new ControllerTestResult();
            try
            {
                InitializeVisaConnection();
                string name = VisaCommunication.ObtainName();
                // Only identity replies containing "DM3D" or "DM3L" count as a match. Any other
                // reply still produces a message with the name, but TestResult is false.
                if (name.Contains("DM3D")||name.Contains("DM3L"))
                {
                    result.TestResult = true;
                    result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.M_ConnectionSetWith, name);
                }
                else
                {
                    result.TestResult = false;
                    result.TestMessage = "[" + Device.Name + "]" + Resources.M_ConnectionSetWith + name;
                }
                CloseVisaConnection();
            }
            catch (Exception ex)
            {
                result.TestResult = false;
                result.TestMessage = "[" + Device.Name + "]" + ex.Message;
                // The second close has its own try, so a failure there is swallowed and the
                // message keeps the original exception text.
                try
                {
                    CloseVisaConnection();
                }
                catch (Exception)
                {
                }
            }
            return result;
        }

        /// <summary>
        /// Neither opens nor closes the connection; it relies on one already open and reports any
        /// exception as a failed test.
        /// </summary>
        public ControllerTestResult TestOpenedController()
        {
            ControllerTestResult result = new ControllerTestResult();
            try
            {
                string name = VisaCommunication.ObtainName();
                if (name.Contains("DM3D") || name.Contains("DM3L"))
                {
                    result.TestResult = true;
                    result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.M_ConnectionSetWith, name);

                }
                else
                {
                    result.TestResult = false;
                    result.TestMessage = "[" + Device.Name + "]" + Resources.M_ConnectionSetWith + name;
                }
            }
            catch (Exception ex)
            {
                result.TestResult = false;
                result.TestMessage = "[" + Device.Name + "]" + ex.Message;
            }
            return result;
        }

        public ControllerTestResult TestClosedControllerInBackground()
        {
            ControllerTestResult result = new ControllerTestResult();
            // The lambda assigns to the captured result, and the method returns whatever result
            // holds once Run returns. If the lambda never assigned it, that is the fresh default
            // object.
            BackgroundProcedureController.Run(() =>
            {
                result = TestClosedController();
                return null;
            }, Telbetor.Devices.Specialized.Properties.Resources.M_TestingDeviceControllerSettings);
            return result;
        }

        public ControllerTestResult TestOpenedControllerInBackground()
        {
            ControllerTestResult result = new ControllerTestResult();
            // Same captured-result pattern as TestClosedControllerInBackground, wrapped around the
            // opened-connection test.
            BackgroundProcedureController.Run(() =>
            {
                result = TestOpenedController();
                return null;
            }, Telbetor.Devices.Specialized.Properties.Resources.M_TestingDeviceControllerSettings);
            return result;
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();
            try
            {
                // The identity reply is cut into fields at fixed character positions.
                string name = VisaCommunication.ObtainName();
                // Remove(25) keeps characters 0 to 24 as the device name.
                result.DeviceName = name.Remove(25);
                // Dropping the first 30 characters and keeping 9 gives characters 30 to 38 as the
                // serial number.
                result.SerialNumber = name.Remove(0,30).Remove(9);
                // Characters 40 to 56 become the software version. A reply too short for any of
                // these cuts makes Remove throw ArgumentOutOfRangeException, which the catch
                // reports as OperationResult false.
                result.SoftwareVersion = name.Remove(0, 40).Remove(17);
                result.ErrorMessage = "[" + Device.Name + "]" + Telbetor.Devices.Specialized.Properties.Resources.M_OperationComplete;
                result.OperationResult = true;
            }
            catch (Exception ex)
            {
                result.OperationResult = false;
                result.ErrorMessage = "[" + Device.Name + "]" + ex.Message;
            }
            return result;
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();
            // Same captured-result pattern as the test wrappers, here around the discovery call.
            BackgroundProcedureController.Run(() =>
            {
                result = ObtainDeviceDiscoveryParameters();
                return null;
            }, Telbetor.Devices.Specialized.Properties.Resources.M_GettingDeviceAdditionalInformations);
            return result;
        }

        /// <summary>
        /// Returns the raw *IDN? reply, read under a 500 ms timeout, without the DM3D or DM3L check
        /// that the test methods apply.
        /// </summary>
        public string ObtainDeviceName()
        {
            return VisaCommunication.ObtainName() ;
        }

        /// <summary>
        /// Securing the device switches it to AC voltage mode through the same query-then-switch
        /// path as SetModeACVoltage.
        /// </summary>
        public void SecureDevice()
        {
            SetModeACVoltage();
        }
    }
}
