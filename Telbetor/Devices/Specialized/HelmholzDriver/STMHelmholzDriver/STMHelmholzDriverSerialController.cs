/*
 * Drives a Helmholtz driver over a serial port and implements the testing, port autodetection,
 * discovery and ISecureDevice contracts on top of STMHelmholzDriverSerialCommunication. Both test
 * methods ask the device for its name and accept it only when the name starts with
 * "HelmholtzDriver". They then record in the busy-port registry whether this device holds the
 * port. AutoDetectSettings runs TestClosedController on one port after another. The relay methods
 * and SecureDevice all go through SerialCommunication.SetRelay.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.SF;
using System;
using System.ComponentModel;
using System.Linq;

namespace Telbetor.Devices.Specialized.HelmholzDriver.STMHelmholzDriver
{
    /// <summary>
    /// Драйвер Хельмгольца
    /// </summary>
    [ComponentDataStoragePlace("STMHelmhozDriver")]
    [ComponentDescription("CID_STMHelmholzDriver")]
    [DeviceControllerOpenAccessTimeAttribute(DeviceControllerOpenAccessTime.OnDemand)]
    public class STMHelmholzDriverSerialController : SerialPortDeviceController<STMHelmholzDriverSerialCommunication, STMHelmholzDriverFrameBuilder, SerialPortDeviceControllerSettings>, IHelmholzDriverFunctionality, IControllerTestability, ISettingsAutodetection, IDiscoverableDeviceController, ISecureDevice
    {
        public override bool ConfigureSerialPortInitialParameters()
        {
            // If importing the port properties fails, the method returns false and changes
            // nothing. A later failure to apply the settings throws InvalidPortSettingsException
            // instead of returning false.
            if (!SerialPort.ImportPortProperties())
            {
                return false;
            }
            else
            {
                var deviceControlBlock = SerialPort.DeviceControlBlock;
                var timeouts = SerialPort.Timeouts;

                // Line setup: 115200 baud, 8 data bits, no parity, one stop bit, DTR on and RTS
                // off.
                deviceControlBlock.BaudRate = Advanced.Baudrate.Bauds115200;
                deviceControlBlock.Parity = Advanced.Parity.None;
                deviceControlBlock.StopBits = Advanced.StopBits.OneStopBit;
                deviceControlBlock.ByteSize = 8;
                deviceControlBlock.EofCharacter = 0xC8;
                deviceControlBlock.RtsControl = Advanced.RtsControl.Disabled;
                deviceControlBlock.DtrControl = Advanced.DtrControl.Enabled;
                SerialPort.SetDeviceControlBlock(deviceControlBlock);

                // In decimal, 0x1e is 30 and 0x64 is 100: the read interval and both multipliers
                // are 30, and both total constants are 100.
                timeouts.ReadIntervalTimeout = 0x1e;
                timeouts.ReadTotalTimeoutConstant = 0x64;
                timeouts.ReadTotalTimeoutMultiplier = 0x1e;
                timeouts.WriteTotalTimeoutConstant = 0x64;
                timeouts.WriteTotalTimeoutMultiplier = 0x1e;
                SerialPort.SetTimeouts(timeouts, SerialPort.Delays);

                SerialPort.Purge(true, true, true, true);
                if (!SerialPort.SetPortProperties()) throw new InvalidPortSettingsException();

                return true;
            }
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

        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            bool success = true;
            // An open port is closed first. If closing fails, no port is scanned and the method
            // returns false.
            if (SerialPort.IsOpen)
            {
                success = SerialPort.Close();
            }

            int i = 1;
            int portCount = SerialPortHelpers.GetPortNames().Count();

            if (success)
            {
                string currentPortName = ControllerSettings.PortName;
                string occupiedPortName = SerialPort.GetBusyPortsName(Device.Name);
                // The busy list leaves out the configured port and the port registered for this
                // device, so neither of them is pushed to the end of the scan.
                var busyPortNames = SerialPort.GetBusyPortsNames().Where(port => port != currentPortName && port != occupiedPortName).ToList();

                success = false;
                // The configured port is tried first, then free ports, then ports held by other
                // devices. With COM3 configured and COM5 busy elsewhere, COM1..COM5 are tried as
                // COM3, COM1, COM2, COM4, COM5, because OrderBy is stable.
                foreach (var portName in SerialPortHelpers.GetPortNames().OrderBy(x => x == currentPortName ? 0 : busyPortNames.Contains(x) ? 2 : 1))
                {
                    if (worker.CancellationPending == false)
                    {
                        // Progress is the share of ports tried so far: with 4 ports it reports 25,
                        // 50, 75 and 100.
                        worker.ReportProgress(i * 100 / portCount, $"{portName}, [{i}/{portCount}]");
                        i++;
                        try
                        {
                            ControllerSettings.PortName = portName;
                            // Any exception counts as a failed port, and the scan moves on to the
                            // next one.
                            success = TestClosedController().TestResult;
                            if (success == true) break;
                        }
                        catch (Exception)
                        {
                            success = false;
                        }
                    }
                    else
                    {
                        success = false;
                        break;
                    }
                }

                // On success the name is taken from the port just tested; on failure or
                // cancellation the original name is restored.
                if (success)
                {
                    ControllerSettings.PortName = SerialPort.PortName;
                }
                else
                {
                    ControllerSettings.PortName = currentPortName;
                }
            }

            return success;
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            var result = new DeviceDiscoveryResult();

            try
            {
                // Only DeviceName is filled in; a failure is reported in ErrorMessage instead of
                // being thrown.
                result.DeviceName = SerialCommunication.ObtainDeviceName();
                result.OperationResult = true;
            }
            catch (Exception exception)
            {

                result.OperationResult = false;
                result.ErrorMessage = $"[{Device.Name}]{exception.Message}";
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
            return SerialCommunication.ObtainDeviceName();
        }

        public ControllerTestResult TestOpenedController()
        {
            var result = new ControllerTestResult();

            try
            {
                string name = SerialCommunication.ObtainDeviceName();
                // The port must already be open. A reply that does not start with
                // "HelmholtzDriver" leaves TestResult false and sets no message.
                if (name.StartsWith("HelmholtzDriver"))
                {
                    result.TestMessage = name;
                    result.TestResult = true;
                }
            }
            catch (Exception exception)
            {
                result.TestMessage = $"[{Device.Name}]{exception.Message}";
                result.TestResult = false;
            }

            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);

            return result;
        }

        public ControllerTestResult TestClosedController()
        {
            var result = new ControllerTestResult();

            try
            {
                // The settings' port name is copied to the port before it is opened; this is how
                // AutoDetectSettings tries each candidate port.
                SerialPort.PortName = ControllerSettings.PortName;
                // The result is set to true only when the opened port answers with the driver name.
                bool opened = InitializeSerialPort();

                string name = SerialCommunication.ObtainDeviceName();
                if (opened && name.StartsWith("HelmholtzDriver"))
                {
                    result.TestMessage = name;
                    result.TestResult = true;
                }
            }
            catch (Exception exception)
            {
                result.TestMessage = $"[{Device.Name}]{exception.Message}";
                result.TestResult = false;
            }

            // The port is closed after every test, pass or fail, before its busy state is
            // recorded.
            if (SerialPort.IsOpen) SerialPort.Close();
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);

            return result;
        }

        public void SecureDevice()
        {
            ResetAllRelays();
        }

        public void SetRelay(int relayNumber, bool state)
        {
            SerialCommunication.SetRelay(relayNumber, state);
        }

        public void ResetAllRelays()
        {
            // Relay number 0 with state off acts as the reset, so the reply must then echo 0 and
            // 0.
            SerialCommunication.SetRelay(0, false);
        }
    }
}
