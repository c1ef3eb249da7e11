/*
 * Describes the SMBus smart battery registers and turns two of their flag words into readable
 * text. The constructor fills five parallel lists, one entry per register, and each lookup method
 * finds a register's index by matching its enum name. The two static decoders need no instance and
 * test fixed bits of a 16-bit value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511ChargerUsbBoard.Enums;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;

public class SmbusSmartBattery
{
	/// <summary>
	/// The five lists stay aligned by index. Add appends to all of them together, so index i in
	/// every list describes the same register.
	/// </summary>
	private List<string> _smbusParameterName = new List<string>();

	private List<string> _smbusParameterUnitString = new List<string>();

	private List<byte> _smbusParameterAddress = new List<byte>();

	private List<byte> _smbusParameterFieldLength = new List<byte>();

	private List<TypeCode> _smbusParameterTypeCode = new List<TypeCode>();

	/// <summary>
	/// These lengths are the field sizes given to the string registers in the constructor.
	/// </summary>
	protected byte lenManufacturerName => 16;

	protected byte lenDeviceName => 16;

	protected byte lenDeviceChemistry => 8;

	protected byte lenManufacturerData => 34;

	protected byte lenAuthenticate => 24;

	/// <summary>
	/// Each flag is printed as "[Name:value] ", so the result ends with a space. The two broadcast
	/// flags are inverted: a set bit prints N. For example, 0x8001 gives Y for the internal charge
	/// controller, N for primary support, batt.OK, N, N, Y for both broadcast modes, and
	/// 10mW/10mWh.
	/// </summary>
	public static string BatteryModeStringDecoder(ushort usFlags)
	{
		string result = string.Empty;
		result += $"[{SmartBatteryModeFlags.INTERNAL_CHARGE_CONTROLLER}:";
		if ((usFlags & 1) > 0)
		{
			result += "Y";
		}
		else
		{
			result += "N";
		}
		result += "] ";
		result += $"[{SmartBatteryModeFlags.PRIMARY_BATT_SUPPORT}:";
		if ((usFlags & 2) > 0)
		{
			result += "Y";
		}
		else
		{
			result += "N";
		}
		result += "] ";
		result += $"[{SmartBatteryModeFlags.CONDITION_FLAG}:";
		if ((usFlags & 0x80) > 0)
		{
			result += "cond.cycle req.";
		}
		else
		{
			result += "batt.OK";
		}
		result += "] ";
		result += $"[{SmartBatteryModeFlags.INTERNAL_CHARGE_CONTROLLER_ENABLED}:";
		if ((usFlags & 0x100) > 0)
		{
			result += "Y";
		}
		else
		{
			result += "N";
		}
		result += "] ";
		result += $"[{SmartBatteryModeFlags.PRIMARY_BATTERY}:";
		if ((usFlags & 0x200) > 0)
		{
			result += "Y";
		}
		else
		{
			result += "N";
		}
		result += "] ";
		result += $"[{SmartBatteryModeFlags.BROADCAST_ALARM_MODE}:";
		if ((usFlags & 0x2000) > 0)
		{
			result += "N";
		}
		else
		{
			result += "Y";
		}
		result += "] ";
		result += $"[{SmartBatteryModeFlags.BROADCAST_CHARGER_MODE}:";
		if ((usFlags & 0x4000) > 0)
		{
			result += "N";
		}
		else
		{
			result += "Y";
		}
		result += "] ";
		result += $"[{SmartBatteryModeFlags.CAPACITY_MODE}:";
		if ((usFlags & 0x8000) > 0)
		{
			result += "10mW/10mWh";
		}
		else
		{
			result += "mA/mAh";
		}
		result += "] ";
		return result;
	}

	public static string BatteryStatusStringDecoder(ushort usFlags)
	{
		string result = "Status: ";
		// The mask adds up the values of every member of SmartBatteryAlarmAndStatusBits. The sum
		// equals their bitwise OR only while no two members share a bit.
		int statusBitsMask = Enum.GetValues(typeof(SmartBatteryAlarmAndStatusBits)).OfType<SmartBatteryAlarmAndStatusBits>().Sum((SmartBatteryAlarmAndStatusBits x) => (ushort)x);
		if ((usFlags & statusBitsMask) > 0)
		{
			result += ((SmartBatteryAlarmAndStatusBits)((uint)usFlags & (uint)statusBitsMask)).ToString();
		}
		else
		{
			result += "no flags.";
		}
		result += " Errors: ";
		// The low four bits hold the error code, so values 0–15 are looked up by name. A value
		// with no enum name prints "unknown error.".
		int errorCode = usFlags & 0xF;
		if (!string.IsNullOrEmpty(Enum.GetName(typeof(SmartBatteryErrorCodes), errorCode)))
		{
			result += ((SmartBatteryErrorCodes)(byte)errorCode).ToString();
		}
		else
		{
			result += "unknown error.";
		}
		return result;
	}

	/// <summary>
	/// Registers every battery register in order. Numeric registers default to UInt16 with 2 bytes,
	/// single-byte percentages use Byte with 1 byte, and text registers use the lengths defined
	/// above.
	/// </summary>
	public SmbusSmartBattery()
	{
		Add(SmartBatteryRegisters.ManufacturerAccess, string.Empty, TypeCode.UInt16, 2);
		Add(SmartBatteryRegisters.RemainingCapacityAlarm, Units.Ah);
		Add(SmartBatteryRegisters.RemainingTimeAlarm, string.Empty, TypeCode.UInt16, 2);
		Add(SmartBatteryRegisters.BatteryMode, string.Empty, TypeCode.UInt16, 2);
		Add(SmartBatteryRegisters.AtRate, Units.Ah);
		Add(SmartBatteryRegisters.AtRateTimeToFull, string.Empty, TypeCode.UInt16, 2);
		Add(SmartBatteryRegisters.AtRateTimeToEmpty, string.Empty, TypeCode.UInt16, 2);
		Add(SmartBatteryRegisters.AtRateOK, string.Empty, TypeCode.UInt16, 2);
		Add(SmartBatteryRegisters.Temperature, Units.Celsius);
		Add(SmartBatteryRegisters.Voltage, Units.Volt);
		Add(SmartBatteryRegisters.Current, Units.Ampere);
		Add(SmartBatteryRegisters.AverageCurrent, Units.Ampere);
		Add(SmartBatteryRegisters.MaxError, Units.Percent, TypeCode.Byte, 1);
		Add(SmartBatteryRegisters.RelativeStateOfCharge, Units.Percent, TypeCode.Byte, 1);
		Add(SmartBatteryRegisters.AbsoluteStateOfCharge, Units.Percent, TypeCode.Byte, 1);
		Add(SmartBatteryRegisters.RemainingCapacity, Units.Ah);
		Add(SmartBatteryRegisters.FullChargeCapacity, Units.Ah);
		Add(SmartBatteryRegisters.RunTimeToEmpty, string.Empty, TypeCode.UInt16, 2);
		Add(SmartBatteryRegisters.AverageTimeToEmpty, string.Empty, TypeCode.UInt16, 2);
		Add(SmartBatteryRegisters.AverageTimeToFull, string.Empty, TypeCode.UInt16, 2);
		Add(SmartBatteryRegisters.ChargingCurrent, Units.Ampere);
		Add(SmartBatteryRegisters.ChargingVoltage, Units.Volt);
		Add(SmartBatteryRegisters.BatteryStatus, string.Empty, TypeCode.UInt16, 2);
		Add(SmartBatteryRegisters.CycleCount, string.Empty, TypeCode.UInt16, 2);
		Add(SmartBatteryRegisters.DesignCapacity, Units.Ah);
		Add(SmartBatteryRegisters.DesignVoltage, Units.Volt);
		Add(SmartBatteryRegisters.SpecificationInfo, string.Empty, TypeCode.UInt16, 2);
		Add(SmartBatteryRegisters.ManufactureDate, string.Empty, TypeCode.UInt16, 2);
		Add(SmartBatteryRegisters.SerialNumber, string.Empty, TypeCode.UInt16, 2);
		Add(SmartBatteryRegisters.ManufacturerName, string.Empty, TypeCode.String, lenManufacturerName);
		Add(SmartBatteryRegisters.DeviceName, string.Empty, TypeCode.String, lenDeviceName);
		Add(SmartBatteryRegisters.DeviceChemistry, string.Empty, TypeCode.String, lenDeviceChemistry);
		Add(SmartBatteryRegisters.ManufacturerData, string.Empty, TypeCode.String, lenManufacturerData);
		Add(SmartBatteryRegisters.Authenticate, string.Empty, TypeCode.String, lenAuthenticate);
		Add(SmartBatteryRegisters.CellVoltage4, Units.Volt);
		Add(SmartBatteryRegisters.CellVoltage3, Units.Volt);
		Add(SmartBatteryRegisters.CellVoltage2, Units.Volt);
		Add(SmartBatteryRegisters.CellVoltage1, Units.Volt);
		Add(SmartBatteryRegisters.TemperatureExternalNtc, Units.Celsius, TypeCode.Single, 4);
		Add(SmartBatteryRegisters.VoltageUbat, Units.Volt, TypeCode.Single, 4);
		// Throws when the number of registered entries differs from the number of
		// SmartBatteryRegisters names, so adding an enum member without registering it here breaks
		// construction.
		if (_smbusParameterName.Count != Enum.GetNames(typeof(SmartBatteryRegisters)).Length)
		{
			throw new Exception(GetType().Name + " class init error");
		}
	}

	/// <summary>
	/// Looks up the index by enum name. A member that was never registered gives index -1, and the
	/// indexer then throws ArgumentOutOfRangeException. The address stored is the enum member's
	/// byte value.
	/// </summary>
	public byte GetParameterSmbusAddress(SmartBatteryRegisters inputEnum)
	{
		return _smbusParameterAddress[_smbusParameterName.FindIndex((string x) => x == inputEnum.ToString())];
	}

	public byte GetParameterSmbusFieldLength(SmartBatteryRegisters inputEnum)
	{
		return _smbusParameterFieldLength[_smbusParameterName.FindIndex((string x) => x == inputEnum.ToString())];
	}

	public string GetParameterAddressNameAndUnitString(SmartBatteryRegisters inputEnum)
	{
		// Produces "[0xHH]  Name [unit]" with two spaces after the address. For example, a member
		// with byte value 10 and unit "U" gives "[0x0A]  Name [U]". A register without a unit ends
		// in a single trailing space.
		return "[0x" + ((byte)inputEnum).ToString("X2") + "]  " + inputEnum.ToString() + " " + GetUnitString(inputEnum);
	}

	private string GetUnitString(SmartBatteryRegisters inputEnum)
	{
		int index = _smbusParameterName.FindIndex((string x) => x == inputEnum.ToString());
		if (_smbusParameterUnitString[index].Length > 0)
		{
			return "[" + _smbusParameterUnitString[index] + "]";
		}
		return string.Empty;
	}

	/// <summary>
	/// Appends the register's name, unit, address, type code and length to the five lists in one
	/// call, which keeps their indexes aligned.
	/// </summary>
	private void Add(SmartBatteryRegisters smbusParameter, string smbusParameterUnitString, TypeCode smbusParameterTypeCode = TypeCode.UInt16, byte smbusParameterFieldLength = 2)
	{
		_smbusParameterName.Add(smbusParameter.ToString());
		_smbusParameterUnitString.Add(smbusParameterUnitString);
		_smbusParameterAddress.Add((byte)smbusParameter);
		_smbusParameterTypeCode.Add(smbusParameterTypeCode);
		_smbusParameterFieldLength.Add(smbusParameterFieldLength);
	}
}
