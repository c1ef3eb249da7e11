/*
 * Expands planned EVSE measurements into concrete test steps, and maps a step back to the table
 * entry that produced it. MeasurementPattern is a static table whose entries pair a measure type,
 * a flag mask and a flag pattern with supplementary flags, CrossSetRelaysContainer or
 * EvseSetCpContainer arguments and, on some entries, a global flag value. MeasureList checks that
 * table against a caller's list and returns supplemented clones. FindMeasureSuplementPattern later
 * scans the same table for the first entry that accepts one of those clones. Both methods read the
 * public static field at call time, so any change to the list or its entries alters later
 * expansions and lookups alike.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.IStatus
    {
    /// <summary>
    /// Test parameters for EVSE 100
    /// </summary>
    public static class Evse100TestParameters
        {
        #region global
        /// <summary>
        /// Function regroup TestParameters by measure suplementaly pattern.
        /// Result is redifined measure list in TestParameters array view.
        /// </summary>
        /// <param name="testParameters">List of test parameters without timestamp</param>
        /// <returns>Result of grouping by pattern</returns>
        public static List<TestParameters> MeasureList(List<TestParameters> testParameters)
            {
            // An empty input list, or one with no matching rows, returns an empty list rather than
            // null.
            List<TestParameters> result = new List<TestParameters>();
            // The pattern table drives the outer loop, so the result follows table order rather
            // than input order. Reordering MeasurementPattern reorders the generated steps.
            foreach (var measurementPattern in MeasurementPattern)
                {
                // One planned measurement can match several rows and then yields several steps.
                // For example, a RisoEvse measurement with the N–PE pair matches the EvseIccb rows
                // with relay sets 20, 30 and 32 and becomes three steps. A measurement that
                // matches no row is dropped silently.
                foreach (var testParameter in testParameters)
                    {
                    // The non-short-circuit & evaluates both operands, which has no side effects
                    // here. A row matches when the measure type is equal and the bits selected by
                    // the row's mask equal the row's flag pattern.
                    if ((testParameter.MeasureType == measurementPattern.MeasureType) &
                        ((testParameter.FlagsType & measurementPattern.MeasureMaskPattern) == measurementPattern.MeasureFlagPattern))
                        {
                        // Each match gets its own clone, so the caller's list is never modified.
                        // Clone must return a TestParameters; otherwise the "as" cast yields null
                        // and the next line throws a NullReferenceException.
                        var testParameterSuplement = testParameter.Clone() as TestParameters;
                        // The supplement is added arithmetically, not ORed. The two are the same
                        // only while none of the supplement bits are already set in the source
                        // FlagsType. If a bit is already set, the addition carries into
                        // neighbouring bits and produces a flag set that
                        // FindMeasureSuplementPattern may not recognise.
                        testParameterSuplement.FlagsType += measurementPattern.MeasureFlagSuplement;
                        // MeasureFlagGlobalSuplement is stored as a ulong and cast to GlobalFlag
                        // here. For rows that pass HazardWaitUser, this marks the step as one
                        // where the operator must confirm the hazard before it runs.
                        testParameterSuplement.SetFlagsGlobal((GlobalFlag)measurementPattern.MeasureFlagGlobalSuplement, true);
                        // Steps are appended table entry by table entry, and for each entry in the
                        // order of the input list. Nothing checks for repeats, so a duplicated
                        // input row gives duplicated steps, and an input row accepted by several
                        // table entries yields one clone per entry. A null input list throws on
                        // the first table entry, and a null element throws when its MeasureType is
                        // read.
                        result.Add(testParameterSuplement);
                        }
                    }
                }
            // The list holds only the generated steps; the original unexpanded parameters are not
            // included.
            return result;
            }

        /// <summary>
        /// Find measure suplement pattern from test parameters list.
        /// </summary>
        /// <param name="testParameter">Test parameter for find pattern</param>
        /// <returns>Pattern</returns>
        /// <exception cref="ArgumentOutOfRangeException">Pattern was not find</exception>
        public static MeasureSuplementPatterns FindMeasureSuplementPattern(TestParameters testParameter)
            {
            // Rows are tried in table order and the first match wins. Moving a row can change
            // which pattern is returned for measurements that more than one row could accept.
            foreach (var suplementPattern in MeasurementPattern)
                {
                // This uses the same type and mask test as MeasureList, plus an Is check on the
                // supplement. That extra check tells apart rows sharing a type and flag pattern,
                // such as the EVSC and AEV100 loop rows or the three N–PE insulation variants. It
                // therefore expects a parameter already expanded by MeasureList.
                if ((testParameter.MeasureType == suplementPattern.MeasureType) &
                    ((testParameter.FlagsType & suplementPattern.MeasureMaskPattern) == suplementPattern.MeasureFlagPattern) &
                    testParameter.Is(suplementPattern.MeasureFlagSuplement))
                    {
                    // The returned instance is the shared table entry, so changes to it affect
                    // every later lookup and expansion.
                    return suplementPattern;
                    }
                }
            // Reached when no row matches, for example for an unexpanded parameter or one whose
            // flags were altered after expansion.
            throw new ArgumentOutOfRangeException("Incorrect TestParameters. Cannot find in measure suplement pattern list.");
            }

        /// <summary>
        /// Pattern list about determine the measurement is additional.
        /// </summary>
        public static List<MeasureSuplementPatterns> MeasurementPattern = new List<MeasureSuplementPatterns>
            {
                new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1N,  MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc, new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),
                new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL2N,  MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc, new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL3N,  MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc, new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),

            new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1N,  MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100, new CrossSetRelaysContainer(1)),
                new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL2N,  MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100, new CrossSetRelaysContainer(1)),
            new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL3N,  MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100, new CrossSetRelaysContainer(1)),

            new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1L2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc, new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),
                new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL2L3, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc, new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1L3, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc, new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),

            new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1L2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100, new CrossSetRelaysContainer(1)),
                new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL2L3, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100, new CrossSetRelaysContainer(1)),
            new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1L3, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100, new CrossSetRelaysContainer(1)),

            new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1Pe, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc, new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),
                new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL2Pe, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc, new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL3Pe, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc, new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),

            new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1Pe, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100, new CrossSetRelaysContainer(1)),
                new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL2Pe, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100, new CrossSetRelaysContainer(1)),
            new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL3Pe, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100, new CrossSetRelaysContainer(1)),

            new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1PeRcd, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc, new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),
                new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL2PeRcd, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc, new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL3PeRcd, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc, new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),

            new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1PeRcd, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100, new CrossSetRelaysContainer(1)),
                new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL2PeRcd, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100, new CrossSetRelaysContainer(1)),
            new MeasureSuplementPatterns(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL3PeRcd, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100, new CrossSetRelaysContainer(1)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpaceL2,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL1L2 | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(21)),

                new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpaceL3,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL1L3 | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(22)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpaceN,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL1N | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(23)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL1Pe | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(24)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL2Space | MeasureFlagsType.RisoPairSpaceL3,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL2L3 | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(25)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL2Space | MeasureFlagsType.RisoPairSpaceN,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL2N | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(26)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL2Space | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL2Pe | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(27)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL3Space | MeasureFlagsType.RisoPairSpaceN,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL3N | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(28)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL3Space | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL3Pe | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(29)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairNSpace | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoNPe | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(20)),
            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairNSpace | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoPeToL1L2L3N | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(30)),
            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairNSpace | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerInRisoPeToL1L2L3N | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(32)),

                new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpaceL2,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL1L2 | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(21)),

                new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpaceL3,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL1L3 | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(22)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpaceN,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL1N | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(23)),
            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL1Pe | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(24)),

                new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL2Space | MeasureFlagsType.RisoPairSpaceL3,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL2L3 | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(25)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL2Space | MeasureFlagsType.RisoPairSpaceN,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL2N | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(26)),
            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL2Space | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL2Pe | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(27)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL3Space | MeasureFlagsType.RisoPairSpaceN,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL3N | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(28)),
            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL3Space | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL3Pe | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(29)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairNSpace | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoNPe | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(20)),
            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairNSpace | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoPeToL1L2L3N | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(30)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpaceL2,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL1L2 | MeasureFlagsType.EvseCable,new CrossSetRelaysContainer(21)),

                new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpaceL3,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL1L3 | MeasureFlagsType.EvseCable,new CrossSetRelaysContainer(22)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpaceN,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL1N | MeasureFlagsType.EvseCable,new CrossSetRelaysContainer(23)),
            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL1Pe | MeasureFlagsType.EvseCable,new CrossSetRelaysContainer(24)),

                new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL2Space | MeasureFlagsType.RisoPairSpaceL3,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL2L3 | MeasureFlagsType.EvseCable,new CrossSetRelaysContainer(25)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL2Space | MeasureFlagsType.RisoPairSpaceN,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL2N | MeasureFlagsType.EvseCable,new CrossSetRelaysContainer(26)),
            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL2Space | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL2Pe | MeasureFlagsType.EvseCable,new CrossSetRelaysContainer(27)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL3Space | MeasureFlagsType.RisoPairSpaceN,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL3N | MeasureFlagsType.EvseCable,new CrossSetRelaysContainer(28)),
            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL3Space | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL3Pe | MeasureFlagsType.EvseCable,new CrossSetRelaysContainer(29)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairNSpace | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoNPe | MeasureFlagsType.EvseCable,new CrossSetRelaysContainer(20)),
            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairNSpace | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoPeToL1L2L3N | MeasureFlagsType.EvseCable,new CrossSetRelaysContainer(30)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpaceL2,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL1L2 | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(21)),

                new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpaceL3,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL1L3 | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(22)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpaceN,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL1N | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(23)),
            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL1Space | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL1Pe | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(24)),

                new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL2Space | MeasureFlagsType.RisoPairSpaceL3,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL2L3 | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(25)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL2Space | MeasureFlagsType.RisoPairSpaceN,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL2N | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(26)),
            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL2Space | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL2Pe | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(27)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL3Space | MeasureFlagsType.RisoPairSpaceN,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL3N | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(28)),
            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairL3Space | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoL3Pe | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(29)),

            new MeasureSuplementPatterns(MeasureType.RisoEvse,
                MeasureFlagsType.RisoPairNSpace | MeasureFlagsType.RisoPairSpacePe,
                MeasureFlagsType.RisoPairMask,
                MeasureFlagsType.EvseChargerOutRisoNPe | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(20)),

            #region RCD check

            new MeasureSuplementPatterns(MeasureType.RcdRe,
                MeasureFlagsType.RcdL1_V2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.RcdRe,
                MeasureFlagsType.RcdL2_V2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.RcdRe,
                MeasureFlagsType.RcdL3_V2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),

                new MeasureSuplementPatterns(MeasureType.RcdRe,
                MeasureFlagsType.RcdL1_V2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(1)),
            new MeasureSuplementPatterns(MeasureType.RcdRe,
                MeasureFlagsType.RcdL2_V2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(1)),
            new MeasureSuplementPatterns(MeasureType.RcdRe,
                MeasureFlagsType.RcdL3_V2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(1)),

            new MeasureSuplementPatterns(MeasureType.RcdRe,
                MeasureFlagsType.RcdL1_V2, MeasureFlagsType.EvseChargerOutWithMains | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(3), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.RcdRe,
                MeasureFlagsType.RcdL2_V2, MeasureFlagsType.EvseChargerOutWithMains | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(3), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.RcdRe,
                MeasureFlagsType.RcdL3_V2, MeasureFlagsType.EvseChargerOutWithMains | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(3), (ulong)MeasureFlagsGlobal.HazardWaitUser),

            new MeasureSuplementPatterns(MeasureType.RcdIa,
                MeasureFlagsType.RcdL1_V2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.RcdIa,
                MeasureFlagsType.RcdL2_V2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.RcdIa,
                MeasureFlagsType.RcdL3_V2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),

            new MeasureSuplementPatterns(MeasureType.RcdIa,
                MeasureFlagsType.RcdL1_V2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(1)),
            new MeasureSuplementPatterns(MeasureType.RcdIa,
                MeasureFlagsType.RcdL2_V2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(1)),
            new MeasureSuplementPatterns(MeasureType.RcdIa,
                MeasureFlagsType.RcdL3_V2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(1)),

            new MeasureSuplementPatterns(MeasureType.RcdIa,
                MeasureFlagsType.RcdL1_V2, MeasureFlagsType.EvseChargerOutWithMains | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(3), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.RcdIa,
                MeasureFlagsType.RcdL2_V2, MeasureFlagsType.EvseChargerOutWithMains | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(3), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.RcdIa,
                MeasureFlagsType.RcdL3_V2, MeasureFlagsType.EvseChargerOutWithMains | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(3), (ulong)MeasureFlagsGlobal.HazardWaitUser),

            new MeasureSuplementPatterns(MeasureType.RcdTa,
                MeasureFlagsType.RcdL1_V2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.RcdTa,
                MeasureFlagsType.RcdL2_V2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.RcdTa,
                MeasureFlagsType.RcdL3_V2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(1), (ulong)MeasureFlagsGlobal.HazardWaitUser),

            new MeasureSuplementPatterns(MeasureType.RcdTa,
                MeasureFlagsType.RcdL1_V2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(1)),
            new MeasureSuplementPatterns(MeasureType.RcdTa,
                MeasureFlagsType.RcdL2_V2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(1)),
            new MeasureSuplementPatterns(MeasureType.RcdTa,
                MeasureFlagsType.RcdL3_V2, MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(1)),

            new MeasureSuplementPatterns(MeasureType.RcdTa,
                MeasureFlagsType.RcdL1_V2, MeasureFlagsType.EvseChargerOutWithMains | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(3), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.RcdTa,
                MeasureFlagsType.RcdL2_V2, MeasureFlagsType.EvseChargerOutWithMains | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(3), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.RcdTa,
                MeasureFlagsType.RcdL3_V2, MeasureFlagsType.EvseChargerOutWithMains | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(3), (ulong)MeasureFlagsGlobal.HazardWaitUser),

            #endregion

            #region RCONT Check
            new MeasureSuplementPatterns(MeasureType.RContEvse,
                MeasureFlagsType.RcontL1L2,
                MeasureFlagsType.EvseChargerInOutRcontL1 | MeasureFlagsType.EvseCable | MeasureFlagsType.CableEvIccb,new CrossSetRelaysContainer(4)),
            new MeasureSuplementPatterns(MeasureType.RContEvse,
                MeasureFlagsType.RcontL2L3,
                MeasureFlagsType.EvseChargerInOutRcontL2 | MeasureFlagsType.EvseCable | MeasureFlagsType.CableEvIccb,new CrossSetRelaysContainer(5)),
            new MeasureSuplementPatterns(MeasureType.RContEvse,
                MeasureFlagsType.RcontL3L1,
                MeasureFlagsType.EvseChargerInOutRcontL3 | MeasureFlagsType.EvseCable | MeasureFlagsType.CableEvIccb,new CrossSetRelaysContainer(6)),
            new MeasureSuplementPatterns(MeasureType.RContEvse,
                MeasureFlagsType.RcontNPe,
                MeasureFlagsType.EvseChargerInOutRcontN | MeasureFlagsType.EvseCable | MeasureFlagsType.CableEvIccb,new CrossSetRelaysContainer(7)),
            new MeasureSuplementPatterns(MeasureType.RContEvse,
                MeasureFlagsType.RcontNPe,
                MeasureFlagsType.EvseChargerInOutRcontPe | MeasureFlagsType.EvseCable | MeasureFlagsType.CableEvIccb,new CrossSetRelaysContainer(8)),
            new MeasureSuplementPatterns(MeasureType.RContEvse,
                MeasureFlagsType.RcontNPe,
                MeasureFlagsType.EvseChargerInOutRcontCp | MeasureFlagsType.EvseCable | MeasureFlagsType.CableEvIccb,new CrossSetRelaysContainer(9)),
            new MeasureSuplementPatterns(MeasureType.RContEvse,
                MeasureFlagsType.RcontNPe,
                MeasureFlagsType.EvseChargerInOutRcontPe | MeasureFlagsType.EvseIccb | MeasureFlagsType.CableEvIccb,new CrossSetRelaysContainer(8)),
            new MeasureSuplementPatterns(MeasureType.RContEvse,
                MeasureFlagsType.RcontL1N,
                MeasureFlagsType.EvseChargerOutRcontL1N | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(49)),
            #endregion

            #region Direction check
            new MeasureSuplementPatterns(MeasureType.DirectionPhaseEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(1)),
            new MeasureSuplementPatterns(MeasureType.DirectionPhaseEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutWithMains | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(2), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.DirectionPhaseEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOut|MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(1)),
            #endregion

            #region RC check

            new MeasureSuplementPatterns(MeasureType.RcEvse,
                MeasureFlagsType.RcontNPe,
                MeasureFlagsType.EvseChargerInRcontPePP | MeasureFlagsType.EvseCable | MeasureFlagsType.CableEvRcIn,new CrossSetRelaysContainer(31)),
            new MeasureSuplementPatterns(MeasureType.RcEvse,
                MeasureFlagsType.RcontNPe,
                MeasureFlagsType.EvseChargerOutRcontPePP | MeasureFlagsType.EvseCable,new CrossSetRelaysContainer(19)),
            new MeasureSuplementPatterns(MeasureType.RcEvse,
                MeasureFlagsType.RcontNPe,
                MeasureFlagsType.EvseChargerOutRcontPePP | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(19)),
            new MeasureSuplementPatterns(MeasureType.RcEvse,
                MeasureFlagsType.RcontNPe,
                MeasureFlagsType.EvseChargerOutRcontPePP | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(19)),

            #endregion

            #region ReEvse

            new MeasureSuplementPatterns(MeasureType.ReEvse,
                MeasureFlagsType.Re3P|MeasureFlagsType.ReUn25V,
                MeasureFlagsType.EvseChargerOut|MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(1)),
            new MeasureSuplementPatterns(MeasureType.ReEvse,
                MeasureFlagsType.Re3P | MeasureFlagsType.ReUn50V,
                MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseAev100,new CrossSetRelaysContainer(1)),

            #endregion

            #region Error check

            new MeasureSuplementPatterns(MeasureType.ErrorsEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerInWithMainsL1PeSwapped | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(2),new CrossSetRelaysContainer(10), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.ErrorsEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerInWithMainsL2PeSwapped | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(2),new CrossSetRelaysContainer(11), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.ErrorsEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerInWithMainsL3PeSwapped | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(2),new CrossSetRelaysContainer(12), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.ErrorsEvse,
                Flag<MeasureFlag>.ZeroValueFlag, 
                MeasureFlagsType.EvseChargerInWithMainsPhaseOnPe | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(2),new CrossSetRelaysContainer(13), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.ErrorsEvse,
                Flag<MeasureFlag>.ZeroValueFlag, 
                MeasureFlagsType.EvseChargerInWithMainsPeOpen | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(2),new CrossSetRelaysContainer(14), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.ErrorsEvse,
                Flag<MeasureFlag>.ZeroValueFlag, 
                MeasureFlagsType.EvseChargerInWithMainsNOpen | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(2),new CrossSetRelaysContainer(15), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.ErrorsEvse,
                Flag<MeasureFlag>.ZeroValueFlag, 
                MeasureFlagsType.EvseChargerInWithMainsL1Open | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(2),new CrossSetRelaysContainer(16), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.ErrorsEvse,
                Flag<MeasureFlag>.ZeroValueFlag, 
                MeasureFlagsType.EvseChargerInWithMainsL2Open | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(2),new CrossSetRelaysContainer(17), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.ErrorsEvse,
                Flag<MeasureFlag>.ZeroValueFlag, 
                MeasureFlagsType.EvseChargerInWithMainsL3Open | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(2),new CrossSetRelaysContainer(18), (ulong)MeasureFlagsGlobal.HazardWaitUser),

            new MeasureSuplementPatterns(MeasureType.ErrorsEvse,
                Flag<MeasureFlag>.ZeroValueFlag, 
                MeasureFlagsType.EvseChargerOutErrorShortDiode | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(1),new CrossSetRelaysContainer(33), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.ErrorsEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutErrorShortCpToPe | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(1),new CrossSetRelaysContainer(34), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.ErrorsEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutErrorOpenPe | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(1),new CrossSetRelaysContainer(36), (ulong)MeasureFlagsGlobal.HazardWaitUser),

            new MeasureSuplementPatterns(MeasureType.ErrorsEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutWithMainsErrorShortDiode | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(2),new CrossSetRelaysContainer(37), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.ErrorsEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutWithMainsErrorShortCpToPe | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(2),new CrossSetRelaysContainer(38), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            new MeasureSuplementPatterns(MeasureType.ErrorsEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutWithMainsErrorOpenPe | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(2),new CrossSetRelaysContainer(40), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            #endregion

            #region EVSE CP Pe

            new MeasureSuplementPatterns(MeasureType.CpTimeEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutCpTimeAC,new CrossSetRelaysContainer(41),new EvseSetCpContainer(0x82), (ulong)MeasureFlagsGlobal.HazardWaitUser), // CP_Pe_AC
            new MeasureSuplementPatterns(MeasureType.CpTimeEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutCpTimeBC,new CrossSetRelaysContainer(42),new EvseSetCpContainer(0x82), (ulong)MeasureFlagsGlobal.HazardWaitUser), // CP_Pe_BC
            new MeasureSuplementPatterns(MeasureType.CpTimeEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutCpTimeACInverted,new CrossSetRelaysContainer(43),new EvseSetCpContainer(0x80), (ulong)MeasureFlagsGlobal.HazardWaitUser), // CP_Pe_AC_INVERT
            new MeasureSuplementPatterns(MeasureType.CpTimeEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutCpTimeBCInverted,new CrossSetRelaysContainer(43),new EvseSetCpContainer(0x81), (ulong)MeasureFlagsGlobal.HazardWaitUser), // CP_Pe_BC_INVERT

            new MeasureSuplementPatterns(MeasureType.CpTimeEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutCpTimeAD,new CrossSetRelaysContainer(41),new EvseSetCpContainer(0x83), (ulong)MeasureFlagsGlobal.HazardWaitUser), // CP_Pe_AD
            new MeasureSuplementPatterns(MeasureType.CpTimeEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutCpTimeBD,new CrossSetRelaysContainer(42),new EvseSetCpContainer(0x83), (ulong)MeasureFlagsGlobal.HazardWaitUser), // CP_Pe_BD
            new MeasureSuplementPatterns(MeasureType.CpTimeEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutCpTimeADInverted,new CrossSetRelaysContainer(44),new EvseSetCpContainer(0x80), (ulong)MeasureFlagsGlobal.HazardWaitUser), // CP_Pe_AD_INVERT
            new MeasureSuplementPatterns(MeasureType.CpTimeEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutCpTimeBDInverted,new CrossSetRelaysContainer(44),new EvseSetCpContainer(0x81), (ulong)MeasureFlagsGlobal.HazardWaitUser), // CP_Pe_BD_INVERT

            new MeasureSuplementPatterns(MeasureType.CpTimeEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutWithMainsCpTimeAC,new CrossSetRelaysContainer(45),new EvseSetCpContainer(0x82), (ulong)MeasureFlagsGlobal.HazardWaitUser), // CP_Pe_AC
            new MeasureSuplementPatterns(MeasureType.CpTimeEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutWithMainsCpTimeBC,new CrossSetRelaysContainer(46),new EvseSetCpContainer(0x82), (ulong)MeasureFlagsGlobal.HazardWaitUser), // CP_Pe_BC
            new MeasureSuplementPatterns(MeasureType.CpTimeEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutWithMainsCpTimeACInverted,new CrossSetRelaysContainer(47),new EvseSetCpContainer(0x80), (ulong)MeasureFlagsGlobal.HazardWaitUser), // CP_Pe_AC_INVERT
            new MeasureSuplementPatterns(MeasureType.CpTimeEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutWithMainsCpTimeBCInverted,new CrossSetRelaysContainer(47),new EvseSetCpContainer(0x81), (ulong)MeasureFlagsGlobal.HazardWaitUser), // CP_Pe_BC_INVERT

            new MeasureSuplementPatterns(MeasureType.CpTimeEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutWithMainsCpTimeAD,new CrossSetRelaysContainer(45),new EvseSetCpContainer(0x83), (ulong)MeasureFlagsGlobal.HazardWaitUser), // CP_Pe_AD
            new MeasureSuplementPatterns(MeasureType.CpTimeEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutWithMainsCpTimeBD,new CrossSetRelaysContainer(46),new EvseSetCpContainer(0x83), (ulong)MeasureFlagsGlobal.HazardWaitUser), // CP_Pe_BD
            new MeasureSuplementPatterns(MeasureType.CpTimeEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutWithMainsCpTimeADInverted,new CrossSetRelaysContainer(48),new EvseSetCpContainer(0x80), (ulong)MeasureFlagsGlobal.HazardWaitUser), // CP_Pe_AD_INVERT
            new MeasureSuplementPatterns(MeasureType.CpTimeEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutWithMainsCpTimeBDInverted,new CrossSetRelaysContainer(48),new EvseSetCpContainer(0x81), (ulong)MeasureFlagsGlobal.HazardWaitUser), // CP_Pe_BD_INVERT
            #endregion

            #region Diagnostic mode
            new MeasureSuplementPatterns(MeasureType.DiagnosticEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOut | MeasureFlagsType.EvseEvsc,new CrossSetRelaysContainer(1)),
                new MeasureSuplementPatterns(MeasureType.DiagnosticEvse,
                Flag<MeasureFlag>.ZeroValueFlag,
                MeasureFlagsType.EvseChargerOutWithMains | MeasureFlagsType.EvseIccb,new CrossSetRelaysContainer(2), (ulong)MeasureFlagsGlobal.HazardWaitUser),
            #endregion
            };
        #endregion
        }
    }
