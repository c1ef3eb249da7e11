using Telbetor.Devices.Eeprom;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.P3
{
    /// <summary>
    /// Reprezentuje kontroler urządzeń rodziny P3
    /// </summary>
    /// <typeparam name="TSerialPortCommunication">The type of the serial port communication.</typeparam>
    /// <typeparam name="TFrameBuilder">The type of the frame builder.</typeparam>
    public abstract class P3SerialController<TSerialPortCommunication, TFrameBuilder> :
        EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : P3SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : P3FrameBuilder, new()
    {
        /// <summary>
        /// Konfiguruje port szeregowy kontrolera.
        /// Parametry odczytywane są z konfiguracji urządzenia oraz urządzenia fizycznego
        /// </summary>
        /// <returns><c>true</c> if the configuratio succeeded, <c>false</c> otherwise.</returns>
        /// <exception cref="System.IO.IOException">The COM port was not configured before use.</exception>
        /// <exception cref="System.IO.IOException">An error occurred initializing the I/O devices.</exception>
        /// <exception cref="System.IO.IOException">The specified port on the current instance of the SerialPort is already open.</exception>
        /// <exception cref="System.UnauthorizedAccessException">Access is denied to the port.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">The parity value is not a valid value in the Parity enumeration.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">The DataBits value is not supported. Supported values are: 5, 6, 7, and 8.</exception>
        /// <exception cref="System.IO.IOException">The property is set to a value that is not valid.</exception>
        /// <exception cref="System.ArgumentException">The specified port name does not begin with "COM".-or-The file type of the port is not supported.</exception>
        /// <exception cref="InvalidPortSettingsException">Invalid port settings</exception>
        public override bool ConfigureSerialPortInitialParameters()
        {
            // If the current properties cannot be imported, this returns false before the port is
            // touched.
            if (!SerialPort.ImportPortProperties())
                return false;

            var dcb = SerialPort.DeviceControlBlock;
            var timeouts = SerialPort.Timeouts;

            // The P3 link runs at 9600 baud, 8 data bits, even parity, 1 stop bit, with RTS on,
            // DTR off and no hardware or XON/XOFF flow control.
            dcb.BaudRate = Baudrate.Bauds9600;
            dcb.Parity = Parity.Even;
            dcb.StopBits = StopBits.OneStopBit;
            dcb.ByteSize = 8;
            dcb.EofCharacter = 200;
            dcb.RtsControl = RtsControl.Enable;
            dcb.DtrControl = DtrControl.Disable;
            dcb.OutXCtsFlow = false;
            dcb.OutXDsrFlow = false;
            dcb.InX = false;
            dcb.OutX = false;

            // Timeouts are in milliseconds. The total read limit is 300 + 50 per byte, so a
            // 25-byte name reply may take up to 1550 ms. The write limit is 300 + 10 per byte.
            timeouts.ReadIntervalTimeout = 50;
            timeouts.ReadTotalTimeoutConstant = 300;
            timeouts.ReadTotalTimeoutMultiplier = 50;
            timeouts.WriteTotalTimeoutConstant = 300;
            timeouts.WriteTotalTimeoutMultiplier = 10;

            // The control block and timeouts are applied and buffers purged before the settings
            // are committed, so stale bytes are not read with the new framing.
            SerialPort.SetDeviceControlBlock(dcb);
            SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
            SerialPort.Purge();

            // A failure to import returns false, but a failure to apply throws. Callers must
            // handle both outcomes.
            if (!SerialPort.SetPortProperties())
                throw new InvalidPortSettingsException();

            return true;
        }
    }
}
