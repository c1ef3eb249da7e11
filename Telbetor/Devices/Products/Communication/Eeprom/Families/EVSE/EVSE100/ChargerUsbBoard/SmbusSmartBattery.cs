/*
 * A lookup table for smart battery registers, held in five parallel lists where index i in every
 * list describes the same register. The constructor fills the lists through Add and then checks
 * that one entry exists per enum member. Address and field-length lookups find a register's index
 * by matching its name, and the label builder adds the unit when one is set. A static helper turns
 * a 16-bit flag word into hex text followed by the names of the set flags.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard
{
    using Enums;
    using System;
    using System.Collections.Generic;
    using Telbetor.Utilities;
    using static Telbetor.Utilities.Units;

    public class SmbusSmartBattery
    {
        protected byte lenDeviceName
        {
            get { return 11; }
        }

        protected byte lenDeviceChemistry
        {
            get { return 4; }
        }

        /// <summary>
        /// These lists must stay the same length and order. Add is the only place that appends to
        /// them, and it appends to all five at once.
        /// </summary>
        private List<string> _smbusParameterName;
        private List<string> _smbusParameterUnitString;
        private List<byte> _smbusParameterAddress;
        private List<byte> _smbusParameterFieldLength;
        private List<TypeCode> _smbusParameterTypeCode;


        public SmbusSmartBattery()
        {
            _smbusParameterName = new List<string>();
            _smbusParameterUnitString = new List<string>();
            _smbusParameterAddress = new List<byte>();
            _smbusParameterFieldLength = new List<byte>();
            _smbusParameterTypeCode = new List<TypeCode>();

            // Each register's SMBus address is its enum value. Type code and field length default
            // to UInt16 and two bytes unless given.
            Add(SmartBatteryRegisters.Control, string.Empty,
                TypeCode.UInt16);

            Add(SmartBatteryRegisters.StateOfCharge, Percent,
                TypeCode.UInt16);

            Add(SmartBatteryRegisters.RemainingCapacity, Ah,
                TypeCode.UInt16);

            Add(SmartBatteryRegisters.FullChargeCapacity, Ah,
                TypeCode.UInt16);

            Add(SmartBatteryRegisters.Voltage, Volt,
                TypeCode.UInt16);

            Add(SmartBatteryRegisters.AverageCurrent, Ampere,
                TypeCode.UInt16);
            Add(SmartBatteryRegisters.Temperature, Celsius,
                TypeCode.UInt16);
            Add(SmartBatteryRegisters.Flags, string.Empty,
                TypeCode.UInt16);
            Add(SmartBatteryRegisters.Current, Ampere,
                TypeCode.UInt16);
            Add(SmartBatteryRegisters.FlagsB, string.Empty,
                TypeCode.UInt16);
            Add(SmartBatteryRegisters.AverageTimeToEmpty, string.Empty,
                TypeCode.UInt16);

            Add(SmartBatteryRegisters.AverageTimeToFull, string.Empty,
                TypeCode.UInt16);

            Add(SmartBatteryRegisters.PassedCharge, string.Empty,
                TypeCode.UInt16);

            Add(SmartBatteryRegisters.DoD0Time, string.Empty,
                TypeCode.UInt16);
            Add(SmartBatteryRegisters.AvailableEnergy, string.Empty,
                TypeCode.UInt16);
            Add(SmartBatteryRegisters.AveragePower, string.Empty,
                TypeCode.UInt16);
            Add(SmartBatteryRegisters.SerialNumber, string.Empty,
                TypeCode.UInt16);
            Add(SmartBatteryRegisters.InternalTemperature, string.Empty,
                TypeCode.UInt16);
            Add(SmartBatteryRegisters.CycleCount, string.Empty,
                TypeCode.UInt16);
            Add(SmartBatteryRegisters.StateOfHealth, string.Empty,
                TypeCode.UInt16);
            Add(SmartBatteryRegisters.ChargeVoltage, string.Empty,
                TypeCode.UInt16);
            Add(SmartBatteryRegisters.ChargeCurrent, string.Empty,
                TypeCode.UInt16);
            Add(SmartBatteryRegisters.DesignCapacity, string.Empty,
                TypeCode.UInt16);

            // The only two registers stored as four-byte Single values.
            Add(SmartBatteryRegisters.TemperatureExternalNtc, Celsius,
                TypeCode.Single, 4);
            Add(SmartBatteryRegisters.VoltageUbat, Volt,
                TypeCode.Single, 4);

            // Compares counts only, so a duplicated Add together with a missing one would still
            // pass this check.
            if (_smbusParameterName.Count !=
                Enum.GetNames(typeof(SmartBatteryRegisters)).Length)
            {
                throw new Exception(this.GetType().Name + " class init error");
            }
        }

        public byte GetParameterSmbusAddress(SmartBatteryRegisters inputEnum)
        {
            // FindIndex returns -1 for a name that is not registered, and the indexer then throws
            // ArgumentOutOfRangeException.
            return _smbusParameterAddress[_smbusParameterName.FindIndex(x =>
                x == (inputEnum.ToString()))];
        }

        public byte GetParameterSmbusFieldLength(SmartBatteryRegisters inputEnum)
        {
            return _smbusParameterFieldLength[_smbusParameterName.FindIndex(x_ =>
                x_ == (inputEnum.ToString()))];
        }

        public string GetParameterAddressNameAndUnitString(SmartBatteryRegisters inputEnum)
        {
            // The address prefix comes from the enum value itself, not from the table; e.g. a
            // value of 9 gives "[0x09]  " then the name and any unit. Note the two spaces.
            return "[0x" + ((byte) inputEnum).ToString("X2") + "]  " + inputEnum.ToString() + " " + GetUnitString(inputEnum);
        }

        private string GetUnitString(SmartBatteryRegisters inputEnum)
        {
            int currGenFlagIndex = _smbusParameterName.FindIndex(x_ =>
                x_ == (inputEnum.ToString()));

            // Registers added with an empty unit get no bracketed unit in their label.
            if(_smbusParameterUnitString[currGenFlagIndex].Length>0)
                return "[" + _smbusParameterUnitString[currGenFlagIndex] + "]";

            return string.Empty;
        }

        public static string ControlStatusStringDecoder<typeEnum>(ushort flags)
        {
            // "X2" pads to at least two hex digits, so a word such as 0x1234 still prints in full.
            string answ = "0x" + flags.ToString("X2") + ": ";

            string[] flagsName = Enum.GetNames(typeof(typeEnum));

            foreach (var flagName in flagsName)
            {
                // The (ushort) unboxing requires typeEnum's underlying type to be ushort; any
                // other type throws InvalidCastException. A name matches if any of its bits is
                // set, and a zero-valued name never matches. E.g. 0x0005 with flags A=1, B=2, C=4
                // gives "0x05: A; C; ".
                object para = Enum.Parse(typeof(typeEnum), flagName);
                if ((flags & (ushort)para)> 0)
                {
                    answ += flagName + "; ";
                }
            }

            return answ;
        }

        /// <summary>
        /// The five list appends must stay together so all lists keep matching indexes.
        /// </summary>
        private void Add(SmartBatteryRegisters smbusParameter,
            string smbusParameterUnitString,
            TypeCode smbusParameterTypeCode = TypeCode.UInt16, byte smbusParameterFieldLength = 2)
        {
            _smbusParameterName.Add(smbusParameter.ToString());
            _smbusParameterUnitString.Add(smbusParameterUnitString);
            _smbusParameterAddress.Add((byte)smbusParameter);
            _smbusParameterTypeCode.Add(smbusParameterTypeCode);
            _smbusParameterFieldLength.Add(smbusParameterFieldLength);
        }
    }
}
