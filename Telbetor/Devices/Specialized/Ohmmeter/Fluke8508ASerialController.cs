/*
 * Drives the 8508A-class ohmmeter over a VISA session. Each resistance method sends a fixed
 * sequence of configuration calls through VisaCommunication and then reads either one averaged
 * value with its standard deviation, or a block of stored raw readings. The identity string from
 * ObtainName is used in two ways. Discovery splits it on commas into name, serial number and
 * firmware. The connection tests accept it only when it contains "8508A". AutoDetectSettings walks
 * the local VISA resources, writing each address into ControllerSettings.VisaIdentityPath and
 * keeping the first one that TestClosedController accepts. The background variants wrap the plain
 * calls in BackgroundProcedureController.Run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using NationalInstruments.VisaNS;
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Specialized.Ohmmeter.Fluke8508A;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.Enums;
using Telbetor.SF;
using Environment = System.Environment;

namespace Telbetor.Devices.Specialized.Ohmmeter
{
    [ComponentDataStoragePlace("Fluke8508A")]
    [ComponentDescription(nameof(Resources.CID_Fluke8508ASerialController))]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.BeforeCommunicationWithDevice)]
    public class Fluke8508ASerialController : VisaController<Fluke8508ASerialCommunication, Fluke8508AFrameBuilder>, ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, IOhmmeterFunctionality, ISecureDevice
    {
        public Fluke8508ASerialController()
        {
            SchemaImage = null;
        }

        /// <summary>
        /// Takes one averaged resistance reading and returns it in MeasurementValue1, with the
        /// standard deviation in MeasurementValue2. Before reading, it selects 4-wire, true-ohms,
        /// an averaging block of 4, autorange and RUA averaging.
        /// </summary>
        public MeasurmentPair GetResistance()
        {
            var result = new MeasurmentPair();
            double resistance = double.NaN;
            double stdDeviation = double.NaN;
            VisaCommunication.Set4Wire();
            VisaCommunication.SetTrueOhms();
            VisaCommunication.SetBlockSizeForAveraging(4);
            VisaCommunication.SetAutoRange();
            VisaCommunication.SetAveragingMethod(AveragingMethod.RUA);
            // The reading comes after every setting call, so it is taken under the configuration
            // set by the lines above.
            VisaCommunication.GetOneReading(out resistance);
            result.MeasurementValue1 = resistance;
            // The spread is fetched by a separate query after the reading and becomes the pair's
            // second value.
            VisaCommunication.GetStandatdDeviation(out stdDeviation);
            result.MeasurementValue2 = stdDeviation;
            return result;
        }


        /// <summary>
        /// Same reading and deviation pair as GetResistance, but with an averaging block of 10.
        /// When twoDirection is true, the method selects true-ohms with the two-direction autorange
        /// and sends no Set4Wire, so the wiring mode stays as the meter already has it. When it is
        /// false, it selects plain 4-wire with normal autorange.
        /// </summary>
        public MeasurmentPair GetResistance4W(bool twoDirection)
        {
            var result = new MeasurmentPair();
            var resistance = double.NaN;
            var stdDeviation = double.NaN;


            if (twoDirection)
            {
                VisaCommunication.SetTrueOhms();
                VisaCommunication.SetAutoRangeForTwoDirection();
            }
            else
            {
                VisaCommunication.Set4Wire();
                VisaCommunication.SetAutoRange();
            }
        
            VisaCommunication.SetBlockSizeForAveraging(10);
            VisaCommunication.SetAveragingMethod(AveragingMethod.RUA);
            VisaCommunication.GetOneReading(out resistance);
     
            result.MeasurementValue1 = resistance;
            VisaCommunication.GetStandatdDeviation(out stdDeviation);
            result.MeasurementValue2 = stdDeviation;
            return result;
        }

        /// <summary>
        /// Switches averaging off and applies the range, resolution and filter by each decoder's
        /// Index. It then arms the SRQ and block-measurement event registers and triggers
        /// numberOfReadings readings. A null decoder fails with NullReferenceException when Index
        /// is read. Returns null when the completion flag is not set, so callers must check for
        /// null.
        /// </summary>
        public MeasurmentDataResult GetTableResistance(OhmmeterResistanceRangeDecoder range, OhmmeterDisplayResolutionDecoder resolution, OhmmeterAnalogFilterDecoder analogFilter, byte numberOfReadings)
        {
            var readings = new List<double>();
            var result = new MeasurmentDataResult();
            VisaCommunication.SetAveragingMethod(AveragingMethod.NONE);
            VisaCommunication.SetRange(range.Index);
            VisaCommunication.SetDisplayResolution(resolution.Index);
            VisaCommunication.SetAnalogFilter(analogFilter.Index);
            VisaCommunication.SetEnableSrqOnFullMeasurmentEvent();
            VisaCommunication.SetBlockMeasurementEventRegister();
            VisaCommunication.MakeMultipleReadings(numberOfReadings);

            // The flag is checked once, straight after the trigger, with no retry. If it is not
            // set, the method returns null and any stored readings are left unread.
            if (VisaCommunication.GetBlockMeasurementCompleteFlag())
            {
                VisaCommunication.GetAllStoredReadings(out readings);
                foreach (var reading in readings)
                {
                    // Only the first value is set, so MeasurementValue2 keeps its default for
                    // table readings.
                    var measument = new MeasurmentPair() { MeasurementValue1 = reading };
                    result.MeasurmentDataValue.Add(measument);

                }
            }
            else
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// Sends the 4-wire zero-correction command twice, first with false and then with true. If
        /// the first call returns false, AnswerIncorrectException is thrown and the second call is
        /// never sent.
        /// </summary>
        public void SetZerroCorrection()
        {
            if (!VisaCommunication.SetZeroCrrectionFor4W(false))
                throw new AnswerIncorrectException(Device);
            if (!VisaCommunication.SetZeroCrrectionFor4W(true))
                throw new AnswerIncorrectException(Device);
        }

        public void Reset()
        {
            VisaCommunication.Reset();
        }

        #region I_ControllerDiscoveriable

        /// <summary>
        /// Parses the comma-separated identity answer. For example, "A,B,C,D" gives DeviceName "A
        /// B", SerialNumber "C" and SoftwareVersion "D". An answer with fewer than four fields
        /// raises IndexOutOfRangeException inside the try, so it ends as OperationResult false.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            var result = new DeviceDiscoveryResult();
            try
            {
                var deviceParam = Regex.Split(VisaCommunication.ObtainName(), ",");
                result.DeviceName = deviceParam[0] + " " + deviceParam[1];
                result.SerialNumber = deviceParam[2];
                result.SoftwareVersion = deviceParam[3];
                result.ErrorMessage = "[" + Device.Name + "]" + Resources.M_OperationComplete;
                result.OperationResult = true;
            }
            catch (Exception ex)
            {
                result.OperationResult = false;
                // The failure text names the device, then gives the exception message, this method
                // and the method that threw, so the user can trace where discovery broke.
                result.ErrorMessage = "[" + Device.Name + "]" + ex.Message + Environment.NewLine + "(" + System.Reflection.MethodBase.GetCurrentMethod() + ") - (" + ex.TargetSite.Name + ")";
            }

            return result;
        }

        /// <summary>
        /// The lambda writes into the captured result and returns null to Run. The method returns
        /// whatever that local holds when Run comes back; this is the fresh empty result if the
        /// lambda has not run.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            var result = new DeviceDiscoveryResult();

            BackgroundProcedureController.Run(
                    () =>
                    {
                        result = ObtainDeviceDiscoveryParameters();
                        return null;
                    }
                    , Resources.M_GettingDeviceAdditionalInformations);

            return result;
        }

        /// <summary>
        /// Returns the raw identity answer without any parsing. Exceptions reach the caller here,
        /// unlike in ObtainDeviceDiscoveryParameters.
        /// </summary>
        public string ObtainDeviceName()
        {
            return VisaCommunication.ObtainName();
        }

        #endregion


        /// <summary>
        /// Opens the VISA connection, checks the identity string and closes it again. If an
        /// exception is thrown, the connection is closed in the catch block.
        /// </summary>
        public ControllerTestResult TestClosedController()
        {
            var result = new ControllerTestResult();
            try
            {
                InitializeVisaConnection();
                var deviceName = VisaCommunication.ObtainName();
                // string.Contains here is ordinal and case-sensitive, so only the exact text
                // "8508A" passes.
                if (deviceName.Contains("8508A"))
                {
                    result.TestResult = true;
                    result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, deviceName);
                }
                else
                {
                    result.TestResult = false;
                    result.TestMessage = "[" + Device.Name + "]" + Telbetor.Devices.Properties.Resources.M_ConnectionSetWith + deviceName;
                }

                CloseVisaConnection();
            }
            catch (Exception ex)
            {
                result.TestResult = false;
                result.TestMessage = "[" + Device.Name + "]" + ex.Message + Environment.NewLine + "(" + System.Reflection.MethodBase.GetCurrentMethod() + ") - (" + ex.TargetSite.Name + ")";
                // Closing is attempted again because the failure may have happened after the
                // connection was opened. Its own errors are swallowed so the original message
                // stays in TestMessage and the method still returns a result.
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
        /// Runs the same identity check as TestClosedController on a connection that must already
        /// be open. It neither opens nor closes the connection, and any exception becomes a failed
        /// result.
        /// </summary>
        public ControllerTestResult TestOpenedController()
        {
            var result = new ControllerTestResult();
            try
            {
                var IDN = VisaCommunication.ObtainName();
                if (IDN.Contains("8508A"))
                {
                    result.TestResult = true;
                    result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, IDN);
                }
                else
                {
                    result.TestResult = false;
                    result.TestMessage = "[" + Device.Name + "]" + Telbetor.Devices.Properties.Resources.M_ConnectionSetWith + IDN;
                }
            }
            catch (Exception ex)
            {
                result.TestResult = false;
                result.TestMessage = "[" + Device.Name + "]" + ex.Message + Environment.NewLine + "(" + System.Reflection.MethodBase.GetCurrentMethod() + ") - (" + ex.TargetSite.Name + ")";
            }

            return result;
        }

        public ControllerTestResult TestClosedControllerInBackground()
        {
            var result = new ControllerTestResult();
            BackgroundProcedureController.Run(
                    () =>
                    {
                        result = TestClosedController();
                        return null;
                    }
                    , Resources.M_TestingDeviceControllerSettings);
            return result;
        }

        public ControllerTestResult TestOpenedControllerInBackground()
        {
            var result = new ControllerTestResult();
            BackgroundProcedureController.Run(
                    () =>
                    {
                        result = TestOpenedController();
                        return null;
                    }
                    , Resources.M_TestingDeviceControllerSettings);
            return result;
        }

        /// <summary>
        /// Each candidate address is handed to TestClosedController through
        /// ControllerSettings.VisaIdentityPath, since that test takes no address. The loop stops at
        /// the first address that passes, and that address stays in the settings. Cancellation, an
        /// empty resource list or no match all return false and clear the path.
        /// </summary>
        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            var result = true;
            if (result)
            {
                var ressources = ResourceManager.GetLocalManager().FindResources("(GPIB)?*INSTR");

                var progressCurrentStep = 1;
                // With no resources this count is 0, but the loop body never runs, so the progress
                // division below never divides by zero.
                var progressMaxSteps = ressources.Count();
                result = false;
                foreach (var address in ressources)
                {
                    if (!worker.CancellationPending)
                    {
                        // Integer percentage of candidates tried. With 3 resources, the reports
                        // are 33, 66 and 100.
                        worker.ReportProgress(progressCurrentStep * 100 / progressMaxSteps,
                            address + @", [" + progressCurrentStep + "/" + progressMaxSteps + "]");
                        progressCurrentStep++;
                        try
                        {
                            ControllerSettings.VisaIdentityPath = address;
                            result = TestClosedController().TestResult;
                            if (result) break;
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

                if (!result)
                    ControllerSettings.VisaIdentityPath = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// Putting the meter in a safe state means only sending Reset.
        /// </summary>
        public void SecureDevice()
        {
            Reset();
        }
    }
}
