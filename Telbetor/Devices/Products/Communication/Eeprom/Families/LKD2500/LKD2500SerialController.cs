/*
 * Drives an LKD2500 device over a serial port. It sets the port to 115200 baud, 8 data bits, no
 * parity and one stop bit, and forwards most device commands to the SerialCommunication object.
 * Serial number writes and coefficient loads are wrapped in EnterTelbetorSessionMode and
 * ExitTelbetorSessionMode calls. LoadCoefficients reads one four-byte float per coefficient
 * address into a name-keyed cache, which GetMemoryValue then serves, so it must run before any
 * GetMemoryValue call.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.Communication.Interfaces;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500.Enums;
using Telbetor.Enums;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Properties;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500
{
    /// <summary>
    /// The communication type must use the same frame builder type as this controller, and both
    /// need a parameterless constructor.
    /// </summary>
    public abstract class LKD2500SerialController<TSerialPortCommunication, TFrameBuilder> :
        EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : LKD2500SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : LKD2500FrameBuilder, new()
    {
        private Dictionary<string, ushort> m_DeviceParameterMemoryLocation;
        /// <summary>
        /// Keyed by coefficient enum member name. LoadCoefficients replaces it with a new
        /// dictionary each time it runs.
        /// </summary>
        private Dictionary<string, float> _memoryValues;

        /// <summary>
        /// Sizes the EEPROM map from SerialCommunication before any port work.
        /// </summary>
        protected LKD2500SerialController()
        {
            EepromMap = new EepromMap(SerialCommunication.EepromSize);
            m_DeviceParameterMemoryLocation = new Dictionary<string, ushort>();
        }

        /// <summary>
        /// Battery coefficients are fixed as empty strings and the supply voltage range as 0 to 12.
        /// </summary>
        public override string CoeffABattery => String.Empty;

        public override string CoeffBBattery => String.Empty;

        public override double MinimalSupplyVoltage => 0;

        /// <summary>
        /// The warning and maximal voltages are equal, so a warning only starts at the top of the
        /// range.
        /// </summary>
        public override double WarningSupplyVoltage => 12;

        public override double MaximalSupplyVoltage => 12;


        public override bool ConfigureSerialPortInitialParameters()
        {
            // Returns false only when the current port properties cannot be read. A failure to
            // apply the new ones later throws instead.
            if (!SerialPort.ImportPortProperties())
                return false;

            DeviceControlBlock dcb = SerialPort.DeviceControlBlock;
            CommunicationTimeouts timeouts = SerialPort.Timeouts;
            CommunicationDelays delays = SerialPort.Delays;


            dcb.BaudRate = Baudrate.Bauds115200;
            dcb.Parity = Parity.NoParity;
            dcb.StopBits = StopBits.OneStopBit;
            dcb.ByteSize = 8;
            // 0xC8 is set as the end-of-file character.
            dcb.EofCharacter = 0xc8;
            dcb.DtrControl = DtrControl.Enable;
            dcb.RtsControl = RtsControl.Disable;
            dcb.OutXCtsFlow = false;
            dcb.OutXDsrFlow = false;
            dcb.InX = false;
            dcb.OutX = false;

            timeouts.ReadIntervalTimeout = 20;
            // A read may take up to 3000 ms plus 50 ms per byte, and stops at a gap of 20 ms
            // between bytes.
            timeouts.ReadTotalTimeoutConstant = 3000;
            timeouts.ReadTotalTimeoutMultiplier = 50;
            // Writes may take 400 ms plus 400 ms per byte, e.g. 4400 ms for a ten-byte frame.
            timeouts.WriteTotalTimeoutConstant = 400;
            timeouts.WriteTotalTimeoutMultiplier = 400;

            SerialPort.SetDeviceControlBlock(dcb);
            SerialPort.SetTimeouts(timeouts, delays);

            // Clears stale buffered data and any pending operations before the new settings are
            // applied.
            SerialPort.Purge(true, true, true, true);

            if (!SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }

            return true;

        }

        public override string ObtainSerialNumber()
        { 
            return SerialCommunication.GetSerialNumber();
        }

        /// <summary>
        /// A null serialNumber throws NullReferenceException at the length check rather than
        /// ArgumentOutOfRangeException.
        /// </summary>
        public override void SetSerialNumber(string serialNumber)
        {
            // The serial number frame always carries exactly six characters.
            if (serialNumber.Length != 6)
            {
                throw new ArgumentOutOfRangeException();
            }

            // The write is bracketed by a session; if it throws, ExitTelbetorSessionMode is not
            // reached.
            EnterTelbetorSessionMode();
            SerialCommunication.WriteSerilaNumber(serialNumber);
            ExitTelbetorSessionMode();
        }

        public bool TestDevice(TestEnum test)
        {
            return SerialCommunication.TestDevice(test);
        }

        /// <summary>
        /// The int8 flag is passed on unchanged, and the returned status is not checked here.
        /// </summary>
        public int GetBatmanStatus(BatmanInfoEnum batmanInfo, bool int8)
        {
            return SerialCommunication.GetBatmannTest(batmanInfo, int8);
        }

        public float GetMemoryValue(string coeffName)
        {
            // Throws until LoadCoefficients has run, because _memoryValues stays null until then.
            if (!_memoryValues.TryGetValue(coeffName, out float result))
            {
                throw new ArgumentOutOfRangeException(Telbetor.Devices.Properties.Resources.M_InvalidDeviceParameterName + " " + coeffName);
            }
            return result;
        }

        /// <summary>
        /// Forwards without entering a session, unlike SetSerialNumber and LoadCoefficients.
        /// </summary>
        public LKD2500Data GetSingleData()
        {
            return SerialCommunication.GetSingleData();
        }

        public void SetTransmision(bool enable)
        {
            SerialCommunication.SetTransmision(enable);
        }

        public void SetAverageLevel(AverageLevelEnum averageLevel)
        {
            SerialCommunication.SetAverageLevel(averageLevel);
        }

        public void SetDacModeAndPower(DacOperatingModeEnum operatingMode, int level)
        {
            // Only levels 1 to 99 reach the device; 0, 100 and negative values throw.
            if (level > 0 && level < 100)
            {
                SerialCommunication.SetDacModeAndPower(operatingMode, level);
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }
        }

        public void ChangeWorkingMode(WorkingModeEnum workingMode, CharacteristicModeEnum characteristicMode)
        {
            SerialCommunication.ChangeWorkingMode(workingMode, characteristicMode);
        }

        public void LoadCoefficients()
        {
            // Reads happen inside a session; an exception leaves the session open.
            EnterTelbetorSessionMode();

            // The dictionary is assigned before any read. A read that fails midway therefore
            // leaves a partly filled cache, and later lookups of the missing names throw.
            _memoryValues = new Dictionary<string, float>();

            // Enum.GetValues returns members in ascending order of their values, so reads go from
            // the lowest address upwards.
            foreach (var item in Enum.GetValues(typeof(CoefficientsAddressesEnum)))
            {
                // Each enum value is used as a byte address, so members must fit in a byte.
                var data = SerialCommunication.ReadEeprom((ushort)(byte)(CoefficientsAddressesEnum)item, sizeof(float));
                // BitConverter.ToSingle reads the four bytes in the machine's byte order.
                _memoryValues[((CoefficientsAddressesEnum)item).ToString()] = BitConverter.ToSingle(data, 0);
            }

            ExitTelbetorSessionMode();
        }

        public void EnterTelbetorSessionMode()
        {
            SerialCommunication.EnterTelbetorSessionMode();
        }

        public void ExitTelbetorSessionMode()
        {
            // Closes the session opened by EnterTelbetorSessionMode.
            SerialCommunication.ExitSoneSessionMode();
        }

        public void InitEeeprom()
        {
            SerialCommunication.InitEeeprom();
        }
    }
}
