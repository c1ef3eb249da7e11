/*
 * Drives one measuring instrument through its serial controller, reached as Realizer from the
 * Product base, and exposes each supported measurement through the interfaces it implements. Most
 * measurement groups come as a Prepare method that hands settings to Realizer and a Get method
 * that returns the result container Realizer reads back. The auto-zero groups add a middle step:
 * the container one call returns is fed into the next Prepare call. A few methods add logic before
 * forwarding. Loop-impedance preparation runs a pre-measurement to choose its voltages,
 * earth-resistance preparation checks the generator voltage and passes the clamp correction field,
 * and the register methods read and write device registers directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Telbetor.ComponentModel;
using Telbetor.Devices.Connecting;
using Telbetor.Devices.Connecting.Api;
using Telbetor.Devices.Connecting.Serial.Parameters;
using Telbetor.Devices.Connecting.Serial.Settings;
using Telbetor.Devices.Consts.Api;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces;
using Telbetor.Devices.Products.Communication.ModBUS.Interfaces;
using Telbetor.Devices.Products.Major.Properties;


namespace Telbetor.Devices.Products.Major.MPI.MPI535
{
	/// <summary>
	/// The storage-place key comes from nameof, so renaming the class also changes the key passed
	/// to the attribute.
	/// </summary>
	[ComponentDataStoragePlace(nameof(MPI535))]
	public class MPI535 :
		Product<MPI535SerialController>,
		IDiscoverableDeviceController,
		IControllerTestability,
		IMeasureRcd,
		IPreMeasureZRCD,
		ICurrentMeasurement,
		IMeasurementZ,
		IMeasurementRe,
		IMeasurementRiso,
		IMeasurementRx,
		IMeasurementRcont,
		IPhaseSequence,
		IMeasurementPreRiso,
		IMeasurementAutoISO,
		IMeasureLuxmeter,
		IStopMeasurement,
		Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540.Interfaces.IStateIdle,
		Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540.Interfaces.IRegisterOperation,
		IUncertaintyOfMeasurement,
		IModBusCoefficientMemoryOperation,
		ISerialNumber
		

	{
		/// <summary>
		/// Clamp correction factor that PrepareReMeasure hands to Realizer and
		/// GetCurrentClampsCorrection returns; it starts at 1, and
		/// PrepareReCalibrationClampsMeasure sets it back to 1, the only assignment in this class.
		/// </summary>
		private double m_CurrentClampsCorrection = 1;

		#region Overrides of Product

		public override int DeviceSystemId => 71;

		public override string Name => Resources.MPI535;

		#endregion //Overrides of Product

		#region Implementation of IDiscoverableDeviceController

		/// <summary>
		/// Discovery, name lookup and the controller tests below return whatever Realizer produces,
		/// with no checks or conversion here.
		/// </summary>
		public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
		{
			return Realizer.ObtainDeviceDiscoveryParametersInBackground();
		}

		public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
		{
			return Realizer.ObtainDeviceDiscoveryParameters();
		}

		public string ObtainDeviceName()
		{
			return Realizer.ObtainDeviceName();
		}

		#endregion

		#region Implementation of IMeasureRcd
		public void RcdGeneratorTest(double nominalCurrentRMS, SignalType waveShape, ushort periodsCount,
		   double multiplier)
		{
			// The SignalType value is sent as its underlying number, so renumbering the enum
			// members changes the waveform the device is asked for; PrepareRCDMeasure converts it
			// the same way.
			Realizer.RcdGeneratorTest(nominalCurrentRMS, (ushort)waveShape, periodsCount, multiplier);
		}

		/// <summary>
		/// Измерения Ub
		/// </summary>
		/// <param name="nominalCurrentRMS"></param>
		/// <param name="waveShape"></param>
		/// <param name="periodsCount"></param>
		/// <param name="multiplier"></param>
		public void PrepareRCDMeasure(double nominalCurrentRMS, SignalType waveShape, ushort periodsCount,
			double multiplier)
		{
			Realizer.PrepareMeasureRCD(nominalCurrentRMS, (ushort)waveShape, periodsCount, multiplier);
		}

		public void PrepareRCDtAMeasure(RCDSwitchType rcdType)
		{
			// The switch type is passed through unchanged, unlike the wave shape above, which is
			// converted to a number.
			Realizer.PrepareMeasureRCDtA(rcdType);
		}

		public RcdMeasureValuesContainer GetRCDUbMeasure()
		{
			// Each RCD getter asks Realizer for a different result and returns the same container
			// type.
			return Realizer.GetMeasureRCDUb();
		}

		public RcdMeasureValuesContainer GetRCDReMeasure()
		{
			return Realizer.GetMeasureRCDRe();
		}

		public RcdMeasureValuesContainer GetRCDtAMeasure()
		{
			return Realizer.GetMeasureRCDtA();
		}

		#endregion

		#region

		public ControllerTestResult TestOpenedControllerInBackground()
		{
			return Realizer.TestOpenedControllerInBackground();

		}

		public ControllerTestResult TestOpenedController()
		{
			return Realizer.TestOpenedController();
		}

		public ControllerTestResult TestClosedControllerInBackground()
		{
			return Realizer.TestClosedControllerInBackground();
		}

		public ControllerTestResult TestClosedController()
		{
			return Realizer.TestClosedController();
		}

		#endregion

		#region Implementation of IMeasurePreZrcd



		/// <summary>
		/// Выполняет предварительное измерение RPE-PE Z LPE-PE (RCD) ZL-N ZL-L
		/// </summary>
		/// <param name="measureMode"></param>
		/// <param name="measureType"></param>
		/// <param name="mainsType"></param>
		public void PreparePreMeasureZRCD(MeasureModePreZRCD measureMode, MeasureTypePreZRCD measureType,
		   MainsType mainsType)
		{
			// Uses the MPI540 variant of the pre-measurement call on the controller;
			// PrepareZMeasure reaches this method through the IPreMeasureZRCD interface.
			Realizer.PrepareMeasurePreZRCD_MPI540(measureMode, measureType, mainsType);
		}

		/// <summary>
		/// Получение результата измерения
		/// </summary>
		/// <returns></returns>
		public PreMeasureValuesContainer GetPreZRCDMeasure()
		{
			return Realizer.GetMeasurePreZRCD();
		}

		#endregion

		#region Implementation of ICurrentController

		/// <summary>
		/// Подготовка к измерению тока.
		/// </summary>
		public void PrepareCurrentMeasurement(ClampType clampType)
		{
			// Only C3 clamps are handled; any other value throws NotSupportedException whose
			// message is the enum member name, or null when the value matches no member.
			switch (clampType)
			{
				case ClampType.C3:
					Realizer.PrepareMeasureClampsC3();
					break;
				default:
					throw new NotSupportedException(Enum.GetName(typeof(ClampType), clampType));
			}
		}

		/// <summary>
		/// Получение результата измерения
		/// </summary>
		/// <returns></returns>
		public PowerValuesContainer GetCurrentMeasure()
		{
			// Always reads the C3 result, which matches the only clamp type
			// PrepareCurrentMeasurement accepts.
			return Realizer.GetMeasureClampsC3();
		}
		#endregion ICurrentController

		#region Implementation of IMeasureZ

		/// <summary>
		/// Измерение сопротивления петля фаза-нуль (ZLN).
		/// </summary>
		public void PrepareZMeasure(MeasureFunctionCodeZ functionCode, MeasureTypePreZRCD measureTypePreZRcd,
			bool rpeOnly, bool plugFlip)
		{
			// Shorter overload: turns the RCD fast filter on and uses a net frequency of 50.
			PrepareZMeasure(functionCode, measureTypePreZRcd, rpeOnly, plugFlip, true, 50);
		}

		/// <summary>
		/// Измерение сопротивления петля фаза-нуль (ZLN).
		/// </summary>
		public void PrepareZMeasure(MeasureFunctionCodeZ functionCode, MeasureTypePreZRCD measureTypePreZRcd,
										   bool rpeOnly, bool plugFlip, bool zlpeRcdFastFilter, byte netFrequency)
		{
			// When rpeOnly is true no pre-measurement runs, and the fallback voltages below are
			// kept.
			var preMeasureCont = new PreMeasureValuesContainer();
			// Fallback voltages; with rpeOnly both stay 230 unless the ZLL case below changes the
			// L-PE value.
			var voltageLn = 230.0;
			var voltageLPe = 230.0;
			// The pre-measurement always uses Normal mode and IT_TT mains, whatever the caller
			// asked for; only the measurement type is taken from the arguments. The calls go
			// through the interface so they land on this class's own methods.
			if (!rpeOnly)
			{
				((IPreMeasureZRCD)this).PreparePreMeasureZRCD(MeasureModePreZRCD.Normal, measureTypePreZRcd,
					MainsType.IT_TT);
				preMeasureCont = ((IPreMeasureZRCD)this).GetPreZRCDMeasure();
			}
			// Picks which pre-measured voltage fills voltageLn: VoltageLN for ZLN and ZLL,
			// VoltageLPE for every ZLPe variant. Example: ZLPeRCD with a pre-measured VoltageLPE
			// of 228 sends 228 as voltageLn and keeps 230 as voltageLPe.
			switch (functionCode)
			{
				case MeasureFunctionCodeZ.ZLN:
					if (!rpeOnly) voltageLn = preMeasureCont.VoltageLN;
					break;
				// ZLL is sent to the device as ZLN with the L-PE voltage argument fixed at 400.
				// With rpeOnly, the L-N argument stays at the 230 default.
				case MeasureFunctionCodeZ.ZLL:
					voltageLPe = 400;
					functionCode = MeasureFunctionCodeZ.ZLN;
					if (!rpeOnly) voltageLn = preMeasureCont.VoltageLN;
					break;
				// The five ZLPe cases behave identically here; only the function code sent to the
				// device differs.
				case MeasureFunctionCodeZ.ZLPe:
					if (!rpeOnly) voltageLn = preMeasureCont.VoltageLPE;
					break;
				case MeasureFunctionCodeZ.ZLPeRCD:
					if (!rpeOnly) voltageLn = preMeasureCont.VoltageLPE;
					break;

				case MeasureFunctionCodeZ.ZLPeRCDAuto:
					if (!rpeOnly) voltageLn = preMeasureCont.VoltageLPE;
					break;
				case MeasureFunctionCodeZ.ZLPeRCDFast:
					if (!rpeOnly) voltageLn = preMeasureCont.VoltageLPE;
					break;

				case MeasureFunctionCodeZ.ZLPeRCDFastAuto:
					if (!rpeOnly) voltageLn = preMeasureCont.VoltageLPE;
					break;

				default:
					// Reached only for codes not listed above; when rpeOnly is false, the
					// pre-measurement has already run on the device before this throws.
					throw new ArgumentOutOfRangeException("function code");

			}


			// The L-PE voltage comes before the L-N voltage in this call. The zero and the final
			// true are fixed for every function code, and ZLL has already been rewritten, so the
			// device never receives its code.
			Realizer.PrepareMeasureZ((ushort)functionCode, voltageLPe, voltageLn, 0,
				rpeOnly, plugFlip, zlpeRcdFastFilter, true, netFrequency);
		}

		/// <summary>
		/// Получение результата измерения
		/// </summary>
		/// <returns></returns>
		public ZMeasureValuesContainer GetZMeasure()
		{
			return Realizer.GetMeasureZ();
		}
		#endregion

		#region Implementation of IMeasureRe

		/// <summary>
		/// Получение результата измерения
		/// </summary>
		/// <returns></returns>
		public ReMeasureValuesContainer GetReMeasure()
		{
			return Realizer.GetMeasureRe();
		}

		/// <summary>
		/// Установка значений токовых клещей
		/// </summary>
		/// <param name="currentClampsCorrection">Токовые клещи</param>
		public void SetCurrentClampsCorrection(double currentClampsCorrection)
		{
			throw new NotImplementedException($"{MethodBase.GetCurrentMethod().Name}");
		}

		/// <summary>
		/// Считывание значения токовых клещей
		/// </summary>
		/// <returns>коэффициент</returns>
		public double GetCurrentClampsCorrection()
		{
			return m_CurrentClampsCorrection;
		}

		/// <summary>
		/// Возможна ли калибровка коэффициента токовых клещей пользователем
		/// </summary>
		/// <returns></returns>
		public bool IsCurrentClampCorrectableByUser()
		{
			return false;
		}

		/// <summary>
		/// Подготовка к измерению сопротивления заземляющих электродов
		/// </summary>
		/// <param name="functionCode">Измерение</param>
		/// <param name="generatorFrequency">Частота генератора</param>
		/// <param name="generatorVoltage">Напряжение генератора</param>
		public void PrepareReMeasure(MeasureFunctionCodeRe functionCode, GeneratorFrequencyRe generatorFrequency, double generatorVoltage)
		{
			// Accepts 0 to 50 inclusive: 50 passes, while 50.1 or -1 throw before anything is sent
			// to the device.
			if (generatorVoltage < 0 || generatorVoltage > 50)
			{
				throw new ArgumentOutOfRangeException("Voltage");
			}
			// The frequency enum goes out as its underlying number, together with the stored clamp
			// correction, the All electrode mode and a true final flag.
			Realizer.PrepareMeasureRe((ushort)functionCode, (long)generatorFrequency, generatorVoltage, m_CurrentClampsCorrection, ReElectrodeMeasureMode.All, true);
		}

		/// <summary>
		/// Подготовка к измерению сопротивления заземляющих электродов
		/// </summary>
		/// <param name="functionCode">Измерение</param>
		public void PrepareReCalibrationClampsMeasure(MeasureFunctionCodeRe functionCode)
		{
			// Resetting the factor to 1 makes the calibration run uncorrected, and it also leaves
			// later PrepareReMeasure calls using 1.
			m_CurrentClampsCorrection = 1;
			// Frequency and voltage are fixed at 125 and 50 instead of coming from the caller, and
			// ReElectrodeMeasureMode.Re is used instead of All.
			Realizer.PrepareMeasureRe((ushort)functionCode, 125, 50, m_CurrentClampsCorrection, ReElectrodeMeasureMode.Re, true);
		}

		/// <summary>
		/// Подготовка к измерению сопротивления заземляющих электродов
		/// </summary>
		/// <param name="functionCode">Измерение</param>
		/// <param name="generatorFrequency">Частота генератора</param>
		/// <param name="generatorVoltage">Напряжение генератора</param>
		public void PrepareReOutputVoltageMeasure(MeasureFunctionCodeRe functionCode,  GeneratorFrequencyRe generatorFrequency, double generatorVoltage)
		{
			if (generatorVoltage < 0 || generatorVoltage > 50)
			{
				throw new ArgumentOutOfRangeException("Voltage");
			}
			// Same voltage check as PrepareReMeasure, but the correction is a literal 1 that
			// leaves the field untouched, and the final flag is false.
			Realizer.PrepareMeasureRe((ushort)functionCode, (long)generatorFrequency, generatorVoltage, 1, ReElectrodeMeasureMode.All, false);
		}

		#endregion

		#region Implementation of IMeasureRiso

		public void PrepareMeasurePreRe(ModePreRe measureMode, double rangeVoltage, double rangeCurrent)
		{
			// Pre-Re settings pass straight to Realizer; no range check is done here, unlike the
			// generator voltage checks above.
			Realizer.PrepareMeasurePreRe(measureMode, rangeVoltage, rangeCurrent);
		}
		public PreReResult GetMeasurePreRe()
		{
			return Realizer.GetMeasurePreRe();
		}
		public Riso2WiresContainer GetRiso2WiresMeasure()
		{
			return Realizer.GetMeasureRiso2Wires();
		}

		public void PrepareRiso2WiresMeasure(GeneratorVoltageRiso voltage)
		{
			// The voltage enum is sent as its underlying number, so the enum's numeric values are
			// what the controller receives.
			Realizer.PrepareMeasureRiso2Wires((long)voltage);
		}



		#endregion

		#region Implementation of IMeasurementRx

		public void PrepareRxAutoZeroMeasure()
		{
			Realizer.PrepareAutoZeroRx();
		}

		public void PrepareRxMeasure(RxAutoZeroContainer autoZero)
		{
			// Only RxAutoZero is read from the container, which GetRxAutoZeroMeasure returns; a
			// null container throws NullReferenceException before anything is sent.
			Realizer.PrepareMeasureRx(autoZero.RxAutoZero);
		}

		public RxAutoZeroContainer GetRxAutoZeroMeasure()
		{
			return Realizer.GetAutoZeroRx();
		}

		public RxContainer GetRxMeasure()
		{
			return Realizer.GetMeasureRx();
		}

		#endregion

		#region Implementation of IMeasurementRcont

		public void PrepareRcontAutoZeroMeasure()
		{
			Realizer.PrepareAutoZeroRcont();
		}

		public void PrepareRcontMeasure(RcontAutoZeroContainer autoZero)
		{
			// Both the forward and the reversed auto-zero values are passed, in that order.
			Realizer.PrepareMeasureRcont(autoZero.RForwardAutoZero, autoZero.RReversedAutoZero);
		}

		public RcontAutoZeroContainer GetRcontAutoZeroMeasure()
		{
			return Realizer.GetAutoZeroRcont();
		}

		public RcontContainer GetRcontMeasure()
		{
			return Realizer.GetMeasureRcont();
		}

		#endregion

		#region Implementation of IPhaseSequence

		public void PreparePhaseSequence()
		{
			Realizer.PreparePhaseSequence();
		}

		public PhaseSequenceContainer GetPhaseSequence()
		{
			return Realizer.GetPhaseSequence();
		}

		#endregion

		#region Implementation of IMeasurementPreRiso

		public void PreparePreRiso2WiresMeasure()
		{
			Realizer.PrepareMeasurePreRiso2Wires();
		}

		public PreRisoValuesContainer GetPreRiso2WiresMeasure()
		{
			return Realizer.GetMeasurePreRiso2Wires();
		}


		/// <summary>
		/// Stopping is a single forward to Realizer, with no local state to reset.
		/// </summary>
		public void StopMeasurement()
		{
			Realizer.StopMeasurement();
		}

		#endregion

		#region Implementation of IMeasurementAutoISO

		public void PrepareRisoAutoISOMeasure()
		{
			Realizer.PrepareMeasureRisoAutoISO();
		}

		public RisoAutoISOContainer GetRisoAutoISOMeasure()
		{
			return Realizer.GetMeasureRisoAutoISO();
		}

		#endregion

		#region Implementation of IMeasurementLuxmeter

		public void PrepareLuxmeterMeasure()
		{
			Realizer.PrepareMeasureLuxmeter();
		}

		public LuxmeterValuesContainer GetLuxmeterMeasure()
		{
			return Realizer.GetMeasureLuxmeter();
		}

		#endregion

		#region Implementation of IPowerSupplyChecker

		public CheckSupplyResult CheckSupply()
		{
			return Realizer.CheckSupply();
		}

		#endregion
		/// <summary>
		/// Расчет неопределенности измерения
		/// </summary>
		/// <param name="measurmentValue"></param>
		/// <param name="measurementFunction"></param>
		/// <returns></returns>
		public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
		{
			// Computed by a static MPI530 routine from the value and the function alone, without
			// going through Realizer.
			return UncertaintyOfMeasurement.UncertaintyMPI530(measurmentValue, measurementFunction);
		}

		public void EnterDefaultPin()
		{
			EnterPin(new byte[] { 0x30, 0x30, 0x30 });
		}

		/// <summary>
		/// Введение пин кода
		/// </summary>
		/// <param name="pinNumber"></param>
		public void EnterPin(byte[] pinNumber)
		{
			// в MPI535 не реализовано
		}

		#region Implementation of IStateIdle

		public void SetIdleState()
		{
			// Idle is entered by two plain register writes, function code first and then the
			// register-map id, with the values written as they stand.
			Realizer.WriteRegister(MPI530Registers.FunctionCode, 0XFFFF);
			Realizer.WriteRegister(MPI530Registers.FunctionRegisterMapID, 0x044B);
		}

		#endregion Implementation of IStateIdle
		
		//----------------------------------- SET\GET COEFFICIENT -------------------------------------------------------

		#region Implementation of IRegisterOperation

		public string GetSerialNumber()
		{
			return Realizer.GetSerialNumber();
		}
		public void SetSerialNumber(string serialNumber)
		{
			Realizer.SetSerialNumber(serialNumber);
		}

		/// <summary>
		/// Reads a coefficient by name and register address through Realizer; the name is passed
		/// along unchanged.
		/// </summary>
		public float LoadCoefficient(string coefficientName, MPI530Registers coefficientAddress)
		{
			return Realizer.LoadCoefficient(coefficientName, coefficientAddress);
		}

		public void WriteCoefficient(string parameterName, float coefficientValue)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Explicit interface implementations: these two can be called only through an
		/// IModBusCoefficientMemoryOperation reference, not on an MPI535 variable.
		/// </summary>
		ushort IModBusCoefficientMemoryOperation.GetMemoryLocation(string parameterName)
			=> Realizer.GetMemoryLocation(parameterName);
		

		bool IModBusCoefficientMemoryOperation.TryGetMemoryLocation(string parameterName, out ushort location)
			=> Realizer.TryGetMemoryLocation(parameterName, out location);
		
		/// <summary>
		/// The register read and write methods from here on forward their arguments to Realizer
		/// without checks.
		/// </summary>
		public void WriteRegister(MPI530Registers registerAddress, ushort registerValue)
		{
			Realizer.WriteRegister(registerAddress, registerValue);
		}

		public void WriteRegisters(MPI530Registers registerAddress, byte[] registersValues)
		{
			Realizer.WriteRegisters(registerAddress, registersValues);
		}

		public void WriteRegisters(Dictionary<MPI530Registers, double> registers)
		{
			Realizer.WriteRegisters(registers);
		}

		public void WriteRegisterFloat(MPI530Registers registerAddress, float value)
		{
			Realizer.WriteRegisterFloat(registerAddress, value);
		}

		public void WriteRegisterDouble(MPI530Registers registerAddress, double value)
		{
			Realizer.WriteRegisterDouble(registerAddress, value);
		}

		public float ReadRegisterFloat(MPI530Registers registerAddress)
		{
			return Realizer.ReadRegisterFloat(registerAddress);
		}

		public double[] ReadRegisterTableDouble(MPI530Registers registerAddress, ushort tableSize)
		{
			return Realizer.ReadRegisterTableDouble(registerAddress, tableSize);
		}

		public double ReadRegisterDouble(MPI530Registers registerAddress)
		{
			return Realizer.ReadRegisterDouble(registerAddress);
		}

		public byte[] ReadRegisters(MPI530Registers registerAddress, ushort registerCount)
		{
			return Realizer.ReadRegisters(registerAddress, registerCount);
		}

		public void CheckAllCoeffsCalibFlag(out bool allCoefsCalibrated)
		{
			allCoefsCalibrated = false;

			// The function code is written before the read, so the register is read only after the
			// device has been given that code.
			Realizer.WriteRegister(MPI530Registers.FunctionCode, 0xC0F2);
			var answer = Realizer.ReadRegisters(MPI530Registers.MPI540AllCoefsCalibrated, 1);

			// Only the first byte of the returned array is compared: 1 gives true, and 0 or any
			// other value gives false; an empty array throws IndexOutOfRangeException.
			allCoefsCalibrated = answer[0] == 1;
		}
		#endregion Implementation of IRegisterOperation 

	


		//--------------------------------end of SET\GET COEFFICIENT --------------

	}
}
