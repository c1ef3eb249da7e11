/*
 * Drives a VISA-connected multimeter by forwarding each measurement, mode, range and series call
 * to the VisaCommunication object, keeping no measurement state of its own. AutoDetectSettings
 * searches the local VISA resources, writing each path into ControllerSettings.VisaIdentityPath
 * and keeping the first that passes TestClosedController, which opens the connection, checks the
 * identity string and closes it again. TestOpenedController and the discovery method query the
 * identity over the connection as it stands. The background variants run the same calls through
 * BackgroundProcedureController and return the result their lambda stored. Several members throw
 * NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Properties;
using Telbetor.ComponentModel;
using Telbetor.SF;
using Telbetor.UI;
using NationalInstruments.VisaNS;

namespace Telbetor.Devices.Specialized.Multimeter.SiglentSDM3065X
{
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.BeforeStartOfWork)]
    [ComponentDataStoragePlace("SiglentSDM3065X")]
    [ComponentDescription("CID_SiglentSDM3065XSerialController")]
    public class SiglentSDM3065XSerialController : VisaController<SiglentSDM3065XSerialCommunication, SiglentSDM3065XFrameBuilder>,
                                                   IMultimeterFunctionality, ISettingsAutodetection, IControllerTestability, ISeriesMeasurements,
                                                   IUncertaintyOfMeasurement, IDiscoverableDeviceController, IMeasurementRange, ISecureDevice
    {
        public SiglentSDM3065XSerialController()
        {
            SchemaImage = null;
        }

        /// <summary>
        /// Throws NotImplementedException, as do ObtainValue, SetTrigger and GetTriggerMeasurment.
        /// </summary>
        public void SetReset()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// useAutoRange is not passed on; only the rate overload forwards its argument.
        /// </summary>
        public double GetACVoltage(bool useAutoRange = true)
        {
            return VisaCommunication.GetACVoltage();
        }

        public double GetACVoltage(MeasurementRate rate, bool useAutoRange = true)
        {
            return VisaCommunication.GetACVoltage(rate);
        }

        public double GetDCVoltage(bool useAutoRange = true)
        {
            return VisaCommunication.GetDCVoltage();
        }

        public double GetDCVoltage(MeasurementRate rate, bool useAutoRange = true)
        {
            return VisaCommunication.GetDCVoltage(rate);
        }

        public double GetACCurrent()
        {
            return VisaCommunication.GetACCurrent();
        }

        /// <summary>
        /// The range is forwarded here; the parameterless overload passes no range.
        /// </summary>
        public double GetACCurrent(CurrentRangeEnum range)
        {
            return VisaCommunication.GetACCurrent(range);
        }

        public double GetFrequency()
        {
            return VisaCommunication.GetFrequency();
        }

        public double GetDCCurrent()
        {
            return VisaCommunication.GetDCCurrent();
        }

        public double GetDCCurrent(CurrentRangeEnum range)
        {
            return VisaCommunication.GetDCCurrent(range);
        }

        public double GetResistance()
        {
            return VisaCommunication.GetResistance();
        }

        public double GetResistance(MeasurementRate rate)
        {
            return VisaCommunication.GetResistance(rate);
        }

        public double ObtainValue()
        {
            throw new NotImplementedException();
        }

        public void SetModeACVoltage()
        {
            // Mode setters forward directly; the rate overloads pass the rate on as well.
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
            VisaCommunication.SetModeACV(rate);
        }

        public void SetModeDCVoltage(MeasurementRate rate)
        {
            VisaCommunication.SetModeDCV(rate);
        }

        public void SetModeACCurrent(MeasurementRate rate)
        {
            VisaCommunication.SetModeACCurrent(rate);
        }

        public void SetModeDCCurrent(MeasurementRate rate)
        {
            VisaCommunication.SetModeDCCurrent(rate);
        }

        public void SetModeResistance(MeasurementRate rate)
        {
            VisaCommunication.SetModeResistance(rate);
        }

        /// <summary>
        /// The three series members go in turn to the communication object's prepare, trigger and
        /// buffer-read calls; the prepare and read members are reachable only through an
        /// ISeriesMeasurements reference.
        /// </summary>
        void ISeriesMeasurements.PrepareForSeriesMeasurements(int timeSpanMiliSeconds, int samples)
        {
            VisaCommunication.PrepareForSeriesMeasurements(timeSpanMiliSeconds, samples);
        }

        public void TriggerMeasurementSeries()
        {
            VisaCommunication.TriggerSeriesMeasurement();
        }

        List<double> ISeriesMeasurements.GetWholeDataSeries()
        {
            return VisaCommunication.GetBufferSamples();
        }

        /// <summary>
        /// Passes the caller's largest expected value straight through; SetRange below reuses the
        /// same call with fixed values.
        /// </summary>
        void IMeasurementRange.SetManualRange(double MaxExpectedValue)
        {
            VisaCommunication.SetManualRange(MaxExpectedValue);
        }

        void IMeasurementRange.SetRange(VoltageRangeEnum voltageRange)
        {
            // Maps each range to a fixed expected maximum for SetManualRange, for example
            // Range30V_10V gives 20 and Range300mV_100mV gives 0.2; Range1000V and any unlisted
            // value both give 750.
            switch (voltageRange)
            {
                case VoltageRangeEnum.Range300mV_100mV:
                    VisaCommunication.SetManualRange(0.2);
                    break;
                case VoltageRangeEnum.Range3V_1V:
                    VisaCommunication.SetManualRange(2);
                    break;
                case VoltageRangeEnum.Range30V_10V:
                    VisaCommunication.SetManualRange(20);
                    break;
                case VoltageRangeEnum.Range300V_100V:
                    VisaCommunication.SetManualRange(200);
                    break;
                case VoltageRangeEnum.Range1000V:
                    VisaCommunication.SetManualRange(750);
                    break;
                default:
                    VisaCommunication.SetManualRange(750);
                    break;
            }
        }

        void IMeasurementRange.SetAutoRange()
        {
            VisaCommunication.SetAutoRange();
        }

        void IMeasurementRange.SetAutoRange(string function)
        {
            VisaCommunication.SetAutoRange(function);
        }

        double IMeasurementRange.GetMeasurementRange()
        {
            return VisaCommunication.GetRange();
        }

        /// <summary>
        /// Nothing is prepared for remote or local mode; both methods are empty.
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
        /// Returns true only if some resource passed the identity test before cancellation;
        /// otherwise the stored path is cleared.
        /// </summary>
        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            // Starts true, so the search block below always runs.
            var connectionSucceed = true;
            if (connectionSucceed)
            {
                // With no resources found the loop body never runs, so visaCount is never used as
                // a divisor. The search then fails and the path is cleared.
                var resources = ResourceManager.GetLocalManager().FindResources("?*");
                // The index is 1-based so the last resource reports 100 percent: with 4 resources
                // progress runs 25, 50, 75, 100; with 3 it runs 33, 66, 100 because of integer
                // division.
                var visaIndex = 1;
                var visaCount = resources.Count();
                // Reset here from its start value; each tested resource overwrites it, so only the
                // last test counts.
                connectionSucceed = visaCount > 0;
                foreach (var visa in resources)
                {
                    // A cancellation request before the next resource marks the search failed and
                    // stops it.
                    if (!worker.CancellationPending)
                    {
                        // The status text pairs the resource string with its position, such as
                        // "<resource>, [2/4]".
                        worker.ReportProgress(visaIndex * 100 / visaCount, $"{visa}, [{visaIndex}/{visaCount}]");
                        visaIndex++;
                        try
                        {
                            // The path is written before the test, so on success the break leaves
                            // the passing path in the settings.
                            ControllerSettings.VisaIdentityPath = visa;
                            connectionSucceed = TestClosedController().TestResult;
                            if (connectionSucceed)
                                break;
                        }
                        catch (Exception)
                        {
                            // An exception from the settings write or the test counts as a failure
                            // and the loop moves on to the next resource.
                            connectionSucceed = false;
                        }
                    }
                    else
                    {
                        connectionSucceed = false;
                        break;
                    }
                }

                // Clearing on failure keeps the last tried path from staying in the settings after
                // a failed or cancelled search.
                if (!connectionSucceed)
                    ControllerSettings.VisaIdentityPath = string.Empty;
            }
            return connectionSucceed;
        }

        /// <summary>
        /// Opens the connection only for this check and closes it again. The device is accepted
        /// when its identity string contains "SDM". On an exception the close call is still attempted.
        /// </summary>
        public ControllerTestResult TestClosedController()
        {
            var testResult = new ControllerTestResult();
            try
            {
                InitializeVisaConnection();
                var deviceName = VisaCommunication.ObtainName();
                // A mismatch still returns a message naming the device and the reply, but with
                // TestResult false.
                if (deviceName.Contains("SDM"))
                {
                    testResult.TestResult = true;
                    testResult.TestMessage = $"{Resources.M_ConnectionSetWith} {deviceName}";
                }
                else
                {
                    testResult.TestResult = false;
                    testResult.TestMessage = $"[{Device.Name}]{Resources.M_ConnectionSetWith}{deviceName}";
                }

                CloseVisaConnection();
            }
            catch (Exception ex)
            {
                testResult.TestResult = false;
                testResult.TestMessage = $"[{Device.Name}]{ex.Message}";
                // A failure while closing is swallowed so the message of the first exception stays
                // in the result.
                try
                {
                    CloseVisaConnection();
                }
                catch (Exception)
                {
                }
            }

            return testResult;
        }

        public ControllerTestResult TestOpenedController()
        {
            var testResult = new ControllerTestResult();
            try
            {
                // Uses the connection as it stands, with no open or close; any exception becomes a
                // failed result carrying the device name and exception message.
                var deviceName = VisaCommunication.ObtainName();
                if (deviceName.Contains("SDM"))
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
            // The lambda replaces the captured local with the test result and returns null; the
            // method returns whatever that local holds once Run returns.
            BackgroundProcedureController.Run(() =>
            {
                testResult = TestClosedController();
                return null;
            }, Specialized.Properties.Resources.M_TestingDeviceControllerSettings);
            return testResult;
        }

        public ControllerTestResult TestOpenedControllerInBackground()
        {
            // Same pattern as the closed test, for the opened-connection check.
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
                // The identity reply is split on commas and needs at least four fields: a reply
                // "A,B,C,D" gives name "A B", serial "C" and version "D". Fewer fields throw an
                // index exception, caught below as a failed result.
                var data = VisaCommunication.ObtainName().Split(',');
                discoveryResult.DeviceName = $"{data[0]} {data[1]}";
                discoveryResult.SerialNumber = data[2];
                discoveryResult.SoftwareVersion = data[3];
                // On success ErrorMessage still carries the device name and an operation-complete
                // text.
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
                deviceDiscoveryResult = ObtainDeviceDiscoveryParameters();
                return null;
            }, Specialized.Properties.Resources.M_GettingDeviceAdditionalInformations);
            return deviceDiscoveryResult;
        }

        /// <summary>
        /// Returns the raw identity reply without any check.
        /// </summary>
        public string ObtainDeviceName()
        {
            return VisaCommunication.ObtainName();
        }

        /// <summary>
        /// Uncertainty is computed by a static helper for this device from the value and function;
        /// the controller adds nothing.
        /// </summary>
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, Measurments.Enums.MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintySiglentSDM3065X(measurmentValue, measurementFunction);
        }

        /// <summary>
        /// Securing the device only switches it to AC voltage mode.
        /// </summary>
        public void SecureDevice()
        {
            SetModeACVoltage();
        }
    }
}
