/*
 * Maps a measurement function and a measured value to uncertainty figures for several instrument
 * and clamp setups, as static members of a partial class. PqmUncertaintyCalc and
 * PqmUncertaintyCalcForClampsIT25M switch on the MeasurementFunction and fill a (Resolution,
 * Error, ErrorUnit) tuple. In that tuple Resolution is a range bound divided by 327675 and
 * ErrorUnit scales Error by the value. The two clamp methods and PqmUncertaintyAcDcVoltageIT25M
 * instead build a dictionary from range tests to actions, run the first entry whose test accepts
 * the value, and return only the error that action wrote into a captured local. Many branches add
 * a multiple of PqmUncertaintyForNominalCurrentForClamps for the same function, or call
 * PqmUncertaintyAcDcVoltage, so the methods feed one another, and none of them keeps state between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices
{
  public static partial class UncertaintyOfMeasurement
  {
    #region Calculate UncertaintyOfMeasurement

    /// <summary>
    /// Calculate uncertainty based on input measurment parameters
    /// </summary>
    /// <param name="measurementFunction">measurment function</param>
    /// <param name="measurmentValue">measured value</param>
    /// <returns>Instrument Resolution, Error [%], Error [unit], (Instrument Resolution = 2 LSB), (Error [unit] = Error [%] / 100 * Measured Value) </returns>
    public static (double Resolution, double Error, double ErrorUnit) PqmUncertaintyCalc(MeasurementFunction measurementFunction, double measurmentValue)
    {
      (double Resolution, double Error, double ErrorUnit) output = new(0, 0, 0);

      // Each function is matched by its own case label. A function that no case lists skips the
      // switch, and the method returns the zeroed tuple from above, so callers get 0 for all three
      // parts rather than an exception.
      switch (measurementFunction)
      {
        #region AC, DC voltage

        // The four voltage functions ending in Under150 share one block. Every range below follows
        // the same pattern: grouped case labels, one block per range, and its own return.
        case MeasurementFunction.ACovertageTRmsRangeUnder150:
        case MeasurementFunction.BCovertageTRmsRangeUnder150:
        case MeasurementFunction.CCovertageTRmsRangeUnder150:
        case MeasurementFunction.NCovertageTRmsRangeUnder150:
        {
          // Resolution is the range bound over 327675, here 10.0 / 327675 ≈ 0.0000305. It depends
          // only on the case, never on measurmentValue.
          output.Resolution = 10.0 / 327675;
          // Error is in percent: 0.5 %, plus a fixed 0.1 / 69 term, plus a further 0.1 / 69 / 128
          // term, for any value: 0.5 + 0.001449 + 0.0000113 ≈ 0.50146.
          output.Error = 0.5 + 0.1 / 69.0 + 0.1 / 69.0 / 128.0;
          // This turns the percent into the measured unit, so ErrorUnit grows in step with the
          // value. For 100: 0.50146 / 100 * 100 ≈ 0.50146; for 10: 0.50146 / 100 * 10 ≈ 0.050146.
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          // Each block returns the filled tuple at once. This also satisfies the C# rule that a
          // case section may not fall through into the next label.
          return output;
        }
        // The under-345 and under-600 blocks are identical. Their bound of 100 gives Resolution ≈
        // 0.000305, and Error drops the /128 term used for under-150, giving 0.5 + 0.1 / 69 ≈
        // 0.50145 %.
        case MeasurementFunction.ACovertageTRmsRangeUnder345:
        case MeasurementFunction.BCovertageTRmsRangeUnder345:
        case MeasurementFunction.CCovertageTRmsRangeUnder345:
        case MeasurementFunction.NCovertageTRmsRangeUnder345:
        {
          output.Resolution = 100.0 / 327675;
          output.Error = 0.5 + 0.1 / 69.0; ;
          // As in every block of this method, ErrorUnit scales linearly with the value: for 300,
          // 0.50145 / 100 * 300 ≈ 1.504.
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        // Same numbers as the under-345 block; only the case labels differ.
        case MeasurementFunction.ACovertageTRmsRangeUnder600:
        case MeasurementFunction.BCovertageTRmsRangeUnder600:
        case MeasurementFunction.CCovertageTRmsRangeUnder600:
        case MeasurementFunction.NCovertageTRmsRangeUnder600:
        {
          output.Resolution = 100.0 / 327675;
          output.Error = 0.5 + 0.1 / 69.0; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        case MeasurementFunction.ACovertageTRmsRangeUnder1500:
        case MeasurementFunction.BCovertageTRmsRangeUnder1500:
        case MeasurementFunction.CCovertageTRmsRangeUnder1500:
        case MeasurementFunction.NCovertageTRmsRangeUnder1500:
        {
          // For a value of 1000: Error = 0.5 + 0.00145 ≈ 0.50145 %, and ErrorUnit ≈ 5.0014.
          output.Resolution = 1000.0 / 327675;
          output.Error = 0.5 + 0.1 / 69.0; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }

        #endregion

        #region AC DC Normal current
        // The nominal-current functions with C in their names, plus NCurrentTRmsRangeUnder10, keep
        // the 0.5 % base and start at the 10 bound. The extra term for this lowest range is 0.2 /
        // 69 / 128, twice the one used for under-150 voltage.
        case MeasurementFunction.ACNominalCurrentTRmsRange10mVPerA500mVPerAOrRogowskiCoil:
        case MeasurementFunction.BCNominalCurrentTRmsRange10mVPerA500mVPerAOrRogowskiCoil:
        case MeasurementFunction.NCurrentTRmsRangeUnder10:
        {
          output.Resolution = 10.0 / 327675;
          // 0.5 + 0.0014493 + 0.0000226 ≈ 0.50147 %, so a value of 8 gives an ErrorUnit of ≈
          // 0.0401.
          output.Error = 0.5 + 0.1 / 69.0 + 0.2 / 69.0 / 128.0; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        // From here the bound steps through 100, 1000, 3000 and 6000, following the mV/A range in
        // the name. Error stays at 0.5 + 0.1 / 69 ≈ 0.50145 % for each of them, so only Resolution
        // changes.
        case MeasurementFunction.ACNominalCurrentTRmsRange100mVPerA500mVPerAOrRogowskiCoil:
        case MeasurementFunction.BCNominalCurrentTRmsRange100mVPerA500mVPerAOrRogowskiCoil:
        {
          output.Resolution = 100.0 / 327675;
          output.Error = 0.5 + 0.1 / 69.0; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        case MeasurementFunction.ACNominalCurrentTRmsRange1000mVPerA500mVPerAOrRogowskiCoil:
        case MeasurementFunction.BCNominalCurrentTRmsRange1000mVPerA500mVPerAOrRogowskiCoil:
        {
          output.Resolution = 1000.0 / 327675;
          output.Error = 0.5 + 0.1 / 69.0; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        // For the 3000 range, Resolution is 3000 / 327675 ≈ 0.009155.
        case MeasurementFunction.ACNominalCurrentTRmsRange3000mVPerA500mVPerAOrRogowskiCoil:
        case MeasurementFunction.BCNominalCurrentTRmsRange3000mVPerA500mVPerAOrRogowskiCoil:
        {
          output.Resolution = 3000.0 / 327675;
          output.Error = 0.5 + 0.1 / 69.0; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        // The 6000 range gives Resolution ≈ 0.01831, the largest in this method. For a value of
        // 5000, ErrorUnit ≈ 0.50145 / 100 * 5000 ≈ 25.07.
        case MeasurementFunction.ACNominalCurrentTRmsRange6000mVPerA500mVPerAOrRogowskiCoil:
        case MeasurementFunction.BCNominalCurrentTRmsRange6000mVPerA500mVPerAOrRogowskiCoil:
        {
          output.Resolution = 6000.0 / 327675;
          output.Error = 0.5 + 0.1 / 69.0; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }

        #region TRms

        // The TRms cases without the C in their names use 1 %, double the 0.5 % used by the cases
        // above.
        case MeasurementFunction.ANominalCurrentTRmsRange10mVPerA:
        case MeasurementFunction.BNominalCurrentTRmsRange10mVPerA:
        {
          output.Resolution = 10.0 / 327675;
          // For a value of 10: 1 + 0.00145 + 0.0000226 ≈ 1.00147 %, and ErrorUnit ≈ 0.100147.
          output.Error = 1 + 0.1 / 69.0 + 0.2 / 69.0 / 128.0; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        // These blocks mirror the C cases above with the same bounds and resolutions, but start
        // from a 1 % base: 1 + 0.1 / 69 ≈ 1.00145 %.
        case MeasurementFunction.ANominalCurrentTRmsRange100mVPerA:
        case MeasurementFunction.BNominalCurrentTRmsRange100mVPerA:
        {
          output.Resolution = 100.0 / 327675;
          output.Error = 1 + 0.1 / 69.0; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        case MeasurementFunction.ANominalCurrentTRmsRange1000mVPerA:
        case MeasurementFunction.BNominalCurrentTRmsRange1000mVPerA:
        {
          output.Resolution = 1000.0 / 327675;
          output.Error = 1 + 0.1 / 69.0; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        case MeasurementFunction.ANominalCurrentTRmsRange3000mVPerA:
        case MeasurementFunction.BNominalCurrentTRmsRange3000mVPerA:
        {
          output.Resolution = 3000.0 / 327675;
          output.Error = 1 + 0.1 / 69.0; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        case MeasurementFunction.ANominalCurrentTRmsRange6000mVPerA:
        case MeasurementFunction.BNominalCurrentTRmsRange6000mVPerA:
        {
          output.Resolution = 6000.0 / 327675;
          // For a value of 2000, ErrorUnit ≈ 1.00145 / 100 * 2000 ≈ 20.03.
          output.Error = 1 + 0.1 / 69.0; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }

        #endregion
        #endregion

        #region AC DC Nominal Current for PQ Box 150

        // This group uses a flat 1 % with no 1/69 term, so Error does not vary with the range. For
        // a value of 7, ErrorUnit is 0.07.
        case MeasurementFunction.ACNominalCurrentTRmsRangeUnder10:
        case MeasurementFunction.BCNominalCurrentTRmsRangeUnder10:
        case MeasurementFunction.NNominalCurreentTRmsRange10:
        {
          output.Resolution = 10.0 / 327675;
          output.Error = 1;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        // Ten labels, with ranges from 50 to 1200 in their names, share one block. It gives the
        // same Resolution and Error as the under-10 block above.
        case MeasurementFunction.ACNominalCurrentTRmsRangeUnder200:
        case MeasurementFunction.BCNominalCurrentTRmsRangeUnder200:
        case MeasurementFunction.ACNominalCurrentTRmsRangeUnder1000:
        case MeasurementFunction.BCNominalCurrentTRmsRangeUnder1000:
        case MeasurementFunction.ACNominalCurrentTRmsRangeUnder1200:
        case MeasurementFunction.BCNominalCurrentTRmsRangeUnder1200:
        case MeasurementFunction.NNominalCurreentTRmsRange50:
        case MeasurementFunction.NNominalCurreentTRmsRange200:
        case MeasurementFunction.NNominalCurreentTRmsRange1000:
        case MeasurementFunction.NNominalCurreentTRmsRange1200:
        {
          // 1l is a long literal, and multiplying it by 10.0 yields the double 10.0. This
          // therefore equals 10.0 / 327675 ≈ 0.0000305.
          output.Resolution = 1l * 10.0 / 327675;
          output.Error = 1;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }

        #endregion

        #region AC DC Nominal Current for PQ Box 200

        // In this Pq200 group, the under-10 and under-100 blocks give 1 % and the larger ranges
        // below give 10 %. Every block takes Resolution from the 10 bound.
        case MeasurementFunction.ACNominalCurrentTRmsRangeUnder10Pq200:
        case MeasurementFunction.BCNominalCurrentTRmsRangeUnder10Pq200:
        case MeasurementFunction.NNominalCurreentTRmsRangeLow10Pq200:
        {
          output.Resolution = 10.0 / 327675;
          output.Error = 1;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        // Gives the same result as the Pq200 under-10 block, Resolution ≈ 0.0000305 and 1 %, under
        // separate labels.
        case MeasurementFunction.ACNominalCurrentTRmsRangeUnder100:
        case MeasurementFunction.BCNominalCurrentTRmsRangeUnder100:
        {
          output.Resolution = 10.0 / 327675;
          output.Error = 1;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        // NNominalCurreentTRmsRangeLow100Pq200Meidum shares this block with the A and B under-800
        // and under-1400 functions and the plain Low100Pq200 label.
        case MeasurementFunction.ACNominalCurrentTRmsRangeUnder800:
        case MeasurementFunction.BCNominalCurrentTRmsRangeUnder800:
        case MeasurementFunction.ACNominalCurrentTRmsRangeUnder1400:
        case MeasurementFunction.BCNominalCurrentTRmsRangeUnder1400:
        case MeasurementFunction.NNominalCurreentTRmsRangeLow100Pq200:
        case MeasurementFunction.NNominalCurreentTRmsRangeLow100Pq200Meidum:
        {
          output.Resolution = 10.0 / 327675;
          // Error is a flat 10 %. A value of 50 gives an ErrorUnit of 5.
          output.Error = 10; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }

        #endregion

        #region Normal vurrent 150

        case MeasurementFunction.ANominalCurrentTRmsRangeUnder10:
        case MeasurementFunction.BNominalCurrentTRmsRangeUnder10:
        case MeasurementFunction.NNormalCurrentUnder10:
        {
          output.Resolution = 10.0 / 327675;
          // Same shape as the 10 mV/A case, with 3 %: 3 + 0.00145 + 0.0000226 ≈ 3.00147 %.
          output.Error = (3 + 0.1 / 69.0) + 0.2 / 69.0 / 128.0; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        // The A/B nominal-current ranges step the base down as the range grows: 3 % up to 50, 1.5
        // % for 200, 0.75 % for 1000 and 0.5 % for 1200. Each also adds 0.1 / 69.
        case MeasurementFunction.ANominalCurrentTRmsRangeUnder50:
        case MeasurementFunction.BNominalCurrentTRmsRangeUnder50:
        {
          output.Resolution = 10.0 / 327675;
          // For a value of 40, this gives 3.00145 % and an ErrorUnit of ≈ 1.2006.
          output.Error = 3 + 0.1 / 69.0; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        case MeasurementFunction.ANominalCurrentTRmsRangeUnder200:
        case MeasurementFunction.BNominalCurrentTRmsRangeUnder200:
        {
          // The under-200 range moves to the 100 bound, giving Resolution ≈ 0.000305.
          output.Resolution = 100.0 / 327675;
          output.Error = 1.5 + 0.1 / 69.0; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        case MeasurementFunction.ANominalCurrentTRmsRangeUnder1000:
        case MeasurementFunction.BNominalCurrentTRmsRangeUnder1000:
        {
          output.Resolution = 1000.0 / 327675;
          // For a value of 800, this gives 0.75145 % and an ErrorUnit of ≈ 6.0116.
          output.Error = 0.75 + 0.1 / 69.0; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        case MeasurementFunction.ANominalCurrentTRmsRangeUnder1200:
        case MeasurementFunction.BNominalCurrentTRmsRangeUnder1200:
        {
          // The under-1200 range takes its Resolution from the 3000 bound (≈ 0.009155), not from
          // 1200.
          output.Resolution = 3000.0 / 327675;
          output.Error = 0.5 + 0.1 / 69.0; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }

        #endregion

        #region Nominal Current 200
        // The lowest Pq200 A/B/N range has a 1.5 % base plus 0.1 / 69 and 0.2 / 69 / 128, which is
        // ≈ 1.50147 %.
        case MeasurementFunction.ANominalCurrentTRmsRangeUnder100Pq200:
        case MeasurementFunction.BNominalCurrentTRmsRangeUnder100Pq200:
        case MeasurementFunction.NNormalCurrentUnder100Pq200:
        {
          output.Resolution = 10.0 / 327675;
          output.Error = (1.5 + 0.1 / 69.0) + 0.2 / 69.0 / 128.0; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        case MeasurementFunction.ANominalCurrentTRmsRangeUnder800:
        case MeasurementFunction.BNominalCurrentTRmsRangeUnder800:
        {
          output.Resolution = 10.0 / 327675;
          // The under-800 range keeps the 10 bound and a 1.5 % base without the /128 term, ≈
          // 1.50145 %. For a value of 600, ErrorUnit ≈ 9.0087.
          output.Error = 1.5 + 0.1 / 69.0; ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        case MeasurementFunction.ANominalCurrentTRmsRangeUnder1400:
        case MeasurementFunction.BNominalCurrentTRmsRangeUnder1400:
        {
          // The under-1400 range rises to 4 % and uses the 3000 bound for its resolution. A value
          // of 1000 gives ≈ 4.0014 % and an ErrorUnit of ≈ 40.01.
          output.Resolution = 3000.0 / 327675;
          output.Error = (4 + 0.1 / 69.0); ;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }

        #endregion
      }

      // Reached only when measurementFunction matches no case, because every block returns early.
      // At this point the tuple is still (0, 0, 0).
      return output;
    }

    #endregion

    #region Clamps

    #region IT_5N
    /// <summary>
    /// Returns an absolute error for a clamp. It tests measurmentValue against a chain of range
    /// bounds and runs the action of the matching entry. measurementFunction plays no part in
    /// picking the entry; it is only passed on to the nested calls. Those nested calls omit the
    /// value, so they run with the default of 0. Resolution is computed but not returned.
    /// </summary>
    public static double PqmUncertaintyForNominalCurrentForClamps(MeasurementFunction measurementFunction, double measurmentValue = 0)
    {
      // range, resolution and error are captured by the lambdas below. The tests write range, the
      // actions write resolution and error, and only error leaves the method.
      double range = 0;
      double resolution = 0;
      double error = 0;

      // A Dictionary keyed by delegates. Each lambda is its own method, so no two keys compare
      // equal even when their bounds match. The dictionary is only enumerated and never looked up
      // by key.
      var switcher = new Dictionary<Func<double, bool>, Action>()
      {
        #region IT-5N

        {
          x => x <= (range = 100),
            () =>
            {
              // For a value of 50: 50 * 0.5 / 100 + 0.02 = 0.27, plus twice the result of this
              // method for the same function at the default value 0.
              resolution = 1e-5;
              error = measurmentValue * 0.5 / 100 + 0.02 + (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 10),
            () =>
            {
              resolution = 1e-6;
              // Error here is only twice the nested result; it has no term in measurmentValue.
              error = (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 100),
            () =>
            {
              resolution = 1e-5;
              error = (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 1000),
            () =>
            {
              // Resolution grows tenfold with each larger bound, from 1e-6 for 10 up to 1e-2 for
              // 6000.
              resolution = 1e-4;
              error = (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 3_000),
            () =>
            {
              resolution = 1e-3;
              error = (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 6_000),
            () =>
            {
              resolution = 1e-2;
              error = (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        #endregion

        #region for function


        {
          x => x <= (range = 10) ,
            () =>
            {
              resolution = 1e-6;
              // The entries in this group add 1 % of the value. For 400 that is 4, plus twice the
              // nested result.
              error = measurmentValue * 1 / 100 + ( 2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 100) ,
            () =>
            {
              resolution = 1e-5;
              error = measurmentValue * 1 / 100 + (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 1_000) ,
            () =>
            {
              resolution = 1e-4;
              error = measurmentValue * 1 / 100 + (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 3_000) ,
            () =>
            {
              resolution = 1e-3;
              error = measurmentValue * 1 / 100 + (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 6_000) ,
            () =>
            {
              resolution = 1e-2;
              error = measurmentValue * 1 / 100 + (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        #endregion

        #region for range

        {
          x => x <= (range = 3_000) ,
            () =>
            {
              resolution = 1e-2;
              // Here the error is just 1 % of the value, with no nested call, so 2500 gives 25.
              error = measurmentValue * 1 / 100;
            }
        },

        {
          x => x <= (range = 70) ,
            () =>
            {
              resolution = 1e-3;
              // A fixed error of 0.05, whatever the value.
              error = .05;
            }
        },

        #endregion

        #region voltage

        {
          x => x <= (range = 150) ,
            () =>
            {
              resolution = 1e-5;
              // 0 * range is 0 for the finite bounds set here, so the test only asks whether the
              // value is negative. A negative value gives 0.5 % of itself, which is also negative:
              // -20 gives -0.1. Any other value gives 0.
              error = measurmentValue < 0 * range ? 0.005 * measurmentValue : 0 * measurmentValue;
            }
        },

        {
          x => x <= (range = 345) ,
            () =>
            {
              resolution = 1e-4;
              // Same expression as the 150 entry; only the bound and Resolution differ.
              error = measurmentValue < 0 * range ? 0.005 * measurmentValue : 0 * measurmentValue;
            }
        },

        {
          x => x <= (range = 600) ,
            () =>
            {
              resolution = 1e-4;
              error = measurmentValue < 0 * range ? 0.005 * measurmentValue : 0 * measurmentValue;
            }
        },

        {
          x => x <= (range = 1_500) ,
            () =>
            {
              resolution = 1e-3;
              error = measurmentValue < 0 * range ? 0.005 * measurmentValue : 0 * measurmentValue;
            }
        },

        #endregion

        #region current

        {
          x => x <= (range = 10) ,
            () =>
            {
              resolution = 1e-6;
              // The current entries use the same sign test with 0.15 %: -100 gives -0.15, and any
              // non-negative value gives 0.
              error = measurmentValue < 0 * range ? 0.0015 * measurmentValue : 0 * measurmentValue;
            }
        },

        {
          x => x <= (range = 50) ,
            () =>
            {
              resolution = 1e-6;
              error = measurmentValue < 0 * range ? 0.0015 * measurmentValue : 0 * measurmentValue;
            }
        },

        {
          x => x <= (range = 200) ,
            () =>
            {
              resolution = 1e-5;
              error = measurmentValue < 0 * range ? 0.0015 * measurmentValue : 0 * measurmentValue;
            }
        },

        {
          x => x <= (range = 1_000) ,
            () =>
            {
              resolution = 1e-4;
              error = measurmentValue < 0 * range ? 0.0015 * measurmentValue : 0 * measurmentValue;
            }
        },

        {
          x => x <= (range = 1_200) ,
            () =>
            {
              resolution = 1e-4;
              error = measurmentValue < 0 * range ? 0.0015 * measurmentValue : 0 * measurmentValue;
            }
        },

        #endregion
      };

      // First walks the entries in the dictionary's enumeration order and stops at the first test
      // that returns true, so that order decides between overlapping bounds. Each test it
      // evaluates also overwrites range. A value above 6000, or NaN, passes no test, and First
      // then throws InvalidOperationException.
      switcher.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
      // error holds whatever the chosen action wrote.
      return error;
    }
    #endregion

    #region IT-5M
    /// <summary>
    /// Uses the same dictionary scheme as the IT-5N method. Here the nested terms from
    /// PqmUncertaintyForNominalCurrentForClamps are weighted by 4 instead of 2, and the first
    /// entries delegate to PqmUncertaintyAcDcVoltage. measurmentValue has no default here, so
    /// callers must pass it.
    /// </summary>
    public static double PqmUncertaintyForNominalCurrentForClamps_5M(MeasurementFunction measurementFunction, double measurmentValue)
    {
      double range = 0;
      double resolution = 0;
      double error = 0;

      // Entries begin with the voltage bounds 150 to 1500, followed by current bounds from 0.1 to
      // 6000. The first entry in enumeration order whose test passes wins.
      var switcher = new Dictionary<Func<double, bool>, Action>()
      {
        #region voltage

        {
          x => x <= (range = 150) ,
            () =>
            {
              resolution = 1e-5;
              // The value returned by PqmUncertaintyAcDcVoltage becomes the error directly, with
              // no factor.
              error = PqmUncertaintyAcDcVoltage(measurmentValue);
            }
        },

        {
          x => x <= (range = 345) ,
            () =>
            {
              resolution = 1e-4;
              error = PqmUncertaintyAcDcVoltage(measurmentValue);
            }
        },

        {
          x => x <= (range = 600) ,
            () =>
            {
              resolution = 1e-4;
              error = PqmUncertaintyAcDcVoltage(measurmentValue);
            }
        },

        {
          x => x <= (range = 1_500) ,
            () =>
            {
              resolution = 1e-3;
              error = PqmUncertaintyAcDcVoltage(measurmentValue);
            }
        },

        #endregion

        #region for function

        {
          x => x <= (range = 10) ,
            () =>
            {
              resolution = 1e-6;
              // The error is four times the IT-5N result for the same function, which that method
              // computes with its default value of 0.
              error = (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 50) ,
            () =>
            {
              resolution = 1e-6;
              error = (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 200) ,
            () =>
            {
              resolution = 1e-5;
              error = (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 1_200) ,
            () =>
            {
              resolution = 1e-4;
              error = (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        #endregion

        #region function

        {
          x => x <= (range = 10) ,
            () =>
            {
              resolution = 1e-6;
              // For a value of 8: 8 * 3 / 100 + 0.1 = 0.34, plus four times the nested result.
              error = measurmentValue * 3 / 100 + 0.1 + (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 50) ,
            () =>
            {
              resolution = 1e-6;
              error = measurmentValue * 3 / 100 + (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 200) ,
            () =>
            {
              resolution = 1e-5;
              // 1.5 % of the value, so 180 gives 2.7 before the nested term.
              error = measurmentValue * 1.5 / 100 + (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 1_000) ,
            () =>
            {
              resolution = 1e-4;
              // 0.75 % of the value, so 900 gives 6.75 before the nested term.
              error = measurmentValue * .75 / 100 + (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 1_200) ,
            () =>
            {
              resolution = 1e-4;
              // 0.5 % of the value, so 1100 gives 5.5 before the nested term.
              error = measurmentValue * .5 / 100 + (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        #endregion

        #region for function


        {
          x => x <= (range = 100) ,
            () =>
            {
              resolution = 1e-6;
              error = (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 800) ,
            () =>
            {
              resolution = 1e-5;
              error = (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 1_000) ,
            () =>
            {
              resolution = 1e-4;
              error = (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        #endregion

        #region for function


        {
          x => x <= (range = 100) ,
            () =>
            {
              resolution = 1e-6;
              // 1.5 % plus a fixed 1, so 60 gives 0.9 + 1 = 1.9, then the nested term.
              error = measurmentValue * 1.5 / 100 + 1 + (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 800) ,
            () =>
            {
              resolution = 1e-5;
              // 2.5 % of the value, so 500 gives 12.5 before the nested term.
              error = measurmentValue * 2.5 / 100 + (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 1_000) ,
            () =>
            {
              resolution = 1e-4;
              // 4 % of the value, so 900 gives 36 before the nested term.
              error = measurmentValue * 4 / 100 + (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        #endregion

        #region for function


        {
          x => x <= (range = 100) ,
            () =>
            {
              resolution = 1e-6;
              error = (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 800) ,
            () =>
            {
              resolution = 1e-5;
              error = (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 1_400) ,
            () =>
            {
              resolution = 1e-4;
              error = (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        #endregion

        #region for function


        {
          x => x <= (range = 100) ,
            () =>
            {
              resolution = 1e-6;
              error = measurmentValue * 1.5 / 100 + 1 + (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 800) ,
            () =>
            {
              resolution = 1e-5;
              error = measurmentValue * 2.5 / 100 + (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 1_400) ,
            () =>
            {
              resolution = 1e-4;
              // Same 4 % as the under-1000 entry above, but the bound reaches 1400: 1300 gives 52.
              error = measurmentValue * 4 / 100 + (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        #endregion

        #region PQ BOX 150 200

        {
          x => x <= (range = .1) ,
            () =>
            {
              resolution = 1e-8;
              // The sub-unit bounds use finer resolutions, starting at 1e-8 for 0.1. For a value
              // of 0.05: 3 % is 0.0015, plus 1e-3 gives 0.0025.
              error = measurmentValue * 3 / 100 + 1e-3 + (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 1) ,
            () =>
            {
              resolution = 1e-7;
              // 2.5 % of 0.8 is 0.02.
              error = measurmentValue * 2.5 / 100 + (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 12) ,
            () =>
            {
              resolution = 1e-6;
              // 1 % of 12 is 0.12.
              error = measurmentValue * 1 / 100 + (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        #endregion

        #region PQ Box 150

        {
          x => x <= (range = 10) ,
            () =>
            {
              resolution = 1e-7;
              // Uses the same linear part as the first IT-5N entry, but with the nested term times
              // 4. For a value of 10: 0.05 + 0.02 = 0.07.
              error = measurmentValue * 0.5 / 100 + 0.02 + (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 50) ,
            () =>
            {
              resolution = 1e-6;
              error = measurmentValue * 0.5 / 100 + 0.02 + (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        {
          x => x <= (range = 100) ,
            () =>
            {
              resolution = 1e-5;
              error = measurmentValue * 0.5 / 100 + 0.02 + (4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
            }
        },

        #endregion

        #region Phase current Nominal Current 200

        {
          x => x <= (range = 10) ,
            () =>
            {
              resolution = 1e-6;
              // No term in the value here, only four times the nested result.
              error = 4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction));
            }
        },

        {
          x => x <= (range = 100) ,
            () =>
            {
              resolution = 1e-5;
              error = 4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction));
            }
        },

        {
          x => x <= (range = 1_000) ,
            () =>
            {
              resolution = 1e-4;
              error = 4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction));
            }
        },

        {
          x => x <= (range = 3_000) ,
            () =>
            {
              resolution = 1e-3;
              error = 4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction));
            }
        },

        {
          x => x <= (range = 6_000) ,
            () =>
            {
              resolution = 1e-2;
              error = 4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction));
            }
        },

        #endregion

        #region for function

        {
          x => x <= (range = 10) ,
            () =>
            {
              resolution = 1e-6;
              // 1 % of the value, so 5000 gives 50 before the nested term.
              error = measurmentValue * 1 / 100 + 4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction));
            }
        },

        {
          x => x <= (range = 100) ,
            () =>
            {
              resolution = 1e-5;
              error = measurmentValue * 1 / 100 + 4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction));
            }
        },

        {
          x => x <= (range = 1_000) ,
            () =>
            {
              resolution = 1e-4;
              error = measurmentValue * 1 / 100 + 4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction));
            }
        },

        {
          x => x <= (range = 3_000) ,
            () =>
            {
              resolution = 1e-3;
              error = measurmentValue * 1 / 100 + 4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction));
            }
        },

        {
          x => x <= (range = 6_000) ,
            () =>
            {
              resolution = 1e-2;
              error = measurmentValue * 1 / 100 + 4 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction));
            }
        },

        #endregion

        #region

        {
          x => x <= (range = 3_000) ,
            () =>
            {
              resolution = 1e-2;
              // Only 1 % of the value, with no nested call.
              error = measurmentValue * 1 / 100;
            }
        },

        {
          x => x <= (range = 70) ,
            () =>
            {
              resolution = 1e-2;
              // A fixed 0.05. This entry sets Resolution to 1e-2, whereas the matching IT-5N entry
              // uses 1e-3.
              error = .05;
            }
        },

        #endregion
      };

      // As in the IT-5N method, the first accepting test in enumeration order runs its action. A
      // value above 6000, or NaN, matches nothing, and First throws InvalidOperationException.
      switcher.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
      return error;
    }
    #endregion

    #region IT-25M

    /// <summary>
    /// Builds the (Resolution, Error, ErrorUnit) tuple for the IT-25M clamp by switching on the
    /// function, like PqmUncertaintyCalc. Here, though, most groups take Error from
    /// PqmUncertaintyAcDcVoltage or from PqmUncertaintyForNominalCurrentForClamps instead of fixed
    /// percentages. Unmatched functions return (0, 0, 0).
    /// </summary>
    public static (double Resolution, double Error, double ErrorUnit) PqmUncertaintyCalcForClampsIT25M(MeasurementFunction measurementFunction, double measurmentValue)
    {
      (double Resolution, double Error, double ErrorUnit) output = new(0, 0, 0);

      // The early blocks return at once, while later ones break to the shared return at the end.
      // Both paths hand back the same tuple.
      switch (measurementFunction)
      {
        #region AC, DC voltage

        case MeasurementFunction.ACovertageTRmsRangeUnder150:
        case MeasurementFunction.BCovertageTRmsRangeUnder150:
        case MeasurementFunction.CCovertageTRmsRangeUnder150:
        case MeasurementFunction.NCovertageTRmsRangeUnder150:
        {
          // Resolutions match PqmUncertaintyCalc's voltage ranges. Error is whatever
          // PqmUncertaintyAcDcVoltage returns for the value, and it is then scaled as a percent
          // into ErrorUnit.
          output.Resolution = 10.0 / 327675;
          output.Error = PqmUncertaintyAcDcVoltage(measurmentValue);
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        case MeasurementFunction.ACovertageTRmsRangeUnder345:
        case MeasurementFunction.BCovertageTRmsRangeUnder345:
        case MeasurementFunction.CCovertageTRmsRangeUnder345:
        case MeasurementFunction.NCovertageTRmsRangeUnder345:
        {
          output.Resolution = 100.0 / 327675;
          output.Error = PqmUncertaintyAcDcVoltage(measurmentValue);
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        case MeasurementFunction.ACovertageTRmsRangeUnder600:
        case MeasurementFunction.BCovertageTRmsRangeUnder600:
        case MeasurementFunction.CCovertageTRmsRangeUnder600:
        case MeasurementFunction.NCovertageTRmsRangeUnder600:
        {
          output.Resolution = 100.0 / 327675;
          output.Error = PqmUncertaintyAcDcVoltage(measurmentValue);
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }
        case MeasurementFunction.ACovertageTRmsRangeUnder1500:
        case MeasurementFunction.BCovertageTRmsRangeUnder1500:
        case MeasurementFunction.CCovertageTRmsRangeUnder1500:
        case MeasurementFunction.NCovertageTRmsRangeUnder1500:
        {
          output.Resolution = 1000.0 / 327675;
          output.Error = PqmUncertaintyAcDcVoltage(measurmentValue);
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;
        }

        #endregion

        #region ADC, Normal Current

        #region 1 % from value + 1e4

        case MeasurementFunction.ACNominalCurrentTRmsRange10mVPerA500mVPerAOrRogowskiCoil:
        case MeasurementFunction.BCNominalCurrentTRmsRange10mVPerA500mVPerAOrRogowskiCoil:
        case MeasurementFunction.NCurrentTRmsRangeUnder10:
          // This current range uses a bound of 1.0, ≈ 0.00000305, whereas the same labels in
          // PqmUncertaintyCalc use 10.0.
          output.Resolution = 1.0 / 327675;
          // Error is 1 % of the value plus twice the IT-5N result, and the next line treats that
          // sum as a percent of the value. For a value of 5: Error = 0.05 + 2c, and ErrorUnit =
          // (0.05 + 2c) / 100 * 5, where c is the nested result.
          output.Error = measurmentValue * 1 / 100 + (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;

        case MeasurementFunction.ACNominalCurrentTRmsRange100mVPerA500mVPerAOrRogowskiCoil:
        case MeasurementFunction.BCNominalCurrentTRmsRange100mVPerA500mVPerAOrRogowskiCoil:
          output.Resolution = 10.0 / 327675;
          output.Error = measurmentValue * 1 / 100 + (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;

        case MeasurementFunction.ACNominalCurrentTRmsRange1000mVPerA500mVPerAOrRogowskiCoil:
        case MeasurementFunction.BCNominalCurrentTRmsRange1000mVPerA500mVPerAOrRogowskiCoil:
          output.Resolution = 100.0 / 327675;
          output.Error = measurmentValue * 1 / 100 + (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;

        case MeasurementFunction.ACNominalCurrentTRmsRange3000mVPerA500mVPerAOrRogowskiCoil:
        case MeasurementFunction.BCNominalCurrentTRmsRange3000mVPerA500mVPerAOrRogowskiCoil:
          output.Resolution = 1000.0 / 327675;
          output.Error = measurmentValue * 1 / 100 + (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;

        case MeasurementFunction.ACNominalCurrentTRmsRange6000mVPerA500mVPerAOrRogowskiCoil:
        case MeasurementFunction.BCNominalCurrentTRmsRange6000mVPerA500mVPerAOrRogowskiCoil:
          // This range's Resolution is 10000 / 327675 ≈ 0.03052.
          output.Resolution = 10000.0 / 327675;
          output.Error = measurmentValue * 1 / 100 + (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;

        #endregion

        #endregion

        #region ADC. TRms NormalCurrentObjectModel

        case MeasurementFunction.ANominalCurrentTRmsRange10mVPerA:
        case MeasurementFunction.BNominalCurrentTRmsRange10mVPerA:
          // The non-C TRms functions get exactly the same formulas and resolutions as the C
          // current blocks above.
          output.Resolution = 1.0 / 327675;
          output.Error = measurmentValue * 1 / 100 + (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;

        case MeasurementFunction.ANominalCurrentTRmsRange100mVPerA:
        case MeasurementFunction.BNominalCurrentTRmsRange100mVPerA:
          output.Resolution = 10.0 / 327675;
          output.Error = measurmentValue * 1 / 100 + (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;

        case MeasurementFunction.ANominalCurrentTRmsRange1000mVPerA:
        case MeasurementFunction.BNominalCurrentTRmsRange1000mVPerA:
          output.Resolution = 100.0 / 327675;
          output.Error = measurmentValue * 1 / 100 + (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;

        case MeasurementFunction.ANominalCurrentTRmsRange3000mVPerA:
        case MeasurementFunction.BNominalCurrentTRmsRange3000mVPerA:
          output.Resolution = 1000.0 / 327675;
          output.Error = measurmentValue * 1 / 100 + (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;

        case MeasurementFunction.ANominalCurrentTRmsRange6000mVPerA:
        case MeasurementFunction.BNominalCurrentTRmsRange6000mVPerA:
          output.Resolution = 10000.0 / 327675;
          output.Error = measurmentValue * 1 / 100 + (2 * (PqmUncertaintyForNominalCurrentForClamps(measurementFunction)));
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          return output;

        #endregion

        #region AC DC Nominal Current for PQ Box 150

        case MeasurementFunction.ACNominalCurrentTRmsRangeUnder10:
        case MeasurementFunction.BCNominalCurrentTRmsRangeUnder10:
        case MeasurementFunction.NNominalCurreentTRmsRange10:
          output.Resolution = 10.0 / 327675;
          output.Error = 1;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          // break leads to the single return at the end of the method, which has the same effect
          // as the returns above.
          break;
        case MeasurementFunction.ACNominalCurrentTRmsRangeUnder200:
        case MeasurementFunction.BCNominalCurrentTRmsRangeUnder200:
        case MeasurementFunction.ACNominalCurrentTRmsRangeUnder1000:
        case MeasurementFunction.BCNominalCurrentTRmsRangeUnder1000:
        case MeasurementFunction.ACNominalCurrentTRmsRangeUnder1200:
        case MeasurementFunction.BCNominalCurrentTRmsRangeUnder1200:
        case MeasurementFunction.NNominalCurreentTRmsRange50:
        case MeasurementFunction.NNominalCurreentTRmsRange200:
        case MeasurementFunction.NNominalCurreentTRmsRange1000:
        case MeasurementFunction.NNominalCurreentTRmsRange1200:
          // 10.0 * 10 is 100, so Resolution ≈ 0.000305. Error is the IT-5N result alone, with no
          // factor.
          output.Resolution = 10.0 * 10 / 327675;
          output.Error = PqmUncertaintyForNominalCurrentForClamps(measurementFunction);
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          break;

        #endregion

        #region AC DC Nominal Current for PQ Box 200

        case MeasurementFunction.ACNominalCurrentTRmsRangeUnder10Pq200:
        case MeasurementFunction.BCNominalCurrentTRmsRangeUnder10Pq200:
        case MeasurementFunction.NNominalCurreentTRmsRangeLow10Pq200:
          output.Resolution = 10.0 / 327675;
          output.Error = 1;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          break;
        case MeasurementFunction.ACNominalCurrentTRmsRangeUnder100:
        case MeasurementFunction.BCNominalCurrentTRmsRangeUnder100:
          output.Resolution = 10.0 / 327675;
          // A flat 10 %. A value of 50 gives Error 10 and ErrorUnit 5.
          output.Error = 10;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          break;
        case MeasurementFunction.ACNominalCurrentTRmsRangeUnder800:
        case MeasurementFunction.BCNominalCurrentTRmsRangeUnder800:
        case MeasurementFunction.ACNominalCurrentTRmsRangeUnder1400:
        case MeasurementFunction.BCNominalCurrentTRmsRangeUnder1400:
        case MeasurementFunction.NNominalCurreentTRmsRangeLow100Pq200:
        case MeasurementFunction.NNominalCurreentTRmsRangeLow100Pq200Meidum:
          output.Resolution = 10.0 / 327675;
          // Same flat 10 % as the under-100 block just above; a value of 700 gives an ErrorUnit of
          // 70.
          output.Error = 10;
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          break;

        #endregion

        #region Normal vurrent 150

        case MeasurementFunction.ANominalCurrentTRmsRangeUnder10:
        case MeasurementFunction.BNominalCurrentTRmsRangeUnder10:
        case MeasurementFunction.NNormalCurrentUnder10:
          output.Resolution = 10.0 / 327675;
          // Error is the IT-5N result on its own, which the next line then uses as a percent.
          output.Error = PqmUncertaintyForNominalCurrentForClamps(measurementFunction);
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          break;
        case MeasurementFunction.ANominalCurrentTRmsRangeUnder50:
        case MeasurementFunction.BNominalCurrentTRmsRangeUnder50:
          output.Resolution = 10.0 / 327675;
          // 3 % of the value plus the IT-5N result, with no factor. For 40: Error = 1.2 + c, and
          // ErrorUnit = (1.2 + c) / 100 * 40.
          output.Error = measurmentValue * 3 / 100 + PqmUncertaintyForNominalCurrentForClamps(measurementFunction);
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          break;
        case MeasurementFunction.ANominalCurrentTRmsRangeUnder200:
        case MeasurementFunction.BNominalCurrentTRmsRangeUnder200:
          // Every block in this group uses the 10 bound, ≈ 0.0000305, whatever its range.
          output.Resolution = 10.0 / 327675;
          output.Error = measurmentValue * 1.5 / 100 + PqmUncertaintyForNominalCurrentForClamps(measurementFunction);
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          break;
        case MeasurementFunction.ANominalCurrentTRmsRangeUnder1000:
        case MeasurementFunction.BNominalCurrentTRmsRangeUnder1000:
          output.Resolution = 10.0 / 327675;
          // 2.5 % of the value, so 800 gives 20 before the nested result.
          output.Error = measurmentValue * 2.5 / 100 + PqmUncertaintyForNominalCurrentForClamps(measurementFunction);
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          break;
        case MeasurementFunction.ANominalCurrentTRmsRangeUnder1200:
        case MeasurementFunction.BNominalCurrentTRmsRangeUnder1200:
          output.Resolution = 10.0 / 327675;
          // 4 % of the value, so 1100 gives 44 before the nested result.
          output.Error = measurmentValue * 4 / 100 + PqmUncertaintyForNominalCurrentForClamps(measurementFunction);
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          break;

        #endregion

        #region Nominal Current 200

        case MeasurementFunction.ANominalCurrentTRmsRangeUnder100Pq200:
        case MeasurementFunction.BNominalCurrentTRmsRangeUnder100Pq200:
        case MeasurementFunction.NNormalCurrentUnder100Pq200:
          output.Resolution = 10.0 / 327675;
          output.Error = PqmUncertaintyForNominalCurrentForClamps(measurementFunction);
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          break;
        case MeasurementFunction.ANominalCurrentTRmsRangeUnder800:
        case MeasurementFunction.BNominalCurrentTRmsRangeUnder800:
          output.Resolution = 10.0 / 327675;
          // 10 % of the value, so 600 gives 60 before the nested result. The under-1400 block
          // below uses the same formula.
          output.Error = measurmentValue * 10 / 100 + PqmUncertaintyForNominalCurrentForClamps(measurementFunction);
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          break;
        case MeasurementFunction.ANominalCurrentTRmsRangeUnder1400:
        case MeasurementFunction.BNominalCurrentTRmsRangeUnder1400:
          output.Resolution = 10.0 / 327675;
          output.Error = measurmentValue * 10 / 100 + PqmUncertaintyForNominalCurrentForClamps(measurementFunction);
          output.ErrorUnit = output.Error / 100 * measurmentValue;
          break;

        #endregion
      }

      // Reached by every break, and by any function with no case, which still gets (0, 0, 0).
      return output;
    }

    /// <summary>
    /// Picks a voltage range entry for the value, like the first entries of the IT-5M method, and
    /// returns PqmUncertaintyAcDcVoltage's result. Every entry computes the same error, so the
    /// result depends only on whether any bound matched, not on which one did.
    /// </summary>
    public static double PqmUncertaintyAcDcVoltageIT25M(double measurmentValue)
    {
      double range = 0;
      double resolution = 0;
      double error = 0;

      // Four entries with bounds 150, 345, 600 and 1500. The resolution each one sets stays local.
      var switcher = new Dictionary<Func<double, bool>, Action>()
      {
        {
          x => x <= (range = 150),
          () =>
          {
            resolution = 1e-5;
            error = PqmUncertaintyAcDcVoltage(measurmentValue);
          }
        },

        {
          x => x <= (range = 345),
          () =>
          {
            resolution = 1e-4;
            error = PqmUncertaintyAcDcVoltage(measurmentValue);
          }
        },

        {
          x => x <= (range = 600),
          () =>
          {
            resolution = 1e-4;
            error = PqmUncertaintyAcDcVoltage(measurmentValue);
          }
        },

        {
          x => x <= (range = 1_500),
          () =>
          {
            resolution = 1e-3;
            error = PqmUncertaintyAcDcVoltage(measurmentValue);
          }
        },
      };

      // A value above 1500, or NaN, passes no test, and First throws InvalidOperationException.
      // For 200, the 150 test fails and the 345 test passes, and the error would be the same for
      // any matching entry.
      switcher.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
      return error;
    }


    #endregion

    #endregion
  }
}
