/*
 * Expands generic measurement test parameters into variants for this device family, and maps a
 * variant back to the table row that produced it. MeasureList walks the shared MeasurementPattern
 * table and clones each input whose measure type and masked flags match a row. It stamps that
 * row's supplement flags on the clone and, for rows marked with AdditionalParameter, a fixed
 * setpoint and limits. FindMeasureSuplementPattern applies the same match plus a supplement check,
 * so both methods depend on the table's row order.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.Products;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.IStatus;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using static Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Flag<Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.MeasureFlag>;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.IStatus;

public static class MPI51XTestParameters
{
    /// <summary>
    /// Returns a new list made of clones, and the inputs themselves are not modified. An input that
    /// matches no row is dropped, and an input that matches several rows yields one clone per row.
    /// For example, a RisoEvse input that passes the check for the RisoLNPe rows produces eleven
    /// clones, one for each socket supplement from MpiSocketRisoL1N to MpiSocketRisoLNPe.
    /// </summary>
    public static List<TestParameters> MeasureList(List<TestParameters> testParameters) {
        List<TestParameters> variants = new ();

        // Patterns form the outer loop, so the output is grouped by table order first and by input
        // order second.
        foreach (MeasureSuplementPatterns pattern in MeasurementPattern)
        {
            foreach (TestParameters tp in testParameters)
            {
                // Only the bits selected by the row's mask are compared, so any other flag bits in
                // the input do not affect the match.
                if (tp.MeasureType == pattern.MeasureType && (tp.FlagsType & pattern.MeasureMaskPattern) == (ulong)pattern.MeasureFlagPattern)
                {
                    TestParameters tpClone = tp.Clone() as TestParameters;
                    // The supplement is added arithmetically, which equals setting its bits only
                    // when none of those bits are already set in the cloned flags.
                    tpClone.FlagsType += (ulong)pattern.MeasureFlagSuplement;
                    // Runs for every matched row, including rows without a global supplement, with
                    // the value cast through uint to GlobalFlag.
                    tpClone.SetFlagsGlobal((GlobalFlag)(uint)pattern.MeasureFlagGlobalSuplement, true);
                    // The setpoint and both limits are overwritten from the pattern only for
                    // patterns that declare DeciPat values, which also set AdditionalParameter.
                    if (((ulong)pattern.MeasureFlagGlobalSuplement & (ulong)MeasureFlagsGlobal.AdditionalParameter) != 0)
                    {
                        tpClone.ParameterSetled = pattern.ParameterSetlled;
                        tpClone.ParameterMin = pattern.ParameterSetlledMin;
                        tpClone.ParameterMax = pattern.ParameterSetlledMax;
                    }
                    variants.Add(tpClone);
                }
            }
        }

        return variants;
    }

    /// <summary>
    /// Reverse lookup for a variant produced by MeasureList. The type and masked-flag test is the
    /// same as in MeasureList, and Is on the supplement picks which of the rows sharing that test
    /// applies. The first row in table order that satisfies all three checks is returned.
    /// </summary>
    public static MeasureSuplementPatterns FindMeasureSuplementPattern(TestParameters testParameter)
    {
        foreach (MeasureSuplementPatterns pattern in MeasurementPattern)
        {
            // The flag-pattern test keeps apart rows that share a supplement, such as the
            // ZloopL1Pe and ZloopL1PeRcd rows, which both list MpiSocketZloopLPe through
            // MpiSocketZloopL3Pe.
            if (testParameter.MeasureType == pattern.MeasureType 
                && (testParameter.FlagsType & pattern.MeasureMaskPattern) == (ulong)pattern.MeasureFlagPattern
                && testParameter.Is(pattern.MeasureFlagSuplement))
                return pattern;
        }
        // Reached when no row matches, which includes any input that MeasureList would have
        // dropped.
        throw new ArgumentOutOfRangeException("Incorrect TestParameters. Cannot find in measure suplement pattern list.");
    }
    
    /// <summary>
    /// Public, static and mutable, and shared by both methods. Reordering or editing rows changes
    /// the order of the variants and which row FindMeasureSuplementPattern returns. The two Imd
    /// rows that pass an explicit ImdMask and AdditionalParameter also carry three DeciPat values,
    /// which MeasureList copies into the setpoint, minimum and maximum.
    /// </summary>
    public static List<MeasureSuplementPatterns> MeasurementPattern = new List<MeasureSuplementPatterns>()
    {
        new(MeasureType.None, ZeroValueFlag, ZeroValueFlag),
        new(MeasureType.U, ZeroValueFlag, ZeroValueFlag),
        new(MeasureType.Rx, MeasureFlagsType.RcontL1N, ZeroValueFlag),
        new(MeasureType.RCont, MeasureFlagsType.RcontL1N, ZeroValueFlag),
        new(MeasureType.RxRcontAutozero, MeasureFlagsType.RcontL1N, ZeroValueFlag),
        
        new(MeasureType.RisoEvse, MeasureFlagsType.RisoLNPe, MeasureFlagsType.MpiSocketRisoL1N),
        new(MeasureType.RisoEvse, MeasureFlagsType.RisoLNPe, MeasureFlagsType.MpiSocketRisoL2N),
        new(MeasureType.RisoEvse, MeasureFlagsType.RisoLNPe, MeasureFlagsType.MpiSocketRisoL3N),
        new(MeasureType.RisoEvse, MeasureFlagsType.RisoLNPe, MeasureFlagsType.MpiSocketRisoL1Pe),
        new(MeasureType.RisoEvse, MeasureFlagsType.RisoLNPe, MeasureFlagsType.MpiSocketRisoL2Pe),
        new(MeasureType.RisoEvse, MeasureFlagsType.RisoLNPe, MeasureFlagsType.MpiSocketRisoL3Pe),
        new(MeasureType.RisoEvse, MeasureFlagsType.RisoLNPe, MeasureFlagsType.MpiSocketRisoL1L2),
        new(MeasureType.RisoEvse, MeasureFlagsType.RisoLNPe, MeasureFlagsType.MpiSocketRisoL2L3),
        new(MeasureType.RisoEvse, MeasureFlagsType.RisoLNPe, MeasureFlagsType.MpiSocketRisoL1L3),
        new(MeasureType.RisoEvse, MeasureFlagsType.RisoLNPe, MeasureFlagsType.MpiSocketRisoNPe),
        new(MeasureType.RisoEvse, MeasureFlagsType.RisoLNPe, MeasureFlagsType.MpiSocketRisoLNPe),
        
        new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1N, MeasureFlagsType.MpiSocketZloopLN),
        new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1N, MeasureFlagsType.MpiSocketZloopL1N),
        new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1N, MeasureFlagsType.MpiSocketZloopL2N),
        new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1N, MeasureFlagsType.MpiSocketZloopL3N),
        new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1N, MeasureFlagsType.MpiSocketZloopLL),
        new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1N, MeasureFlagsType.MpiSocketZloopL1L2),
        new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1N, MeasureFlagsType.MpiSocketZloopL2L3),
        new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1N, MeasureFlagsType.MpiSocketZloopL1L3),
        new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1Pe, MeasureFlagsType.MpiSocketZloopLPe),
        new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1Pe, MeasureFlagsType.MpiSocketZloopL1Pe),
        new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1Pe, MeasureFlagsType.MpiSocketZloopL2Pe),
        new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1Pe, MeasureFlagsType.MpiSocketZloopL3Pe),
        new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1PeRcd, MeasureFlagsType.MpiSocketZloopLPe),
        new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1PeRcd, MeasureFlagsType.MpiSocketZloopL1Pe),
        new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1PeRcd, MeasureFlagsType.MpiSocketZloopL2Pe),
        new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1PeRcd, MeasureFlagsType.MpiSocketZloopL3Pe),
        
        new(MeasureType.RcdIa, MeasureFlagsType.RcdL1_V2, ZeroValueFlag),
        new(MeasureType.RcdTa, MeasureFlagsType.RcdL1_V2, ZeroValueFlag),
        new(MeasureType.RcdRe, MeasureFlagsType.RcdL1_V2, ZeroValueFlag),
        
        new(MeasureType.ReEvse, ZeroValueFlag, ZeroValueFlag),
        new(MeasureType.DirectionPhaseEvse, ZeroValueFlag, ZeroValueFlag),
        new(MeasureType.MotorRotationDirection, ZeroValueFlag, ZeroValueFlag),
        new(MeasureType.Spd, ZeroValueFlag, ZeroValueFlag),

        new(MeasureType.Imd, MeasureFlagsType.ImdI | MeasureFlagsType.ImdRIValueAutoStart, ZeroValueFlag),
        new(MeasureType.Imd, MeasureFlagsType.ImdI, MeasureFlagsType.ImdMask, 
            ZeroValueFlag, 
            (ulong)MeasureFlagsGlobal.AdditionalParameter,
            new DeciPat(0.0125, DeciPatPrefix.mili, DeciPatUnit.Ampere, -1),
            new DeciPat(0.001, DeciPatPrefix.mili, DeciPatUnit.Ampere, -1), 
            new DeciPat(0.0199, DeciPatPrefix.mili, DeciPatUnit.Ampere, -1)),
        new(MeasureType.Imd, MeasureFlagsType.ImdR | MeasureFlagsType.ImdRIValueAutoStart, ZeroValueFlag),
        new(MeasureType.Imd, MeasureFlagsType.ImdR, MeasureFlagsType.ImdMask,
            ZeroValueFlag, 
            (ulong)MeasureFlagsGlobal.AdditionalParameter,
            new DeciPat(320000, DeciPatPrefix.kilo, DeciPatUnit.Ohm, 0), 
            new DeciPat(5000, DeciPatPrefix.kilo, DeciPatUnit.Ohm, 0), 
            new DeciPat(640000, DeciPatPrefix.kilo, DeciPatUnit.Ohm, 0)),
    };
    
}
