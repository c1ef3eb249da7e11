/*
 * Specialises the MRU serial controller for MRU-10, MRU-11 and MRU-12 units. It lowers the
 * supply-voltage limits and sets up the port for 9600 baud, even parity, 8 data bits and one stop
 * bit. A device passes the test only if its reported name mentions one of those three models.
 * Serial-number reads run the inherited read under short temporary timeouts and then put the
 * port's previous timeouts back. All device traffic goes through the inherited SerialPort and
 * SerialCommunication, and the generic constraints tie this controller to the MRU-10 port
 * communication and frame builder.
 */
using System;

using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU10
{
    /// <summary>
    /// MRU serial controller.
    /// </summary>
    public abstract class MRU10SerialController<TSerialPortCommunication, TFrameBuilder> : MRUSerialController<TSerialPortCommunication, TFrameBuilder>
                                                                                              where TSerialPortCommunication : MRU10SerialPortCommunication<TFrameBuilder>, new()
                                                                                              where TFrameBuilder : MRU10FrameBuilder, new()
    {

        /// <summary>
        /// Property returning the minimal supply voltage for given device.
        /// </summary>
        public override double MinimalSupplyVoltage
        {
            // Here minimal 4.2 < warning 4.5 < maximal 7.0, replacing the 9.8 / 10.0 / 12.4 set by
            // MRUSerialController.
            get { return 4.2; }
	    }

        public override double WarningSupplyVoltage
        {
            get { return 4.5; }
        }

        /// <summary>
        /// Property returning the maximal supply voltage for given device.
        /// </summary>
        public override double MaximalSupplyVoltage { get { return 7.0; } }

        /// <summary>
        /// Configures the serial port initial parameters
        /// </summary>
        /// <returns>True if the operation has been successful, false otherwise</returns>
        public override bool ConfigureSerialPortInitialParameters()
        {
            // The block, timeouts and delays edited below are taken from the port only after this
            // import. A failed import returns false before anything is changed.
            if (!SerialPort.ImportPortProperties())
                return false;

            DeviceControlBlock dcb = SerialPort.DeviceControlBlock;
            CommunicationTimeouts timeouts = SerialPort.Timeouts;
            CommunicationDelays delays = SerialPort.Delays;

            // The line settings and timeouts match MRUSerialController's set-up; the only
            // difference is that Delays is first held in a local before being passed to
            // SetTimeouts.
            dcb.BaudRate = Baudrate.Bauds9600;
            dcb.Parity = Parity.EvenParity;
            dcb.StopBits = StopBits.OneStopBit;
            dcb.ByteSize = 8;
            dcb.EofCharacter = 0xC8;

            dcb.RtsControl = RtsControl.Enable;
            dcb.DtrControl = DtrControl.Disable;
            dcb.OutXCtsFlow = false;
            dcb.OutXDsrFlow = false;
            dcb.InX = false;
            dcb.OutX = false;

            timeouts.ReadIntervalTimeout = 0;
            timeouts.ReadTotalTimeoutConstant = 20000;
            timeouts.ReadTotalTimeoutMultiplier = 1;
            timeouts.WriteTotalTimeoutConstant = 1000;
            timeouts.WriteTotalTimeoutMultiplier = 2;

            SerialPort.SetDeviceControlBlock(dcb);
            SerialPort.SetTimeouts(timeouts, delays);

            SerialPort.Purge(true, true, true, true);

            // A failure to apply the settings throws InvalidPortSettingsException instead of
            // returning false, so false only ever means the initial import failed.
            if (!SerialPort.SetPortProperties())
                throw new InvalidPortSettingsException();

            return true;
        }

        /// <summary>
        /// Tests the opened controller by checking the reported device name.
        /// </summary>
        /// <returns>The test result.</returns>
        public override ControllerTestResult TestOpenedController()
        {
            // The result is marked successful only when a non-empty name contains one of the three
            // model strings; any other name leaves it as constructed, with no message.
            var result = new ControllerTestResult();
            try
            {
                var name = SerialCommunication.ObtainDeviceName();
                if (name.Length > 0)
                {
                    // Contains is an ordinal, case-sensitive match, so "MRU-120" passes through
                    // "MRU-12" while "mru-10" does not.
                    if (name.Contains(@"MRU-10") || name.Contains(@"MRU-11") || name.Contains(@"MRU-12"))
                    {
                        result.TestMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, @"{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, name);
                        result.TestResult = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the name query becomes a failed result that carries the
                // exception's message instead of propagating.
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }

            // This runs after both paths, so the port is recorded with this device's test outcome
            // whether the check passed, failed or threw.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);

            return result;
        }

        public override string ObtainSerialNumber()
        {
            CommunicationTimeouts savedTimeouts, timeoutsToSend;
            CommunicationDelays delays;

            // Copies the port's current timeouts field by field, so the values to restore are held
            // in an object separate from the ones about to be replaced.
            CommunicationTimeouts timeouts = new CommunicationTimeouts
            {
                ReadIntervalTimeout = SerialPort.Timeouts.ReadIntervalTimeout,
                ReadTotalTimeoutConstant = SerialPort.Timeouts.ReadTotalTimeoutConstant,
                ReadTotalTimeoutMultiplier = SerialPort.Timeouts.ReadTotalTimeoutMultiplier,
                WriteTotalTimeoutConstant = SerialPort.Timeouts.WriteTotalTimeoutConstant,
                WriteTotalTimeoutMultiplier = SerialPort.Timeouts.WriteTotalTimeoutMultiplier,
            };
            savedTimeouts = timeouts;

            // These temporary timeouts apply only around the serial-number read; their read
            // constant of 100 is far below the 20000 set at configuration.
            timeoutsToSend = new CommunicationTimeouts
            {
                ReadIntervalTimeout = 0,
                ReadTotalTimeoutConstant = 100,
                ReadTotalTimeoutMultiplier = 10,
                WriteTotalTimeoutConstant = 500,
                WriteTotalTimeoutMultiplier = 200
            };
            // Only the write delay is carried over from the current delays. The same object is
            // used for both the temporary SetTimeouts call and the restoring one.
            delays = new CommunicationDelays
            {
                DelayMsBeforeSerialPortWrite = SerialPort.Delays.DelayMsBeforeSerialPortWrite
            };
            SerialPort.SetTimeouts(timeoutsToSend, delays);
            SerialPort.SetPortProperties();

            // The inherited read runs under the temporary timeouts. The two calls after it reapply
            // the saved timeouts and port properties before the value is returned.
            var serialNumber = base.ObtainSerialNumber();

            SerialPort.SetTimeouts(savedTimeouts, delays); ;
            SerialPort.SetPortProperties();

            return serialNumber;
        }
    }
}
