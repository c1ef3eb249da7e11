/*
 * Exposes a serial-connected measuring device through many small interfaces, forwarding nearly
 * every call unchanged to the Realizer object supplied by the EepromProductPattern base.
 * Calibration calls take a CalibrationSetting and look it up in one of four converter tables built
 * once in the constructor. Those tables turn the setting into relay lists, measurement ranges or
 * coefficient names before anything reaches Realizer. SetGenerator groups settings by the
 * generator they drive, and for RCD settings first maps the setting to a generator current.
 * Upgrade parameters are fixed values, most taken from Pat86UpgradeConsts, and each concrete model
 * supplies its own firmware file name.
 */
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Upgrade;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Major.PAT.PAT10
{
	// Inside the namespace, so that Enums names this alias rather than the Telbetor.Enums namespace.
	using Enums = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
	using RelayId = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums.RelayId;
	using Ranges = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums.Ranges;
	/// <summary>
	/// Both type parameters need a parameterless constructor and must derive from the PAT10 serial
	/// controller and communication types built on PAT10FrameBuilder, which is also fixed as the
	/// base's frame builder. A concrete model therefore only picks those two types and implements
	/// GetFirmwareFileName.
	/// </summary>
	public abstract class PAT10Pattern<TSerialController, TPAT10SerialPortCommunication> : //шаблон управления устройством нового формата построенного на прототипе PAT10
		EepromProductPattern<TSerialController, TPAT10SerialPortCommunication, PAT10FrameBuilder>,
		IResetDiagnosticTimers,
		IMeasureLowBatt,
		IMeasureCharge,
		IPatMeasurmentResult,
		IPatCalibration,
		IUnSetAllRelay,
		IMemoryDeviceParameter,
		ISerialNumber,
		IDiscoverableDeviceController,
		ICalibrationTime,
		IUncertaintyOfMeasurement,
		INextCalibrationDate,
		IUpgrade,
		IControllerTestability
			where TSerialController : PAT10PatternSerialController<TPAT10SerialPortCommunication>, new()
			where TPAT10SerialPortCommunication : PAT10SerialPortCommunication<PAT10FrameBuilder>, new()
	{
		public PAT10Pattern()
		{
			// The converters are created once here and can only be replaced inside this class. The
			// calibration methods index them by CalibrationSetting, so every setting used with a
			// given method needs an entry in that method's table.
			CalibrationRangeMeasureConverter = new CalibrationRangeMeasureConverter();
			CalibrationRangeCombinedMeasureConverter = new CalibrationRangeCombinedMeasureConverter();
			CalibrationRangeSettingListConverter = new CalibrationRangeSettingListConverter();
			CalibrationCoeffNameConverter = new CalibrationCoeffNameConverter();
		}
		public CalibrationRangeMeasureConverter CalibrationRangeMeasureConverter { get; private set; }
		public CalibrationRangeCombinedMeasureConverter CalibrationRangeCombinedMeasureConverter { get; private set; }
		public CalibrationRangeSettingListConverter CalibrationRangeSettingListConverter { get; private set; }
		public CalibrationCoeffNameConverter CalibrationCoeffNameConverter { get; private set; }
		public override void EnterCalibration()
		{
		}
		public override void EnterUserMode()
		{
		}
		public override bool CheckCalibrationMode()
		{
			return Realizer.CheckCalibrationMode();
		}
		public override bool CheckCheckingMode()
		{
			// Checking mode is taken as the opposite of calibration mode, so this makes the same
			// device query through the overridable CheckCalibrationMode rather than a separate
			// check.
			return !CheckCalibrationMode();
		}
		public void ResetDiagnosticTimers()
		{
			Realizer.ResetDiagnosticTimers();
		}
		public PreVoltageMeasureResult PreVoltage()
		{
			return Realizer.PreVoltage();
		}
		public void RpeStart(RpeMeasureInput rpeMeasureInput)
		{
			// This start call pairs with RpeReadResult, which fetches the result later; Itouch,
			// Power and Il have the same start and read split.
			Realizer.RpeStart(rpeMeasureInput);
		}
		public RpeMeasureResult RpeReadResult()
		{
			return Realizer.RpeReadResult();
		}
		public RisoMeasureResult ReadRisoVoltageEfficitResult()
		{
			return Realizer.ReadRisoVoltageEfficitResult();
		}
		public void RisoVoltageEfficient(RisoMeasureInput risoMeasureInput)
		{
			Realizer.RisoVoltageEfficient(risoMeasureInput);
		}
		public RisoMeasureResult Riso(RisoMeasureInput risoMeasureInput)
		{
			return Realizer.Riso(risoMeasureInput);
		}
		public RpeMeasureResult Rpe(RpeMeasureInput rpeMeasureInput)
		{
			return Realizer.Rpe(rpeMeasureInput);
		}
		public RlnMeasureResult Rln(RlnMeasureInput rlnMeasureInput)
		{
			return Realizer.Rln(rlnMeasureInput);
		}
		public IsubMeasureResult Isub(IsubMeasureInput isubMeasureInput)
		{
			return Realizer.Isub(isubMeasureInput);
		}
		public IdeltaMeasureResult Idelta(IdeltaMeasureInput ideltaMeasureInput)
		{
			return Realizer.Idelta(ideltaMeasureInput);
		}
		public ItouchMeasureResult Itouch(ItouchMeasureInput itouchMeasureInput)
		{
			return Realizer.Itouch(itouchMeasureInput);
		}
		public void ItouchStart(ItouchMeasureInput itouchMeasureInput)
		{
			Realizer.ItouchStart(itouchMeasureInput);
		}
		public ItouchMeasureResult ItouchReadResult()
		{
			return Realizer.ItouchReadResult();
		}
		public IecMeasureResult Iec(IecMeasureInput iecMeasureInput)
		{
			return Realizer.Iec(iecMeasureInput);
		}
		public double GetMaxCurrentForRpeMeasure(Enums.RpeCurrent rpeCurrent, double resistance)
		{
			return Realizer.GetMaxCurrentForRpeMeasure(rpeCurrent, resistance);
		}
		public void SetCalibrationSetting(Enums.CalibrationSetting calibrationSetting)
		{
			// Each relay listed for the setting is switched on in list order, and none are
			// switched off here. Relays left on from an earlier setting therefore stay on unless
			// UnSetAllRelay is called first. For example, a setting whose list holds two relays
			// issues two SetRelay(relay, true) calls.
			foreach (RelayId relay in CalibrationRangeSettingListConverter.Settings[calibrationSetting])
			{
				Realizer.SetRelay(relay, true);
			}
		}
		public float MeasureNoScale(Enums.CalibrationSetting calibrationSetting)
		{
			// MeasureNoScale and MeasureScale use the same range table but different Realizer
			// reads, VoltageNoScaleMeasure versus CheckMeasure. MeasureScaleCombined keeps
			// CheckMeasure and swaps in the combined range table.
			return Realizer.VoltageNoScaleMeasure(CalibrationRangeMeasureConverter.Measures[calibrationSetting]);
		}
		public float MeasureScale(Enums.CalibrationSetting calibrationSetting)
		{
			return Realizer.CheckMeasure(CalibrationRangeMeasureConverter.Measures[calibrationSetting]);
		}
		public float MeasureScaleCombined(Enums.CalibrationSetting calibrationSetting)
		{
			return Realizer.CheckMeasure(CalibrationRangeCombinedMeasureConverter.Measures[calibrationSetting]);
		}
		public string CoeffAName(Enums.CalibrationSetting calibrationSetting)
		{
			// CoeffAName and CoeffBName only look up names in the coefficient table; they send
			// nothing to the device.
			return CalibrationCoeffNameConverter.CoeffNameA[calibrationSetting];
		}
		public string CoeffBName(Enums.CalibrationSetting calibrationSetting)
		{
			return CalibrationCoeffNameConverter.CoeffNameB[calibrationSetting];
		}
		public void UnSetAllRelay()
		{
			// Clears every relay, undoing any number of earlier SetCalibrationSetting calls at
			// once.
			Realizer.ClearAll();
		}
		public float SetGenerator(Enums.CalibrationSetting calibrationSetting)
		{
			// Settings that share a generator fall through to one case. All four RisoI ranges set
			// the riso generator to Riso100V, and RisoUhv sets Riso500V. The Rpe current and
			// voltage settings share one generator call, and all ISub settings share another.
			// These branches return float.NaN instead of a reading.
			switch (calibrationSetting)
			{
				case Enums.CalibrationSetting.RisoI0:
				case Enums.CalibrationSetting.RisoI1:
				case Enums.CalibrationSetting.RisoI2:
				case Enums.CalibrationSetting.RisoI3:
					Realizer.SetRisoGenerator(Enums.RisoGeneratorVoltage.Riso100V);
					return float.NaN;

				case Enums.CalibrationSetting.RisoUhv:
					Realizer.SetRisoGenerator(Enums.RisoGeneratorVoltage.Riso500V);
					return float.NaN;

				case Enums.CalibrationSetting.RpeI0:
				case Enums.CalibrationSetting.RpeI1:
				case Enums.CalibrationSetting.RpeUIecPe0:
				case Enums.CalibrationSetting.RpeUIecPe1:
				case Enums.CalibrationSetting.RpeUT2UPE0:
				case Enums.CalibrationSetting.RpeUT2UPE1:
				case Enums.CalibrationSetting.RpeUT2UT1U0:
				case Enums.CalibrationSetting.RpeUT2UT1U1:
					Realizer.SetRpe200maRpe10aGenerator();
					return float.NaN;

				case Enums.CalibrationSetting.ISub0:
				case Enums.CalibrationSetting.ISub1:
				case Enums.CalibrationSetting.ISub2:
				case Enums.CalibrationSetting.ISub3:
				case Enums.CalibrationSetting.ISubULN0:
				case Enums.CalibrationSetting.ISubULN1:
				case Enums.CalibrationSetting.ISubULN2:
				case Enums.CalibrationSetting.ISubUNPe:
					Realizer.SetIsubGenerator();
					return float.NaN;

				case Enums.CalibrationSetting.PrcdGenerator10mA:
				case Enums.CalibrationSetting.PrcdGenerator30mA:
				case Enums.CalibrationSetting.PrcdGenerator50mA:
				case Enums.CalibrationSetting.PrcdGenerator150mA:
					// Only the Prcd branch returns a value: the setting is mapped to a generator
					// current, so PrcdGenerator30mA gives CurrentRcd30mA, and SetRcdGenerator's
					// result is passed back to the caller.
					return Realizer.SetRcdGenerator(GetRcdCurrentFromCalibrationSettings(calibrationSetting));


				default:
					// Any other setting throws, including a new enum member not added to the cases
					// above. The message carries the member's name; for a value with no name,
					// Enum.GetName returns null and only the prefix remains.
					throw new NotImplementedException("SetGenerator:" + Enum.GetName(typeof(Enums.CalibrationSetting), calibrationSetting));
			}
		}
		public void ResetAllGenerators()
		{
			Realizer.ResetAllGenerators();
		}
		public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
		{
			// The uncertainty is computed by the shared UncertaintyOfMeasurement helper's PAT10
			// variant, with no call to the device.
			return UncertaintyOfMeasurement.UncertaintyPAT10(measurmentValue, measurementFunction);
		}
		public void SetNextCalibrationDateTime(DateTime nextCalibrationDate)
		{
			// The next calibration date is stored with Realizer's checking-time calls, and
			// GetNextCalibrationDateTime reads it back the same way.
			Realizer.SetCheckingTime(nextCalibrationDate);
		}
		public DateTime GetNextCalibrationDateTime()
		{
			return Realizer.ReadCheckingTime();
		}
		public ushort GetCalibrationTimeStartAddress()
		{
			// A constant start address for the calibration time, returned as is and never read
			// from the device.
			return 0x01EA;
		}
		public bool CheckCommunicationAfterUpgrade()
		{
			// Always reports success, so no communication check follows an upgrade for this
			// family.
			return true;
		}
		public int GetTimeToDelayStartAfterUpdate()
		{
			// Upgrade timings, RC4 and XOR key material, flash fill and line-end characters, and
			// packet length all come from Pat86UpgradeConsts, so changing those constants changes
			// this family too.
			return Pat86UpgradeConsts.GetTimeToDelayStartAfterUpdate;
		}
		public int GetTimeToStartAfterUpdate()
		{
			return Pat86UpgradeConsts.GetTimeToStartAfterUpdate;
		}
		public byte[] GetUpgradeKeyValueRC4()
		{
			return Pat86UpgradeConsts.GetConstKeyValueRC4;
		}
		public int GetUpgradeRC4IndexRandomValue1()
		{
			return Pat86UpgradeConsts.GetUpgradeRC4IndexRandomValue1;
		}
		public int GetUpgradeRC4IndexRandomValue2()
		{
			return Pat86UpgradeConsts.GetUpgradeRC4IndexRandomValue2;
		}
		public byte[] GetUpgradeKeyXor()
		{
			return Pat86UpgradeConsts.GetConstKeyXor;
		}
		public byte GetFlashContentCharDefaultValue()
		{
			return Pat86UpgradeConsts.GetFlashContentCharDefaultValue;
		}
		public byte GetFlashContentCharLF()
		{
			return Pat86UpgradeConsts.GetFlashContentCharLF;
		}
		public byte GetFlashContentCharCR()
		{
			return Pat86UpgradeConsts.GetFlashContentCharCR;
		}
		public ushort GetUpgradePacketLength()
		{
			return Pat86UpgradeConsts.GetUpgradePacketLength;
		}
		public uint GetFirmwarePositionStart()
		{
			// The firmware start and end positions are constants here, not values queried from the
			// device.
			return 0x004000;
		}
		public uint GetFirmwarePositionEnd()
		{
			return 0x023000;
		}
		public List<string> GetDeviceName()
		{
			// A one-element list holding the Name inherited from the base.
			return [Name];
		}
		public List<string> GetDeviceTypes()
		{
			// A one-element list whose single entry equals the value ObtainDeviceType returns, so
			// the two agree.
			return [string.Empty];
		}
		public FirmwareVerificationType GetFirmwareVerificationType()
		{
			// Firmware verification is switched off for this family.
			return FirmwareVerificationType.No;
		}

		/// <summary>
		/// The battery is read on the accumulator range and the charger on the supply range.
		/// </summary>
		public float MeasureLowBatt()
		{
			// Returns the raw CheckMeasure reading with no threshold applied, so deciding what
			// counts as low is left to the caller.
			return Realizer.CheckMeasure(Ranges.RANGE_U_ACU);
		}
		public float MeasureCharge()
		{
			return Realizer.CheckMeasure(Ranges.RANGE_U_SUPPLY);
		}
		public WelderVoltageMeasureResult WelderVoltage(WelderVoltageMeasureInput welderVoltageMeasureInput)
		{
			return Realizer.WelderVoltage(welderVoltageMeasureInput);
		}
		public RpeAutoZeroMeasureResult RpeAutoZero(RpeAutoZeroMeasureInput rpeMeasureAutoZeroInput)
		{
			return Realizer.RpeAutoZero(rpeMeasureAutoZeroInput);
		}
		public PowerMeasureResult Power(PowerMeasureInput powerMeasureInput)
		{
			return Realizer.Power(powerMeasureInput);
		}
		public void PowerStart(PowerMeasureInput powerMeasureInput)
		{
			Realizer.PowerStart(powerMeasureInput);
		}
		public PowerMeasureResult PowerResult()
		{
			return Realizer.PowerResult();
		}
		public IpeMeasureResult Ipe(IpeMeasureInput ipeMeasureInput)
		{
			return Realizer.Ipe(ipeMeasureInput);
		}
		public IlMeasureResult Il(IlMeasureInput ilMeasureInput)
		{
			return Realizer.Il(ilMeasureInput);
		}
		public void IlStart(IlMeasureInput ilMeasureInput)
		{
			Realizer.IlStart(ilMeasureInput);
		}
		public IlMeasureResult IlReadResult()
		{
			return Realizer.IlReadResult();
		}
		public void RcdCurrentTest(RcdCurrentTestInput rcdCurrentTestInput)
		{
			Realizer.RcdCurrentTest(rcdCurrentTestInput);
		}
		public void StopMeasure()
		{
			Realizer.StopMeasure();
		}
		public void ResetSetupSettings()
		{
			Realizer.ResetSetupSettings();
		}
		public void ClearMemory()
		{
			Realizer.ClearMemory();
		}
		public void UpgradeEraseMemoryEnterCalibrationMode()
		{
			// The upgrade calls are forwarded as given. UpgradeSendPage passes the page number and
			// data buffer with no size or order check here, and UpgradeSendCrcAndComplete sends
			// whatever checksum the caller computed.
			Realizer.UpgradeEraseMemoryEnterCalibrationMode();
		}
		public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)
		{
			Realizer.UpgradeSendPage(pageNumber, quarterPage);
		}
		public void UpgradeSendCrcAndComplete(ushort crc)
		{
			Realizer.UpgradeSendCrcAndComplete(crc);
		}
		public bool CheckBootloaderMode()
		{
			return Realizer.CheckBootloaderMode();
		}
		/// <summary>
		/// Each model names its own firmware file.
		/// </summary>
		public abstract string GetFirmwareFileName(string deviceTypes);
		/// <summary>
		/// The family has no device types (see GetDeviceTypes), so the type is the empty one.
		/// </summary>
		public string ObtainDeviceType()
		{
			return string.Empty;
		}
		public string GetUpgradeInstruction()
		{
			// There is no manual upgrade instruction for this family, as for the PAT-86.
			return string.Empty;
		}

		private Enums.RcdGeneratorCurrent GetRcdCurrentFromCalibrationSettings(Enums.CalibrationSetting calibrationSetting)
		{
			// Maps each of the four Prcd generator settings to the RCD current of the same size.
			// SetGenerator calls this only for those four, so the default branch is reached only
			// by a direct call with another setting.
			switch (calibrationSetting)
			{
				case Enums.CalibrationSetting.PrcdGenerator10mA:
					return Enums.RcdGeneratorCurrent.CurrentRcd10mA;
				case Enums.CalibrationSetting.PrcdGenerator30mA:
					return Enums.RcdGeneratorCurrent.CurrentRcd30mA;
				case Enums.CalibrationSetting.PrcdGenerator50mA:
					return Enums.RcdGeneratorCurrent.CurrentRcd50mA;
				case Enums.CalibrationSetting.PrcdGenerator150mA:
					return Enums.RcdGeneratorCurrent.CurrentRcd150mA;

				default:
					throw new NotImplementedException("GetRcdCurrentFromCalibrationSettings->Not Rcd/Prcd settings");
			}
		}
	}
}
