/*
 * Provides an abstract, generic device class for the MPI-MP1 meter, built on EepromProductPattern
 * and implementing a broad set of capability interfaces. Most methods cast the inherited Realizer
 * to MPIMP1SerialController and forward the call, so the serial controller does the protocol work
 * and keeps the device state. This class declares no fields of its own. Firmware-upgrade
 * parameters (timings, cipher key material, flash bounds, packet length) come from the PAT86
 * upgrade constants rather than being defined here. The calibration members map
 * CommonMeterCalibrationSetting values to coefficient names and unbox object arguments into MPIMP1
 * enums before forwarding, while a few members return fixed answers without asking the device.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Upgrade;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Ranges = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Enums.Ranges;
using RelayId = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Enums.RelayId;
using StateId = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Enums.StateId;


using Telbetor.Devices.Products;


namespace Telbetor.Devices.Products.Major.MPI.MPIMP1
{
	/// <summary>
	/// The generic constraints tie all three type parameters to the MPIMP1 controller,
	/// communication and frame-builder types, and each needs a parameterless constructor. Every
	/// forwarding cast below throws InvalidCastException if Realizer holds anything other than an
	/// MPIMP1SerialController. UnSetAllRelay and ClearAll both end in the controller's ClearAll, so
	/// the two interface paths behave identically.
	/// </summary>
	public abstract class MPIMP1Pattern<TSerialController, TSerialPortComunnication, TFrameBuilder> :
		EepromProductPattern<TSerialController, TSerialPortComunnication, TFrameBuilder>,
		IUnSetAllRelay,
		ISetMacAddress,
		IUpgrade,
		IDiscoverableDeviceController,
		IControllerTestability,
		IStatus,
		ISetup,
		IAdapters,
		ICommonMeterCalibration,
		IMemoryDeviceParameter,
		ISerialNumber,
		ICalibrationTime,
		IResetDiagnosticTimers,
		IResetAllSetup,
		IUpdateProcess,
		ICheckBootloaderMode,
		IResetSetupSettings,
		IMpi,
		ICalibrationDate,
		INextCalibrationDate
		where TSerialController : MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>, new()
		where TSerialPortComunnication : MPIMP1SerialPortCommunication<TFrameBuilder>, new()
		where TFrameBuilder : MPIMP1FrameBuilder, new()
	{


		#region Vlastnosti

		public decimal UpdateProgress => ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).UpdateProgress;
		#endregion Vlastnosti
		#region Metody

		public override void SetSerialNumber(string serialNumber)
		{
			// The serial number is written through the base class first, and the controller's
			// setup reset runs only after that call returns. If the base call throws, the setup
			// settings are left untouched.
			base.SetSerialNumber(serialNumber);
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).ResetSetupSettings();
		}
		public override void EnterCalibration()
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).EnterCalibration();
		}
		public override void EnterUserMode()
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).EnterUserMode();
		}
		public override bool CheckCalibrationMode()
		{
			// Reports calibration mode as active without querying the device, so callers that gate
			// on this check always go ahead.
			return true;
		}
		public override bool CheckCheckingMode()
		{
			throw new NotImplementedException();
		}

		public void SetMacAddress(MacAddressInterfaceEnum interfaceType, string macAddress)
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).SetMacAddress(interfaceType, macAddress);
		}

		public void SetMeterType()
		{
			throw new NotImplementedException();
		}
		public void SetCloseTransmitionUi()
		{
			throw new NotImplementedException();
		}
		public bool CheckCommunicationAfterUpgrade()
		{
			// Returns true without any exchange with the device, so the upgrade flow never sees a
			// failed post-upgrade communication check from this class.
			return true;
		}
		public string GetUpgradeInstruction()
		{
			// An empty instruction string tells callers there is no extra manual step to show for
			// this device.
			return string.Empty;
		}
		public int GetTimeToStartAfterUpdate()
		{
			// Both start-up timings are shared with the PAT86 family through Pat86UpgradeConsts.
			// Changing those constants changes this device's upgrade timing as well.
			return Pat86UpgradeConsts.GetTimeToStartAfterUpdate;
		}
		public int GetTimeToDelayStartAfterUpdate()
		{
			return Pat86UpgradeConsts.GetTimeToDelayStartAfterUpdate;
		}
		public byte[] GetUpgradeKeyValueRC4()
		{
			// The key material is returned as stored in Pat86UpgradeConsts. Together with the two
			// index values and the XOR key below, it must match what the device's bootloader
			// expects.
			return Pat86UpgradeConsts.GetConstKeyValueRC4;
		}
		public int GetUpgradeRC4IndexRandomValue1()
		{
			// The two RC4 index values are read from the same PAT86 constant set as the key and
			// are used alongside it.
			return Pat86UpgradeConsts.GetUpgradeRC4IndexRandomValue1;
		}
		public int GetUpgradeRC4IndexRandomValue2()
		{
			return Pat86UpgradeConsts.GetUpgradeRC4IndexRandomValue2;
		}
		public byte[] GetUpgradeKeyXor()
		{
			// The XOR key comes from the same PAT86 constant source as the RC4 key. Both must stay
			// consistent with each other for upgrade data to be processed correctly.
			return Pat86UpgradeConsts.GetConstKeyXor;
		}
		public void UpgradeEraseMemoryEnterCalibrationMode()
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).UpgradeEraseMemoryEnterCalibrationMode();
		}
		public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).UpgradeSendPage(pageNumber, quarterPage);
		}
		public void UpgradeSendCrcAndComplete(ushort crc)
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).UpgradeSendCrcAndComplete(crc);
		}
		public bool CheckBootloaderMode()
		{
			// Unlike the fixed answers above, this result comes from the controller, so it
			// reflects the device's actual reply.
			return ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).CheckBootloaderMode();
		}
		public byte GetFlashContentCharDefaultValue()
		{
			// The three flash-content byte values are taken from the PAT86 constants and returned
			// unchanged.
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
		public virtual string GetFirmwareFileName(string deviceType)
		{
			// The device type is inserted verbatim into the file name. For example, deviceType "A"
			// yields "MPI-MP1_Firmware_A.hex". The method is virtual, so derived classes can
			// change the naming.
			return $@"MPI-MP1_Firmware_{deviceType}.hex";
		}
		public uint GetFirmwarePositionStart()
		{
			// The start and end positions come from the PAT86 constants and bound the firmware
			// region used during upgrade.
			return Pat86UpgradeConsts.GetFirmwarePositionStart;
		}
		public uint GetFirmwarePositionEnd()
		{
			return Pat86UpgradeConsts.GetFirmwarePositionEnd;
		}
		public ushort GetUpgradePacketLength()
		{
			// The upgrade packet length is also shared with PAT86 through the same constant class.
			return Pat86UpgradeConsts.GetUpgradePacketLength;
		}
		public List<string> GetDeviceName()
		{
			// The name list is the controller's MeterDeviceNames property. This public method is
			// separate from the explicit IMpi.GetDeviceName further down, which returns a single
			// string.
			return ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).MeterDeviceNames;
		}
		public List<string> GetDeviceTypes()
		{
			// Returns the controller's MeterHwTypes property, in contrast to ObtainDeviceType,
			// which asks the controller for the connected device's type.
			return ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).MeterHwTypes;
		}
		public string ObtainDeviceType()
		{
			return ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).ObtainDeviceType();

		}
		public FirmwareVerificationType GetFirmwareVerificationType()
		{
			// Always reports FileContain as the verification type, regardless of the device type
			// or the firmware file.
			return FirmwareVerificationType.FileContain;
		}

		public void ResetAllSetup()
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).ResetAllSetup();
		}
		public void ResetSetupSettings()
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).ResetSetupSettings();
		}
		public void ResetDiagnosticTimers()
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).ResetDiagnosticTimers();
		}
		public Status GetStatusInfo()
		{
			// Status is read through the controller on each call. Nothing is cached in this class.
			return ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).GetStatusInfo();
		}
		public void SetEvent(Event eventPat, TestParameters testParameters)
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).SetEvent(eventPat, testParameters);
		}
		public List<TestParameters> GetAllTestParameters()
		{
			// The list of test parameters comes straight from the controller's
			// GetAllTestParameters.
			return ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).GetAllTestParameters();
		}
		public SetupContainerBase GetSetup()
		{
			// The setup container is produced by the controller and returned as its
			// SetupContainerBase.
			return ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).GetSetup();
		}
		public void UnSetAllRelay()
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).ClearAll();
		}

		public void SetCalibrationSetting(CommonMeterCalibrationSetting calibrationSetting)
		{
			throw new NotImplementedException();
		}
		public RmsAvgResult MeasureNoScale(CommonMeterCalibrationSetting calibrationSetting)
		{
			throw new NotImplementedException();
		}
		public RmsAvgResult MeasureScaleCombined(CommonMeterCalibrationSetting calibrationSetting)
		{
			throw new NotImplementedException();
		}
		public string CoeffAName(CommonMeterCalibrationSetting calibrationSetting)
		{
			// The mapping table is rebuilt on every call. Each key may be added only once, because
			// Dictionary.Add throws ArgumentException on a duplicate key.
			Dictionary<CommonMeterCalibrationSetting, Coefficients> convert = new Dictionary<CommonMeterCalibrationSetting, Coefficients>();
			convert.Add(CommonMeterCalibrationSetting.PreVoltageLN500V, Coefficients.U_SD1_MAINS_LN_3_A);
			convert.Add(CommonMeterCalibrationSetting.PreVoltageLN50V, Coefficients.U_SD1_MAINS_LN_2_A);
			convert.Add(CommonMeterCalibrationSetting.PreVoltageLPe500V, Coefficients.U_SD1_MAINS_LPE_3_A);
			convert.Add(CommonMeterCalibrationSetting.PreVoltageLPe50V, Coefficients.U_SD1_MAINS_LPE_2_A);
			convert.Add(CommonMeterCalibrationSetting.PreVoltageLPe20V, Coefficients.U_SD1_MAINS_LPE_1_A);
			convert.Add(CommonMeterCalibrationSetting.PreVoltageLPe5V, Coefficients.U_SD1_MAINS_LPE_0_A);
			convert.Add(CommonMeterCalibrationSetting.PreVoltageNPe500V, Coefficients.U_SD1_MAINS_NPE_3_A);
			convert.Add(CommonMeterCalibrationSetting.PreVoltageNPe50V, Coefficients.U_SD1_MAINS_NPE_2_A);
			convert.Add(CommonMeterCalibrationSetting.PreVoltageNPe20V, Coefficients.U_SD1_MAINS_NPE_1_A);
			convert.Add(CommonMeterCalibrationSetting.PreVoltageNPe5V, Coefficients.U_SD1_MAINS_NPE_0_A);
			// ThumbTack maps to the touch-voltage coefficient of the mains group, unlike the
			// ranged PreVoltage entries that carry a numbered suffix.
			convert.Add(CommonMeterCalibrationSetting.ThumbTack, Coefficients.U_SD1_MAINS_TOUCH_A);
			convert.Add(CommonMeterCalibrationSetting.LoopVoltLN, Coefficients.U_SD1_LOOP_LN_A);
			convert.Add(CommonMeterCalibrationSetting.LoopVoltLPe, Coefficients.U_SD1_LOOP_LPE_A);
			convert.Add(CommonMeterCalibrationSetting.LoopVoltNPe, Coefficients.U_SD1_LOOP_NPE_A);
			convert.Add(CommonMeterCalibrationSetting.LoopVoltUp, Coefficients.U_SD2_LOOP_UP_A);
			convert.Add(CommonMeterCalibrationSetting.RcontVoltagePlusHigh, Coefficients.U_SD1_RCONT_1_A);
			convert.Add(CommonMeterCalibrationSetting.RcontVoltagePlusLow, Coefficients.U_SD1_RCONT_0_A);
			// RContCurrent and RxCurrent share one coefficient. Duplicate values are allowed
			// because only the keys must be unique.
			convert.Add(CommonMeterCalibrationSetting.RContCurrent, Coefficients.I_SD2_RCONT_A);
			convert.Add(CommonMeterCalibrationSetting.RxCurrent, Coefficients.I_SD2_RCONT_A);
			convert.Add(CommonMeterCalibrationSetting.RisoVoltage600V, Coefficients.U_SD1_RISO_0_A);
			convert.Add(CommonMeterCalibrationSetting.RisoVoltage1200V, Coefficients.U_SD1_RISO_1_A);
			convert.Add(CommonMeterCalibrationSetting.RisoCurrent0, Coefficients.I_SD2_RISO_0_A);
			convert.Add(CommonMeterCalibrationSetting.RisoCurrent1, Coefficients.I_SD2_RISO_1_A);
			convert.Add(CommonMeterCalibrationSetting.RisoCurrent2, Coefficients.I_SD2_RISO_2_A);
			convert.Add(CommonMeterCalibrationSetting.RisoCurrent3, Coefficients.I_SD2_RISO_3_A);
			// ReCurrent is the only Re-related setting mapped here to an I_SD2 coefficient; the
			// other Re entries are Rcd ones.
			convert.Add(CommonMeterCalibrationSetting.ReCurrent, Coefficients.I_SD2_RE_16kS_INT_A);
			convert.Add(CommonMeterCalibrationSetting.RcdGenerator5mA, Coefficients.GeneratorRcd0_A);
			convert.Add(CommonMeterCalibrationSetting.RcdGenerator500mA, Coefficients.GeneratorRcd1_A);
			convert.Add(CommonMeterCalibrationSetting.RcdRe5000, Coefficients.RcdRe5000_A);
			convert.Add(CommonMeterCalibrationSetting.RcdRe3333, Coefficients.RcdRe3333_A);
			convert.Add(CommonMeterCalibrationSetting.RcdRe1660, Coefficients.RcdRe1660_A);
			convert.Add(CommonMeterCalibrationSetting.RcdRe500, Coefficients.RcdRe500_A);
			convert.Add(CommonMeterCalibrationSetting.RcdRe166, Coefficients.RcdRe166_A);
			convert.Add(CommonMeterCalibrationSetting.RcdRe100, Coefficients.RcdRe100_A);
			// A setting with no entry raises NotImplementedException, and the message names the
			// setting. For example, any CommonMeterCalibrationSetting not listed above ends here
			// rather than returning null.
			if (!convert.ContainsKey(calibrationSetting))
				throw new NotImplementedException($@"CoeffAName NotImplemented: {Enum.GetName(typeof(CommonMeterCalibrationSetting),calibrationSetting)}");
			// The coefficient's enum member name is returned as text. For example,
			// PreVoltageLPe20V maps to U_SD1_MAINS_LPE_1_A, which returns "U_SD1_MAINS_LPE_1_A".
			return Enum.GetName(typeof(Coefficients), convert[calibrationSetting]);
		}
		public string CoeffBName(CommonMeterCalibrationSetting calibrationSetting)
		{
			// Mirrors the A-coefficient table key for key, with each value ending in _B instead of
			// _A. Keep both tables in step when adding a setting, or one lookup will throw while
			// the other succeeds.
			Dictionary<CommonMeterCalibrationSetting, Coefficients> convert = new Dictionary<CommonMeterCalibrationSetting, Coefficients>();
			convert.Add(CommonMeterCalibrationSetting.PreVoltageLN500V, Coefficients.U_SD1_MAINS_LN_3_B);
			convert.Add(CommonMeterCalibrationSetting.PreVoltageLN50V, Coefficients.U_SD1_MAINS_LN_2_B);
			convert.Add(CommonMeterCalibrationSetting.PreVoltageLPe500V, Coefficients.U_SD1_MAINS_LPE_3_B);
			convert.Add(CommonMeterCalibrationSetting.PreVoltageLPe50V, Coefficients.U_SD1_MAINS_LPE_2_B);
			convert.Add(CommonMeterCalibrationSetting.PreVoltageLPe20V, Coefficients.U_SD1_MAINS_LPE_1_B);
			convert.Add(CommonMeterCalibrationSetting.PreVoltageLPe5V, Coefficients.U_SD1_MAINS_LPE_0_B);
			convert.Add(CommonMeterCalibrationSetting.PreVoltageNPe500V, Coefficients.U_SD1_MAINS_NPE_3_B);
			convert.Add(CommonMeterCalibrationSetting.PreVoltageNPe50V, Coefficients.U_SD1_MAINS_NPE_2_B);
			convert.Add(CommonMeterCalibrationSetting.PreVoltageNPe20V, Coefficients.U_SD1_MAINS_NPE_1_B);
			convert.Add(CommonMeterCalibrationSetting.PreVoltageNPe5V, Coefficients.U_SD1_MAINS_NPE_0_B);
			convert.Add(CommonMeterCalibrationSetting.ThumbTack, Coefficients.U_SD1_MAINS_TOUCH_B);
			convert.Add(CommonMeterCalibrationSetting.LoopVoltLN, Coefficients.U_SD1_LOOP_LN_B);
			convert.Add(CommonMeterCalibrationSetting.LoopVoltLPe, Coefficients.U_SD1_LOOP_LPE_B);
			convert.Add(CommonMeterCalibrationSetting.LoopVoltNPe, Coefficients.U_SD1_LOOP_NPE_B);
			convert.Add(CommonMeterCalibrationSetting.LoopVoltUp, Coefficients.U_SD2_LOOP_UP_B);
			convert.Add(CommonMeterCalibrationSetting.RcontVoltagePlusHigh, Coefficients.U_SD1_RCONT_1_B);
			convert.Add(CommonMeterCalibrationSetting.RcontVoltagePlusLow, Coefficients.U_SD1_RCONT_0_B);
			convert.Add(CommonMeterCalibrationSetting.RContCurrent, Coefficients.I_SD2_RCONT_B);
			// As in the A table, RxCurrent reuses the RCONT current coefficient.
			convert.Add(CommonMeterCalibrationSetting.RxCurrent, Coefficients.I_SD2_RCONT_B);
			convert.Add(CommonMeterCalibrationSetting.RisoVoltage600V, Coefficients.U_SD1_RISO_0_B);
			convert.Add(CommonMeterCalibrationSetting.RisoVoltage1200V, Coefficients.U_SD1_RISO_1_B);
			convert.Add(CommonMeterCalibrationSetting.RisoCurrent0, Coefficients.I_SD2_RISO_0_B);
			convert.Add(CommonMeterCalibrationSetting.RisoCurrent1, Coefficients.I_SD2_RISO_1_B);
			convert.Add(CommonMeterCalibrationSetting.RisoCurrent2, Coefficients.I_SD2_RISO_2_B);
			convert.Add(CommonMeterCalibrationSetting.RisoCurrent3, Coefficients.I_SD2_RISO_3_B);
			convert.Add(CommonMeterCalibrationSetting.ReCurrent, Coefficients.I_SD2_RE_16kS_INT_B);
			convert.Add(CommonMeterCalibrationSetting.RcdGenerator5mA, Coefficients.GeneratorRcd0_B);
			convert.Add(CommonMeterCalibrationSetting.RcdGenerator500mA, Coefficients.GeneratorRcd1_B);
			convert.Add(CommonMeterCalibrationSetting.RcdRe5000, Coefficients.RcdRe5000_B);
			convert.Add(CommonMeterCalibrationSetting.RcdRe3333, Coefficients.RcdRe3333_B);
			convert.Add(CommonMeterCalibrationSetting.RcdRe1660, Coefficients.RcdRe1660_B);
			convert.Add(CommonMeterCalibrationSetting.RcdRe500, Coefficients.RcdRe500_B);
			convert.Add(CommonMeterCalibrationSetting.RcdRe166, Coefficients.RcdRe166_B);
			convert.Add(CommonMeterCalibrationSetting.RcdRe100, Coefficients.RcdRe100_B);
			// An unmapped setting throws here with a message prefixed "CoeffBName", which tells it
			// apart from the A lookup's failure.
			if (!convert.ContainsKey(calibrationSetting))
				throw new NotImplementedException($@"CoeffBName NotImplemented: {Enum.GetName(typeof(CommonMeterCalibrationSetting),calibrationSetting)}");
			// For example, RcdRe500 maps to RcdRe500_B, which returns the string "RcdRe500_B".
			return Enum.GetName(typeof(Coefficients), convert[calibrationSetting]);
		}

		public ushort GetCalibrationTimeStartAddress()
		{
			// A literal value returned without consulting the controller, so it stays the same for
			// every device instance.
			return 746;
		}

		public void UpdateProcess(string path)
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).UpdateProcess(path);
		}

		public virtual object GetDefaultCoeffsEvent(string deviceName)
		{
			// The deviceName argument is ignored here, and SaveDefaultCoeff is returned boxed as
			// object. Derived classes may override this to vary the event by device.
			return Event.SaveDefaultCoeff;
		}
		public string ObtainSerialNumber()
		{
			// Casts to EepromDeviceSerialController rather than the MPIMP1 controller type, so
			// this call relies only on the base EEPROM controller.
			return ((EepromDeviceSerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).ObtainSerialNumber();
		}
		string IMpi.GetDeviceName()
		{
			// As an explicit IMpi implementation, this is reached only through an IMpi reference.
			// It returns the inherited Name as a string, not the controller's device-name list.
			return Name.ToString();
		}
		public string GetAddressMac(MacAddressInterfaceEnum typeInterface)
		{
			// Reading uses GetAddressMac, while writing has two entry points, SetMacAddress and
			// SetAddressMac, which call different controller methods.
			return ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).GetAddressMac(typeInterface);
		}
		public void SetAddressMac(MacAddressInterfaceEnum typeInterface, string macAddress)
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).SetAddressMac(typeInterface, macAddress);
		}
		public IntMeasureResults GetIntResults()
		{
			// The integer measurement results are taken from the controller on each call.
			return ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).GetIntResults();
		}
		#region Calibration time
		public void SetLastCalibrationDateTime(DateTime lastCalibrationDate)
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).SetLastCalibrationDateTime(lastCalibrationDate);
		}
		public DateTime GetLastCalibrationDateTime()
		{
			// Both date getters read through the controller. This class stores no date of its own.
			return ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).GetLastCalibrationDateTime();
		}
		public CalibrationDateContainer GetCalibrationTime()
		{
			// The interface method GetCalibrationTime forwards to the controller's
			// GetCalibrationDateTime, so the two names differ only at this layer.
			return ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).GetCalibrationDateTime();
		}
		public void SetNextCalibrationDateTime(DateTime nextCalibrationDate)
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).SetNextCalibrationDateTime(nextCalibrationDate);
		}
		public DateTime GetNextCalibrationDateTime()
		{
			// The next calibration date is read from the controller, just like the last one above.
			return ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).GetNextCalibrationDateTime();
		}

		#endregion

		#region calibrations commands

		public void SetRisoGenerator(object voltage)
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).SetRisoGenerator((RisoVoltage)(byte)voltage);
		}

		public void SetRxGenerator()
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).SetRxGenerator();
		}

		public void SetRContGenerator()
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).SetRContGenerator();
		}

		public void SetReGenerator(object generatorSettings)
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).SetReGenerator((ReGeneratorSettings)generatorSettings);
		}

		public void SetRcdGenerator(float current, object rcdShape)
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).SetRcdGenerator(current, (RcdShape)rcdShape);
		}

		public void SetLoopBigForNextCalibrationMeasure()
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).SetLoopBigForNextCalibrationMeasure();
		}

		public void SetDacGenerator(ushort dacValue)
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).SetDacGenerator(dacValue);
		}

		public void ResetAllGenerators()
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).ResetAllGenerators();
		}

		public void SetRelay(object relayId, bool state)
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).SetRelay((RelayId)relayId, state);
		}

		public bool CheckRelay(object relayId)
		{
			// The object must box a RelayId of this file's MPIMP1 enum, selected through the using
			// alias, or its underlying integral type. Any other boxed type throws
			// InvalidCastException.
			return ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).CheckRelay((RelayId)relayId);
		}

		public void SetState(object stateId, bool state)
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).SetState((StateId)stateId, state);
		}

		public bool CheckState(object stateId)
		{
			// The same unboxing rule applies here with StateId. A boxed value of a different enum
			// type fails the cast before the controller is called.
			return ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).CheckState((StateId)stateId);
		}

		public void ClearAll()
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).ClearAll();
		}

		public float RcdReCalibration(object rcdReRange)
		{
			// The argument is unboxed to RcdReRange, and the controller's float result is returned
			// unchanged. RcdReScale below works the same way.
			return ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).RcdReCalibration((RcdReRange)rcdReRange);
		}
		public float RcdReScale(object rcdReRange)
		{
			// Both the Rcd Re calibration and scale values come from separate controller calls, so
			// the two must be asked for individually.
			return ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).RcdReScale((RcdReRange)rcdReRange);
		}

		public RmsAvgResult CheckMeasureRmsAvg(object range)
		{
			// Ranges resolves to the MPIMP1 enum through the using alias. An object boxing a range
			// enum from another family makes the cast throw.
			return ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).CheckMeasureRmsAvg((Ranges)range);
		}

		public RmsAvgResult MeasureNoScaleRmsAvg(object range)
		{
			// Uses the same Ranges unboxing as CheckMeasureRmsAvg but calls the controller's
			// unscaled measurement.
			return ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).MeasureNoScaleRmsAvg((Ranges)range);
		}

		public void ClearMemory()
		{
			((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).ClearMemory();
		}
		#endregion

		#region IAdapters
		public Dictionary<AdapterCode, AdapterStates> GetAdapters()
		{
				// The adapter map, keyed by AdapterCode, is built by the controller and returned
				// unchanged.
				return ((MPIMP1SerialController<TSerialPortComunnication, TFrameBuilder>)Realizer).GetAdapters();
		}
		#endregion

		public void SetsSpdGenerator(object voltage)
		{
			throw new NotImplementedException();
		}
		#endregion Metody
	}
}
