/*
 * Drives a vision computer that streams XML annotations over a serial port, and turns them into a
 * user-interface model. The port is configured with fixed line settings and timeouts. Connectivity
 * is checked by reading one complete annotation, and autodetection repeats that closed-port test
 * on each available port until one answers. Every test records its outcome through
 * SetBusyPortName, and autodetection reads that record to decide which ports to try last. The
 * background variants run the same direct methods through BackgroundProcedureController when one
 * exists; the test and discovery variants run directly when it doesn't.
 */
namespace Telbetor.Devices.Specialized.DeepLearningComputerVision.Jetson
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using Telbetor.ComponentModel;
    using Telbetor.Data;
    using Telbetor.Devices.Specialized.DeepLearningComputerVision.Jetson.Px;
    using Telbetor.IO.SerialCommunication;
    using Telbetor.IO.SerialCommunication.Advanced;
    using Telbetor.SF;
    using Telbetor.Devices.Specialized.Properties;
    using Device = Telbetor.Devices.Device;

    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.StatelessCommunication)]
    [ComponentDataStoragePlace(@"UserInterfaceReader\Jetson")]
    [ComponentDescription("CID_JetsonSerialController")]
    public class JetsonSerialController : SerialPortDeviceController<JetsonSerialPortCommunications, JetsonFrameBuilder, SerialPortDeviceControllerSettings>,
                                          IUserInterfaceReader<Symbols>,
                                          ISettingsAutodetection,
                                          IControllerTestability,
                                          IDiscoverableDeviceController
    {
        /// <summary>
        /// Starts from the port's current properties, changes them, applies the control block and
        /// timeouts, purges, then commits. A failed import returns false, but a failed commit
        /// throws InvalidPortSettingsException.
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            if (!this.SerialPort.ImportPortProperties())
            {
                return false;
            }

            DeviceControlBlock dcb = this.SerialPort.DeviceControlBlock;
            CommunicationTimeouts goutTimeouts = this.SerialPort.Timeouts;

            // These line settings (115200 baud, 8N1, RTS and DTR off) must match the vision
            // computer's serial output.
            dcb.BaudRate = Baudrate.Bauds115200;
            dcb.Parity = Parity.NoParity;
            dcb.StopBits = Advanced.StopBits.OneStopBit;
            dcb.ByteSize = 8;
            dcb.EofCharacter = 200;
            dcb.RtsControl = RtsControl.Disable;
            dcb.DtrControl = DtrControl.Disable;

            this.SerialPort.SetDeviceControlBlock(dcb);

            // A read ends after an 80 ms gap between bytes or after 800 ms in total. An empty read
            // is then treated as no response.
            goutTimeouts.ReadIntervalTimeout = 80;
            goutTimeouts.ReadTotalTimeoutConstant = 800;
            // With the multiplier at 0, the total read limit stays at 800 ms however many bytes
            // are requested, including a 2048-byte read.
            goutTimeouts.ReadTotalTimeoutMultiplier = 0;
            goutTimeouts.WriteTotalTimeoutConstant = 100;
            // The write limit is 100 ms plus 30 ms per byte, so a 10-byte write may take up to 400
            // ms.
            goutTimeouts.WriteTotalTimeoutMultiplier = 30;

            this.SerialPort.SetTimeouts(goutTimeouts, this.SerialPort.Delays);
            // Data buffered before configuration is discarded, so an old annotation cannot be
            // parsed as a new one.
            this.SerialPort.Purge(true, true, true, true);

            if (!this.SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }

            return true;
        }

        /// <summary>
        /// Closes the port before probing, because each probe opens and closes the port itself.
        /// Returns false without probing if the close fails. The first port whose test succeeds
        /// wins.
        /// </summary>
        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            var result = true;

            if (this.SerialPort.IsOpen)
            {
                result = this.SerialPort.Close();
            }

            if (!result)
            {
                return result;
            }

            var progressDetectionCounter = 1;
            // With no ports the loop never runs, so this count is never used as a divisor at zero.
            // With 4 ports, progress reads 25, 50, 75 and 100.
            var progressDetectionMax = SerialPortHelpers.GetPortNames().Count();

            var currentPortName = this.ControllerSettings!.PortName;
            result = false;

            // The port this device already holds is left out of the busy list, so it is not pushed
            // to the end of the order.
            var occupiedPortName = this.SerialPort.GetBusyPortsName(((Device)this.Device!).Name);
            // OrderBy is a stable sort, so ports in the same group keep their enumeration order,
            // and no port is given key 1.
            var busyPortNames = this.SerialPort.GetBusyPortsNames().Where(port => port != currentPortName && port != occupiedPortName).ToList();

            // The current port is tried first, then free ports. Ports held by other devices are
            // tried last.
            foreach (var portName in SerialPortHelpers.GetPortNames().OrderBy(x => x == currentPortName ? 0 : busyPortNames.Contains(x) ? 3 : 2))
            {
                // Cancelling counts as failure, so the port name set before the loop is restored
                // afterwards.
                if (worker.CancellationPending)
                {
                    result = false;
                    break;
                }

                worker.ReportProgress((progressDetectionCounter) * 100 / progressDetectionMax, portName + ", " + $"[{progressDetectionCounter}/{progressDetectionMax}]");
                progressDetectionCounter++;
                
                try
                {
                    // The settings are changed on every attempt, because TestClosedController
                    // reads the port name from them.
                    this.ControllerSettings.PortName = portName;
                    result = this.TestClosedController().TestResult;
                    
                    if (result)
                    {
                        break;
                    }
                }
                catch (Exception)
                {
                    // An exception from one port does not stop the search; the next port is tried.
                    result = false;
                }
            }

            // On failure, the previously configured port is restored instead of leaving the last
            // port probed.
            this.ControllerSettings.PortName = result ? this.SerialPort!.PortName : currentPortName;
            return result;
        }

        /// <summary>
        /// Opens the port named in the settings, reads one annotation and closes the port again.
        /// Failures are reported in the result, not thrown.
        /// </summary>
        public ControllerTestResult TestClosedController()
        {
            var testResult = new ControllerTestResult();
            
            try
            {
                // The port name must be copied before InitializeSerialPort, otherwise a stale port
                // would be opened.
                this.SerialPort.PortName = this.ControllerSettings!.PortName;

                testResult.TestResult = this.InitializeSerialPort();

                if (testResult.TestResult)
                {
                    // Receiving one complete annotation is the whole connection test. Any
                    // exception marks the test as failed.
                    this.SerialCommunication!.GetXML();
                    
                    testResult.TestResult = true;
                    testResult.TestMessage = string.Format("{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, Telbetor.Devices.Specialized.Properties.Resources.C_Jetson);
                }
            }
            catch (Exception ex)
            {
                testResult.TestMessage = ex.Message;
                testResult.TestResult = false;
            }

            // The closed-controller test must leave the port closed, whatever the outcome.
            if (this.SerialPort.IsOpen)
            {
                this.SerialPort.Close();
            }

            // Busy-port bookkeeping is updated on both success and failure so that autodetection
            // order stays current.
            this.SerialPort.SetBusyPortName(((Device)this.Device!).Name, this.SerialPort.PortName, testResult.TestResult);
            return testResult;
        }

        /// <summary>
        /// The result is assigned inside the delegate. If the delegate does not run, the empty
        /// default result is returned.
        /// </summary>
        public ControllerTestResult TestClosedControllerInBackground()
        {
            if (this.BackgroundProcedureController == null)
            {
                return this.TestClosedController();
            }

            var result = new ControllerTestResult();

            this.BackgroundProcedureController.Run(() => 
            { 
                result = this.TestClosedController(); 
                return null; 
            }, Resources.M_TestingDeviceControllerSettings);

            return result;
        }

        /// <summary>
        /// Expects the port to be open already. The port is neither renamed nor closed here, unlike
        /// TestClosedController.
        /// </summary>
        public ControllerTestResult TestOpenedController()
        {
            var testResult = new ControllerTestResult();

            try
            {
                this.SerialCommunication!.GetXML();
                testResult.TestResult = true;
            }
            catch (Exception ex)
            {
                testResult.TestMessage = ex.Message;
                testResult.TestResult = false;
            }

            // A failed test is recorded too, so the port's entry reflects the latest outcome.
            this.SerialPort.SetBusyPortName(((Device)this.Device!).Name, this.SerialPort.PortName, testResult.TestResult);
            return testResult;
        }

        public ControllerTestResult TestOpenedControllerInBackground()
        {
            if (this.BackgroundProcedureController == null)
            {
                return this.TestOpenedController();
            }

            var result = new ControllerTestResult();

            this.BackgroundProcedureController.Run(() =>
            { 
                result = this.TestOpenedController(); 
                return null; 
            }, Resources.M_TestingDeviceControllerSettings);
            
            return result;
        }

        /// <summary>
        /// Succeeds as soon as one annotation can be read. The name comes from resources, not from
        /// the device.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            var result = new DeviceDiscoveryResult();

            try
            {
                this.SerialCommunication!.GetXML();
                result.OperationResult = true;
                result.DeviceName = Telbetor.Devices.Specialized.Properties.Resources.C_Jetson;
                // The device reports no serial number, so a fixed placeholder is returned.
                result.SerialNumber = "000000";
            }
            catch (Exception ex)
            {
                result.OperationResult = false;
                result.ErrorMessage = ex.Message;
            }
            
            return result;
        }

        /// <summary>
        /// Works like the test wrappers: the delegate's result replaces the default only if the
        /// delegate runs.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            if (this.BackgroundProcedureController == null)
            {
                return this.ObtainDeviceDiscoveryParameters();
            }

            var result = new DeviceDiscoveryResult();

            this.BackgroundProcedureController.Run(() => 
            {
                result = this.ObtainDeviceDiscoveryParameters();
                return null;
            }, Resources.M_GettingDeviceAdditionalInformations);
            
            return result;
        }

        /// <summary>
        /// Answers without any serial traffic, so it works even when the port is closed.
        /// </summary>
        public string ObtainDeviceName()
        {
            return Telbetor.Devices.Specialized.Properties.Resources.C_Jetson;
        }

        /// <summary>
        /// A single converter instance is reused for every GetUIModel call.
        /// </summary>
        private XMLToUIModelConverter _modelConverter = new XMLToUIModelConverter();

        public UIModel<Symbols> GetUIModel()
        {
            UIModel<Symbols>? model = null;

            // This method needs a background controller, unlike the test methods, which fall back
            // to running directly.
            this.BackgroundProcedureController!.Run(() =>
            {
                // Keeps the most recent failure, so it can be thrown once all attempts are used
                // up.
                Exception? lastException = null;
                // Up to five readings are attempted. If all of them fail, the last exception is
                // rethrown and the caller gets no model.
                for (int i = 0; i < 5; i++)
                {
                    try
                    {
                        // Each attempt calls GetXML again, which purges the input first. A retry
                        // therefore waits for a new transmission and does not reuse bytes left
                        // over from the failed read.
                        model = _modelConverter.GetUIModel(this.SerialCommunication!.GetXML());
                        return null; 
                    }
                    catch (Exception ex)
                    {
                        lastException = ex;
                    }
                }

                throw lastException!;
            }, Resources.M_Operating + " : " + Resources.CID_JetsonSerialController);

            // The model is a nullable value, so if no reading set it, Value throws
            // InvalidOperationException.
            return model!.Value;
        }
    }
}
