/*
 * Checks that an opened serial port answers as a supported meter, and sets up that port's line
 * settings. TestOpenedController asks the device for its identification string, normalizes it and
 * looks for one of four model patterns. Any exception becomes a failed result that carries the
 * exception's message. ConfigureSerialPortInitialParameters applies the same settings as
 * MIC2SerialController and changes only the baud rate, which it picks by device name.
 */
using System;
using System.Globalization;

using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2ObvoLix.MICObvoLix
{
    /// <summary>
    /// This differs from the base class by checking identity with a string match and by running the
    /// MIC-RS model at 38400 baud.
    /// </summary>
    public abstract class MICObvoLixSerialController<TSerialPortCommunication, TFrameBuilder>
        : MIC2SerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : MICObvoLixSerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : MIC2FrameBuilder, new()
    {
        public override ControllerTestResult TestOpenedController()
        {
            // If the reply is empty or matches no pattern, no message is set and the result is
            // returned as it was constructed.
            ControllerTestResult controllerTestResult = new ControllerTestResult();
            try
            {
                String deviceName = Device.Name;
                String identificationString = SerialCommunication.ObtainDeviceName();

                if (identificationString.Length > 0)
                {
                    String temp = identificationString;

                    // Dashes and spaces are removed so that names like "MIC-2" or "MIC 5" match
                    // the compact patterns below.
                    temp = temp.Replace("-", String.Empty).Replace(" ", String.Empty);

                    // Contains is an ordinal, case-sensitive substring test, so extra text passes.
                    // For example, "MIC-2 v1" becomes "MIC2v1" and matches "MIC2", but "mic2" does
                    // not match.
                    if (temp.Contains("MICDranonia") || temp.Contains("MIC2") || temp.Contains("MIC5") || temp.Contains("MICRS"))
                    {
                        // The message quotes the identification string as received, with its
                        // dashes and spaces still in place.
                        controllerTestResult.TestMessage = String.Format(CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, identificationString);
                        controllerTestResult.TestResult = true;
                    }
                }


            }
            catch (Exception ex)
            {
                // Errors from ObtainDeviceName land here, so the busy-port update below still runs
                // after a failed exchange.
                controllerTestResult.TestMessage = ex.Message;
                controllerTestResult.TestResult = false;
            }
            // The port is marked busy only when the test passed. On failure or an exception it is
            // released under this device name.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, controllerTestResult.TestResult);
            return controllerTestResult;
        }

        /// <summary>
        /// A false return means only that the import failed. If the port rejects the settings, the
        /// method throws InvalidPortSettingsException.
        /// </summary>
        public override Boolean ConfigureSerialPortInitialParameters()
        {
            if(!SerialPort.ImportPortProperties())
                return false;

            var tempDcb = SerialPort.DeviceControlBlock;
            CommunicationTimeouts controllerPortTimeouts = SerialPort.Timeouts;
            CommunicationDelays tempDelays = SerialPort.Delays;


            // 9600 is assigned first so that it remains the rate for every device name other than
            // MIC-RS.
            tempDcb.BaudRate = Baudrate.Bauds9600;
            // The name is compared with an ordinal, case-sensitive Equals against a resource
            // string, so it must match exactly.
            if (Device.Name.Equals(Major.Properties.Resources.MICRS))
            {
                // MIC-RS is the only model that runs at 38400 baud. All others use 9600.
                tempDcb.BaudRate = Baudrate.Bauds38400;
            }
            tempDcb.Parity = Parity.NoParity;
            tempDcb.StopBits = StopBits.ONESTOPBIT;
            tempDcb.ByteSize = 8;
            tempDcb.EofCharacter = 200;
            tempDcb.DtrControl = DtrControl.Enabled;
            tempDcb.RtsControl = RtsControl.Disabled;
            tempDcb.OutXCtsFlow = false;
            tempDcb.OutXDsrFlow = false;
            tempDcb.InX = false;
            tempDcb.OutX = false;
            controllerPortTimeouts.ReadIntervalTimeout = 20;
            controllerPortTimeouts.ReadTotalTimeoutConstant = 3000;
            controllerPortTimeouts.ReadTotalTimeoutMultiplier = 50;

            controllerPortTimeouts.WriteTotalTimeoutConstant = 400;
            controllerPortTimeouts.WriteTotalTimeoutMultiplier = 400;
            SerialPort.SetDeviceControlBlock(tempDcb);
            SerialPort.SetTimeouts(controllerPortTimeouts, tempDelays);
            SerialPort.Purge(true, true, true, true);

            if (!SerialPort.SetPortProperties())
                throw new InvalidPortSettingsException();
            return true;
        }
    }
}
