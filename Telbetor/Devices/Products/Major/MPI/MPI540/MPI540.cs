/*
 * Presents one MPI540 meter through many measurement, calibration and register interfaces by
 * forwarding each call to one of two serial controllers: Realizer for the meter's ModBUS register
 * map and RealizerPq for the power-quality module. Most measurements come as a Prepare call that
 * configures the meter followed by a Get call that reads the result, and most members are direct
 * pass-throughs. Some members add their own logic: PrepareZMeasure runs a pre-measurement and
 * picks the voltages to send, the Re methods check the generator voltage, and GetMeasure picks
 * per-phase values out of one phase read. SetConfigurationPoint reads point 1, changes it and
 * writes it back. The only state kept here is the clamp correction factor, which Re clamp
 * calibration resets and later Re measurements read.
 */
using System;
using Telbetor.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540PV.Interfaces;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540.Interfaces;
using Telbetor.Devices.Products.Communication.PQM.Interfaces;
using Telbetor.Devices.Products.Communication.PQM;
using Telbetor.Devices.Products.Communication.ModBUS.Interfaces;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers;
using Telbetor.Devices.Products.Communication.PQM.Enums;
using Telbetor.Devices.Products.Communication.PQM.Containers;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices.Products.Major.MPI.MPI540
{
	[ComponentDataStoragePlace("MPI540")]
	public class MPI540 : Product<MPI540SerialController>, IDiscoverableModularDeviceController, IDiscoverableDeviceController, IControllerTestability, IMeasureRcd, IPreMeasureZRCD, ICurrentMeasurement, IMeasurementZ, IMeasurementRe, IMeasurementRiso, IMeasurementRx, IMeasurementRcont, IPhaseSequence, IMeasurementPreRiso, IMeasurementAutoISO, IMeasureLuxmeter, IMeasurementPV, IStopMeasurement, IStateIdle, IRegisterOperation, IUncertaintyOfMeasurement, IOutPuts, IAuthorisation, IMeasurementOperation, ICoefficientMemoryOperation, ICalibrationOperation, IAccessories, IStatus, IModBusCoefficientMemoryOperation, Telbetor.Devices.Products.Communication.ISerialNumber
	{
		public override int DeviceSystemId => 67;

		public override string Name => Resources.MPI540;
        /// <summary>
        /// Second controller, used for calibration, the ICoefficientMemoryOperation memory,
        /// configuration points, phase, harmonic and accessory reads, status and module discovery;
        /// the ModBUS register and single-coefficient calls go to Realizer instead.
        /// </summary>
        public MPI540PqSerialController RealizerPq { get; set; }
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
		/// <summary>
		/// Queries the power-quality controller, while ObtainDeviceDiscoveryParameters queries the
		/// meter controller.
		/// </summary>
		public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersModule1()
		{
			return RealizerPq.ObtainDeviceDiscoveryParameters();
		}
		/// <summary>
		/// The wave shape travels as its underlying number, so the numeric values of SignalType
		/// decide what the controller receives.
		/// </summary>
		public void RcdGeneratorTest(double nominalCurrentRMS, SignalType waveShape, ushort periodsCount, double multiplier)
		{
			Realizer.RcdGeneratorTest(nominalCurrentRMS, (ushort)waveShape, periodsCount, multiplier);
		}
		public void PrepareRCDMeasure(double nominalCurrentRMS, SignalType waveShape, ushort periodsCount, double multiplier)
		{
			Realizer.PrepareMeasureRCD(nominalCurrentRMS, (ushort)waveShape, periodsCount, multiplier);
		}
		public void PrepareRCDtAMeasure(Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums.RCDSwitchType rcdType)
		{
			Realizer.PrepareMeasureRCDtA(rcdType);
		}
		public Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers.RcdMeasureValuesContainer GetRCDUbMeasure()
		{
			return Realizer.GetMeasureRCDUb();
		}
		public Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers.RcdMeasureValuesContainer GetRCDReMeasure()
		{
			return Realizer.GetMeasureRCDRe();
		}
		public Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers.RcdMeasureValuesContainer GetRCDtAMeasure()
		{
			return Realizer.GetMeasureRCDtA();
		}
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
		/// <summary>
		/// Calls the controller's MPI540-specific pre-measure; PrepareZMeasure uses this method
		/// with Normal mode and IT_TT mains.
		/// </summary>
		public void PreparePreMeasureZRCD(MeasureModePreZRCD measureMode, MeasureTypePreZRCD measureType, MainsType mainsType)
		{
			Realizer.PrepareMeasurePreZRCD_MPI540(measureMode, measureType, mainsType);
		}
		public Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers.PreMeasureValuesContainer GetPreZRCDMeasure()
		{
			return Realizer.GetMeasurePreZRCD();
		}
		public void PrepareCurrentMeasurement(Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums.ClampType clampType)
		{
			// Only C3 clamps are accepted; other clamp types throw rather than falling back.
			if (clampType != ClampType.C3)
			{
				// The message is the clamp type's name; for a value with no named member
				// Enum.GetName returns null, so the message is empty.
				throw new NotSupportedException(Enum.GetName(typeof(ClampType), clampType));
			}
			Realizer.PrepareMeasureClampsC3();
		}
		/// <summary>
		/// Always reads the C3 clamps result, which matches the only type PrepareCurrentMeasurement
		/// accepts.
		/// </summary>
		public Telbetor.Devices.Products.Communication.PowerValuesContainer GetCurrentMeasure()
		{
			return Realizer.GetMeasureClampsC3();
		}
		public void PrepareZMeasure(MeasureFunctionCodeZ functionCode, MeasureTypePreZRCD measureTypePreZRcd, bool rpeOnly, bool plugFlip)
		{
			// The short overload always enables the fast RCD filter and assumes 50 Hz mains.
			PrepareZMeasure(functionCode, measureTypePreZRcd, rpeOnly, plugFlip, true, 50);
		}
		/// <summary>
		/// Runs an unfiltered pre-measurement first unless only RPE is wanted; its voltages seed
		/// the loop measurement, and when rpeOnly is set the 230 V defaults stay in force.
		/// </summary>
		public void PrepareZMeasure(MeasureFunctionCodeZ functionCode, MeasureTypePreZRCD measureTypePreZRcd, bool rpeOnly, bool plugFlip, bool zlpeRcdFastFilter, byte netFrequency)
		{
			// When rpeOnly skips the pre-measurement this empty container is never read, because
			// every case below checks rpeOnly before using it.
			PreMeasureValuesContainer prceMeasure = new PreMeasureValuesContainer();
			// Defaults used when the pre-measurement is skipped; ZLL overrides the second one with
			// 400.
			double _PeN_UL = 230;
			double _NL_Ue = 230;
			// The pre-measurement runs before the function code is checked, so an unsupported code
			// still costs one pre-measurement round before the exception.
			if (!rpeOnly)
			{
				// Only the measurement type is passed through; mode and mains type are fixed for
				// every loop measurement.
				PreparePreMeasureZRCD(MeasureModePreZRCD.Normal, measureTypePreZRcd, MainsType.IT_TT);
				prceMeasure = GetPreZRCDMeasure();
			}
			// Example: ZLL with rpeOnly false and a pre-measured VoltageLN of 398 sends ZLN with
			// NL_Ue 400 and PeN_UL 398; ZLPe with rpeOnly true sends ZLPe with 230 and 230.
			switch (functionCode)
			{
			// Loop types between phase and neutral take the L-N voltage from the pre-measurement.
			case MeasureFunctionCodeZ.ZLN:
			{
				if (!rpeOnly) _PeN_UL = prceMeasure.VoltageLN;
				break;
			}
			case MeasureFunctionCodeZ.ZLL:
			{
				// ZLL is sent to the meter as ZLN with a 400 V nominal instead of 230, so the
				// device only ever sees the ZLN code.
				_NL_Ue = 400;
				functionCode = MeasureFunctionCodeZ.ZLN;
				if (!rpeOnly) _PeN_UL = prceMeasure.VoltageLN;
				break;
			}
			// All five L-PE variants take the L-PE voltage and keep their own function code, so
			// only the code sent to the meter differs between them.
			case MeasureFunctionCodeZ.ZLPe:
			{
				if (!rpeOnly) _PeN_UL = prceMeasure.VoltageLPE;
				break;
			}
			case MeasureFunctionCodeZ.ZLPeRCD:
			{
				if (!rpeOnly) _PeN_UL = prceMeasure.VoltageLPE;
				break;
			}
			case MeasureFunctionCodeZ.ZLPeRCDAuto:
			{
				if (!rpeOnly) _PeN_UL = prceMeasure.VoltageLPE;
				break;
			}
			case MeasureFunctionCodeZ.ZLPeRCDFast:
			{
				if (!rpeOnly) _PeN_UL = prceMeasure.VoltageLPE;
				break;
			}
			case MeasureFunctionCodeZ.ZLPeRCDFastAuto:
			{
				if (!rpeOnly) _PeN_UL = prceMeasure.VoltageLPE;
				break;
			}
			default:
				// Any function code not listed here is rejected before a command reaches the
				// meter.
				throw new ArgumentOutOfRangeException("function code");
			}
			// The 0 and true arguments are fixed for every loop measurement on this model; only
			// the function code, voltages, flags and mains frequency vary.
			Realizer.PrepareMeasureZ((ushort)functionCode, _NL_Ue, _PeN_UL, 0, rpeOnly, plugFlip, zlpeRcdFastFilter, true, netFrequency);
		}
        /// <summary>
        /// Reads the result configured by the last PrepareZMeasure call.
        /// </summary>
        public Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers.ZMeasureValuesContainer GetZMeasure()
		{
			return Realizer.GetMeasureZ();
		}
        public Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers.ReMeasureValuesContainer GetReMeasure()
		{
			return Realizer.GetMeasureRe();
		}
		/// <summary>
		/// Clamp correction is fixed on this model, so the stored factor stays 1.0 unless the
		/// calibration path resets it.
		/// </summary>
		public void SetCurrentClampsCorrection(double currentClampsCorrection)
		{
			throw new NotImplementedException();
		}
		public double GetCurrentClampsCorrection()
		{
			return m_CurrentClampsCorrection;
		}
		public bool IsCurrentClampCorrectableByUser()
		{
			return false;
		}
		/// <summary>
		/// Clamp correction factor that PrepareReMeasure forwards. Only
		/// PrepareReCalibrationClampsMeasure writes it, and it writes 1, so the value stays 1.
		/// </summary>
		private double m_CurrentClampsCorrection = 1.0;
		/// <summary>
		/// Combines the caller's frequency and voltage with the stored clamp correction, measures
		/// all electrodes and sets the final flag; the frequency enum is widened to long and the
		/// function code narrowed to ushort.
		/// </summary>
		public void PrepareReMeasure(MeasureFunctionCodeRe functionCode, GeneratorFrequencyRe generatorFrequency, double generatorVoltage)
		{
			// Accepted generator voltage is 0 to 50 inclusive, checked before anything is sent.
			if (generatorVoltage < 0 || generatorVoltage > 50)
			{
				throw new ArgumentOutOfRangeException("Voltage");
			}
			Realizer.PrepareMeasureRe((ushort)functionCode, (long)generatorFrequency, generatorVoltage, m_CurrentClampsCorrection, ReElectrodeMeasureMode.All, true);
		}
		/// <summary>
		/// Clamp calibration always runs with correction 1, frequency 125 and voltage 50, measuring
		/// the Re electrode only.
		/// </summary>
		public void PrepareReCalibrationClampsMeasure(MeasureFunctionCodeRe functionCode)
		{
			// Writing the shared field here also changes what later PrepareReMeasure calls send.
			m_CurrentClampsCorrection = 1;
			Realizer.PrepareMeasureRe((ushort)functionCode, 125, 50, m_CurrentClampsCorrection, ReElectrodeMeasureMode.Re, true);
		}
		public void PrepareReOutputVoltageMeasure(MeasureFunctionCodeRe functionCode, GeneratorFrequencyRe generatorFrequency, double generatorVoltage)
		{
			// Same 0 to 50 inclusive limit as PrepareReMeasure, for example 50 passes and 50.5
			// throws.
			if (generatorVoltage < 0 || generatorVoltage > 50)
			{
				throw new ArgumentOutOfRangeException("Voltage");
			}
			// Output voltage checks ignore the stored clamp correction and pass 1 with the final
			// flag cleared.
			Realizer.PrepareMeasureRe((ushort)functionCode, (long)generatorFrequency, generatorVoltage, 1, ReElectrodeMeasureMode.All, false);
		}
		public void PrepareMeasurePreRe(ModePreRe measureMode, double rangeVoltage, double rangeCurrent)
		{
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
			// The voltage enum reaches the controller as its underlying number widened to long.
			Realizer.PrepareMeasureRiso2Wires((long)voltage);
		}
		/// <summary>
		/// Rx runs in two stages: prepare and read the auto-zero, then hand that container to
		/// PrepareRxMeasure.
		/// </summary>
		public void PrepareRxAutoZeroMeasure()
		{
			Realizer.PrepareAutoZeroRx();
		}
		/// <summary>
		/// Only the RxAutoZero value of the container is forwarded; a null container throws
		/// NullReferenceException before anything is sent.
		/// </summary>
		public void PrepareRxMeasure(RxAutoZeroContainer autoZero)
		{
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
		public void PrepareRcontAutoZeroMeasure()
		{
			Realizer.PrepareAutoZeroRcont();
		}
		/// <summary>
		/// Both the forward and the reversed auto-zero values from GetRcontAutoZeroMeasure are
		/// passed back, in that order; a null container throws NullReferenceException.
		/// </summary>
		public void PrepareRcontMeasure(RcontAutoZeroContainer autoZero)
		{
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
		public void PreparePhaseSequence()
		{
			Realizer.PreparePhaseSequence();
		}
		public PhaseSequenceContainer GetPhaseSequence()
		{
			return Realizer.GetPhaseSequence();
		}
		public void PreparePreRiso2WiresMeasure()
		{
			Realizer.PrepareMeasurePreRiso2Wires();
		}
		public PreRisoValuesContainer GetPreRiso2WiresMeasure()
		{
			return Realizer.GetMeasurePreRiso2Wires();
		}
		/// <summary>
		/// Stops the meter controller only; RealizerPq receives no stop request.
		/// </summary>
		public void StopMeasurement()
		{
			Realizer.StopMeasurement();
		}
		public void PrepareRisoAutoISOMeasure()
		{
			Realizer.PrepareMeasureRisoAutoISO();
		}
		public Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers.RisoAutoISOContainer GetRisoAutoISOMeasure()
		{
			return Realizer.GetMeasureRisoAutoISO();
		}
		public void PrepareLuxmeterMeasure()
		{
			Realizer.PrepareMeasureLuxmeter();
		}
		public LuxmeterValuesContainer GetLuxmeterMeasure()
		{
			return Realizer.GetMeasureLuxmeter();
		}
		public void PrepareCurrentDCMeasurement()
		{
			// DC current needs the PV variant; the device is queried on every call to decide this.
			if (!DeviceMPI540Info.IsDevicePVVersion(ObtainDeviceDiscoveryParameters()))
			{
				throw new NotImplementedException();
			}
			Realizer.PrepareCurrentDCMeasurement();
		}
		/// <summary>
		/// Reads the DC clamp result without repeating the PV check that
		/// PrepareCurrentDCMeasurement makes.
		/// </summary>
		public double GetCurrentDCMeasure()
		{
			return Realizer.GetMeasureCurrentDCClamps();
		}
		public double GetVoltageDCMeasure()
		{
			return Realizer.GetMeasureVoltageDC();
		}
		public bool CheckPVM1Connected()
		{
			return Realizer.CheckPVM1Connected();
		}
        public CheckSupplyResult CheckSupply()
        {
            return Realizer.CheckSupply();
        }

        /// <summary>
        /// Delegates to the static MPI530 uncertainty calculation for this model; neither
        /// controller is contacted.
        /// </summary>
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintyMPI530(measurmentValue, measurementFunction);
        }
        /// <summary>
        /// Calibration channel selection and calibration readings go to the power-quality
        /// controller.
        /// </summary>
        public void SetCalibrationChannel(CalibrationChannelDecoder calibrationChannelDecoder)
		{
			RealizerPq.SetCalibrationChannel(calibrationChannelDecoder);
		}
		public float MeasureCalibrationParameter(MeasureChannelEnum measureChannel)
		{
			return RealizerPq.MeasureCalibrationParameter(measureChannel);
		}
		/// <summary>
		/// Whole coefficient blocks are moved as byte arrays through RealizerPq, while
		/// LoadCoefficient reads single values through Realizer.
		/// </summary>
		public byte[] LoadCoefficients()
		{
			return RealizerPq.LoadCoefficients();
		}
		public void WriteCoefficients(byte[] coefficients)
		{
			RealizerPq.WriteCoefficients(coefficients);
		}
		/// <summary>
		/// Explicit implementation: a caller holding ICoefficientMemoryOperation reaches
		/// RealizerPq, while the same-named IModBusCoefficientMemoryOperation member reaches
		/// Realizer, so the interface type decides which memory map is searched.
		/// </summary>
		ushort ICoefficientMemoryOperation.GetMemoryLocation(string parameterName)
		{
			return RealizerPq.GetMemoryLocation(parameterName);
		}
		bool ICoefficientMemoryOperation.TryGetMemoryLocation(string parameterName, out ushort location)
		{
			return RealizerPq.TryGetMemoryLocation(parameterName, out location);
		}
		public void EnterDefaultPin()
		{
			// Three ASCII '0' characters form the default PIN.
			EnterPin(new byte[] { 48, 48, 48 });
		}
		public void EnterPin(byte[] pinNumber)
		{
		}
		public void EnterCalibration()
		{
			RealizerPq.EnterCalibration();
		}
		public void CloseConnection()
		{
			RealizerPq.CloseConnection();
		}
		public void RestartConnection()
		{
		}


		/// <summary>
		/// A new list is built on every call, so a caller may change it freely; it holds seven
		/// channels: battery, three phase voltages and three phase currents, with no neutral.
		/// </summary>
		public List<MeasureChannelEnum> GetListMeasureChannels()
		{
			return new List<MeasureChannelEnum>
			{
				 MeasureChannelEnum.Batt,
				 MeasureChannelEnum.VoltageL1,
				 MeasureChannelEnum.VoltageL2,
				 MeasureChannelEnum.VoltageL3,
				 MeasureChannelEnum.CurrentL1,
				 MeasureChannelEnum.CurrentL2,
				 MeasureChannelEnum.CurrentL3
			};
		}
		public bool ExistsPpSupplyType()
		{
			return true;
		}
		public void ControlRegistrationState(byte pointNumber, RegistrationStateEnum state)
		{
		}

		/// <summary>
		/// Fills one result for the requested connector from a single ReadPhases call; an
		/// unsupported connector throws only after that read has already gone to the module.
		/// </summary>
		public PQMMeasurementResult GetMeasure(Telbetor.Devices.Products.Communication.PQM.Enums.PhaseConnectorsEnum phaseConnectors)
		{
			PQMMeasurementResult r = new PQMMeasurementResult();
			// All phases and the total are read in one request; the frequency always comes from
			// the total block.
			ReadPhasesResult data = RealizerPq.ReadPhases(true, true, true, true, true);
			r.Frequency = data.Total.F;
			// This module reports no current K factor, so it is marked NaN.
			r.KI = float.NaN;
			switch (phaseConnectors)
			{
				case PhaseConnectorsEnum.L1:
					// Example: L2 gives L2's Urms, Udc and Irms, L2's Kfactor in both K and KU,
					// the total frequency and NaN for KI.
					r.Urms = data.L1.Urms;
					r.Udc = data.L1.Udc;
					r.Irms = data.L1.Irms;
					// The same K factor fills both K and KU.
					r.K = data.L1.Kfactor;
					r.KU = data.L1.Kfactor;
					break;
				case PhaseConnectorsEnum.L2:
					r.Urms = data.L2.Urms;
					r.Udc = data.L2.Udc;
					r.Irms = data.L2.Irms;
					r.K = data.L2.Kfactor;
					r.KU = data.L2.Kfactor;
					break;
				case PhaseConnectorsEnum.L3:
					r.Urms = data.L3.Urms;
					r.Udc = data.L3.Udc;
					r.Irms = data.L3.Irms;
					r.K = data.L3.Kfactor;
					r.KU = data.L3.Kfactor;
					break;
				// LNPe maps to the neutral channel values.
				case PhaseConnectorsEnum.LNPe:
					r.Urms = data.N.Urms;
					r.Udc = data.N.Udc;
					r.Irms = data.N.Irms;
					r.K = data.N.Kfactor;
					r.KU = data.N.Kfactor;
					break;
				default:
					throw new ArgumentOutOfRangeException("Incorrect PhaseConnectorsEnum");
			}
			return r;
		}
		/// <summary>
		/// Reads a stored configuration point straight from the power-quality module.
		/// </summary>
		public ConfigurationPoint GetConfigurationPoint(byte pointNumber)
		{
			return RealizerPq.GetConfigurationPoint(pointNumber);
		}
		public void SetConfigurationPoint(ConfigurationPoint configurationPoint)
		{
			RealizerPq.SetConfigurationPoint(configurationPoint);
		}
		public void SetConfigurationPoint(float un, FrequencyTypeEnum frequency, ClampsTypeEnum clampsType)
		{
			// Reads point 1 first so that fields not set here keep their current device values.
			ConfigurationPoint configurationPoint = RealizerPq.GetConfigurationPoint(1);
			// Example: un 230 leaves point 1 as a wye network with neutral at 230 V, VoltageNPe
			// off, the given frequency and the same clamps type on I1, I2, I3 and IN.
			configurationPoint.Voltage = un;
			// Forced to 1 so that the write goes back to the point that was just read.
			configurationPoint.PointNumber = 1;
			configurationPoint.MainsType = Mains.WyeN;
			configurationPoint.VoltageNPe = false;
			configurationPoint.Frequency = frequency;
			configurationPoint.ClampsTypeI1 = clampsType;
			configurationPoint.ClampsTypeI2 = clampsType;
			configurationPoint.ClampsTypeI3 = clampsType;
			configurationPoint.ClampsTypeIN = clampsType;
			RealizerPq.SetConfigurationPoint(configurationPoint);
		}
		public ReadHarmonicsResult ReadHarmonics(PhaseConnectorsEnum phase, HarmonicCountEnum harmonicCount, bool iharmi, bool iharmu, bool harmq, bool harmp, bool harmAngUI, bool harmAngI, bool harmAngU, bool harmAmpI, bool harmAmpU)
		{
			// Always asks for 40 harmonics with only the amplitude flags passed through; the other
			// requested options are ignored.
			return RealizerPq.ReadHarmonics(phase, HarmonicCountEnum.Count40, false, false, false, false, false, false, false, harmAmpI, harmAmpU);
		}
		/// <summary>
		/// Each flag selects whether that phase or the total is included; GetMeasure always asks
		/// for all five.
		/// </summary>
		public ReadPhasesResult ReadPhases(bool isPhaseL1, bool isPhaseL2, bool isPhaseL3, bool isPhaseN, bool isPhaseTotal)
		{
			return RealizerPq.ReadPhases(isPhaseL1, isPhaseL2, isPhaseL3, isPhaseN, isPhaseTotal);
		}
		public ReadAccessoriesResult ReadAccessories()
		{
			return RealizerPq.ReadAccessories();
		}
		/// <summary>
		/// Reads one coefficient by its register address through the meter controller.
		/// </summary>
		public float LoadCoefficient(string coefficientName, MPI530Registers coefficientAddress)
		{
			return Realizer.LoadCoefficient(coefficientName, coefficientAddress);
		}
		public void WriteCoefficient(string parameterName, float coefficientValue)
		{
			throw new System.NotImplementedException();
		}
		ushort IModBusCoefficientMemoryOperation.GetMemoryLocation(string parameterName)
		{
			return Realizer.GetMemoryLocation(parameterName);
		}
		bool IModBusCoefficientMemoryOperation.TryGetMemoryLocation(string parameterName, out ushort location)
		{
			// On non-PV units the 40 A clamp coefficient is reported as absent, though the
			// location lookup still fills the out value.
			if (!DeviceMPI540Info.IsDevicePVVersion(Realizer.ObtainDeviceName()) && parameterName.Contains("ISC_CLAMPS_CURRENT_40A"))
			{
				// The lookup still runs because the out parameter must be assigned before the
				// method returns.
				Realizer.TryGetMemoryLocation(parameterName, out location);
				return false;
			}
			return Realizer.TryGetMemoryLocation(parameterName, out location);
		}
		public void SetIdleState()
		{
			// Function code 65535 together with register map 1099 puts the meter into idle.
			Realizer.WriteRegister(MPI530Registers.FunctionCode, 65535);
			Realizer.WriteRegister(MPI530Registers.FunctionRegisterMapID, 1099);	
		}
		/// <summary>
		/// This and the register helpers below pass straight through to Realizer and address the
		/// meter's MPI530 register map; none of them touch RealizerPq.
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

        /// <summary>
        /// Status comes from the power-quality module, not from the meter controller.
        /// </summary>
        public Status GetStatus()
		{
			return RealizerPq.GetStatus();
		}

		public void SetOutputPqToOutputMeter(bool state)
		{
			RealizerPq.SetOutputPqToOutputMeter(state);
		}

		/// <summary>
		/// The serial number is read from and written to the meter controller, not the
		/// power-quality module.
		/// </summary>
		public string GetSerialNumber()
		{
			return Realizer.GetSerialNumber();
		}

		public void SetSerialNumber(string serialNumber)
		{
			Realizer.SetSerialNumber(serialNumber);
		}

		public void CheckAllCoeffsCalibFlag(out bool allCoefsCalibrated)
		{
			allCoefsCalibrated = false;
			// Function code 0xC0F2 must be written before the flag register holds the calibration
			// status; only the first returned byte is checked and only 0x01 means calibrated.
			Realizer.WriteRegister(MPI530Registers.FunctionCode, 0xC0F2);
			byte[] returnedFlag = Realizer.ReadRegisters(MPI530Registers.MPI540AllCoefsCalibrated, 1);
			// Example: a first byte of 0x01 gives true; 0x00 or any other value gives false, and
			// an empty array throws IndexOutOfRangeException.
			allCoefsCalibrated = returnedFlag[0] == 0x01;
		}

		protected override System.Collections.ObjectModel.Collection<System.Type> ProduceControllers()
		{
			// Both the meter controller and the power-quality controller are produced; Realizer
			// and RealizerPq rely on these types.
			return new System.Collections.ObjectModel.Collection<System.Type>
			{
                typeof (MPI540SerialController),
				typeof (MPI540PqSerialController)
            };
		}
	}
}
