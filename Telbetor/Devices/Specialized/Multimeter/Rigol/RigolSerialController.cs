/*
 * Exposes Rigol DM3-series multimeter readings and mode changes through the shared multimeter
 * interfaces by forwarding each call to the VisaCommunication object supplied by the
 * VisaController base. Among the MeasurementRate overloads, only the AC voltage ones pass the rate
 * on; the others fall back to their rate-less versions. Autodetection walks the local VISA
 * resources, pointing ControllerSettings.VisaIdentityPath at each one in turn and running
 * TestClosedController, which opens the connection, checks the identity and closes it again.
 * Discovery and the opened test use the connection as it stands and never open or close it. Each
 * background variant wraps its plain method in BackgroundProcedureController.Run and returns the
 * value its lambda assigned.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Properties;
using Telbetor.SF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Telbetor.Devices.Specialized.Multimeter.Rigol
{
    /// <summary>
    /// Controller for Rigol DM3 multimeters over VISA. Instrument calls are passed to
    /// RigolSerialCommunication.
    /// </summary>
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.BeforeStartOfWork)]
    [ComponentDataStoragePlace("Rigol")]
    [ComponentDescription("CID_RigolSerialController")]
    
    public class RigolSerialController : VisaController<RigolSerialCommunication, RigolFrameBuilder>,
                                                   IMultimeterFunctionality, ISettingsAutodetection, IControllerTestability,
                                                   IDiscoverableDeviceController, ISecureDevice
    {
        public RigolSerialController()
        {
            // SchemaImage is inherited from the base and is set to null for this controller.
            SchemaImage = null;
        }

        public void SetReset()
        {
            throw new System.NotImplementedException();
        }

        public double GetACVoltage(bool useAutoRange = true)
        {
            // useAutoRange is accepted for the interface but not passed on, so the reading uses
            // whatever range the communication object has in effect.
            return VisaCommunication.GetACVoltage();
        }

        public double GetACVoltage(MeasurementRate rate, bool useAutoRange = true)
        {
            // This is the only reading overload here that hands the rate to the communication
            // object.
            return VisaCommunication.GetACVoltage(rate);
        }

        public double GetDCVoltage(bool useAutoRange = true)
        {
            return VisaCommunication.GetDCVoltage();
        }

        /// <summary>
        /// The rate is ignored here; the reading is taken exactly as GetDCVoltage() does. Only AC
        /// voltage applies a rate.
        /// </summary>
        public double GetDCVoltage(MeasurementRate rate, bool useAutoRange = true)
        {
            return GetDCVoltage(true);
        }
        
        /// <summary>
        /// The range argument is ignored; the instrument's current range is used.
        /// </summary>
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
            // The range argument is not forwarded, so this behaves like GetACCurrent and reads at
            // the instrument's current range.
            return VisaCommunication.GetDCCurrent();
        }

        public double GetResistance()
        {
            return VisaCommunication.GetResistance();
        }

        public double GetResistance(MeasurementRate rate)
        {
            // The rate is not passed on, so this takes the same reading as GetResistance().
            return GetResistance();
        }

        public double ObtainValue()
        {
            throw new System.NotImplementedException();
        }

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

        public void SetModeACVoltage(MeasurementRate rate)
        {
            // Of the SetMode overloads, only this one forwards the rate.
            VisaCommunication.SetModeACV(rate);
        }

        public void SetModeDCVoltage(MeasurementRate rate)
        {
            // The rate is dropped, and the mode is set exactly as the rate-less overload does. The
            // current and resistance overloads below behave the same way.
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

        /// <summary>
        /// Nothing is sent, so switching between remote and local has no effect on this instrument.
        /// </summary>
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
        /// Scans VISA resources and keeps the first whose identity contains DM3D or DM3L. It clears
        /// the stored path on no match, on cancel or when no resources are found.
        /// </summary>
        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            var connectionSucceed = true;
            // connectionSucceed starts true, so this block always runs. The starting value is then
            // replaced by the resource count check below.
            if (connectionSucceed)
            {
                // In VISA resource expression syntax, "?*" matches every resource the local
                // manager can see.
                var resources = NationalInstruments.VisaNS.ResourceManager.GetLocalManager().FindResources("?*");
                var visaIndex = 1;
                var visaCount = resources.Count();
                // With zero resources the result is false and the loop body never runs, so
                // visaCount is never used as a divisor and the path is cleared after the loop.
                connectionSucceed = visaCount > 0;
                foreach (var visa in resources)
                {
                    if (!worker.CancellationPending)
                    {
                        // Integer progress. For example, resource 3 of 8 reports 300/8 = 37.
                        worker.ReportProgress(visaIndex * 100 / visaCount, $"{visa}, [{visaIndex}/{visaCount}]");
                        visaIndex++;
                        try
                        {
                            // The path is written before each probe. After a match the loop breaks
                            // at once, so the path is left pointing at the resource that passed.
                            ControllerSettings.VisaIdentityPath = visa;
                            connectionSucceed = TestClosedController().TestResult;
                            if (connectionSucceed)
                                break;
                        }
                        catch (Exception)
                        {
                            // A resource that throws while being probed counts as a miss, and the
                            // scan moves on to the next resource.
                            connectionSucceed = false;
                        }
                    }
                    else
                    {
                        // A cancel request stops the scan and counts as failure, so the stored
                        // path is cleared even if an earlier resource was tried.
                        connectionSucceed = false;
                        break;
                    }
                }

                // Only the result of the last probe reaches this check. After a break, that result
                // is the match.
                if (!connectionSucceed)
                    ControllerSettings.VisaIdentityPath = string.Empty;
            }
            return connectionSucceed;
        }

        /// <summary>
        /// Opens, checks and closes the connection. The device is accepted when the identity
        /// contains "DM3D" or "DM3L". If an exception is thrown, the catch block closes the
        /// connection.
        /// </summary>
        public ControllerTestResult TestClosedController()
        {
            var testResult = new ControllerTestResult();
            try
            {
                InitializeVisaConnection();
                var deviceName = VisaCommunication.ObtainName();
                // String.Contains compares case-sensitively, so the identity must contain "DM3D"
                // or "DM3L" in exactly that case to be accepted.
                if (deviceName.Contains("DM3D") || deviceName.Contains("DM3L"))
                {
                    testResult.TestResult = true;
                    testResult.TestMessage = $"{Resources.M_ConnectionSetWith} {deviceName}";
                }
                else
                {
                    testResult.TestResult = false;
                    testResult.TestMessage = $"[{Device.Name}]{Resources.M_ConnectionSetWith}{deviceName}";
                }
                // The connection is closed on both the accept branch and the reject branch before
                // the result is returned.
                CloseVisaConnection();
            }
            catch (Exception ex)
            {                
                // If this close call throws as well, the exception leaves the method.
                // AutoDetectSettings catches it and treats that resource as a miss.
                CloseVisaConnection();
                testResult.TestResult = false;
                testResult.TestMessage = $"[{Device.Name}]{ex.Message}";           
            }

            return testResult;
        }

        public ControllerTestResult TestOpenedController()
        {
            var testResult = new ControllerTestResult();
            try
            {
                // No open or close is done here, so a connection must already exist. It is left as
                // it was.
                var deviceName = VisaCommunication.ObtainName();
                if (deviceName.Contains("DM3D") || deviceName.Contains("DM3L"))
                {
                    testResult.TestResult = true;
                    testResult.TestMessage = $"{Resources.M_ConnectionSetWith} {deviceName}";
                }
                else
                {
                    testResult.TestResult = false;
                    testResult.TestMessage = $"[{Device.Name}]{Resources.M_ConnectionSetWith}{deviceName}";
                }               
            }
            catch (Exception ex)
            {            
                testResult.TestResult = false;
                testResult.TestMessage = $"[{Device.Name}]{ex.Message}";               
            }

            return testResult;
        }

        public ControllerTestResult TestClosedControllerInBackground()
        {
            var testResult = new ControllerTestResult();
            // The result comes back through the captured local variable, not through the lambda's
            // return value, which is always null.
            BackgroundProcedureController.Run(() =>
            {
                testResult = TestClosedController();
                return null;
            }, Specialized.Properties.Resources.M_TestingDeviceControllerSettings);
            return testResult;
        }

        public ControllerTestResult TestOpenedControllerInBackground()
        {
            // The result comes back through the captured opresalt local, as in
            // TestClosedControllerInBackground.
            var opresalt = new ControllerTestResult();
            BackgroundProcedureController.Run(() =>
            {
                opresalt = TestOpenedController();
                return null;
            }, Specialized.Properties.Resources.M_TestingDeviceControllerSettings);
            return opresalt;
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            var discoveryResult = new DeviceDiscoveryResult();
            try
            {
                // Parses the identity reply by fixed character positions. The name is the first 25
                // characters, the serial number is the 9 characters from offset 30, and the
                // software version is the 17 characters from offset 40. A reply shorter than 57
                // characters throws, and the exception becomes a failed result.
                var data = VisaCommunication.ObtainName();              
                // For example, in a 60-character reply, the name takes characters 0 to 24, the
                // serial number takes 30 to 38, and the version takes 40 to 56. Characters 25 to
                // 29 and 39 are dropped.
                discoveryResult.DeviceName = data.Remove(25);
                discoveryResult.SerialNumber = data.Remove(0,30).Remove(9);
                discoveryResult.SoftwareVersion = data.Remove(0, 40).Remove(17);
                // On success, ErrorMessage holds the completion text, prefixed with the device
                // name.
                discoveryResult.ErrorMessage = $"[{Device.Name}]{Specialized.Properties.Resources.M_OperationComplete}";
                discoveryResult.OperationResult = true;
            }
            catch (Exception ex)
            {
                discoveryResult.OperationResult = false;
                discoveryResult.ErrorMessage = $"[{Device.Name}]{ex.Message}";
            }
            return discoveryResult;
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            var deviceDiscoveryResult = new DeviceDiscoveryResult();
            BackgroundProcedureController.Run(() =>
            {
                // The discovery result comes back through the captured local. A default
                // DeviceDiscoveryResult is returned if the lambda never assigns it.
                deviceDiscoveryResult = ObtainDeviceDiscoveryParameters();
                return null;
            }, Specialized.Properties.Resources.M_GettingDeviceAdditionalInformations);
            return deviceDiscoveryResult;
        }

        public string ObtainDeviceName()
        {
            // Returns the raw identity reply without the fixed-position parsing done by
            // ObtainDeviceDiscoveryParameters.
            return VisaCommunication.ObtainName();
        }

        public void SecureDevice()
        {
            // The secured state is AC voltage mode set without a rate, through the same path as
            // SetModeACVoltage().
            SetModeACVoltage();
        }

    }
}
