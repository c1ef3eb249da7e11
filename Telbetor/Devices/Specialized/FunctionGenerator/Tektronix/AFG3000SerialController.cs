/*
 * Drives a Tektronix AFG3000 generator through its VISA communication class and forwards each
 * function-generator interface call to it unchanged. It also finds the instrument by trying local
 * VISA resources one by one and tests that the identity reply names one of seven supported models.
 * It reads serial and version data from that reply and switches outputs 1 and 2 off. The
 * closed-state test opens and closes the connection itself, and the opened-state test, discovery
 * and secure calls need it to be open.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized;
using Telbetor.Devices.Specialized.FunctionGenerator;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.SF;
using Telbetor.Utilities;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Telbetor.Devices.Specialized.FunctionGenerator.Tektronix
{
    [ComponentDataStoragePlace("AFG3000")]
    [ComponentDescription("CID_AFG300SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Complex)]
    public class AFG3000SerialController : VisaController<AFG3000SerialCommunication, AFG3000FrameBuilder>, IFunctionGeneratorFunctionality, ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, ISecureDevice, IUncertaintyOfMeasurement
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AFG3000SerialController"/> class.
        /// </summary>
        public AFG3000SerialController()
        {
            // No schema image is set for this controller.
            SchemaImage = null;
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Thin pass-through methods: arguments go to the communication object unchanged and are
        /// not validated here.
        /// </summary>
        public void SetFrequency(int source, double frequency) => VisaCommunication.SetFrequency(source, frequency);
        public void SetAplitude(int source, double amplitude) => VisaCommunication.SetAmplitude(source, amplitude);
        public void SetUnit(int source, GeneratorUnits unit) => VisaCommunication.SetUnit(source, unit);
        public void SetOffset(int source, double offset) => VisaCommunication.SetOffset(source, offset);
        public void SetFunctionShape(int source, Shapes shape) => VisaCommunication.SetFunctionSpape(source, shape);
        public void SetChannelEnable(int source, bool enable) => VisaCommunication.SetChannelEnable(source, enable);
        public void SetImpedance(int source, Impedances impedance) => VisaCommunication.SetImpedance(source, impedance);

        /// <summary>
        /// Auto searching drivers
        /// </summary>
        /// <param name="worker"></param>
        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            // Starts true so the search block always runs. It is cleared before the loop and only
            // becomes true when a resource passes TestClosedController.
            bool result = true;

            if (result)
            {
                // Lists local VISA resources matching the same search expression as the Rigol
                // controller, and each name is tried in turn.
                string[] availableConnections = NationalInstruments.VisaNS.ResourceManager.GetLocalManager().FindResources("(USB|TCPIP)?" + "*" + "INSTR");

                result = false;
                var progress = 1;
                var maxProgres = availableConnections.Count();

                foreach (string instrument in availableConnections)
                {
                    if (worker.CancellationPending == false)
                    {
                        // Integer percentage of the resources tried so far. With four resources,
                        // the reports are 25, 50, 75 and 100. An empty list skips the loop, so the
                        // zero count never divides.
                        worker.ReportProgress(progress * 100 / maxProgres, instrument + ", [" + progress + "/" + maxProgres + "]");
                        progress++;

                        try
                        {
                            // The path must be in the settings before the test, because the closed
                            // test connects through it. A passing resource stops the loop and
                            // keeps its path.
                            ControllerSettings.VisaIdentityPath = instrument;
                            result = TestClosedController().TestResult;

                            if (result)
                            {
                                break;
                            }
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

                // On cancellation or when no resource matched, the path is reset to empty so that
                // no failed path is left behind.
                if (!result)
                {
                    ControllerSettings.VisaIdentityPath = string.Empty;
                }
            }

            return result;
        }

        /// <summary>
        /// Opens the connection, checks the identity reply against the supported models and closes
        /// the connection. Errors end up in the returned result.
        /// </summary>
        public ControllerTestResult TestClosedController()
        {
            ControllerTestResult testResult = new ControllerTestResult();

            try
            {
                // Connects using the path currently in ControllerSettings, which auto-detection
                // sets for each candidate.
                InitializeVisaConnection();

                string device = VisaCommunication.ObtainName();

                // The check is a substring test, so any reply that contains one of these seven
                // model names passes, and any other reply fails.
                if (device.Contains("AFG3011") ||
                    device.Contains("AFG3021B") ||
                    device.Contains("AFG3022B") ||
                    device.Contains("AFG3101") ||
                    device.Contains("AFG3102") ||
                    device.Contains("AFG3251") ||
                    device.Contains("AFG3252"))
                {
                    testResult.TestResult = true;
                    testResult.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, device);
                }
                else
                {
                    testResult.TestResult = false;
                    testResult.TestMessage = "[" + Device.Name + "]" + Telbetor.Devices.Properties.Resources.M_ConnectionSetWith + device;
                }

                // Skipped when an exception is thrown above; the catch block closes it then.
                CloseVisaConnection();
            }
            catch (Exception ex)
            {
                // The close here is not wrapped in its own try, so an exception while closing
                // leaves this method before the failure result is filled in.
                CloseVisaConnection();
                testResult.TestResult = false;
                testResult.TestMessage = "[" + Device.Name + "]" + ex.Message;
            }

            return testResult;
        }

        /// <summary>
        /// Uses the connection as it is and neither opens nor closes it, so it needs an open
        /// controller. Without one, the query's exception message is reported.
        /// </summary>
        public ControllerTestResult TestOpenedController()
        {
            ControllerTestResult testResult = new ControllerTestResult();

            try
            {
                string device = VisaCommunication.ObtainName();

                if (device.Contains("AFG3011") ||
                    device.Contains("AFG3021B") ||
                    device.Contains("AFG3022B") ||
                    device.Contains("AFG3101") ||
                    device.Contains("AFG3102") ||
                    device.Contains("AFG3251") ||
                    device.Contains("AFG3252")
                    )
                {
                    testResult.TestResult = true;
                    testResult.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, device);
                }
                else
                {
                    testResult.TestResult = false;
                    testResult.TestMessage = "[" + Device.Name + "]" + Telbetor.Devices.Properties.Resources.M_ConnectionSetWith + device;
                }
            }
            catch (Exception ex)
            {
                testResult.TestResult = false;
                testResult.TestMessage = "[" + Device.Name + "]" + ex.Message;
            }
            return testResult;
        }

        public ControllerTestResult TestClosedControllerInBackground()
        {
            var result = new ControllerTestResult();

            // The delegate stores its result in the captured local. What comes back is that value
            // if it was assigned before Run returned, and otherwise the empty default.
            base.BackgroundProcedureController.Run(() =>
            {
                result = TestClosedController();
                return null;
            }, Resources.M_TestingDeviceControllerSettings);

            return result;
        }

        /// <summary>
        /// Control for open controller
        /// </summary>
        public ControllerTestResult TestOpenedControllerInBackground()
        {
            var result = new ControllerTestResult();

            base.BackgroundProcedureController.Run(() =>
            {
                result = this.TestOpenedController();
                return null;
            }, Resources.M_TestingDeviceControllerSettings);

            return result;
        }

        /// <summary>
        /// Getting device additional informations
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            var result = new DeviceDiscoveryResult();

            try
            {
                // The comma-separated identity reply must have at least four fields: maker and
                // model give the name, then serial number and software version. Fewer fields
                // throw, and the catch turns that into a failed result.
                string[] name = System.Text.RegularExpressions.Regex.Split(this.VisaCommunication.ObtainName(), ",");

                result.DeviceName = name[0] + " " + name[1];
                result.SerialNumber = name[2];
                result.SoftwareVersion = name[3];

                result.ErrorMessage = "[" + Device.Name + "]" + Resources.M_OperationComplete;
                result.OperationResult = true;
            }
            catch (Exception ex)
            {
                result.OperationResult = false;
                result.ErrorMessage = "[" + Device.Name + "]" + ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Getting device additional informations in background
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            var result = new DeviceDiscoveryResult();

            base.BackgroundProcedureController.Run(() =>
            {
                result = this.ObtainDeviceDiscoveryParameters();
                return null;
            }, Resources.M_GettingDeviceAdditionalInformations);

            return result;
        }

        public string ObtainDeviceName() => VisaCommunication.ObtainName();
        
        /// <summary>
        /// Switches outputs 1 and 2 off and works only while the connection is open.
        /// </summary>
        public void SecureDevice()
        {
            VisaCommunication.SetChannelEnable(1, false);
            VisaCommunication.SetChannelEnable(2, false);
        }

        /// <summary>
        /// Delegates to the shared uncertainty helper entry for this generator family.
        /// </summary>
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction) =>
            UncertaintyOfMeasurement.UncertaintyTektornixAGF3000Generator(measurmentValue, measurementFunction);

        #endregion
    }
}
