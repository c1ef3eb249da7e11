/*
 * Exposes an MPI536 instrument as a product whose discovery, test, measurement, register and
 * coefficient interfaces mostly forward to Realizer, a member inherited from the Product base.
 * Most measurements come as a pair: a Prepare call sends the settings and the matching Get call
 * reads back a result container. The class adds its own logic in a few places. It accepts only C3
 * clamps, runs a pre-measurement to choose voltage references before a Z measurement, and
 * range-checks Re generator voltages. It also orders register writes for the idle state and for
 * the calibration flag check. A clamp correction factor is kept here and passed into Re
 * preparation.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.ModBUS;
using Telbetor.Devices.Products.Communication.ModBUS.Interfaces;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540.Enums;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540.Interfaces;
using Telbetor.Devices.Products.Major.Properties;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Major.MPI.MPI536
{
    /// <summary>
    /// Represents a controller wrapper for the MPI-530 hardware family.
    /// </summary>
    [ComponentDataStoragePlace("MPI536")]
    public class MPI536 : Product<MPI536SerialController>, IDiscoverableDeviceController, IControllerTestability,
        IMeasureRcd, IPreMeasureZRCD, ICurrentMeasurement, IMeasurementZ, IMeasurementRe, IMeasurementRiso, IMeasurementRx,
        IMeasurementRcont, IPhaseSequence, IMeasurementPreRiso, IMeasurementAutoISO, IMeasureLuxmeter, IStopMeasurement,
        IStateIdle,IRegisterOperation, IUncertaintyOfMeasurement, IModBusCoefficientMemoryOperation, ISerialNumber

    {

        /// <summary>
        /// Clamp correction factor passed to Re preparation. In the code shown it is only ever
        /// assigned 1.0, and SetCurrentClampsCorrection throws, so the factor sent to the device is
        /// 1.0.
        /// </summary>
        private double m_CurrentClampsCorrection = 1.0;

        /// <summary>
        /// Gets product family system identifier.
        /// </summary>
        public override int DeviceSystemId
        {
            get
            {
                // The system id is the integer value of the MPI536S entry in ProductsMajor.
                return (int)ProductsMajor.MPI536S;
            }
        }

        /// <summary>
        /// Gets current product localized name.
        /// </summary>
        public override string Name
        {
            get
            {
                return Resources.MPI536;
            }
        }

        /// <summary>
        /// The background and blocking discovery variants both return the Realizer's result
        /// unchanged.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground() => Realizer.ObtainDeviceDiscoveryParametersInBackground();

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters() => Realizer.ObtainDeviceDiscoveryParameters();

        /// <summary>
        /// Blocking call to read device name.
        /// </summary>
        /// <returns>the device name string</returns>
        public string ObtainDeviceName() => Realizer.ObtainDeviceName();

        /// <summary>
        /// The SignalType value is cast to ushort before it reaches the Realizer, so the enum's
        /// numeric values are what the device receives.
        /// </summary>
        public void RcdGeneratorTest(double nominalCurrentRMS, SignalType waveShape, ushort periodsCount, double multiplier)
            => Realizer.RcdGeneratorTest(nominalCurrentRMS, (ushort)waveShape, periodsCount, multiplier);

        public void PrepareRCDMeasure(double nominalCurrentRMS, SignalType waveShape, ushort periodsCount, double multiplier)
            => Realizer.PrepareMeasureRCD(nominalCurrentRMS, (ushort)waveShape, periodsCount, multiplier);

        /// <summary>
        /// The RCD tA preparation needs only the switch type. The Ub, Re and tA getters below all
        /// read back an RcdMeasureValuesContainer.
        /// </summary>
        public void PrepareRCDtAMeasure(RCDSwitchType rcdType) => Realizer.PrepareMeasureRCDtA(rcdType);

        public RcdMeasureValuesContainer GetRCDUbMeasure() => Realizer.GetMeasureRCDUb();

        public RcdMeasureValuesContainer GetRCDReMeasure() => Realizer.GetMeasureRCDRe();

        public RcdMeasureValuesContainer GetRCDtAMeasure() => Realizer.GetMeasureRCDtA();

        /// <summary>
        /// Prepares controller for opened state test
        /// </summary>
        public ControllerTestResult TestOpenedControllerInBackground()
        {
            // The opened and closed tests each come in a background and a blocking form, and each
            // form returns the Realizer's test result directly.
            return Realizer.TestOpenedControllerInBackground();
        }

        /// <summary>
        /// Prepares controller for opened state test
        /// </summary>
        public ControllerTestResult TestOpenedController()
        {
            return Realizer.TestOpenedController();
        }

        /// <summary>
        /// Prepares controller for closed state test
        /// </summary>
        public ControllerTestResult TestClosedControllerInBackground()
        {
            return Realizer.TestClosedControllerInBackground();
        }

        /// <summary>
        /// Prepares controller for closed state test
        /// </summary>
        public ControllerTestResult TestClosedController()
        {
            return Realizer.TestClosedController();
        }

        /// <summary>
        /// The pre-measurement for Z and RCD goes through the Realizer method carrying the MPI540
        /// suffix. GetPreZRCDMeasure reads its result.
        /// </summary>
        public void PreparePreMeasureZRCD(MeasureModePreZRCD measureMode, MeasureTypePreZRCD measureType, MainsType mainsType)
            => Realizer.PrepareMeasurePreZRCD_MPI540(measureMode, measureType, mainsType);

        public PreMeasureValuesContainer GetPreZRCDMeasure() => Realizer.GetMeasurePreZRCD();

        public void PrepareCurrentMeasurement(ClampType clampType)
        {
            // Only C3 clamps are accepted, and any other type throws. The clamp measurement is
            // then prepared through the C3 path.
            if (clampType != ClampType.C3)
                throw new NotSupportedException(Enum.GetName(typeof(ClampType), clampType));
            Realizer.PrepareMeasureClampsC3();
        }

        /// <summary>
        /// Reads back the measurement started by PrepareCurrentMeasurement, which has already
        /// limited the clamps to C3.
        /// </summary>
        public PowerValuesContainer GetCurrentMeasure() => Realizer.GetMeasureClampsC3();

        /// <summary>
        /// Shorter overload that turns the ZLPE RCD fast filter on and keeps the default 50 net
        /// frequency.
        /// </summary>
        public void PrepareZMeasure(MeasureFunctionCodeZ functionCode, MeasureTypePreZRCD measureTypePreZRcd, bool rpeOnly, bool plugFlip)
            => PrepareZMeasure(functionCode, measureTypePreZRcd, rpeOnly, plugFlip, true);

        public void PrepareZMeasure(MeasureFunctionCodeZ functionCode, MeasureTypePreZRCD measureTypePreZRcd, bool rpeOnly, bool plugFlip, bool zlpeRcdFastFilter, byte netFrequency = 50)
        {
            // Unless rpeOnly is set, runs a pre-measurement and takes the LN reference voltage
            // from it. ZLL is then sent as ZLN with a 400.0 LL reference. For example, with ZLL,
            // rpeOnly false and a measured VoltageLN of 231.5, the device gets function code ZLN,
            // LL reference 400.0 and LN reference 231.5. With ZLPe and rpeOnly true, both
            // references stay at 230.0.
            PreMeasureValuesContainer measureConditions = new PreMeasureValuesContainer();
            // Defaults used when rpeOnly skips the pre-measurement; the LN reference is then not
            // taken from the empty container.
            double voltageLnRef = 230.0;
            double voltageLlRef = 230.0;

            if (!rpeOnly)
            {
                // The pre-measurement always uses Normal mode and IT_TT mains, whatever the
                // caller's network is. Its result is read right away so the references below can
                // use it.
                PreparePreMeasureZRCD(MeasureModePreZRCD.Normal, measureTypePreZRcd, MainsType.IT_TT);
                measureConditions = GetPreZRCDMeasure();
            }

            switch (functionCode)
            {
                case MeasureFunctionCodeZ.ZLN: if (!rpeOnly) voltageLnRef = measureConditions.VoltageLN; break;
                // ZLL is rewritten to ZLN here. The call below therefore sends ZLN, and only the
                // 400.0 LL reference tells the two apart.
                case MeasureFunctionCodeZ.ZLL: voltageLlRef = 400.0; functionCode = MeasureFunctionCodeZ.ZLN; if (!rpeOnly) voltageLnRef = measureConditions.VoltageLN; break;
                // Every ZLPe variant takes its reference from the L-PE voltage instead of L-N.
                case MeasureFunctionCodeZ.ZLPe: if (!rpeOnly) voltageLnRef = measureConditions.VoltageLPE; break;
                case MeasureFunctionCodeZ.ZLPeRCD: if (!rpeOnly) voltageLnRef = measureConditions.VoltageLPE; break;
                case MeasureFunctionCodeZ.ZLPeRCDAuto: if (!rpeOnly) voltageLnRef = measureConditions.VoltageLPE; break;
                case MeasureFunctionCodeZ.ZLPeRCDFast: if (!rpeOnly) voltageLnRef = measureConditions.VoltageLPE; break;
                case MeasureFunctionCodeZ.ZLPeRCDFastAuto: if (!rpeOnly) voltageLnRef = measureConditions.VoltageLPE; break;
                // An unlisted code throws here, but only after the pre-measurement above has
                // already run when rpeOnly is false.
                default: throw new ArgumentOutOfRangeException("function code");
            }
            // Sends the possibly rewritten function code together with both references. The 0 and
            // true arguments are fixed for every call from this class.
            Realizer.PrepareMeasureZ((ushort)functionCode, voltageLlRef, voltageLnRef, 0, rpeOnly, plugFlip, zlpeRcdFastFilter, true, netFrequency);
        }
        public ZMeasureValuesContainer GetZMeasure() => Realizer.GetMeasureZ();

        public ReMeasureValuesContainer GetReMeasure() => Realizer.GetMeasureRe();

        public double GetCurrentClampsCorrection() => m_CurrentClampsCorrection;

        /// <summary>
        /// Reports that the clamp correction cannot be set by the user. This matches
        /// SetCurrentClampsCorrection, which always throws.
        /// </summary>
        public bool IsCurrentClampCorrectableByUser() => false;

        public void SetCurrentClampsCorrection(double currentClampsCorrection) => throw new NotSupportedException(nameof(SetCurrentClampsCorrection));

        public void PrepareReMeasure(MeasureFunctionCodeRe functionCode, GeneratorFrequencyRe generatorFrequency, double generatorVoltage)
        {
            // The generator voltage must lie between 0 and 50.0 inclusive. For example, 50.0 is
            // accepted, while 50.1 or -0.1 throws before anything is sent.
            if (generatorVoltage < 0 || generatorVoltage > 50.0)
                throw new ArgumentOutOfRangeException("Voltage");
            // A normal Re measurement uses the stored clamp correction, all electrodes, and a
            // final flag of true.
            Realizer.PrepareMeasureRe((ushort)functionCode, (long)generatorFrequency, generatorVoltage, m_CurrentClampsCorrection, ReElectrodeMeasureMode.All, true);
        }

        public void PrepareReCalibrationClampsMeasure(MeasureFunctionCodeRe functionCode)
        {
            // For working clamps calibration we need to prepare Re measure without any correction to current.
            // This is required even if the Re is NOT measured!
            m_CurrentClampsCorrection = 1.0;
            // The frequency and voltage are fixed at 125.0 and 50.0 and the electrode mode is Re.
            // Only the function code comes from the caller.
            Realizer.PrepareMeasureRe((ushort)functionCode, 125.0, 50.0, m_CurrentClampsCorrection, ReElectrodeMeasureMode.Re, true);
        }

        public void PrepareReOutputVoltageMeasure(MeasureFunctionCodeRe functionCode, GeneratorFrequencyRe generatorFrequency, double generatorVoltage)
        {
            if (generatorVoltage < 0 || generatorVoltage > 50.0)
                throw new ArgumentOutOfRangeException("Voltage");
            // Same range check as PrepareReMeasure, but the correction is fixed at 1.0 and the
            // final flag is false. This is the only difference in what the two methods send.
            Realizer.PrepareMeasureRe((ushort)functionCode, (long)generatorFrequency, generatorVoltage, 1.0, ReElectrodeMeasureMode.All, false);
        }
        
        public void PrepareMeasurePreRe(ModePreRe measureMode, double rangeVoltage, double rangeCurrent)
        {
            Realizer.PrepareMeasurePreRe(measureMode, rangeVoltage, rangeCurrent);
        }

        public PreReResult GetMeasurePreRe()
        {
            return Realizer.GetMeasurePreRe();
        }

        public Riso2WiresContainer GetRiso2WiresMeasure() => Realizer.GetMeasureRiso2Wires();

        /// <summary>
        /// The GeneratorVoltageRiso value is cast to long, so the enum's numeric value is what is
        /// sent.
        /// </summary>
        public void PrepareRiso2WiresMeasure(GeneratorVoltageRiso voltage) => Realizer.PrepareMeasureRiso2Wires((long)voltage);

        public void PrepareRxAutoZeroMeasure() => Realizer.PrepareAutoZeroRx();

        /// <summary>
        /// Needs the container returned by GetRxAutoZeroMeasure. The order is: prepare auto-zero,
        /// get auto-zero, prepare Rx with that container, then get Rx.
        /// </summary>
        public void PrepareRxMeasure(RxAutoZeroContainer autoZero) => Realizer.PrepareMeasureRx(autoZero.RxAutoZero);

        public RxAutoZeroContainer GetRxAutoZeroMeasure() => Realizer.GetAutoZeroRx();

        public RxContainer GetRxMeasure() => Realizer.GetMeasureRx();

        public void PrepareRcontAutoZeroMeasure() => Realizer.PrepareAutoZeroRcont();

        /// <summary>
        /// Rcont follows the same auto-zero order as Rx but passes both the forward and the
        /// reversed auto-zero values.
        /// </summary>
        public void PrepareRcontMeasure(RcontAutoZeroContainer autoZero) =>
            Realizer.PrepareMeasureRcont(autoZero.RForwardAutoZero, autoZero.RReversedAutoZero);

        public RcontAutoZeroContainer GetRcontAutoZeroMeasure() => Realizer.GetAutoZeroRcont();

        public RcontContainer GetRcontMeasure() => Realizer.GetMeasureRcont();

        public void PreparePhaseSequence() => Realizer.PreparePhaseSequence();

        public PhaseSequenceContainer GetPhaseSequence() => Realizer.GetPhaseSequence();

        public void PreparePreRiso2WiresMeasure() => Realizer.PrepareMeasurePreRiso2Wires();

        public PreRisoValuesContainer GetPreRiso2WiresMeasure() => Realizer.GetMeasurePreRiso2Wires();

        /// <summary>
        /// Stop, Riso AutoISO and luxmeter calls forward straight to the Realizer, following the
        /// same prepare-then-get pattern as the measurements above.
        /// </summary>
        public void StopMeasurement() => Realizer.StopMeasurement();

        public void PrepareRisoAutoISOMeasure() => Realizer.PrepareMeasureRisoAutoISO();

        public RisoAutoISOContainer GetRisoAutoISOMeasure() => Realizer.GetMeasureRisoAutoISO();

        public void PrepareLuxmeterMeasure() => Realizer.PrepareMeasureLuxmeter();

        public LuxmeterValuesContainer GetLuxmeterMeasure() => Realizer.GetMeasureLuxmeter();

        /// <summary>
        /// Supply mains check. Performs a single measurement of phase-neutral and phase-protective earth conductor voltages.
        /// </summary>
        public CheckSupplyResult CheckSupply() => Realizer.CheckSupply();

        /// <summary>
        /// Uncertainty is computed by the MPI530 rule in UncertaintyOfMeasurement, without going
        /// through the Realizer.
        /// </summary>
        public UncertaintyOfMeasurementResult Uncertainty(
            double measurmentValue, MeasurementFunction measurementFunction) =>
                UncertaintyOfMeasurement.UncertaintyMPI530(measurmentValue, measurementFunction);

        public string GetSerialNumber() => Realizer.GetSerialNumber();

        public void SetSerialNumber(string serialNumber) => Realizer.SetSerialNumber(serialNumber);

        public float LoadCoefficient(string coefficientName, MPI530Registers coefficientAddress) => Realizer.LoadCoefficient(coefficientName, coefficientAddress);

        /// <summary>
        /// Coefficients can be loaded through LoadCoefficient, but writing them through this method
        /// always throws.
        /// </summary>
        public void WriteCoefficient(string parameterName, float coefficientValue) => throw new NotSupportedException(nameof(WriteCoefficient));

        /// <summary>
        /// Explicit interface implementations, so these two are callable only through an
        /// IModBusCoefficientMemoryOperation reference.
        /// </summary>
        ushort IModBusCoefficientMemoryOperation.GetMemoryLocation(string parameterName) => Realizer.GetMemoryLocation(parameterName);

        bool IModBusCoefficientMemoryOperation.TryGetMemoryLocation(string parameterName, out ushort location) =>
            Realizer.TryGetMemoryLocation(parameterName, out location);

        public void SetIdleState()
        {
            // The Idle function code is written first, and then the register map id is set to the
            // 540_1099 version.
            Realizer.WriteRegister(MPI530Registers.FunctionCode, (ushort)MPI540FunctionCode.Idle);
            Realizer.WriteRegister(MPI530Registers.FunctionRegisterMapID, (ushort)MPI540RegistersMapVersion._540_1099);
        }
        
        public void WriteRegister(MPI530Registers registerAddress, ushort registerValue) => Realizer.WriteRegister(registerAddress, registerValue);

        public void WriteRegisters(MPI530Registers registerAddress, byte[] registersValues) => Realizer.WriteRegisters(registerAddress, registersValues);

        /// <summary>
        /// Writes several registers given as address to value pairs. The actual register writing is
        /// left to the Realizer.
        /// </summary>
        public void WriteRegisters(Dictionary<MPI530Registers, double> registers) => Realizer.WriteRegisters(registers);

        public void WriteRegisterFloat(MPI530Registers registerAddress, float value) => Realizer.WriteRegisterFloat(registerAddress, value);

        public void WriteRegisterDouble(MPI530Registers registerAddress, double value) => Realizer.WriteRegisterDouble(registerAddress, value);

        public float ReadRegisterFloat(MPI530Registers registerAddress) => Realizer.ReadRegisterFloat(registerAddress);

        public double[] ReadRegisterTableDouble(MPI530Registers registerAddress, ushort tableSize) => Realizer.ReadRegisterTableDouble(registerAddress, tableSize);

        public double ReadRegisterDouble(MPI530Registers registerAddress) => Realizer.ReadRegisterDouble(registerAddress);

        public byte[] ReadRegisters(MPI530Registers registerAddress, ushort registerCount) => Realizer.ReadRegisters(registerAddress, registerCount);

        public void CheckAllCoeffsCalibFlag(out bool allCoefsCalibrated)
        {
            allCoefsCalibrated = false;
            // Switches the function code to AfterCalibration before reading the flag register, so
            // the flag is read in that mode.
            Realizer.WriteRegister(MPI530Registers.FunctionCode, (ushort)MPI540FunctionCode.AfterCalibration);
            var allCoefsCalibratedRegisterResult = Realizer.ReadRegisters(MPI530Registers.MPI540AllCoefsCalibrated, 1);
            // Only a value of exactly 1 in the first register counts as calibrated. A 0, a 2 or
            // any other value gives false.
            allCoefsCalibrated = allCoefsCalibratedRegisterResult[0] == 1;
        }
    }
}
