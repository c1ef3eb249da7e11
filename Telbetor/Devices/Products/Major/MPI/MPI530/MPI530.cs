/*
 * Exposes an MPI530 meter to the rest of the program as one product that implements many
 * measurement, controller-test, register, coefficient and serial-number interfaces. Most members
 * forward straight to Realizer, often casting enum arguments to ushort or long first. Measurements
 * follow a prepare-then-get pattern: a Prepare method configures the instrument, and the matching
 * Get method returns a container of results. PrepareZMeasure has logic of its own: it runs a
 * pre-measurement and picks the loop voltages. The Re methods check the generator voltage and
 * apply a clamp correction factor that the instance stores.
 */
using System;
using System.Collections.Generic;
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540.Interfaces;
using Telbetor.Devices.Products.Communication.ModBUS.Interfaces;

namespace Telbetor.Devices.Products.Major.MPI.MPI530;

[ComponentDataStoragePlace("MPI530")]
public class MPI530 : Product<MPI530SerialController>,
    IDiscoverableDeviceController,
    IControllerTestability,
    ICheckSupply,
    IMeasureRcd, ILowBat, IPreMeasureZRCD, ICurrentMeasurement,
    IPowerMeasurement, IMeasurementZ, IMeasurementRe,
    IMeasurementRiso, IMeasurementRx, IMeasurementRcont,
    IPhaseSequence,
    IMeasurementPreRiso,
    IMeasurementAutoISO,
    IMeasureLuxmeter, IStopMeasurement,
    IGetKnobPosition,
    IRegisterOperation,
    IModBusCoefficientMemoryOperation,
    IUncertaintyOfMeasurement,
    ISerialNumber
{
    #region Implementation of Product<MPI530SerialController>
    /// <summary>
    /// Fixed identifier that this product reports; it is a constant, not read from the device.
    /// </summary>
    public override int DeviceSystemId => 15;
    public override string Name => Major.Properties.Resources.MPI530;
    #endregion

    #region Implementation of IDiscoverableDeviceController
    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground() =>
        Realizer.ObtainDeviceDiscoveryParametersInBackground();

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters() => Realizer.ObtainDeviceDiscoveryParameters();
    public string ObtainDeviceName() => Realizer.ObtainDeviceName();

    #endregion

    #region Implementation of IMeasureRcd

    /// <summary>
    /// The wave shape reaches Realizer as the enum's underlying number via the ushort cast, so
    /// reordering SignalType members changes what is sent.
    /// </summary>
    public void RcdGeneratorTest(double nominalCurrentRMS, SignalType waveShape, ushort periodsCount, double multiplier) =>
        Realizer.RcdGeneratorTest(nominalCurrentRMS, (ushort)waveShape, periodsCount, multiplier);
    
    /// <summary>
    ///     Взаимодействие для режимов Ut/N, tA, tD.
    /// </summary>
    /// <param name="nominalCurrentRMS"></param>
    /// <param name="waveShape"></param>
    /// <param name="periodsCount"></param>
    /// <param name="multiplier"></param>
    public void PrepareRCDMeasure(double nominalCurrentRMS, SignalType waveShape, ushort periodsCount, double multiplier) =>
        Realizer.PrepareMeasureRCD(nominalCurrentRMS, (ushort)waveShape, periodsCount, multiplier);

    /// <summary>
    /// Unlike the other RCD calls, the switch type is passed as the enum itself, with no cast.
    /// </summary>
    public void PrepareRCDtAMeasure(RCDSwitchType rcdType) => Realizer.PrepareMeasureRCDtA(rcdType);

    /// <summary>
    /// The Ub, Re and tA results all come back in the same RcdMeasureValuesContainer type.
    /// </summary>
    public RcdMeasureValuesContainer GetRCDUbMeasure() => Realizer.GetMeasureRCDUb();

    public RcdMeasureValuesContainer GetRCDReMeasure() => Realizer.GetMeasureRCDRe();

    public RcdMeasureValuesContainer GetRCDtAMeasure() => Realizer.GetMeasureRCDtA();

    #endregion

    #region Implementation of IControllerTestability

    public ControllerTestResult TestOpenedControllerInBackground() => Realizer.TestOpenedControllerInBackground();
    public ControllerTestResult TestOpenedController() => Realizer.TestOpenedController();
    public ControllerTestResult TestClosedControllerInBackground() => Realizer.TestClosedControllerInBackground();
    public ControllerTestResult TestClosedController() => Realizer.TestClosedController();

    #endregion

    #region Implementation of ILowBat

    public void PrepareLowBatMeasure() => Realizer.PrepareMeasureLowBattery();


    /// <summary>
    /// Meant to be read after PrepareLowBatMeasure has configured the low-battery measurement.
    /// </summary>
    public LowBatValuesContainer GetLowBatMeasure() => Realizer.GetMeasureLowBattery();

    #endregion

    #region Implementation of IPreMeasureZRCD

    /// <summary>
    /// All three enums are narrowed to ushort, so their underlying values are what Realizer
    /// receives.
    /// </summary>
    public void PreparePreMeasureZRCD(MeasureModePreZRCD measureMode, MeasureTypePreZRCD measureType, MainsType mainsType)
        => Realizer.PrepareMeasurePreZRCD((ushort)measureMode, (ushort)measureType,
            (ushort)mainsType);

    public PreMeasureValuesContainer GetPreZRCDMeasure() => Realizer.GetMeasurePreZRCD();

    #endregion

    #region Implementation of ICurrentMeasurement

    /// <summary>
    /// Makes the same Realizer call as PreparePowerMeasurement, so preparing for current or for
    /// power configures the device identically.
    /// </summary>
    public void PrepareCurrentMeasurement(ClampType clampType)
        => Realizer.PrepareMeasureCurrentAndPower(clampType);

    public PowerValuesContainer GetCurrentMeasure() => Realizer.GetMeasureCurrent();

    #endregion

    #region Implementation of IPowerMeasurement

    public void PreparePowerMeasurement(ClampType clampType)
        => Realizer.PrepareMeasureCurrentAndPower(clampType);

    public PowerValuesContainer GetPowerMeasure() => Realizer.GetMeasurePower();

    #endregion

    #region Implementation of IMeasurementZ

    /// <summary>
    /// Chooses the LN and LL voltages for the Z measurement before handing everything to Realizer.
    /// Unless rpeOnly is set, it first runs a synchronous pre-measurement to get the actual mains
    /// voltages.
    /// </summary>
    public void PrepareZMeasure(MeasureFunctionCodeZ functionCode, MeasureTypePreZRCD measureTypePreZRcd, bool rpeOnly, bool plugFlip)
    {
        // The empty container is read only when rpeOnly is false, and in that case it has already
        // been replaced by the pre-measurement result.
        PreMeasureValuesContainer preMeasurement = new();
        /* По умолчанию MPI-530(-I) считает Z, используя рассчитанные во время
         * предварительного измерения напряжения интерфейсной платой. */
        double voltageLN = 230;
        // The line-to-line voltage stays at this default for every function code except ZLL.
        double voltageLL = 230;
        // With rpeOnly set there is no pre-measurement, so the case branches below keep the
        // default voltages.
        if (!rpeOnly)
        {
            // The pre-measurement always uses Normal mode and IT_TT mains, whatever the caller's
            // mains type. The caller picks only the measurement type.
            PreparePreMeasureZRCD(MeasureModePreZRCD.Normal, measureTypePreZRcd, MainsType.IT_TT);
            preMeasurement = GetPreZRCDMeasure();
        }

        // Each branch decides which pre-measured voltage feeds the voltageLN argument of
        // PrepareMeasureZ.
        switch (functionCode)
        {
            case MeasureFunctionCodeZ.ZLN:
                if (!rpeOnly) voltageLN = preMeasurement.VoltageLN;
                break;
            case MeasureFunctionCodeZ.ZLL:
                // ZLL is sent to the device as ZLN with a 400 V line-to-line value. For example,
                // ZLL with rpeOnly true sends function ZLN, LL=400, LN=230. With rpeOnly false, LN
                // comes from the pre-measured VoltageLN instead.
                voltageLL = 400;
                functionCode = MeasureFunctionCodeZ.ZLN;
                if (!rpeOnly) voltageLN = preMeasurement.VoltageLN;
                break;
            case MeasureFunctionCodeZ.ZLPe:
                // For the L-PE loop variants, the pre-measured VoltageLPE is passed in the
                // voltageLN slot, because PrepareMeasureZ takes a single phase voltage.
                if (!rpeOnly) voltageLN = preMeasurement.VoltageLPE;
                break;
            case MeasureFunctionCodeZ.ZLPeRCD:
                if (!rpeOnly) voltageLN = preMeasurement.VoltageLPE;
                break;
            case MeasureFunctionCodeZ.ZLPeRCDAuto:
                if (!rpeOnly) voltageLN = preMeasurement.VoltageLPE;
                break;
            case MeasureFunctionCodeZ.ZLPeRCDFast:
            case MeasureFunctionCodeZ.ZLPeRCDFastAuto:
                throw new NotImplementedException();
            default:
                // Any code outside the listed cases is rejected before the device is touched.
                throw new ArgumentOutOfRangeException("function code");
        }

        // functionCode may have been rewritten above, so the code sent can differ from the
        // caller's.
        Realizer.PrepareMeasureZ((ushort)functionCode, voltageLL, voltageLN, rpeOnly, plugFlip);
    }

    public ZMeasureValuesContainer GetZMeasure() => Realizer.GetMeasureZ();

    #endregion

    #region Implementation of IMeasurementRe

    /// <summary>
    ///     Корректировка токовых клещей по пользовательской кривой
    /// </summary>
    private double m_CurrentClampsCorrection = 1;

    /// <summary>
    /// No range check here. The stored factor is passed on the next PrepareReMeasure call.
    /// </summary>
    public void SetCurrentClampsCorrection(double currentClampsCorrection) => m_CurrentClampsCorrection = currentClampsCorrection;
    public double GetCurrentClampsCorrection() => m_CurrentClampsCorrection;

    /// <summary>
    /// This device always reports that the clamp correction can be set by the user.
    /// </summary>
    public bool IsCurrentClampCorrectableByUser() => true;

    /// <param name="functionCode">Рабочий режим</param>
    /// <param name="generatorFrequency">Частота генератора</param>
    /// <param name="generatorVoltage">Напряжение генератора</param>
    public void PrepareReMeasure(MeasureFunctionCodeRe functionCode, GeneratorFrequencyRe generatorFrequency,
        double generatorVoltage)
    {
        // The range is inclusive: 0 and 50 are accepted, while 50.1 or -0.1 throw before any
        // device call.
        if (generatorVoltage < 0 || generatorVoltage > 50) throw new ArgumentOutOfRangeException("Voltage");
        // The frequency enum is widened to long, and the current clamp correction goes along with
        // it. The electrode mode is All, and the final flag is true.
        Realizer.PrepareMeasureRe((ushort)functionCode, (long)generatorFrequency, generatorVoltage, m_CurrentClampsCorrection,
            ReElectrodeMeasureMode.All, true);
    }

    /// <summary>
    /// Подготовить измерения Re для калибровки клещей заземления (ТКЗ)
    /// </summary>
    /// <param name="functionCode">Режим измнерения</param>
    public void PrepareReCalibrationClampsMeasure(MeasureFunctionCodeRe functionCode)
    {
        // Resetting the stored factor has a lasting effect. Later PrepareReMeasure calls also use
        // 1 until SetCurrentClampsCorrection is called again.
        m_CurrentClampsCorrection = 1;
        // Calibration uses a fixed frequency of 125 and voltage of 50, measures only the Re
        // electrode, and ignores the caller's generator settings.
        Realizer.PrepareMeasureRe((ushort)functionCode, 125, 50, m_CurrentClampsCorrection,
            ReElectrodeMeasureMode.Re, true);
    }

    public void PrepareReOutputVoltageMeasure(MeasureFunctionCodeRe functionCode, GeneratorFrequencyRe generatorFrequency,
        double generatorVoltage)
    {
        // The same inclusive 0–50 check as PrepareReMeasure.
        if (generatorVoltage < 0 || generatorVoltage > 50) throw new ArgumentOutOfRangeException("Voltage");
        // A correction of 1 is passed directly, leaving the stored factor untouched, and the final
        // flag is false, unlike the other Re preparations.
        Realizer.PrepareMeasureRe((ushort)functionCode, (long)generatorFrequency, generatorVoltage, 1,
            ReElectrodeMeasureMode.All, false);
    }

    /// <param name="measureMode">Режим предварительного измерения</param>
    /// <param name="rangeVoltage">Предел измерения напряжения в вольтах</param>
    /// <param name="rangeCurrent">Предел измерения тока в А</param>
    public void PrepareMeasurePreRe(ModePreRe measureMode, double rangeVoltage, double rangeCurrent) => Realizer.PrepareMeasurePreRe(measureMode, rangeVoltage, rangeCurrent);

    public PreReResult GetMeasurePreRe() => Realizer.GetMeasurePreRe();

    /// <summary>
    /// Returns the Re result configured by whichever of the Re preparation methods ran last.
    /// </summary>
    public ReMeasureValuesContainer GetReMeasure() => Realizer.GetMeasureRe();

    #endregion

    #region Implementation of IMeasurementRiso

    public Riso2WiresContainer GetRiso2WiresMeasure() => Realizer.GetMeasureRiso2Wires();

    /// <summary>
    /// Устанавливает параметры двухпроводного измерения сопротивления изоляции согласно протоколу взаимодействия
    /// </summary>
    /// <param name="voltage">Тестирующее напряжение</param>
    public void PrepareRiso2WiresMeasure(GeneratorVoltageRiso voltage) => Realizer.PrepareMeasureRiso2Wires((long)voltage);

    #endregion

    #region Implementation of IMeasurementRx

    /// <summary>
    /// Starts the lead auto-zero run. Its result, read with GetRxAutoZeroMeasure, is what
    /// PrepareRxMeasure expects next.
    /// </summary>
    public void PrepareRxAutoZeroMeasure() => Realizer.PrepareAutoZeroRx();

    /// <summary>
    /// Подготовить измерения Rx
    /// </summary>
    /// <param name="autoZero">Погрешность на проводах</param>
    public void PrepareRxMeasure(RxAutoZeroContainer autoZero) => Realizer.PrepareMeasureRx(autoZero.RxAutoZero);

    /// <summary>
    /// The RxAutoZero value in this container is the only part PrepareRxMeasure passes on.
    /// </summary>
    public RxAutoZeroContainer GetRxAutoZeroMeasure() => Realizer.GetAutoZeroRx();

    public RxContainer GetRxMeasure() => Realizer.GetMeasureRx();

    #endregion

    #region Implementation of IMeasurementRcont

    public void PrepareRcontAutoZeroMeasure() => Realizer.PrepareAutoZeroRcont();

    /// <summary>
    /// Both the forward and the reversed auto-zero values from the container are forwarded, so the
    /// auto-zero should be read first with GetRcontAutoZeroMeasure.
    /// </summary>
    public void PrepareRcontMeasure(RcontAutoZeroContainer autoZero) => Realizer.PrepareMeasureRcont(autoZero.RForwardAutoZero, autoZero.RReversedAutoZero);

    public RcontAutoZeroContainer GetRcontAutoZeroMeasure() => Realizer.GetAutoZeroRcont();

    public RcontContainer GetRcontMeasure() => Realizer.GetMeasureRcont();

    #endregion

    #region Implementation of IPhaseSequence

    public void PreparePhaseSequence() => Realizer.PreparePhaseSequence();
    /// <summary>
    /// Pairs with PreparePhaseSequence, which sets up the phase-sequence check that this reads.
    /// </summary>
    public PhaseSequenceContainer GetPhaseSequence() => Realizer.GetPhaseSequence();

    #endregion

    #region Implementation of IMeasurementPreRiso

    public void PreparePreRiso2WiresMeasure() => Realizer.PrepareMeasurePreRiso2Wires();

    /// <summary>
    /// Pairs with PreparePreRiso2WiresMeasure, in the same prepare-then-get order as the full Riso
    /// measurement.
    /// </summary>
    public PreRisoValuesContainer GetPreRiso2WiresMeasure() => Realizer.GetMeasurePreRiso2Wires();

    #endregion

    #region Implementation of IStopMeasurement

    /// <summary>
    /// One stop call covers whichever measurement is running; it takes no mode argument.
    /// </summary>
    public void StopMeasurement() => Realizer.StopMeasurement();

    #endregion

    #region Implementation of IMeasurementAutoISO

    public void PrepareRisoAutoISOMeasure() => Realizer.PrepareMeasureRisoAutoISO();

    /// <summary>
    /// Pairs with PrepareRisoAutoISOMeasure.
    /// </summary>
    public RisoAutoISOContainer GetRisoAutoISOMeasure() => Realizer.GetMeasureRisoAutoISO();

    #endregion

    #region Implementation of IMeasureLuxmeter

    public void PrepareLuxmeterMeasure() => Realizer.PrepareMeasureLuxmeter();

    /// <summary>
    /// Pairs with PrepareLuxmeterMeasure.
    /// </summary>
    public LuxmeterValuesContainer GetLuxmeterMeasure() => Realizer.GetMeasureLuxmeter();

    #endregion

    #region Implementation of ICheckSupply

    /// <summary>
    /// A single synchronous call that returns the supply check result directly, with no separate
    /// prepare step.
    /// </summary>
    public CheckSupplyResult CheckSupply() => Realizer.CheckSupply();

    #endregion

    #region Implementation of IUncertaintyOfMeasurement

    /// <summary>
    /// The uncertainty is computed in software from the value and function, with no device call.
    /// </summary>
    public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        => UncertaintyOfMeasurement.UncertaintyMPI530(measurmentValue, measurementFunction);


    #endregion

    #region Implementation of IGetKnobPosition


    /// <summary>
    /// Reads the meter's current knob position through Realizer.
    /// </summary>
    public KnobPosition GetKnobPosition() => Realizer.GetKnobPosition();

    #endregion

    #region Implementation of ModBusCoefficientMemory

    /// <summary>
    /// Loads a coefficient by name at the given register address and returns it as a float.
    /// </summary>
    public float LoadCoefficient(string coefficientName, MPI530Registers coefficientAddress) => Realizer.LoadCoefficient(coefficientName, coefficientAddress);


    public void WriteCoefficient(string parameterName, float coefficientValue) => throw new NotImplementedException();

    /// <summary>
    /// Explicit interface implementation, so this is callable only through an
    /// IModBusCoefficientMemoryOperation reference.
    /// </summary>
    ushort IModBusCoefficientMemoryOperation.GetMemoryLocation(string parameterName) => Realizer.GetMemoryLocation(parameterName);

    /// <summary>
    /// The try form also goes through Realizer, which fills the location for the caller.
    /// </summary>
    bool IModBusCoefficientMemoryOperation.TryGetMemoryLocation(string parameterName, out ushort location) =>
        Realizer.TryGetMemoryLocation(parameterName, out location);

    #endregion

    #region Register Operations

    /// <summary>
    /// Writes one 16-bit value to the given register.
    /// </summary>
    public void WriteRegister(MPI530Registers registerAddress, ushort registerValue) =>
        Realizer.WriteRegister(registerAddress, registerValue);


    /// <summary>
    /// Writes the raw bytes starting at the given register.
    /// </summary>
    public void WriteRegisters(MPI530Registers registerAddress, byte[] registersValues) => Realizer.WriteRegisters(registerAddress, registersValues);


    /// <summary>
    /// Batch form: each dictionary entry maps a register address to the value to store there.
    /// </summary>
    public void WriteRegisters(Dictionary<MPI530Registers, double> registers) => Realizer.WriteRegisters(registers);

    public void WriteRegisterFloat(MPI530Registers registerAddress, float value) => Realizer.WriteRegisterFloat(registerAddress, value);
    public void WriteRegisterDouble(MPI530Registers registerAddress, double value) => Realizer.WriteRegisterDouble(registerAddress, value);

    public float ReadRegisterFloat(MPI530Registers registerAddress) => Realizer.ReadRegisterFloat(registerAddress);


    /// <summary>
    /// tableSize is passed as a ushort, so a table request is limited to 65535 entries.
    /// </summary>
    public double[] ReadRegisterTableDouble(MPI530Registers registerAddress, ushort tableSize) => Realizer.ReadRegisterTableDouble(registerAddress, tableSize);
    public double ReadRegisterDouble(MPI530Registers registerAddress) => Realizer.ReadRegisterDouble(registerAddress);

    /// <summary>
    /// Returns the raw bytes for registerCount registers starting at the given address.
    /// </summary>
    public byte[] ReadRegisters(MPI530Registers registerAddress, ushort registerCount) => Realizer.ReadRegisters(registerAddress, registerCount);

    #endregion

    #region Implementation of ISerialNumber

    /// <summary>
    /// Reads the serial number from the device through Realizer.
    /// </summary>
    public string GetSerialNumber() => Realizer.GetSerialNumber();

    /// <summary>
    /// Writes the given serial number to the device through Realizer.
    /// </summary>
    public void SetSerialNumber(string serialNumber) => Realizer.SetSerialNumber(serialNumber);

    #endregion
}
