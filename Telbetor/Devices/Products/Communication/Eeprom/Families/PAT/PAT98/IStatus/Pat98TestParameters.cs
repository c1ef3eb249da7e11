/*
 * Builds and queries per-measurement test parameter lists using one shared pattern table.
 * CombinedTestParameters joins three lists in order. MeasureList expands a list by cloning each
 * test parameter once for every table row whose measure type and masked flags match it, then adds
 * that row's supplement flags to the clone. FindMeasureSuplementPattern works the other way,
 * finding the row whose supplement a parameter already carries. Both walk MeasurementPattern from
 * top to bottom, so the table's order fixes the output order of MeasureList and which row
 * FindMeasureSuplementPattern returns.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.IStatus;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98.IStatus
{
    public static class Pat98TestParameters
    {
        /// <summary>
        /// Joins the three lists into a new list: all of the first, then the second, then the
        /// third, keeping duplicates. The inputs are not modified, and a null argument fails at the
        /// Count read. For counts 3, 0 and 5 the result holds 8 items in that order.
        /// </summary>
        public static List<TestParameters> CombinedTestParameters(List<TestParameters> testParameters1,
            List<TestParameters> testParameters2, List<TestParameters> testParameters3)
        {
            var first = testParameters1;
            var second = testParameters2;
            var third = testParameters3;
            // Summing the counts lets the list start at its final capacity, so the three AddRange
            // calls never have to regrow it.
            var totalCount = first.Count + second.Count + third.Count;
            var mergedList = new List<TestParameters>(totalCount);
            // AddRange copies in argument order (CollectionsMarshal, which copied through spans,
            // is not part of .NET Framework).
            mergedList.AddRange(first);
            mergedList.AddRange(second);
            mergedList.AddRange(third);
            return mergedList;
        }

        /// <summary>
        /// Expands a list of test parameters against MeasurementPattern. The outer loop runs over
        /// the table and the inner loop over the inputs, so results are grouped by table row in
        /// table order, and within each group they keep input order. An input matched by three rows
        /// appears three times, once per row. An input matched by no row is dropped, and an empty
        /// input gives an empty list.
        /// </summary>
        public static List<TestParameters> MeasureList(List<TestParameters> testParameters)
        {
            var trParams = new List<TestParameters>();
            // An input matches a row when its MeasureType equals the row's and its FlagsType ANDed
            // with the row's mask equals the row's flag pattern. Bits outside the mask do not
            // affect the match.
            foreach (var item in MeasurementPattern)
                foreach (var testparam in testParameters)
                    if (testparam.MeasureType == item.MeasureType && (testparam.FlagsType & item.MeasureMaskPattern) == item.MeasureFlagPattern)
                    {
                        // The changes below are made to the clone. Leaving the input's flags
                        // untouched keeps the comparisons correct, because the same input is
                        // tested again against every later row.
                        var tp = testparam.Clone() as TestParameters;
                        // The row's supplement is added to the clone's flags only after the match
                        // test, so the result carries the matched pattern plus the supplement.
                        // FindMeasureSuplementPattern later looks for this supplement with Is.
                        tp.FlagsType += item.MeasureFlagSuplement;
                        // The row's global supplement is converted through uint to GlobalFlag and
                        // passed to SetFlagsGlobal with true for the clone.
                        tp.SetFlagsGlobal((GlobalFlag)(uint)item.MeasureFlagGlobalSuplement, true);
                        trParams.Add(tp);
                    }
            return trParams;
        }

        /// <summary>
        /// Reverse lookup for a parameter produced by MeasureList. It returns the first table row
        /// that matches the parameter's measure type and masked flags and whose supplement the
        /// parameter reports as set through Is. Because the first match wins, earlier rows take
        /// precedence, and reordering rows can change which one is returned.
        /// </summary>
        public static MeasureSuplementPatterns FindMeasureSuplementPattern(TestParameters testParameter)
        {
            foreach (var item in MeasurementPattern)
                if (testParameter.MeasureType == item.MeasureType && (testParameter.FlagsType & item.MeasureMaskPattern) == item.MeasureFlagPattern && testParameter.Is(item.MeasureFlagSuplement))
                    return item;
            // Reached when no row matches, for example for a parameter whose measure type has no
            // row or whose flags no longer hold a supplement. Callers get an exception instead of
            // a null result.
            throw new ArgumentOutOfRangeException("Incorrect TestParameters. Cannot find in measure suplement pattern list.");
        }

        /// <summary>
        /// Shared table read by both MeasureList and FindMeasureSuplementPattern. It is a public
        /// mutable static field, so rows added or removed anywhere change the behaviour of both
        /// methods. Each row gives a measure type, two flag values and a CrossSetRelaysContainer
        /// built from 0, 1 or 2. ZLoopEvse has sixteen rows in three groups that share their second
        /// argument. A single ZLoopEvse input is therefore cloned once for each of those rows it
        /// matches.
        /// </summary>
        public static List<MeasureSuplementPatterns> MeasurementPattern = new List<MeasureSuplementPatterns>
        {
            new(MeasureType.None, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),

            new(MeasureType.InitTest, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),

            new(MeasureType.RLN, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.Rpe, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.RpeAutozero, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.Riso, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.TimeDischargeUr, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.RisoWelderLNW, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.RisoWelderPeW, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.FlashTestFast, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(0)),
            new(MeasureType.FlashTestRamp, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(0)),
            new(MeasureType.ISub, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.IPe, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.IDelta, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.IT, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.IP, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.IL, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.WeldU, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.IClamps, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.Power, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.Iec, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.Pelv, Flag<MeasureFlag>.ZeroValueFlag, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.PrcdIa, MeasureFlagsType.RcdL1_V2, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.PrcdTa, MeasureFlagsType.RcdL1_V2, Flag<MeasureFlag>.ZeroValueFlag, new PredefinedEventContainer.CrossSetRelaysContainer(2)),

            new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1N, MeasureFlagsType.MpiSocketZloopLN, new PredefinedEventContainer.CrossSetRelaysContainer(1)),
            new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1N, MeasureFlagsType.MpiSocketZloopL1N, new PredefinedEventContainer.CrossSetRelaysContainer(1)),
            new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1N, MeasureFlagsType.MpiSocketZloopL2N, new PredefinedEventContainer.CrossSetRelaysContainer(1)),
            new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1N, MeasureFlagsType.MpiSocketZloopL3N, new PredefinedEventContainer.CrossSetRelaysContainer(1)),
            new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1N, MeasureFlagsType.MpiSocketZloopLL, new PredefinedEventContainer.CrossSetRelaysContainer(1)),
            new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1N, MeasureFlagsType.MpiSocketZloopL1L2, new PredefinedEventContainer.CrossSetRelaysContainer(1)),
            new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1N, MeasureFlagsType.MpiSocketZloopL2L3, new PredefinedEventContainer.CrossSetRelaysContainer(1)),
            new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1N, MeasureFlagsType.MpiSocketZloopL1L3, new PredefinedEventContainer.CrossSetRelaysContainer(1)),

            new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1Pe, MeasureFlagsType.MpiSocketZloopLPe, new PredefinedEventContainer.CrossSetRelaysContainer(1)),
            new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1Pe, MeasureFlagsType.MpiSocketZloopL1Pe, new PredefinedEventContainer.CrossSetRelaysContainer(1)),
            new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1Pe, MeasureFlagsType.MpiSocketZloopL2Pe, new PredefinedEventContainer.CrossSetRelaysContainer(1)),
            new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1Pe, MeasureFlagsType.MpiSocketZloopL3Pe, new PredefinedEventContainer.CrossSetRelaysContainer(1)),

            new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1PeRcd, MeasureFlagsType.MpiSocketZloopLPe, new PredefinedEventContainer.CrossSetRelaysContainer(1)),
            new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1PeRcd, MeasureFlagsType.MpiSocketZloopL1Pe, new PredefinedEventContainer.CrossSetRelaysContainer(1)),
            new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1PeRcd, MeasureFlagsType.MpiSocketZloopL2Pe, new PredefinedEventContainer.CrossSetRelaysContainer(1)),
            new(MeasureType.ZLoopEvse, MeasureFlagsType.ZloopL1PeRcd, MeasureFlagsType.MpiSocketZloopL3Pe, new PredefinedEventContainer.CrossSetRelaysContainer(1)),

            new(MeasureType.RcdIa, MeasureFlagsType.RcdL1_V2, MeasureFlagsType.MpiSocket, new PredefinedEventContainer.CrossSetRelaysContainer(1)),
            new(MeasureType.RcdTa, MeasureFlagsType.RcdL1_V2, MeasureFlagsType.MpiSocket, new PredefinedEventContainer.CrossSetRelaysContainer(1)),
            new(MeasureType.RcdRe, MeasureFlagsType.RcdL1_V2, MeasureFlagsType.MpiSocket, new PredefinedEventContainer.CrossSetRelaysContainer(1)),

            new(MeasureType.RcdIaExternal, MeasureFlagsType.RcdL1_V2, MeasureFlagsType.SupplySocket, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.RcdTaExternal, MeasureFlagsType.RcdL1_V2, MeasureFlagsType.SupplySocket, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
            new(MeasureType.RcdReExternal, MeasureFlagsType.RcdL1_V2, MeasureFlagsType.SupplySocket, new PredefinedEventContainer.CrossSetRelaysContainer(2)),
        };

    }
}
