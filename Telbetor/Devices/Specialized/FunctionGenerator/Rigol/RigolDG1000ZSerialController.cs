/*
 * Drives a DG1000Z function generator over VISA. The communication class turns each setting into a
 * SCPI text command, writes it with a 500 ms timeout and then reads the status byte, ignoring any
 * failure of that read. The controller forwards the function-generator interface calls to it one
 * for one. It adds model checks, auto-detection over local VISA resources, parsing of the identity
 * reply and switching both outputs off. Closed-state tests open and close the VISA connection
 * themselves, while opened-state tests and discovery expect the connection to be open already.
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
using System.Text.RegularExpressions;

namespace Telbetor.Devices.Specialized.FunctionGenerator.Rigol
{
    /// <summary>
    /// Has no members of its own and only serves as the frame-builder type argument for the
    /// communication and controller bases.
    /// </summary>
    public class RigolDG1000ZFrameBuilder : DeviceCommunicationFrameBuilder { }

    /// <summary>
    /// Each method here sets the Visa timeout to 500 ms before talking to the instrument, so one
    /// slow call cannot leave a longer or shorter timeout for the next.
    /// </summary>
    public class RigolDG1000ZSerialCommunication : VisaCommunicationWithFrameBuilder<RigolDG1000ZFrameBuilder>
    {
        /// <summary>
        /// Sends the identity query and returns the raw reply. The model checks search this reply
        /// for substrings, and discovery splits it on commas.
        /// </summary>
        internal string ObtainName()
        {
            Visa.Timeout = 500;

            Visa.Write("*IDN?");
            return Visa.ReadString();
        }

        internal void ClearAllErrors()
        {
            Visa.Timeout = 500;

            Visa.Write("*CLS");

            // The status byte read follows the write, and any exception from it is swallowed, so a
            // failed read never reaches the caller.
            try
            {
                Visa.ReadStatusByte();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends the enum member's name as the shape keyword, so the names in Shapes must be
        /// keywords the instrument accepts; a source of 2 gives "SOURCE2:FUNCTION " followed by
        /// that name.
        /// </summary>
        internal void SetFunctionSpape(int source, Shapes shape)
        {
            Visa.Timeout = 500;

            //SOURce[1] | 2: FUNCtion { SINusoid | SQUare | RAMP | PULSe | NOISe | DC }
            string com = "SOURCE" + source.ToString() + ":FUNCTION " + shape.ToString();

            Visa.Write(com);

            try
            {
                Visa.ReadStatusByte();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Formats with en-US so that the decimal separator is always a point: 1234.5 gives
        /// "SOURCE1:FREQUENCY 1234.5" even when the current culture would write 1234,5.
        /// </summary>
        internal void SetFrequency(int source, double frequency)
        {
            //SOURce[1] | 2: FREQuency[:CW] { <frequency> | MINimum | MAXimum }
            string com = "SOURCE" + source.ToString() + ":" + "FREQUENCY" + " " +
                frequency.ToString(new CultureInfo("en-US"));

            Visa.Timeout = 500;
            Visa.Write(com);

            try
            {
                Visa.ReadStatusByte();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Uses the same en-US formatting as the frequency command, so 0.25 is written as
        /// "SOURCE1:VOLTAGE:AMPLITUDE 0.25".
        /// </summary>
        internal void SetAmplitude(int source, double amplitude)
        {
            //SOURce[1] | 2: VOLtage[:LEVel][:IMMediate][:AMPLitude] {< amplitude > | MINimum | MAXimum }
            string com = "SOURCE" + source.ToString() + ":" + "VOLTAGE:AMPLITUDE" + " " +
                amplitude.ToString(new CultureInfo("en-US"));

            Visa.Timeout = 500;
            Visa.Write(com);

            try
            {
                Visa.ReadStatusByte();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends the value as the voltage offset of the source.
        /// </summary>
        internal void SetOffset(int source, double offset)
        {
            // The offset can be negative; en-US formatting writes -0.5 as "-0.5".
            string com = "SOURCE" + source.ToString() + ":" + "VOLTAGE:OFFSET" + " " +
                offset.ToString(new CultureInfo("en-US"));

            Visa.Timeout = 500;
            Visa.Write(com);

            try
            {
                Visa.ReadStatusByte();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends an integer phase as "SOURCEn:PHASE:ADJUST value"; the controller below exposes no
        /// method that calls it.
        /// </summary>
        internal void SetPhase(int source, int phase)
        {
            string com = "SOURCE" + source.ToString() + ":" + "PHASE:ADJUST" + " " +
                phase.ToString(new CultureInfo("en-US"));

            Visa.Timeout = 500;
            Visa.Write(com);

            try
            {
                Visa.ReadStatusByte();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Maps true to ON and false to OFF; SecureDevice uses this to switch outputs 1 and 2 off.
        /// </summary>
        internal void SetChannelEnable(int source, bool enable)
        {
            //OUTPut[1] | 2: STATe { OFF | ON | 0 | 1 }
            string com = "OUTPUT" + source.ToString() + ":STATE" + " " + (enable ? "ON" : "OFF");

            Visa.Timeout = 500;
            Visa.Write(com);

            try
            {
                Visa.ReadStatusByte();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The enum value is written as text through the format-provider overload, so the member's
        /// name is what the instrument receives after IMPEDANCE.
        /// </summary>
        internal void SetImpedance(int source, Impedances impedance)
        {
            //OUTPut[1] | 2 : IMPedance { < impedance > | INFinity}
            string com = "OUTPUT" + source.ToString() + ":IMPEDANCE" + " " +
                impedance.ToString(new CultureInfo("en-US"));

            Visa.Timeout = 500;
            Visa.Write(com);

            try
            {
                Visa.ReadStatusByte();
            }
            catch
            {
            }
        }

        /// <summary>
        /// As with impedance, the GeneratorUnits member name is appended after VOLTAGE:UNIT.
        /// </summary>
        internal void SetUnit(int source, GeneratorUnits unit)
        {
            string com = "SOURCE" + source.ToString() + ":" + "VOLTAGE:UNIT" + " " +
                unit.ToString(new CultureInfo("en-US"));

            Visa.Timeout = 500;
            Visa.Write(com);

            try
            {
                Visa.ReadStatusByte();
            }
            catch
            {
            }
        }
    }

    [ComponentDataStoragePlace("DG1000Z")]
    [ComponentDescription("CID_RigolDG1000SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Complex)]
    public class RigolDG1000ZSerialController : VisaController<RigolDG1000ZSerialCommunication, RigolDG1000ZFrameBuilder>, IFunctionGeneratorFunctionality, ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, ISecureDevice, IUncertaintyOfMeasurement
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RigolDG1000ZSerialController"/> class.
        /// </summary>
        public RigolDG1000ZSerialController()
        {
            // The controller sets no schema image.
            SchemaImage = null;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Each interface method passes its arguments straight to the communication object, with no
        /// range checks on source or value.
        /// </summary>
        public void SetFrequency(int source, double frequency) => VisaCommunication.SetFrequency(source, frequency);
        public void SetAplitude(int source, double amplitude) => VisaCommunication.SetAmplitude(source, amplitude);
        public void SetOffset(int source, double offset) => VisaCommunication.SetOffset(source, offset);
        public void SetFunctionShape(int source, Shapes shape) => VisaCommunication.SetFunctionSpape(source, shape);
        public void SetChannelEnable(int source, bool enable) => VisaCommunication.SetChannelEnable(source, enable);
        public void SetImpedance(int source, Impedances impedance) => VisaCommunication.SetImpedance(source, impedance);

        public void SetUnit(int source, GeneratorUnits unit) => VisaCommunication.SetUnit(source, unit);

        /// <summary>
        /// Auto searching drivers
        /// </summary>
        /// <param name="worker"></param>
        public bool AutoDetectSettings(BackgroundWorker worker)
        {

            // The flag starts true, so the block below always runs. Once inside, it is reset to
            // false, and it stays false unless a resource passes the model test.
            bool result = true;

            if (result)
            {

                // Asks the local VISA resource manager for the resources that match this search
                // expression. Each returned name is tried below as a connection path.
                string[] availableConnections = NationalInstruments.VisaNS.ResourceManager.GetLocalManager().FindResources("(USB|TCPIP)?" + "*" + "INSTR");

                result = false;
                var progress = 1;
                // The count is zero only when no resource was found. The loop then never runs, so
                // the percentage division below is never reached with a zero divisor.
                var maxProgres = availableConnections.Count();

                foreach (string intrument in availableConnections)
                {
                    if (worker.CancellationPending == false)
                    {
                        // The percentage uses integer division before the counter moves on. With
                        // three resources, the reports are 33, 66 and 100.
                        worker.ReportProgress(progress * 100 / maxProgres, intrument + ", [" + progress + "/" + maxProgres + "]");
                        progress++;

                        try
                        {
                            // The candidate path is written into the settings before the test,
                            // because TestClosedController connects through the settings. After a
                            // match the loop breaks, leaving the matching path in place.
                            ControllerSettings.VisaIdentityPath = intrument;
                            result = this.TestClosedController().TestResult;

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

                // Cancellation and a search with no match both end here, so the settings never
                // keep the path of a resource that failed.
                if (!result)
                {
                    ControllerSettings.VisaIdentityPath = string.Empty;
                }
            }

            return result;
        }

        /// <summary>
        /// Opens the connection, asks for the identity, compares it with the supported models and
        /// closes the connection again. Failures come back in the result and are not thrown.
        /// </summary>
        public ControllerTestResult TestClosedController()
        {
            ControllerTestResult testResult = new ControllerTestResult();

            try
            {
                // Opens with the path currently in the settings, which AutoDetectSettings fills in
                // for each candidate.
                this.InitializeVisaConnection();

                string device = VisaCommunication.ObtainName();

                // Only replies that contain one of these two model names count as the device. Any
                // other instrument answers but fails the test.
                if (device.Contains("DG1062Z") ||
                    device.Contains("DG1032Z"))
                {
                    testResult.TestResult = true;
                    testResult.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, device);
                }
                else
                {
                    testResult.TestResult = false;
                    // The failure text puts the device name in brackets and joins the message and
                    // the reply without a separator, unlike the formatted success text.
                    testResult.TestMessage = "[" + this.Device.Name + "]" + Telbetor.Devices.Properties.Resources.M_ConnectionSetWith + device;
                }

                this.CloseVisaConnection();
            }
            catch (Exception ex)
            {
                testResult.TestResult = false;
                testResult.TestMessage = "[" + this.Device.Name + "]" + ex.Message;

                // Closing is tried again after an error, inside its own try, so a failing close
                // cannot replace the result already built.
                try
                {
                    this.CloseVisaConnection();
                }
                catch
                {
                }
            }

            return testResult;
        }

        /// <summary>
        /// Does not open or close anything, so the VISA connection must already be open; otherwise
        /// the identity query throws and the result reports the exception message.
        /// </summary>
        public ControllerTestResult TestOpenedController()
        {
            ControllerTestResult testResult = new ControllerTestResult();

            try
            {
                string device = VisaCommunication.ObtainName();

                if (device.Contains("DG1062Z") ||
                    device.Contains("DG1032Z"))
                {
                    testResult.TestResult = true;
                    testResult.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, device);
                }
                else
                {
                    testResult.TestResult = false;
                    testResult.TestMessage = "[" + this.Device.Name + "]" + Telbetor.Devices.Properties.Resources.M_ConnectionSetWith + device;
                }
            }
            catch (Exception ex)
            {
                testResult.TestResult = false;
                testResult.TestMessage = "[" + this.Device.Name + "]" + ex.Message;
            }

            return testResult;
        }

        public ControllerTestResult TestClosedControllerInBackground()
        {
            var result = new ControllerTestResult();

            // The delegate writes to the captured local. The method returns whatever that local
            // holds when Run returns, and the fresh default instance if the delegate has not
            // assigned it.
            base.BackgroundProcedureController.Run(() =>
            {
                result = this.TestClosedController();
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
                // The identity reply is split on commas. Fields 0 and 1 form the name, field 2 is
                // the serial number and field 3 the software version. A reply with fewer than four
                // fields throws an index error, which becomes a failed result.
                string[] name = System.Text.RegularExpressions.Regex.Split(this.VisaCommunication.ObtainName(), ",");

                result.DeviceName = name[0] + " " + name[1];
                result.SerialNumber = name[2];
                result.SoftwareVersion = name[3];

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
            }, Telbetor.Devices.Specialized.Properties.Resources.M_GettingDeviceAdditionalInformations);

            return result;
        }

        public string ObtainDeviceName() => VisaCommunication.ObtainName();
        /// <summary>
        /// Turns both outputs 1 and 2 off through the same status-checked command path as
        /// SetChannelEnable.
        /// </summary>
        public void SecureDevice()
        {
            VisaCommunication.SetChannelEnable(1, false);
            VisaCommunication.SetChannelEnable(2, false);
        }

        /// <summary>
        /// The uncertainty comes from the shared UncertaintyOfMeasurement helper entry for this
        /// generator family.
        /// </summary>
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction) => 
            UncertaintyOfMeasurement.UncertaintyRigolDG1000ZGenerator(measurmentValue, measurementFunction);

        #endregion
    }
}
