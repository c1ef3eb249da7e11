/*
 * Identifies device kinds with uint values from 0 to 34, each used once. Unclassified is zero, so
 * it is what an unset field holds. Because every value is explicit, reordering the lines changes
 * nothing, while editing a number changes which name any existing number maps to.
 */
namespace Telbetor.Devices
{
    public enum DeviceTypes : uint
    {
        Unclassified = 0,
        Ammeter = 1,
        Calibrator = 2,
        HighVoltageSupply = 3,
        KnobPositioner = 4,
        LinearPowerSupply = 5,
        Multimeter = 6,
        Oscilloscope = 7,
        RCDSimulator = 8,
        HVResistanceDecade = 9,
        ImpactResistanceDecade = 10,
        LVResistanceDecade = 11,
        PowerResistanceDecade = 12,
        SignalTower = 13,
        VoltageTester = 14,
        MultiCalibrator = 15,
        PQMCalibrator = 16,
        SoilElectrodeSimulator = 17,
        CapacityDecade = 18,
        PatCalibrator = 19,
        Ohmmeter = 20,
        LoopResistanceDecade = 21,
        StandardResistor = 22,
        VoltageCell = 23,
        SolarSimulator = 24,
        InfraredCalibrator = 25,
        ReferenceInductance = 26,
        AutoIsoTester = 27,
        HVStandardResistor = 28,
        ThreePhaseCalibrator = 29,
        Luxmeter = 30,
        FunctionGenerator = 31,
        HelmholzDriver = 32,
        /// <summary>
        /// Values run up to 34 below; a new kind takes 35 onward.
        /// </summary>
        AZP1MultiChecker = 33,
        C_Jetson = 34
    }

} // namespace Telbetor.Devices
