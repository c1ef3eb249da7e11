/*
 * Talks to a meter of this family over a serial line, replacing four inherited steps: reading and
 * writing the serial number, checking that the connected device matches, and setting up the port.
 * The serial number is stored as three 16-bit words at even addresses starting at
 * SerialCommunication.SerialNumberAddress, and is moved through the inherited ReadUInt16 and
 * WriteUInt16. SetSerialNumber checks each write by calling ObtainSerialNumber, and
 * TestOpenedController calls it too to build its message. Discovery is passed straight to the base
 * routine without correction.
 */
using System;
using System.IO;
using System.Globalization;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC310S;
using Telbetor.Devices.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC320S
{
    /// <summary>
    /// Reprezentuje kontroler do miernika MZC320S 
    /// </summary>
    /// <typeparam name="TSerialPortCommunication"></typeparam>
    public abstract class MZC320SSerialController<TSerialPortCommunication> : MZC310SSerialController<TSerialPortCommunication>
        where TSerialPortCommunication : MZC320SSerialPortCommunication, new()
    {
        /// <summary>
        /// Odczytuje numer seryjny urządzenia.
        /// </summary>
        /// <returns>
        /// Łańcuch zawierający numer seryjny urządzenia w postaci tekstowej.
        /// </returns>
        /// <exception cref="ObjectDisposedException"><c>SerialDeviceController</c> is disposed.</exception>
        public override string ObtainSerialNumber()
        {
            ushort temp;
            // The writer and the reader wrap the same memory stream, so moving Position switches
            // between filling the buffer and decoding it; the StreamReader uses its default UTF-8
            // decoding.
            var handle = new MemoryStream();
            var memw = new BinaryWriter(handle);
            var memr = new StreamReader(handle);
            var serialNumber = string.Empty;
            // Up to three attempts. A read that yields any character other than a letter or digit
            // is retried, and after the third such read the result is empty.
            for (var j = 0; j < 3; j++)
            {
                var hasInvalidChar = false;
                try
                {
                    // Rewinding before each attempt makes the new words overwrite the previous six
                    // bytes instead of being appended.
                    handle.Position = 0;
                    for (var i = (sbyte)0; i < 3; i++)
                    {
                        // Words come from address, address+2 and address+4. BinaryWriter stores
                        // the low byte first, so the word 0x3231 becomes bytes 0x31 0x32 and
                        // decodes as "12".
                        temp = ReadUInt16((ushort)(SerialCommunication.SerialNumberAddress + 2 * i));
                        memw.Write(temp);
                    }
                }
                catch (Exception)
                {
                    // A failure on the line ends every attempt at once with an empty string,
                    // without retrying or throwing.
                    return string.Empty;
                }
                handle.Position = 0;
                // A zero word decodes to NUL characters and invalid UTF-8 decodes to U+FFFD;
                // neither is a letter or digit, so both cause a retry.
                serialNumber = memr.ReadToEnd();
                foreach (var ch in serialNumber)
                {
                    if (!char.IsLetterOrDigit(ch))
                        hasInvalidChar = true;
                }
                if (!hasInvalidChar)
                    return serialNumber;
            }
            return string.Empty;
        }

        /// <summary>
        /// Zapisuje numer seryjny urządzenia.
        /// </summary>
        /// <param name="serialNumber">Numer seryjny urządzenia.</param>
        /// <exception cref="ObjectDisposedException"><c>MZC320SSerialController</c> is disposed.</exception>
        public override void SetSerialNumber(string serialNumber)
        {
            // BinaryWriter.Write(string) puts a length prefix before the UTF-8 bytes, so for
            // "AB1234" the buffer holds 0x06 followed by the six character bytes.
            var handle = new MemoryStream();
            var memw = new BinaryWriter(handle);
            var memr = new BinaryReader(handle);
            memw.Write(serialNumber);
            // Up to three write-and-verify rounds. AnswerIncorrectException is thrown only after
            // the third check fails.
            for (var j = 0; j < 3; j++)
            {
                handle.Position = 0;
                // Skips the length prefix. That prefix is a single byte only for strings shorter
                // than 128 bytes.
                memr.ReadByte();
                // Writes exactly six bytes as three words, low byte first. For "AB1234" the words
                // are 0x4241, 0x3231 and 0x3433. The string must encode to at least six bytes, or
                // ReadUInt16 runs past the end of the stream.
                for (var i = (sbyte)0; i < 3; i++)
                    WriteUInt16((ushort)(SerialCommunication.SerialNumberAddress + 2 * i), memr.ReadUInt16());
                // Only six bytes are stored, and the read-back gives an empty string unless every
                // character is a letter or digit. A longer string, or one with other characters,
                // therefore never matches and ends in the exception.
                if (ObtainSerialNumber().Equals(serialNumber))
                    return;
            }
            throw new AnswerIncorrectException(Device);
        }

        /// <summary>
        /// Sprawdza, czy kontroler jest obsługiwany przez sterownik dla podanego urządzenia.
        /// </summary>
        /// <returns>
        /// Informacje o wyniku sprawdzania.
        /// </returns>
        /// <exception cref="ObjectDisposedException"><c>EepromSerialDeviceController</c> is disposed.</exception>
        public override ControllerTestResult TestOpenedController()
        {
            var result = new ControllerTestResult();
            try
            {
                // device name from meter
                var deviceName = Device.Name;
                // Hyphens are removed from both names, so "MZC-320S" on either side compares as
                // "MZC320S".
                deviceName = deviceName.Replace("-", string.Empty);
                // device name from controller
                var controllerName = SerialCommunication.ObtainDeviceName().ToUpper();
                // device serial number from controller
                var deviceSerialNumber = ObtainSerialNumber();                
                var meterType = (uint)ReadDeviceParameterFromMemory("Metertype", DeviceParameterValueType.UInt32);
                // An empty reply leaves the test failed without an exception.
                if (!controllerName.Length.Equals(0))
                {
                    var tempName = controllerName;
                    tempName = tempName.Replace("-", string.Empty);
                    // Passes when the reply contains the device name, contains "MZC3XX", or the
                    // meter type read is 0 or 0xFFFF. Contains is an ordinal, case-sensitive match
                    // against the uppercased reply, so a device name with lowercase letters can
                    // pass only through the other two cases.
                    if (tempName.Contains(deviceName) || tempName.Contains("MZC3XX") || (!tempName.Contains("MZC3XX") && (meterType.Equals(0) || meterType.Equals(0xFFFF))))
                    {
                        // If ObtainSerialNumber returned an empty string, the message ends in ",
                        // ".
                        result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}",
                                                           Resources.M_ConnectionSetWith,
                                                           controllerName + ", " + deviceSerialNumber);
                        result.TestResult = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the name, serial number or parameter read becomes a failed result
                // that carries the exception's message instead of being thrown.
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }
            // Runs on both the success and the failure path, handing over the device name, port
            // name and outcome.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);
            return result;
        }

        /// <summary>
        /// Konfiguruje port szeregowy kontrolera.
        /// Parametry odczytywane są z konfiguracji urządzenia oraz urządzenia fizycznego
        /// </summary>
        /// <returns><c>true</c> if the configuratio succeeded, <c>false</c> otherwise.</returns>
        /// <exception cref="InvalidPortSettingsException">Invalid port setting</exception>
        public override bool ConfigureSerialPortInitialParameters()
        {
            // The current port settings are loaded first so that the fields below modify them. If
            // loading fails, the method returns false without changing anything.
            if (!SerialPort.ImportPortProperties())
                return false;

            var dcb = SerialPort.DeviceControlBlock;
            var timeouts = SerialPort.Timeouts;

            // Fixed line settings: 19200 baud, 8 data bits, no parity, one stop bit, DTR on, RTS
            // off, and no hardware or XON/XOFF flow control.
            dcb.BaudRate = Baudrate.Bauds19200;
            dcb.Parity = Parity.None;
            dcb.StopBits = StopBits.OneStopBit;
            dcb.ByteSize = 8;
            dcb.EofCharacter = 200;
            dcb.RtsControl = RtsControl.Disable;
            dcb.DtrControl = DtrControl.Enable;
            dcb.OutXCtsFlow = false;
            dcb.OutXDsrFlow = false;
            dcb.InX = false;
            dcb.OutX = false;

            timeouts.ReadIntervalTimeout = 20;
            timeouts.ReadTotalTimeoutConstant = 4000;
            timeouts.ReadTotalTimeoutMultiplier = 100;
            timeouts.WriteTotalTimeoutConstant = 500;
            timeouts.WriteTotalTimeoutMultiplier = 20;
            SerialPort.SetDeviceControlBlock(dcb);
            SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
            // The same timeout values are also given to the communication layer. The P3 controller
            // does not do this step.
            SerialCommunication.Timeouts = timeouts;                        
            SerialPort.Purge();

            // A failure here throws instead of returning false, so false from this method means
            // only that importing the settings failed.
            if (!SerialPort.SetPortProperties())
                throw new InvalidPortSettingsException();

            return true;
        }

        /// <summary>
        /// Uzyskuje parametry identyfikacyjne testera.
        /// </summary>
        /// <returns>
        /// Parametry urządzenia.
        /// </returns>
        /// <exception cref="ObjectDisposedException">
        /// <c>EepromSerialDeviceController</c> is disposed.
        /// </exception>
        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            return ObtainDeviceDiscoveryParametersWithoutCorrection();
        }

    }
}
