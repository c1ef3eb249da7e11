/*
 * Picks, for one reading and one measurement function, a single table row of intrinsic error,
 * resolution and range, and turns that row into two standard uncertainty components.
 * UncertaintyMPI530 fills three locals by calling one of many local functions. A switch on the
 * function chooses the table, and the first range test the reading passes chooses the row. The
 * short-circuit and soil cases run two lookups in turn, and the later one sets the values that are
 * returned. After the switch, the resolution becomes SigmaWx as (resolution / 2) / √3 and the
 * error becomes SigmaWw as error / √3, and both are returned with the raw row values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
namespace Telbetor.Devices
{
    /// <summary>
    /// Maps a reading and its measurement function to the range, resolution and intrinsic error
    /// used on that range. From these it builds the two uncertainty components.
    /// </summary>
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// The reading's unit depends on the function, and the thresholds in each case are written
        /// in that unit. Any function without a case throws NotImplementedException.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyMPI530(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // All of these start as NaN, so a value that no selection assigned stays NaN and does
            // not look like a real zero. The calculated resistance is used only by the
            // short-circuit current cases.
            double error              = double.NaN, resolution         = double.NaN, range              = double.NaN, calculatedResistance = double.NaN;
            // Each local function sets error, resolution and range together, so a selection never
            // mixes values from two table rows.
            void PointA()             => (error, resolution, range)    = (0.03, 0.1, 0.5);
            // PointB keeps PointA's error but has a resolution ten times finer and a range ten
            // times wider. Its resolution of 0.01 becomes SigmaWx = 0.005 / √3 ≈ 0.00289, and its
            // error of 0.03 becomes SigmaWw = 0.03 / √3 ≈ 0.0173.
            void PointB()             => (error, resolution, range)    = (0.03, 0.01, 5);
            void PointC()             => (error, resolution, range)    = (0.03, 0.001, 50);
            void PointD()             => (error, resolution, range)    = (0.1, 0.001, 400);
            void PointE()             => (error, resolution, range)    = (0.05, 0.01, 50);
            // PointF holds the same triple as PointD, but the two are separate functions. Editing
            // one leaves every case that calls the other unchanged.
            void PointF()             => (error, resolution, range)    = (0.1, 0.001, 400);
            void PointAA()             => (error, resolution, range)    = (1.0, 0.01, 5);
            void PointBB()             => (error, resolution, range)    = (1.0, 0.001, 50);
            void PointCC()             => (error, resolution, range)    = (2.0, 0.01, 5);
            void PointDD()             => (error, resolution, range)    = (2.0, 0.001, 50);
            // PointH has an error of zero, so any case that selects it returns SigmaWw = 0. Its
            // resolution of 0.00001 gives SigmaWx ≈ 2.89e-6.
            void PointH()             => (error, resolution, range)    = (0.0, 0.00001, 0.18);
            void PointH1()             => (error, resolution, range)    = (0.3, 0.001, 0.9);
            void PointI()             => (error, resolution, range)    = (0.15, 0.001, 10);
            void PointI1()            => (error, resolution, range)    = (1.5, 0.01, 50);
            void PointJ()             => (error, resolution, range)    = (0.15, 0.01, 50);
            void PointK()             => (error, resolution, range)    = (0.15, 0.1, 500);
            void PointQ1()            => (error, resolution, range)    = (3.0, 0.01, 50);
            void PointL()             => (error, resolution, range)    = (4.0, 0.001, 20);
            void PointM()             => (error, resolution, range)    = (4.0, 0.001, 20);
            // PointCIM has a resolution of 40, so SigmaWx comes out at 20 / √3 ≈ 11.55. The flex
            // AC current, touch voltage and C4 voltage tables all share it.
            void PointCIM()           => (error, resolution, range)    = (5.0, 40, 400);
            void PointN()             => (error, resolution, range)    = (30, 1, 700);
            void PointO()             => (error, resolution, range)    = (0.02, 0.0001, 3);
            void PointO1()            => (error, resolution, range)    = (1, 0.001, 20);
            void PointP()             => (error, resolution, range)    = (1, 0.01, 600);
            // PointAOO1 is shared widely: by continuous resistance, the impedance and resistance
            // loops, the short-circuit resistance lookups, the first soil lookup and both clamp
            // earth tables. An edit here changes all of them at once.
            void PointAOO1()           => (error, resolution, range)    = (1, 0.1, 600);
            void PointR()             => (error, resolution, range)    = (2, 0.001, 10);
            void PointR1()             => (error, resolution, range)    = (20, 0.01, 1000);
            // PointS carries the same values as PointR1, and PointU below repeats PointT. Each
            // pair can be changed independently.
            void PointS()             => (error, resolution, range)    = (20, 0.01, 1000);
            void PointT()             => (error, resolution, range)    = (2, 0.01, 10);
            void PointU()             => (error, resolution, range)    = (2, 0.01, 10);
            void PointV()             => (error, resolution, range)    = (0.15, 0.001, 15);
            void PointW()             => (error, resolution, range)    = (0.20, 0.1, 500);
            void PointX()             => (error, resolution, range)    = (0.05, 0.1, 1000);
            void PointZe()             => (error, resolution, range)    = (0.002, 0.0001, 3);
            void PointZf()             => (error, resolution, range)    = (0.002, 0.001, 30);
            void PointZg()             => (error, resolution, range)    = (0.004, 0.01, 100);
            void PointZh()             => (error, resolution, range)    = (0.02, 0.001, 3);
            void PointZi()             => (error, resolution, range)    = (0.02, 0.01, 30);
            void PointZk()             => (error, resolution, range)    = (0.1, 0.01, 30);
            void PointZ02()             => (error, resolution, range)    = (0.2, 0.1, 50);
            void PointZ03()             => (error, resolution, range)    = (2, 0.1, 500);
            void PointPPR()             => (error, resolution, range)    = (0.2, 0.001, 10);
            void PointAB()             => (error, resolution, range)    = (0.2, 0.001, 30);
            void PointAC()             => (error, resolution, range)    = (4, 0.1, 100);
            void PointAD()             => (error, resolution, range)    = (4, 1, 2000);
            void PointAE()             => (error, resolution, range)    = (50, 0.1, 20);
            void PointAF()             => (error, resolution, range)    = (50, 10, 200);
            // PointAH has a resolution of 2000, so SigmaWx ≈ 1000 / √3 ≈ 577.35. Both earth
            // electrode tables use it for their highest readings.
            void PointAH()             => (error, resolution, range)    = (50, 2000, 20000);
            // PointAI's error of 200 gives SigmaWw ≈ 115.47. Flex voltages under 5 select it, and
            // so do short-circuit derived resistances from 150 upward.
            void PointAI()             => (error, resolution, range)    = (200, 100, 200000);
            void PointAK()             => (error, resolution, range)    = (0.5, 0.1, 1.0);
            void PointAL()             => (error, resolution, range)    = (1.0, 0.1, 1.6);
            void PointQ1Ac()           => (error, resolution, range)    = (1.0, 0.01, 50);
            void PointAN()             => (error, resolution, range)    = (0.1, 10, 150);
            void PointBL()            => (error, resolution, range)    = (20, 0.1, 1000);
            // PointV1 and PointV2 repeat PointV's triple, so every row of the C6 table yields the
            // same result.
            void PointV1()             => (error, resolution, range)    = (0.15, 0.001, 15);
            void PointV2()             => (error, resolution, range)    = (0.15, 0.001, 15);
            void PointSRes()           => (error, resolution, range)    = (0.1, 0.01, 20);
            // All three residual current earth rows hold the same triple, so the 10, 30 and 100 mA
            // cases give identical results.
            void ERCD_10_mA()         => (error, resolution, range)    = (5, 3, 50);
            void ERCD_30_mA()         => (error, resolution, range)    = (5, 3, 50);
            void ERCD_100_mA()        => (error, resolution, range)    = (5, 3, 50);
            // The insulation table calls RISO1A from two of its entries, so a change here affects
            // both of its reading bands.
            void RISO1A()             => (error, resolution, range)    = (1, 20, 9.99);
            void RISO2()              => (error, resolution, range)    = (5, 2, 9.99);
            void RISO3()              => (error, resolution, range)    = (1, 200, 999);
            void RISO7()              => (error, resolution, range)    = (5, 20, 999);
            void PointGU()            => (error, resolution, range)    = (1, 0.01, 50);
            void PointS2()            => (error, resolution, range)    = (0.2, 0.1, 50);
            void PointS3()            => (error, resolution, range)    = (0.2, 10, 500);
            void PointDA0()           => (error, resolution, range)    = (5, 50, 1000);
            void PointV0()            => (error, resolution, range)    = (0.1, 0.1, 500);
            void PointM0()            => (error, resolution, range)    = (3.0, 0.1, 60.0);
            void PointL0()            => (error, resolution, range)    = (3.0, 0.1, 60.0);
            // PointW2 is chosen by the current-based lookup in the short-circuit cases. Its values
            // are then overwritten by the resistance lookup that runs after it.
            void PointW2()            => (error, resolution, range)    = (5.0, 2000, 50000);
            // PointAPr1's error of 0.08 gives SigmaWw ≈ 0.0462, and its resolution of 0.001 gives
            // SigmaWx ≈ 0.000289.
            void PointAPr1()           => (error, resolution, range)    = (0.08, 0.001, 0.1);
            // This list holds exactly one result, and that result is what the method returns.
            var measurementsSigmaWxSigmaXf = new List<UncertaintyOfMeasurementResult>();
            // Each lookup either calls one local function or throws. When a case runs two lookups,
            // the triple from the later call is the one left when the switch ends. Each test
            // lambda reads the captured variable rather than its argument n. Each key is a
            // separate lambda, so two entries that share an action never collide as dictionary
            // keys.
            switch (measurementFunction)
            {
                // A reading of 30 fails ≤ 5 and passes 5 < x ≤ 50, so PointB sets error 0.03,
                // resolution 0.01 and range 5. A reading of 600 still matches the third entry,
                // because each upper bound is inclusive. Readings above 2500 throw.
                case MeasurementFunction.MeasureHardClampsCurrentAc:
                {
                    // Each case builds a table that maps a range test to a local function and runs
                    // the first entry whose test is true. If no test is true, First throws
                    // InvalidOperationException, so out-of-range readings, negatives where a lower
                    // bound exists, and NaN (every comparison false) all end in an exception
                    // rather than a result.
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue <= 5, PointA },
                        { n => measurmentValue > 5 && measurmentValue <= 50, PointB },
                        { n => measurmentValue > 50 && measurmentValue <= 600, PointC },
                        { n => measurmentValue > 600 && measurmentValue <= 1000, PointD },
                        { n => measurmentValue > 1000 && measurmentValue <= 2500, PointE },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // Negative readings also pass ≤ 5, so only NaN and readings above 5 throw here.
                case MeasurementFunction.MeasureHardClampsCurrentDC:
                {
                    // The table has a single entry, so DC readings above 5 throw.
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue <= 5, PointF },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // The last two entries overlap from 1000 to 2500, and the earlier one wins there.
                // A reading of 2000 gives PointCIM. A reading of 2800 fails the ≤ 2500 test and
                // gets PointQ1. A reading of exactly 1000 goes to PointDD.
                case MeasurementFunction.MeasureFlexClampsCurrentAc:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue <= 5, PointAA },
                        { n => measurmentValue > 5 && measurmentValue <= 50, PointBB },
                        { n => measurmentValue > 50 && measurmentValue <= 600, PointCC },
                        { n => measurmentValue > 600 && measurmentValue <= 1000, PointDD },
                        { n => measurmentValue > 1000 && measurmentValue <= 2500, PointCIM },
                        { n => measurmentValue > 1000 && measurmentValue <= 3000, PointQ1 },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // The lower bound 100.0 / 2500 is 0.04, so a reading of 0.03 throws. A reading of
                // exactly 100 gives PointL, and 100.5 gives PointM. Readings of 1,000,000 or more
                // match nothing and throw.
                case MeasurementFunction.MeasurePower:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 100.0 / 2500 && measurmentValue <= 100, PointL },
                        { n => measurmentValue > 100 && measurmentValue < 1000, PointM },
                        { n => measurmentValue >= 1000 && measurmentValue < 10000, PointN },
                        { n => measurmentValue >= 10000 && measurmentValue < 100000, PointO },
                        { n => measurmentValue >= 100000 && measurmentValue < 1000000, PointO1 },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // The first test has no lower bound, so zero and negative readings get PointR. The
                // two middle entries both call PointAOO1, so every reading from 200 up to just
                // under 20000 gets the same row. From 20000 upward the lookup throws.
                case MeasurementFunction.MeasureContinousResistance:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue < 200, PointR },
                        { n => measurmentValue >= 200 && measurmentValue < 2000, PointAOO1 },
                        { n => measurmentValue >= 2000 && measurmentValue < 20000, PointAOO1 },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // A reading of 1900 gives PointS and 1900.1 gives PointR1. Negative readings also
                // pass the first test. Readings above 19900 throw.
                case MeasurementFunction.MeasureResistance:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue <= 1900, PointS },
                        { n => measurmentValue > 1900 && measurmentValue <= 19900, PointR1 },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }

                // The three two-pole impedance functions share one table. A reading of 0.023 or of
                // 23 gives PointSRes, and 23.01 gives PointT. Readings below 0.023 or above 2000
                // throw.
                case MeasurementFunction.MeasureImpedanceLoopLN2P:
                case MeasurementFunction.MeasureImpedanceLoopLPE2P:
                case MeasurementFunction.MeasureImpedanceLoopLL2P:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 0.0230 && measurmentValue <= 23.00, PointSRes },
                        { n => measurmentValue > 23.00 && measurmentValue <= 230.0, PointT },
                        { n => measurmentValue > 230.0 && measurmentValue <= 2000.0, PointAOO1 },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }

                // Every reading from 0.23 to 2000 gives PointAOO1. Anything outside that band,
                // including zero, throws.
                case MeasurementFunction.MeasureResistanceLoopLN2P:
                case MeasurementFunction.MeasureResistanceLoopLPE2P:
                case MeasurementFunction.MeasureResistanceLoopLL2P:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 0.23 && measurmentValue <= 2000, PointAOO1 },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }

                // Reactance readings from 0.23 to 2000 all give PointU. Readings outside that band
                // throw.
                case MeasurementFunction.MeasureReactanceLoopLN2P:
                case MeasurementFunction.MeasureReactanceLoopLPE2P:
                case MeasurementFunction.MeasureReactanceLoopLL2P:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 0.23 && measurmentValue <= 2000, PointU },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // A current of 10 gives a resistance of 40. The current lookup picks PointW2,
                // because 10 ≤ 25000. The resistance lookup then rejects 40 in the first three
                // entries and accepts it in 19 to 199, so PointAOO1 is returned. A current of 1
                // gives 400, which falls to PointAI.
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLL2P:
                {
                    // The loop resistance is derived from a fixed 400 over the current. For
                    // example, 1000 gives 0.4, which selects PointV0. A current of 0 gives
                    // positive infinity, which matches only the last entry (200 and above). A
                    // negative current gives a negative resistance that nothing matches, so First
                    // throws.
                    calculatedResistance = 400 / measurmentValue;
                    // Every non-NaN current passes one of these tests, negatives included through
                    // ≤ 25000. Only a NaN current throws at this step.
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue <= 25000, PointW2 },
                        { n => measurmentValue > 25000 && measurmentValue <= 250000, PointM0 },
                        { n => measurmentValue > 250000, PointL0 },
                    }.First(n => n.Key(measurmentValue)).Value();
                    // This lookup runs after the current-based one and overwrites all three
                    // values, so the current-based selection never reaches the result. It still
                    // has to match, or First throws first.
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => calculatedResistance > 0 && calculatedResistance <= 23, PointV0 },
                        { n => calculatedResistance >= 0.23 && calculatedResistance <= 1.9, PointSRes },
                        { n => calculatedResistance >= 1.5 && calculatedResistance <= 19.9, PointU },
                        { n => calculatedResistance >= 19.0 && calculatedResistance <= 199, PointAOO1 },
                        { n => calculatedResistance >= 150.0 && calculatedResistance <= 1999, PointAI },
                        { n => calculatedResistance >= 200, PointAI },
                    }.First(n => n.Key(calculatedResistance)).Value();
                    break;
                }
                // A current of 5 gives 230 / 5 = 46, which lands in 19 to 199 and returns
                // PointAOO1. A current of 0.5 gives 460, which returns PointAI. A current of 10
                // gives exactly 23, which still passes the first test (≤ 23) and returns PointV0.
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLN2P:
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLPE2P:
                {
                    // The same derivation uses 230 instead of 400. For example, a current of 1000
                    // gives 0.23, which matches PointV0. A current of 1100 gives about 0.209,
                    // which also matches PointV0.
                    calculatedResistance = 230 / measurmentValue;
                    // A current of 30000 picks PointM0 here. Its resistance of about 0.00767 then
                    // picks PointV0, which is the row returned.
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue <= 25000, PointW2 },
                        { n => measurmentValue > 25000 && measurmentValue <= 250000, PointM0 },
                        { n => measurmentValue > 250000, PointL0 },
                    }.First(n => n.Key(measurmentValue)).Value();
                    // This overwrites the values chosen from the current, and it must match or
                    // First throws.
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => calculatedResistance > 0 && calculatedResistance <= 23, PointV0 },
                        { n => calculatedResistance >= 0.23 && calculatedResistance <= 1.9, PointSRes },
                        { n => calculatedResistance >= 1.5 && calculatedResistance <= 19.9, PointU },
                        { n => calculatedResistance >= 19.0 && calculatedResistance <= 199, PointAOO1 },
                        { n => calculatedResistance >= 150.0 && calculatedResistance <= 1999, PointAI },
                        { n => calculatedResistance >= 200, PointAI },
                    }.First(n => n.Key(calculatedResistance)).Value();
                    break;
                }

                // This case holds its own copy of both tables. Editing the two-pole copies leaves
                // this one unchanged. A current of 2 gives 115, which returns PointAOO1.
                case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLPERCD:
                {
                    // The resistance is 230 over the current, as in the two-pole line-neutral and
                    // line-protective-earth cases. The second lookup below decides the returned
                    // values.
                    calculatedResistance = 230 / measurmentValue;
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue <= 25000, PointW2 },
                        { n => measurmentValue > 25000 && measurmentValue <= 250000, PointM0 },
                        { n => measurmentValue > 250000, PointL0 },
                    }.First(n => n.Key(measurmentValue)).Value();
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => calculatedResistance > 0 && calculatedResistance <= 23, PointV0 },
                        { n => calculatedResistance >= 0.23 && calculatedResistance <= 1.9, PointSRes },
                        { n => calculatedResistance >= 1.5 && calculatedResistance <= 19.9, PointU },
                        { n => calculatedResistance >= 19.0 && calculatedResistance <= 199, PointAOO1 },
                        { n => calculatedResistance >= 150.0 && calculatedResistance <= 1999, PointAI },
                        { n => calculatedResistance >= 200, PointAI },
                    }.First(n => n.Key(calculatedResistance)).Value();
                    break;
                }

                // A reading of 10 passes the first test and gets PointSRes. A reading of 50 fails
                // the first two tests and gets PointAOO1 from the third. Readings below 0.23 or
                // above 199 throw.
                case MeasurementFunction.MeasureImpedanceLoopLPERCD:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 0.23 && measurmentValue <= 23.00, PointSRes },
                        { n => measurmentValue >= 1.5 && measurmentValue <= 19.9, PointU },
                        { n => measurmentValue >= 19.0 && measurmentValue <= 199, PointAOO1 },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }

                // Both the resistance and reactance functions return PointU for any reading from
                // 0.23 to 1999 and throw outside it.
                case MeasurementFunction.MeasureResistanceLoopLPERCD:
                case MeasurementFunction.MeasureReactanceLoopLPERCD:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 0.23 && measurmentValue <= 1999, PointU },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }

                // A reading of 25 matches the first entry (up to 30) before the second (from 20),
                // so it gets PointSRes. A reading of 600 matches the second entry before the
                // third, and 5000 gets PointS3. Readings below 0.01 throw.
                case MeasurementFunction.MeasureRe4p:
                case MeasurementFunction.MeasureRe3p:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 0.01 && measurmentValue <= 30, PointSRes },
                        { n => measurmentValue >= 20 && measurmentValue <= 600, PointS2 },
                        { n => measurmentValue >= 600 && measurmentValue <= 2000, PointS2 },
                        { n => measurmentValue > 2000, PointS3 },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // The second lookup's bounds work out to 0.021 to 6.3 for PointD, 0.21 to 63 for
                // PointE, 2.1 to 630 for PointF and 21 to 900 for PointAD. A reading of 5 gives
                // PointD, 50 gives PointE and 700 gives PointAD. A reading of 1000 passes the
                // first lookup (resistance ≈ 159) but then exceeds 900 and throws.
                case MeasurementFunction.MeasureSoilResistivity:
                {
                    // Resistance is taken as the reading divided by 2π. For example, a reading of
                    // 100 gives about 15.92, which the first entry below matches (up to 19.9)
                    // before the second (15 to 199) is tried.
                    var resistance = measurmentValue / (2 * Math.PI);
                    // Any resistance up to 19.9 passes the first entry, zero and negatives
                    // included. The later entries cover everything above, so only NaN fails this
                    // lookup. Negative readings pass here and then fail the second lookup.
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => resistance <= 19.9, PointAOO1 },
                        { n => resistance >= 15 && resistance <= 199, PointR1 },
                        { n => resistance >= 150 && resistance <= 1500, PointS },
                        { n => resistance > 1500, PointS3 },
                    }.First(n => n.Key(resistance)).Value();
                    // This second lookup assigns error, resolution and range again, so its values
                    // are the ones returned. The first lookup must still find a match, or First
                    // throws before this runs.
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 0.12 * 3.5 * 0.1 / 2 && measurmentValue <= 1.8 * 3.5, PointD },
                        { n => measurmentValue >= 0.12 * 3.5 / 2 && measurmentValue <= 1.8 * 35, PointE },
                        { n => measurmentValue >= 0.12 * 35 / 2 && measurmentValue <= 1.8 * 350, PointF },
                        { n => measurmentValue >= 0.12 * 350 / 2 && measurmentValue <= 1.8 * 500, PointAD },
                    }.First(n => n.Key(measurmentValue)).Value();
                    // The intrinsic error is scaled back by 2π to match the resistivity reading.
                    // With PointF, 0.1 becomes about 0.628.
                    error = 2 * Math.PI * error;
                    break;
                }
                // Readings from 0.01 to 30 get PointH, so their SigmaWw is zero. Readings above 30
                // up to 600 get PointT, and above 600 up to 2000 get PointAOO1. Readings above
                // 2000 get PointS3, and readings below 0.01 throw.
                case MeasurementFunction.MeasureRe3pWithClamps:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 0.01 && measurmentValue <= 30, PointH },
                        { n => measurmentValue >= 20 && measurmentValue <= 600, PointT },
                        { n => measurmentValue >= 600 && measurmentValue <= 2000, PointAOO1 },
                        { n => measurmentValue > 2000, PointS3 },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // The bands match the clamp three-pole table, but there is no entry above 2000, so
                // a reading of 2500 throws here.
                case MeasurementFunction.MeasureRe2Clamps:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 0.01 && measurmentValue <= 30, PointH1 },
                        { n => measurmentValue >= 20 && measurmentValue <= 600, PointT },
                        { n => measurmentValue >= 600 && measurmentValue <= 2000, PointAOO1 },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // Any reading of 40 or more is accepted with no upper limit. A reading of 39.9
                // throws.
                case MeasurementFunction.MeasureReRCD_10mA:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 40, ERCD_10_mA },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // The same threshold of 40 applies, and ERCD_30_mA holds the same triple as the 10
                // mA row.
                case MeasurementFunction.MeasureReRCD_30mA:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 40, ERCD_30_mA },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // The same threshold of 40 applies, and the row matches the other two residual
                // current earth rows.
                case MeasurementFunction.MeasureReRCD_100mA:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 40, ERCD_100_mA },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // A reading of 15 fails the first test (below 20) and gets RISO2. A reading of
                // 5000 gets RISO1A from the first entry, 15000 gets RISO1A from the third, and
                // 50000 gets RISO7. A reading of 19950 matches no entry and throws, as does
                // anything below 2.
                case MeasurementFunction.MeasureIsulationResistance:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 20 && measurmentValue <= 9900, RISO1A },
                        { n => measurmentValue >= 2 && measurmentValue <= 99.9, RISO2 },
                        { n => measurmentValue >= 200 && measurmentValue <= 19900, RISO1A },
                        { n => measurmentValue >= 2000 && measurmentValue <= 19000, RISO3 },
                        { n => measurmentValue >= 20000 && measurmentValue <= 199000, RISO7 },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // A reading of 99.95 falls between the two bands and throws, as does anything
                // below 0.1 or above 1500.
                case MeasurementFunction.MeasureTouchVoltage:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 0.1 && measurmentValue <= 99.9, PointAPr1 },
                        { n => measurmentValue >= 100 && measurmentValue <= 1500, PointCIM },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // A reading of 150 passes the first test and gets PointH. A reading of 5000 gets
                // PointZ03, and 20000 gets PointAH. Readings below 2.5 or above 40000 throw.
                case MeasurementFunction.MeasureEarthResistanceElectrodeRhRs10kReRs0:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 2.5 && measurmentValue <= 200, PointH },
                        { n => measurmentValue >= 20 && measurmentValue <= 10000, PointZ03 },
                        { n => measurmentValue >= 100 && measurmentValue <= 40000, PointAH },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // A reading of 25 gets PointH1, 100 gets PointZ02 and 1000 gets PointAH. The last
                // entry has no upper bound.
                case MeasurementFunction.MeasureEarthResistanceElectrodeRhRs500ReRs0:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 0.01 && measurmentValue <= 30, PointH1 },
                        { n => measurmentValue >= 20 && measurmentValue <= 600, PointZ02 },
                        { n => measurmentValue > 600, PointAH },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // The test is strict, so a reading of exactly 40 throws and 40.1 gets PointAN.
                case MeasurementFunction.MeasureRCDBreakTime:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue > 40, PointAN },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // Zero and negative readings throw. A reading of 300 gets PointPPR, 300.1 gets
                // PointBL, and anything above 1000 throws.
                case MeasurementFunction.MeasureVoltageAc:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue > 0 && measurmentValue <= 300, PointPPR },
                        { n => measurmentValue > 300 && measurmentValue <= 1000, PointBL },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // The lower bound is exclusive, so 10 throws and 50 gets PointAL. Readings above
                // 2000 throw.
                case MeasurementFunction.MeasureFrequency:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue > 10 && measurmentValue <= 2000, PointAL },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // The bands are the same as for AC voltage, but readings above 300 get PointQ1Ac
                // instead of PointBL.
                case MeasurementFunction.MeasureVoltageDcPq:
                case MeasurementFunction.MeasureVoltageAcPq:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue > 0 && measurmentValue <= 300, PointPPR },
                        { n => measurmentValue > 300 && measurmentValue <= 1000, PointQ1Ac },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // The bands are the same as for MeasureFrequency, but the row is PointAK.
                case MeasurementFunction.MeasureFrequencyPq:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue > 10 && measurmentValue <= 2000, PointAK },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // Negative readings pass ≤ 0.5 and get PointK. A reading of 3 gets PointP.
                // Readings above 2500 throw.
                case MeasurementFunction.MeasureHardClampsC4Voltage:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue <= 0.5, PointK },
                        { n => measurmentValue > 0.5 && measurmentValue <= 5, PointP },
                        { n => measurmentValue > 5 && measurmentValue <= 50, PointAC },
                        { n => measurmentValue > 50 && measurmentValue <= 2500, PointCIM },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // A reading of 0.001 is below 0.005 and throws. A reading of exactly 0.05 fails
                // the strict < 0.050 test and gets PointI. A reading of 700 gets PointL, and
                // anything above 1000 throws.
                case MeasurementFunction.MeasureCurrentHardClampsC4:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 0.005 && measurmentValue < 0.050, PointAE },
                        { n => measurmentValue >= 0.05 && measurmentValue <= 5, PointI },
                        { n => measurmentValue > 5 && measurmentValue <= 50, PointJ },
                        { n => measurmentValue > 50 && measurmentValue <= 600, PointJ },
                        { n => measurmentValue > 600 && measurmentValue <= 1000, PointL },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // Negative readings pass ≤ 0.5 and get PointI1. Readings above 50 throw.
                case MeasurementFunction.MeasureAcHardClampsC5Voltage:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue <= 0.5, PointI1 },
                        { n => measurmentValue > 0.5 && measurmentValue <= 5, PointO },
                        { n => measurmentValue > 5 && measurmentValue <= 50, PointO1 },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // Readings below 0.05, negatives included, get PointAE. All other readings get
                // PointJ. Only NaN throws here.
                case MeasurementFunction.MeasureAcCurrentHardClampsC5:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue < 0.050, PointAE },
                        { n => measurmentValue >= 0.05 && measurmentValue <= 5, PointJ },
                        { n => measurmentValue > 5, PointJ },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // The bands are the same as the AC C5 voltage table, but readings up to 0.5 get
                // PointAF.
                case MeasurementFunction.MeasureDcHardClampsC5Voltage:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue <= 0.5, PointAF },
                        { n => measurmentValue > 0.5 && measurmentValue <= 5, PointO },
                        { n => measurmentValue > 5 && measurmentValue <= 50, PointO1 },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // There is no entry below 0.05, so unlike the AC C5 current table, small readings
                // throw. Readings above 600 also throw.
                case MeasurementFunction.MeasureDcCurrentHardClampsC5:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 0.05 && measurmentValue <= 5, PointV },
                        { n => measurmentValue > 5 && measurmentValue <= 50, PointW },
                        { n => measurmentValue > 50 && measurmentValue <= 600, PointX },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }

                // All three entries set the same triple, so every reading from 0.05 to 600 returns
                // the same result. Readings outside that band throw.
                case MeasurementFunction.MeasureCurrentHardClampsC6:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 0.05 && measurmentValue <= 5, PointV1 },
                        { n => measurmentValue > 5 && measurmentValue <= 50, PointV2 },
                        { n => measurmentValue > 50 && measurmentValue <= 600, PointV2 },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }

                // A reading of 0.5 matches the first entry and gets PointAB. A reading of 5 gets
                // PointAE. Readings below 0.001 or above 30 throw.
                case MeasurementFunction.MeasureCurrentHardClampsC7:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 0.001 && measurmentValue <= 1, PointAB },
                        { n => measurmentValue >= 0.05 && measurmentValue <= 30, PointAE },
                        { n => measurmentValue >= 0.5 && measurmentValue <= 20, PointAF },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }

                // Readings below 5, negatives included, get PointAI. Shared boundaries go to the
                // earlier entry: 50 gets PointBB, 600 gets PointCC and 1000 gets PointDA0.
                // Readings above 3000 throw.
                case MeasurementFunction.MeasureFlexClampsFxVoltage:
                case MeasurementFunction.MeasureFlexClampsFxA6Voltage:
                case MeasurementFunction.MeasureFlexClampsFxA1Voltage:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue < 5, PointAI },
                        { n => measurmentValue >= 5 && measurmentValue <= 50, PointBB },
                        { n => measurmentValue >= 50 && measurmentValue <= 600, PointCC },
                        { n => measurmentValue >= 600 && measurmentValue <= 1000, PointDA0 },
                        { n => measurmentValue >= 1000 && measurmentValue <= 3000, PointZg },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // Shared boundaries go to the earlier entry: 1 gets PointZe, 5 gets PointZf, 50
                // gets PointZh and 600 gets PointZi. Readings below 0.05 or above 3000 throw.
                case MeasurementFunction.MeasureCurrentFlexClampsFx:
                case MeasurementFunction.MeasureCurrentFlexClampsFxA6:
                case MeasurementFunction.MeasureCurrentFlexClampsFxA1:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 0.05 && measurmentValue <= 1, PointZe },
                        { n => measurmentValue >= 1 && measurmentValue <= 5, PointZf },
                        { n => measurmentValue >= 5 && measurmentValue <= 50, PointZh },
                        { n => measurmentValue >= 50 && measurmentValue <= 600, PointZi },
                        { n => measurmentValue >= 600 && measurmentValue <= 3000, PointZk },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // Only readings from 0.05 to 5 are accepted, and all of them get PointGU.
                case MeasurementFunction.MeasureCurrentDCPV:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue >= 0.05 && measurmentValue <= 5, PointGU },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // A reading of 1200 gets PointQ1. Readings above 1500, zero and negative readings
                // throw.
                case MeasurementFunction.MeasureVoltageDCPV:
                {
                    new Dictionary<Func<double, bool>, Action>
                    {
                        { n => measurmentValue > 0 && measurmentValue <= 300, PointPPR },
                        { n => measurmentValue > 300 && measurmentValue <= 1500, PointQ1 },
                    }.First(n => n.Key(measurmentValue)).Value();
                    break;
                }
                // Functions not listed above have no table and throw NotImplementedException.
                default:
                    // The exception is raised before any result is built, so the caller gets no
                    // partial values, and it carries no message beyond its type.
                    throw new NotImplementedException();
            }

            // SigmaWx treats the resolution as a rectangular distribution of half-width
            // resolution/2. For example, 0.01 gives 0.005 / 1.732 ≈ 0.002887.
            measurementsSigmaWxSigmaXf.Add(new UncertaintyOfMeasurementResult
            {
                SigmaWx              = double.IsNaN(resolution) ? double.NaN : (resolution / 2) / Math.Sqrt(3),
                SigmaWw              = error / Math.Sqrt(3),
                Range                = range,
                ResolutionOnRange    = resolution,
                IntrinsicError       = error,
            });
            // The list has just the single entry added above, so Last returns that entry.
            return measurementsSigmaWxSigmaXf.Last();
        }
    }
}
