/*
 * Holds a fixed table of default test parameters for four flash-test setups and hands it out
 * through GetAllTestParameters. The entries come in pairs. FlashTestFast and FlashTestRamp each
 * appear once with FlagsType set to FlashTestInterruptOnBreakdown and once with FlagsType 0, and
 * the other values within a pair match. The ramp entries add the AdditionalTimeParameters global
 * flag and fill the Time2 and Time3 ranges, which the fast entries leave unset. The list is built
 * once, when the class is first used, and the getter returns that same instance rather than a
 * copy.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.IStatus;

/// <summary>
/// Callers share one list. Adding, removing or editing an entry through the result of
/// GetAllTestParameters changes what every later caller sees, because the getter returns the static
/// field itself.
/// </summary>
public static class FT01TestParameters
{
    /// <summary>
    /// Order matters to any caller that picks entries by index: fast with interrupt, fast without,
    /// ramp with interrupt, ramp without. Each time range uses minimum 3, maximum 180 and settled
    /// value 10, so the settled value lies inside its range. The ramp entries repeat that triple
    /// for Time2 and Time3.
    /// </summary>
    private static readonly List<TestParameters> _testParameters = new()
        {
            new TestParameters
            {
                // Current limits span 0.001 to 0.1 mA with a settled value of 0.01 mA. The voltage
                // parameter spans 100 to 5500 V with a settled value of 100 V, its lower bound.
                // The other three entries repeat these numbers. LimitSetledDown alone uses the
                // parameterless DeciPat constructor. The data keeps each settled value between its
                // min and max, so a changed range needs its settled value checked against the new
                // bounds.
                MeasureType         = MeasureType.FlashTestFast,
                FlagsGlobal         = (ulong)(MeasureFlagsGlobal.LimitUp | MeasureFlagsGlobal.TimeInf | MeasureFlagsGlobal.TimeAdjustable | MeasureFlagsGlobal.MainsNeed | MeasureFlagsGlobal.AdditionalParameter),
                FlagsType           = (ulong)MeasureFlagsType.FlashTestInterruptOnBreakdown,
                TimeMax             = 180,
                TimeMin             = 3,
                TimeSetled          = 10,
                LimitMax            = new DeciPat(.1, DeciPatPrefix.mili, DeciPatUnit.Ampere, -1),
                LimitMin            = new DeciPat(.001, DeciPatPrefix.mili, DeciPatUnit.Ampere, -1),
                LimitSetledUp       = new DeciPat(.01, DeciPatPrefix.mili, DeciPatUnit.Ampere, -1),
                LimitSetledDown     = new DeciPat(),
                ParameterSetled     = new DeciPat(100, DeciPatPrefix.none, DeciPatUnit.Volt, 1),
                ParameterMax        = new DeciPat(5500, DeciPatPrefix.none, DeciPatUnit.Volt, 1),
                ParameterMin        = new DeciPat(100, DeciPatPrefix.none, DeciPatUnit.Volt, 1)
            },
            new TestParameters
            {
                MeasureType         = MeasureType.FlashTestFast,
                FlagsGlobal         = (ulong)(MeasureFlagsGlobal.LimitUp | MeasureFlagsGlobal.TimeInf | MeasureFlagsGlobal.TimeAdjustable | MeasureFlagsGlobal.MainsNeed | MeasureFlagsGlobal.AdditionalParameter),
                FlagsType           = 0,
                TimeMax             = 180,
                TimeMin             = 3,
                TimeSetled          = 10,
                LimitMax            = new DeciPat(.1, DeciPatPrefix.mili, DeciPatUnit.Ampere, -1),
                LimitMin            = new DeciPat(.001, DeciPatPrefix.mili, DeciPatUnit.Ampere, -1),
                LimitSetledUp       = new DeciPat(.01, DeciPatPrefix.mili, DeciPatUnit.Ampere, -1),
                LimitSetledDown     = new DeciPat(),
                ParameterSetled     = new DeciPat(100, DeciPatPrefix.none, DeciPatUnit.Volt, 1),
                ParameterMax        = new DeciPat(5500, DeciPatPrefix.none, DeciPatUnit.Volt, 1),
                ParameterMin        = new DeciPat(100, DeciPatPrefix.none, DeciPatUnit.Volt, 1)
            },
            new TestParameters
            {
                MeasureType         = MeasureType.FlashTestRamp,
                FlagsGlobal         = (ulong)(MeasureFlagsGlobal.LimitUp | MeasureFlagsGlobal.TimeInf | MeasureFlagsGlobal.TimeAdjustable | MeasureFlagsGlobal.MainsNeed | MeasureFlagsGlobal.AdditionalParameter | MeasureFlagsGlobal.AdditionalTimeParameters),
                FlagsType           = (ulong)MeasureFlagsType.FlashTestInterruptOnBreakdown,
                TimeMax             = 180,
                TimeMin             = 3,
                TimeSetled          = 10,
                Time2Max            = 180,
                Time2Min            = 3,
                Time2Setled         = 10,
                Time3Max            = 180,
                Time3Min            = 3,
                Time3Setled         = 10,
                LimitMax            = new DeciPat(.1, DeciPatPrefix.mili, DeciPatUnit.Ampere, -1),
                LimitMin            = new DeciPat(.001, DeciPatPrefix.mili, DeciPatUnit.Ampere, -1),
                LimitSetledUp       = new DeciPat(.01, DeciPatPrefix.mili, DeciPatUnit.Ampere, -1),
                LimitSetledDown     = new DeciPat(),
                ParameterSetled     = new DeciPat(100, DeciPatPrefix.none, DeciPatUnit.Volt, 1),
                ParameterMax        = new DeciPat(5500, DeciPatPrefix.none, DeciPatUnit.Volt, 1),
                ParameterMin        = new DeciPat(100, DeciPatPrefix.none, DeciPatUnit.Volt, 1)
            },
            new TestParameters
            {
                MeasureType         = MeasureType.FlashTestRamp,
                FlagsGlobal         = (ulong)(MeasureFlagsGlobal.LimitUp | MeasureFlagsGlobal.TimeInf | MeasureFlagsGlobal.TimeAdjustable | MeasureFlagsGlobal.MainsNeed | MeasureFlagsGlobal.AdditionalParameter | MeasureFlagsGlobal.AdditionalTimeParameters),
                FlagsType           = 0,
                TimeMax             = 180,
                TimeMin             = 3,
                TimeSetled          = 10,
                Time2Max            = 180,
                Time2Min            = 3,
                Time2Setled         = 10,
                Time3Max            = 180,
                Time3Min            = 3,
                Time3Setled         = 10,
                LimitMax            = new DeciPat(.1, DeciPatPrefix.mili, DeciPatUnit.Ampere, -1),
                LimitMin            = new DeciPat(.001, DeciPatPrefix.mili, DeciPatUnit.Ampere, -1),
                LimitSetledUp       = new DeciPat(.01, DeciPatPrefix.mili, DeciPatUnit.Ampere, -1),
                LimitSetledDown     = new DeciPat(),
                ParameterSetled     = new DeciPat(100, DeciPatPrefix.none, DeciPatUnit.Volt, 1),
                ParameterMax        = new DeciPat(5500, DeciPatPrefix.none, DeciPatUnit.Volt, 1),
                ParameterMin        = new DeciPat(100, DeciPatPrefix.none, DeciPatUnit.Volt, 1)
            },
        };

    /// <summary>
    /// Returns a list of default parameters for all measurements.
    /// </summary>
    /// <returns>List with parameters for all measurements</returns>
    public static List<TestParameters> GetAllTestParameters() => _testParameters;
}
