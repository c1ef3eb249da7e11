/*
 * Calibration-mode helpers that turn one reading into an error figure, using one range table per
 * method. Every method builds a new dictionary on each call. Its keys test the reading against an
 * upper bound and record that bound in a local range, and its actions write error and resolution
 * into captured locals. FirstOrDefault walks the keys in insertion order and stops at the first
 * bound at or above the reading, and the chosen action is then invoked. The methods then combine
 * error and resolution in different ways: GetAc scales by a divider taken from the Calibration
 * argument, four methods divide the sum by √3, GetSectorU halves it, and GetCO3000U and
 * GetDelayMeterU return the error alone. No state survives between calls, and a reading with no
 * matching row throws when the null action is invoked.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices;

public static partial class UncertaintyOfMeasurement
{
    /// <summary>
    /// Picks the first AC voltage range whose upper bound is at or above the reading and turns its
    /// error and resolution into an uncertainty. The result is scaled by the divider ratio in
    /// c.Division. Example for 0.1 with "1000:1": the 329.99e-3 row gives error = 0.1 × 0.04% +
    /// 2e-5 = 6e-5 and resolution = 1e-6. (6e-5/1000 + 1e-6/1000) × 0.5/√3 × 1000 ≈ 1.761e-5.
    /// </summary>
    public static double GetAc(double measurmentValue, Calibration c)
    {
        // range is written by each key as a side effect of testing it. After the search it holds
        // the bound of the row that matched, or the last bound tried if none matched.
        double range = 0, resolution = 0, error = 0;

        // The rows are tried in the order they were added, so the bounds must stay in ascending
        // order. A reading picks the first bound at or above it, and a smaller bound placed after
        // a larger one can never be chosen.
        var switchCalibration = new Dictionary<Func<double, bool>, Action>
        {
            //напряжение
            {
                (x) =>
                {
                    // A negative reading is below every bound, so it always lands in this first
                    // row.
                    return (x <= (range = 322.99e-6));
                },
                () =>
                {
                    // The error is a percentage of the reading plus a fixed offset in the same
                    // unit as the reading.
                    error = measurmentValue * 0.125 / 100 + 1e-7;
                    // In GetAc's rows the resolution never enters the error formula. It is added
                    // separately in the final expression, after being divided by 1000.
                    resolution = 1e-8;
                }
            },
            {
                (x) =>
                {
                    // A reading such as 1e-3 fails the first key, whose test has already written
                    // 322.99e-6 into range. It matches here with error = 1e-3 × 0.1/100 + 1.5e-7 =
                    // 1.15e-6 and resolution 1e-8.
                    return (x <= (range = 3.2999e-3));
                },
                () =>
                {
                    error = measurmentValue * 0.1 / 100 + 1.5e-7;
                    resolution = 1e-8;
                }
            },
            {
                (x) =>
                {
                    // The percentage drops from 0.1 to 0.04 at this bound while the fixed offset
                    // grows. Example 0.02: error = 0.02 × 0.04/100 + 2e-6 = 8e-6 + 2e-6 = 1e-5,
                    // with resolution 1e-7.
                    return (x <= (range = 32.999e-3));
                },
                () =>
                {
                    error = measurmentValue * 0.04 / 100 + 2e-6;
                    resolution = 1e-7;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 329.99e-3));
                },
                () =>
                {
                    error = measurmentValue * 0.04 / 100 + 2e-5;
                    resolution = 1e-6;
                }
            },
            {
                
                (x) =>
                {
                    // Example 1: error = 1 × 0.05/100 + 1e-4 = 6e-4 and resolution 1e-5. With
                    // "1000:1" the result is (6e-7 + 1e-8) × 0.5/√3 × 1000 ≈ 1.761e-4.
                    return (x <= (range = 1.09999));
                },
                () =>
                {
                    error = measurmentValue * 0.05 / 100 + 1e-4;
                    resolution = 1e-5;
                }
            },
            {
                
                (x) =>
                {
                    // A reading just above 1.09999, such as 2, lands here: error = 2 × 0.06/100 +
                    // 1e-4 = 1.3e-3, with resolution 1e-5.
                    return (x <= (range = 2.99999));
                },
                () =>
                {
                    error = measurmentValue * 0.06 / 100 + 1e-4;
                    resolution = 1e-5;
                }
            },
            {
                (x) =>
                {
                    // Example 5: error = 5 × 0.06/100 + 2e-3 = 5e-3 and resolution 1e-4. The two
                    // divider branches below are traced with these numbers.
                    return (x <= (range = 10.9999));
                },
                () =>
                {
                    error = measurmentValue * 0.06 / 100 + 2e-3;
                    resolution = 1e-4;
                }
            },
            {
                (x) =>
                {
                    // Example 15: error = 15 × 0.12/100 + 5e-3 = 0.018 + 0.005 = 0.023, with
                    // resolution 1.001e-3.
                    return (x <= (range = 20.5));
                },
                () =>
                {
                    error = measurmentValue * 0.12 / 100 + 5e-3;
                    resolution = 1.001e-3;
                }
            }

        };

        // The dictionary and its closures are rebuilt on every call. They capture measurmentValue
        // and the three locals, so the actions write straight into error and resolution.
        double result = 0;
        // If the reading is above the last bound, or is NaN, nothing matches. FirstOrDefault then
        // returns a default pair whose Value is null, and the call below throws
        // NullReferenceException.
        var item = switchCalibration.FirstOrDefault((sw) =>
        {
            return sw.Key(measurmentValue);
        });
        // This must run before the formula below, because error and resolution stay 0 until the
        // matched action sets them.
        item.Value();

        //Вычисление абсолютного значение UU в режиме AC
        double divider;
        // Only the exact string "1000:1" selects 1000. Any other value, including null, falls
        // through to 100.
        if (c.Division== "1000:1")
        {
            // With "1000:1" the 5 V reading (error 5e-3, resolution 1e-4) gives (5e-6 + 1e-7) ×
            // 0.5/√3 × 1000 ≈ 1.472e-3.
            divider = 1000;
        }
        else
        {
            // With divider 100 the same 5 V reading gives (5e-5 + 1e-7) × 0.5/√3 × 1000 ≈ 0.01446.
            // That is close to ten times the 1000:1 figure, because the error term dominates the
            // sum.
            divider = 100;
        }
        // The sum is a half-width taken as uniform, so it is halved and divided by √3. The
        // resolution is always divided by 1000 whatever the divider is, and the total is
        // multiplied by 1000 at the end.
        result = (((0.5 / Math.Sqrt(3)) * (error/divider + resolution / 1000))*1000);

        return result;
    }
    /// <summary>
    /// Same first-fit lookup for AC current, with no divider. Example for 1e-3: the 3.29999e-3 row
    /// gives error = 1e-3 × 100e-6 + 5e-8 = 1.5e-7 and resolution = 1e-8. (1.5e-7 + 1e-8)/√3 ≈
    /// 9.24e-8.
    /// </summary>
    public static double GetAcInAmperes(double measurmentValue)
    {
        double range = 0, resolution = 0, error = 0;

        // The bounds ascend from 329.999e-6 to 20.5, so the first key at or above the reading
        // picks the narrowest range. Because each offset is added to a fraction of the reading,
        // error and resolution come out in the reading's unit.
        var switchCalibration = new Dictionary<Func<double, bool>, Action>
        {
            //ток
            {
                (x) =>
                {
                    // Here the relative error is written in parts per million (150 × 1e-6 is 150
                    // ppm), unlike the percent form used in GetAc.
                    return (x <= (range = 329.999e-6));
                },
                () =>
                {
                    // Example 200e-6: error = 200e-6 × 150e-6 + 2e-8 = 3e-8 + 2e-8 = 5e-8, with
                    // resolution 1e-9. The result is 5.1e-8/√3 ≈ 2.94e-8.
                    error = measurmentValue * 150 * 1e-6 + 2e-8;
                    resolution = 1e-9;

                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 3.29999e-3));
                },
                () =>
                {
                    error = measurmentValue * 100 * 1e-6 + 5e-8;
                    resolution = 1e-8;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 32.9999e-3));
                },
                () =>
                {
                    error = measurmentValue * 100 * 1e-6 + 2.5e-7;
                    resolution = 1e-7;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 329.999e-3));
                },
                () =>
                {
                    error = measurmentValue * 100 * 1e-6 + 2.5e-6;
                    // Example 0.1: error = 0.1 × 100e-6 + 2.5e-6 = 1.25e-5, with resolution 1e-6.
                    // The result is 1.35e-5/√3 ≈ 7.794e-6.
                    resolution = 1e-6;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 1.09999));
                },
                () =>
                {
                    error = measurmentValue * 200 * 1e-6 + 4e-5;
                    resolution = 1e-5;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 2.99999));
                },
                () =>
                {
                    error = measurmentValue * 380 * 1e-6 + 4e-5;
                    // 380 × 1e-6 is 0.038 percent. Example 2: error = 7.6e-4 + 4e-5 = 8e-4, with
                    // resolution 1e-5, so the result is 8.1e-4/√3 ≈ 4.68e-4.
                    resolution = 1e-5;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 10.9999));
                },
                () =>
                {
                    // 0.06/100 is the same fraction as 600 × 1e-6, written here in percent.
                    // Example 5: error = 3e-3 + 5e-4 = 3.5e-3, with resolution 1e-4, so the result
                    // is 3.6e-3/√3 ≈ 2.078e-3.
                    error = measurmentValue * 0.06 / 100 + 5e-4;
                    resolution = 1e-4;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 20.5));
                },
                () =>
                {
                    // 1000 × 1e-6 is 0.1 percent. Example 15: error = 0.015 + 7.5e-4 = 0.01575,
                    // with resolution 1e-4, so the result is 0.01585/√3 ≈ 9.151e-3.
                    error = measurmentValue * 1000 * 1e-6 + 750e-6;
                    resolution = 1e-4;
                }
            }
        };

        double result = 0;
        var item = switchCalibration.FirstOrDefault((sw) =>
        {
            return sw.Key(measurmentValue);
        });
        // A reading above 20.5 or a NaN reading matches no row and throws here.
        item.Value();


        // Error and resolution are added as bounds and divided by √3 for a uniform distribution,
        // with no halving, unlike GetAc.
        result = (error + resolution) / Math.Sqrt(3);

        return result;
    }
    /// <summary>
    /// Same lookup for energy readings. Every row has the same error formula, so only the
    /// resolution changes with the range. Example for 500: the 1199.9 row gives error = 2.5e-6 ×
    /// 500 + 5e-6 = 1.255e-3 and resolution = 0.1. (0.101255)/√3 ≈ 0.05846.
    /// </summary>
    public static double GetReActiveEnergy(double measurmentValue)
    {
        double range = 0, error = 0, resolution = 0;

        // Only the resolution changes between rows, so crossing a bound shifts the result in
        // steps. At 119.99 the result is about (3.05e-4 + 0.01)/√3 ≈ 5.95e-3. At 120 the
        // resolution becomes 0.1 and the result jumps to about 0.0579.
        var switchCalibration = new Dictionary<Func<double, bool>, Action>
        {
            //мощности
            {
                (x) =>
                {
                    return (x <= (range = 119.99));
                },
                () =>
                {
                    // The error is 2.5 ppm of the reading plus a fixed 5e-6. Example 100: error =
                    // 2.5e-4 + 5e-6 = 2.55e-4, with resolution 0.01, so the result is 0.010255/√3
                    // ≈ 5.921e-3.
                    error = 2.5 * 1e-6 * measurmentValue + 5 * 1e-6;
                    resolution = 0.01;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 1199.9));
                },
                () =>
                {
                    error = 2.5 * 1e-6 * measurmentValue + 5 * 1e-6;
                    resolution = 0.1;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 11999));
                },
                () =>
                {
                    error = 2.5 * 1e-6 * measurmentValue + 5 * 1e-6;
                    resolution = 1;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 119990));
                },
                () =>
                {
                    // Example 50000: error = 0.125 + 5e-6 ≈ 0.125005, with resolution 10, so the
                    // result is 10.125005/√3 ≈ 5.846.
                    error = 2.5 * 1e-6 * measurmentValue + 5 * 1e-6;
                    resolution = 10;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 1.1999e6));
                },
                () =>
                {
                    error = 2.5 * 1e-6 * measurmentValue + 5 * 1e-6;
                    resolution = 100;
                }
            },
            {
                (x) =>
                {
                    // 2e6 is the largest value accepted. Anything above it throws when the missing
                    // action is invoked.
                    return (x <= (range = 2e6));
                },
                () =>
                {
                    error = 2.5 * 1e-6 * measurmentValue + 5 * 1e-6;
                    // At the top bound 2e6 the error is 5 + 5e-6. With resolution 1000 the result
                    // is about 1005/√3 ≈ 580.2.
                    resolution = 1000;
                }
            },

        };

        double result = 0;
        var item = switchCalibration.FirstOrDefault((sw) =>
        {
            return sw.Key(measurmentValue);
        });
        item.Value();


        // Error and resolution are treated as half-widths of one uniform distribution and summed
        // before the √3 division. They are not combined in quadrature.
        result = (error + resolution) / Math.Sqrt(3);

        return result;
    }
    //Метод определение UU в режиме SС
    public static double GetDf(double measurmentValue)
    {
        double range;
        double resolution = 0;
        double error = 0;

        // After 1990 the bounds in this list restart at 9.99. Because keys are tried in insertion
        // order, a reading takes the first row in written order whose bound is at or above it.
        var switchCalibration = new Dictionary<Func<double, bool>, Action>
        {
            //напряжение
            {

             
                (x) =>
                {
                    return (x <= (range = 9.99));
                },
                () =>
                {
                    resolution = 0.01;
                    // Example 5: resolution 0.01, error = 5 × 2/100 + 0.03 = 0.13, so the result
                    // is 0.14/√3 ≈ 0.0808.
                    error = measurmentValue * 2 / 100 + resolution * 3;
                }
            },
              {

           
                (x) =>
                {
                    return (x <= (range = 99.9));
                },
                () =>
                {
                    resolution = 0.1;
                    // Example 50: resolution 0.1, error = 1 + 0.3 = 1.3, so the result is 1.4/√3 ≈
                    // 0.8083.
                    error = measurmentValue * 2 / 100 + resolution * 3;
                }
            },
            {
                (x) =>
                {
                    // Only readings above 99.9 and up to 100 reach this row. Example 100: error =
                    // 2 + 3 = 5, with resolution 1, so the result is 6/√3 ≈ 3.464.
                    return (x <= (range = 100));
                },
                () =>
                {
                    // resolution must be set before error in each action, because error reads the
                    // value just written. Swapping the two lines would use the previous row's
                    // resolution or 0.
                    resolution = 1;
                    error = measurmentValue * 2 / 100 + resolution * 3;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 999));
                },
                () =>
                {
                    // Above 100 the resolution goes back to 0.1. Example 500: error = 10 + 0.3 =
                    // 10.3, so the result is 10.4/√3 ≈ 6.004.
                    resolution = 0.1;
                   error = measurmentValue * 2 / 100 + resolution * 3;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 1990));
                },
                () =>
                {
                    // Example 1500: resolution 10, error = 30 + 30 = 60, so the result is 70/√3 ≈
                    // 40.41.
                    resolution = 10;
                   error = measurmentValue * 2 / 100 + resolution * 3;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 9.99));
                },
                () =>
                {
                    resolution = 0.01;
                    error = measurmentValue * 2 / 100 + resolution * 3;
                }
            },
              {

                (x) =>
                {
                    return (x <= (range = 99.9));
                },
                () =>
                {
                    resolution = 0.1;
                    error = measurmentValue * 2 / 100 + resolution * 3;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 199));
                },
                () =>
                {
                    resolution = 1;
                    error = measurmentValue * 2 / 100 + resolution * 3;
                }
            },
             {
                (x) =>
                {
                    return (x <= (range = 999));
                },
                () =>
                {
                    resolution = 1;
                  error = measurmentValue * 5 / 100 + resolution * 3;
                }
            },
            {
                (x) =>
                {
                    // The percentage rises to 5 here. For 5000, every bound written before this
                    // row is below the reading, so it matches here: resolution 10, error = 250 +
                    // 30 = 280, and the result is 290/√3 ≈ 167.4.
                    return (x <= (range = 9990));
                },
                () =>
                {
                    resolution = 10;
                   error = measurmentValue * 5 / 100 + resolution * 3;
                }
            },
            {
                (x) =>
                {
                    // Example 20000: resolution 100, error = 1000 + 300 = 1300, so the result is
                    // 1400/√3 ≈ 808.3.
                    return (x <= (range = 50000));
                },
                () =>
                {
                    resolution = 100;
                   error = measurmentValue * 5 / 100 + resolution * 3;
                }
            }
        };

        double result = 0;
        var item = switchCalibration.FirstOrDefault((sw) =>
        {
            return sw.Key(measurmentValue);
        });
        item.Value();


        // Readings above 50000, or NaN, reach here only if a row matched. Otherwise item.Value()
        // above has already thrown.
        result = (error + resolution) / Math.Sqrt(3);

        return result;
    }
    //Метод определение UU в режиме SС в Амперах
    public static double GetSs(double measurmentValue)
    {
        double range;
        double resolution = 0;
        double error = 0;

        // As in GetDf, the bounds restart several times. A reading takes the first row in written
        // order whose bound is at or above it, and the count multiplying the resolution varies
        // from row to row.
        var switchCalibration = new Dictionary<Func<double, bool>, Action>
        {
            //ток
            {


                (x) =>
                {
                    // Example 0.05: resolution 1e-4, error = 0.05 × 8/100 + 5e-4 = 4.5e-3, so the
                    // result is 4.6e-3/√3 ≈ 2.656e-3.
                    return (x <= (range = 99.9e-3));
                },
                () =>
                {
                    resolution = 0.0001;
                    error = measurmentValue * 8 / 100 + resolution * 5;
                }
            },
            {


                (x) =>
                {
                    // Example 0.5: resolution 0.001, error = 0.04 + 0.003 = 0.043, so the result
                    // is 0.044/√3 ≈ 0.0254.
                    return (x <= (range = 999e-3));
                },
                () =>
                {
                    resolution = 0.001;
                    error = measurmentValue * 8 / 100 + resolution * 3;
                }
            },

            {
                (x) =>
                {
                    // Example 2: resolution 0.01, error = 0.1 + 0.05 = 0.15, so the result is
                    // 0.16/√3 ≈ 0.0924.
                    return (x <= (range = 5));
                },
                () =>
                {
                    resolution = 0.01;
                    error = measurmentValue * 5 / 100 + resolution * 5;
                }
            },
           {
                (x) =>
                {
                    return (x <= (range = 19.99));
                },
                () =>
                {
                    resolution = 0.01;
                    // Example 10: resolution 0.01, error = 0.3 + 0.03 = 0.33, so the result is
                    // 0.34/√3 ≈ 0.1963.
                    error = measurmentValue * 3 / 100 + resolution * 3;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 100));
                },
                () =>
                {
                    // Here the resolution is 1 while the next row uses 0.1, so a reading of 100
                    // gets a coarser step than 150. Example 50: error = 2.5 + 2 = 4.5, so the
                    // result is 5.5/√3 ≈ 3.175.
                    resolution = 1;
                    error = measurmentValue * 5 / 100 + resolution * 2;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 199.9));
                },
                () =>
                {
                    resolution = 0.1;
                    // Example 150: error = 4.5 + 0.3 = 4.8, with resolution 0.1, so the result is
                    // 4.9/√3 ≈ 2.829.
                    error = measurmentValue * 3 / 100 + resolution * 3;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 1999));
                },
                () =>
                {
                    resolution = 1;
                    // This row has no resolution term in the error. The resolution is still added
                    // once in the final formula.
                    error = measurmentValue * 5 / 100 ;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 9999));
                },
                () =>
                {
                    resolution = 10;
                    // Example 5000: resolution 10, error = 5000 × 8/100 = 400, so the result is
                    // 410/√3 ≈ 236.7.
                    error = measurmentValue * 8 / 100;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 9.99));
                },
                () =>
                {
                    // An action that sets only resolution leaves error at its starting value of 0.
                    resolution = 0.01;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 99.9));
                },
                () =>
                {
                    resolution = 0.1;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 999));
                },
                () =>
                {
                    resolution = 1;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 9990));
                },
                () =>
                {
                    resolution = 10;
                }
            },
            {
                (x) =>
                {
                    // For 50000, every earlier bound is below the reading, so it matches here.
                    // Error stays 0 and the result is the resolution alone: 100/√3 ≈ 57.74.
                    return (x <= (range = 99900));
                },
                () =>
                {
                    resolution = 100;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 999000));
                },
                () =>
                {
                    // 999000 is the largest bound anywhere in the list, so readings above it throw
                    // when the null action is invoked.
                    resolution = 1000;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 19.99));
                },
                () =>
                {
                    resolution = 0.01;
                    error = measurmentValue * 3 / 100 + resolution * 3;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 199.9));
                },
                () =>
                {
                    resolution = 0.1;
                    error = measurmentValue * 3 / 100 + resolution * 3;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 1999));
                },
                () =>
                {
                    resolution = 1;
                    error = measurmentValue * 5 / 100;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 9999));
                },
                () =>
                {
                    resolution = 1;
                    error = measurmentValue * 8 / 100;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 19.99));
                },
                () =>
                {
                    resolution = 0.01;
                    error = measurmentValue * 10 / 100 + resolution * 8;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 99.9));
                },
                () =>
                {
                    resolution = 0.1;
                    error = measurmentValue * 20 / 100 + resolution * 3;
                }
            },

             {
                (x) =>
                {
                    return (x <= (range = 9.99));
                },
                () =>
                {
                    resolution = 0.01;
                    error = measurmentValue * 2 / 100 + resolution * 3;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 99.9));
                },
                () =>
                {
                    resolution = 0.1;
                    error = measurmentValue * 2 / 100 + resolution * 3;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 999));
                },
                () =>
                {
                    resolution = 1;
                    error = measurmentValue * 2 / 100 + resolution * 3;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 1999));
                },
                () =>
                {
                    resolution = 1;
                    error = measurmentValue * 2 / 100 + resolution * 3;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 999));
                },
                () =>
                {
                    resolution = 1;
                    error = measurmentValue * 5 / 100 + resolution * 8;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 9999));
                },
                () =>
                {
                    resolution = 10;
                    error = measurmentValue * 5 / 100 + resolution * 8;
                }
            },
            {
                (x) =>
                {
                    return (x <= (range = 19900));
                },
                () =>
                {
                    resolution = 100;
                    error = measurmentValue * 5 / 100 + resolution * 8;
                }
            },
        };

        double result = 0;
        var item = switchCalibration.FirstOrDefault((sw) =>
        {
            return sw.Key(measurmentValue);
        });
        item.Value();


        // Same √3 divisor as the other current and voltage methods. The whole-number coefficients
        // keep the arithmetic in double because measurmentValue is double.
        result = (error + resolution) / Math.Sqrt(3);

        return result;
    }

    //для секторов
    public static double GetSectorU(double measurmentValue)
    {
        // range starts at 0, but every key that is tried overwrites it. The matched row's action
        // therefore sees that row's own bound.
        double range = 0;
        double error = 0;
        double resolution = 0;

        // Each row's error is a percentage of the reading plus a percentage of the row's bound.
        // Resolution is 0 in every row, so the sum below equals the error. The first six bounds
        // climb from 0.01 to 1000 and no later bound exceeds 1000, so readings above 1000 throw.
        var switchCalibration = new Dictionary<Func<double, bool>, Action>
        {
            //напряжение
            {
                (x) => { return (x <= (range = 0.01)); },
                () =>
                {
                    // This depends on the key being evaluated before the action. If the actions
                    // were run in any other way, range could hold a different row's bound.
                    error = measurmentValue * 0.3d / 100d + range * 0.1d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 0.1)); },
                () =>
                {
                    // Example 0.05: range is 0.1, so error = 0.05 × 0.2/100 + 0.1 × 0.1/100 = 1e-4
                    // + 1e-4 = 2e-4, and the result is 1e-4.
                    error = measurmentValue * 0.2d / 100d + range * 0.1d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 1)); },
                () =>
                {
                    // Example 0.5: range is 1, so error = 0.5 × 0.2/100 + 1 × 0.1/100 = 0.001 +
                    // 0.001 = 0.002, and the result is 0.001.
                    error = measurmentValue * 0.2d / 100d + range * 0.1d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 10)); },
                () =>
                {
                    error = measurmentValue * 0.2d / 100d + range * 0.1d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 100)); },
                () =>
                {
                    // Example 50: range is 100, so error = 50 × 0.2/100 + 100 × 0.1/100 = 0.1 +
                    // 0.1 = 0.2, and the result is 0.1.
                    error = measurmentValue * 0.2d / 100d + range * 0.1d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 1000)); },
                () =>
                {
                    // Example 500: range is 1000, so error = 500 × 0.3/100 + 1000 × 0.1/100 = 1.5
                    // + 1 = 2.5, and the result is 1.25.
                    error = measurmentValue * 0.3d / 100d + range * 0.1d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 0.01)); },
                () =>
                {
                    error = measurmentValue * 0.2d / 100d + range * 0.2d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 0.1)); },
                () =>
                {
                    error = measurmentValue * 0.1d / 100d + range * 0.1d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 1)); },
                () =>
                {
                    error = measurmentValue * 0.1d / 100d + range * 0.1d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 10)); },
                () =>
                {
                    error = measurmentValue * 0.1d / 100d + range * 0.1d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 100)); },
                () =>
                {
                    error = measurmentValue * 0.1d / 100d + range * 0.1d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 1000)); },
                () =>
                {
                    error = measurmentValue * 0.1d / 100d + range * 0.1d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 0.035)); },
                () =>
                {
                    error = measurmentValue * 0.4d / 100d + range * 0.5d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 0.35)); },
                () =>
                {
                    error = measurmentValue * 0.3d / 100d + range * 0.5d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 3.5)); },
                () =>
                {
                    error = measurmentValue * 0.3d / 100d + range * 0.5d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 35)); },
                () =>
                {
                    error = measurmentValue * 0.4d / 100d + range * 0.5d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 0.0001)); },
                () =>
                {
                    error = measurmentValue * 0.3d / 100d + range * 0.6d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 0.001)); },
                () =>
                {
                    error = measurmentValue * 0.2 / 100d + range * 0.2d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 0.05)); },
                () =>
                {
                    error = measurmentValue * 0.6 / 100d + range * 0.02d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 1)); },
                () =>
                {
                    error = measurmentValue * 0.5 / 100d + range * 0.05d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 20)); },
                () =>
                {
                    error = measurmentValue * 0.6 / 100d + range * 0.02d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 0.001)); },
                () =>
                {
                    error = measurmentValue * 0.3 / 100d + range * 0.6d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 0.01)); },
                () =>
                {
                    error = measurmentValue * 0.2 / 100d + range * 0.2d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 0.5)); },
                () =>
                {
                    error = measurmentValue * 0.6 / 100d + range * 0.02d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 10)); },
                () =>
                {
                    error = measurmentValue * 0.5 / 100d + range * 0.05d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 200)); },
                () =>
                {
                    error = measurmentValue * 0.6 / 100d + range * 0.02d / 100d;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 82e-6)); },
                () =>
                {
                    // These rows use an absolute offset instead of a fraction of range.
                    error = measurmentValue * 0.5 / 100d + 150e-9;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 390e-6)); },
                () =>
                {
                    error = measurmentValue * 0.5 / 100d + 2.96e-6;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 455e-6)); },
                () =>
                {
                    error = measurmentValue * 0.4 / 100d + 2.36e-6;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 2.18e-3)); },
                () =>
                {
                    error = measurmentValue * 0.6 / 100d + 8e-6;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 5e-3)); },
                () =>
                {
                    error = measurmentValue * 0.4 / 100d + 25e-6;
                    resolution = 0;
                }
            },
            {
                (x) => { return (x <= (range = 24e-3)); },
                () =>
                {
                    error = measurmentValue * 0.6 / 100d + 100e-6;
                    resolution = 0;
                }
            }
        };

        double result = 0;
        var item = switchCalibration.FirstOrDefault((sw) =>
        {
            return sw.Key(measurmentValue);
        });
        item.Value();

        //Вычисление абсолютного значение UU в режиме AC
        var newError = error + resolution;
        // This method halves the bound and does not divide by √3, unlike the other methods.
        result = newError/2;


        return result;
    }
    //метод определения погрешности для СО3000
    public static double GetCO3000U(double measurmentValue)
    {
        double range;
        double error=0;
        // resolution is left unassigned here. It is only ever read inside the actions after they
        // assign it, so the compiler accepts it.
        double resolution;

        // A reading up to 0.999 takes the first row, and one above 0.999 but at most 19.99 takes
        // the second. Later rows are tried only when every earlier bound is below the reading.
        var switchCalibration = new Dictionary<Func<double, bool>, Action>
        {
            //напряжение
            {
                (x) => { return (x <= (range = 0.999)); },
                () =>
                {
                    // resolution is assigned first because the next line reads it.
                    resolution = 0.01;
                    // Example 0.5: error = 0.5 × 4/100 + 8 × 0.01 = 0.02 + 0.08 = 0.1.
                    error = measurmentValue * 4 / 100 + resolution * 8;
                }
            },
            {
                (x) => { return (x <= (range = 19.99)); },
                () =>
                {
                    resolution = 0.01;
                    // Example 10: error = 10 × 5/100 + 6 × 0.01 = 0.5 + 0.06 = 0.56.
                    error = measurmentValue * 5 / 100 + resolution * 6;
                }
            },
            {
                (x) => { return (x <= (range = 0.999)); },
                () =>
                {
                    resolution = 0.001;
                    error = measurmentValue * 4 / 100 + resolution * 6;
                }
            },
            {
                (x) => { return (x <= (range = 19.99)); },
                () =>
                {
                    resolution = 0.01;
                    error = measurmentValue * 4 / 100 + resolution * 6;
                }
            },
            {
                (x) => { return (x <= (range = 0.00399)); },
                () =>
                {
                    resolution = 0.00001;
                    error = measurmentValue * 5 / 100 + resolution * 2;
                }
            },
            {
                (x) => { return (x <= (range = 0.0199)); },
                () =>
                {
                    resolution = 0.0001;
                    error = measurmentValue * 5 / 100 + resolution * 2;
                }
            },
            {
                (x) => { return (x <= (range = 0.00399)); },
                () =>
                {
                    resolution = 0.00001;
                    error = measurmentValue * 5 / 100 + resolution * 2;
                }
            },
            {
                (x) => { return (x <= (range = 0.0199)); },
                () =>
                {
                    resolution = 0.0001;
                    error = measurmentValue * 5 / 100 + resolution * 2;
                }
            },
            {
                (x) => { return (x <= (range = 0.004999)); },
                () =>
                {
                    resolution = 0.000001;
                    error = measurmentValue * 5 / 100 + resolution * 3;
                }
            },
            {
                (x) => { return (x <= (range = 9.99e6)); },
                () =>
                {
                    // The count term alone is 8 × 10000 = 80000. Example 1e6: error = 1e6 × 5/100
                    // + 80000 = 130000.
                    resolution = 10000;
                    error = measurmentValue * 5 / 100 + resolution * 8;
                }
            },
            {
                (x) => { return (x <= (range = 1.999e8)); },
                () =>
                {
                    resolution = 100000;
                    // Example 1e8: error = 5e6 + 8 × 100000 = 5.8e6. 1.999e8 is the largest bound
                    // in the list.
                    error = measurmentValue * 5 / 100 + resolution * 8;
                }
            },
            {
                (x) => { return (x <= (range = 0.3)); },
                () =>
                {
                    resolution = 0.001;
                    error = measurmentValue * 2 / 100 + resolution * 2;
                   
                }
            },
            {
                (x) => { return (x <= (range = 500)); },
                () =>
                {
                    resolution = 0.1;
                    error = measurmentValue * 2 / 100 + resolution * 2;
                }
            },
             {
                (x) => { return (x <= (range = 100)); },
                () =>
                {
                    resolution = 0.1;
                    error = measurmentValue * 2 / 100 + resolution * 2;
                }
            },
            {
                (x) => { return (x <= (range = 999)); },
                () =>
                {
                    resolution = 1;
                    error = measurmentValue * 6 / 100 + resolution * 5;
                }
            },
            {
                (x) => { return (x <= (range = 4990)); },
                () =>
                {
                    resolution = 10;
                    error = measurmentValue * 6 / 100 + resolution * 5;
                }
            },

        };

        double result = 0;
        var item = switchCalibration.FirstOrDefault((sw) =>
        {
            return sw.Key(measurmentValue);
        });
        // A reading above the largest bound reached in order, or a NaN reading, has no matching
        // row and throws here.
        item.Value();
        // The result is the error bound itself, with no √3 or halving. Resolution only enters
        // through the count term inside the chosen row's formula, so 0.5 returns 0.1.
        result = error ;

        return result;
    }
    /// <summary>
    /// Same shape as GetCO3000U and returns the raw error bound. Example for 0.5: the 0.99 row
    /// gives resolution 0.01 and error = 0.5 × 4% + 2 × 0.01 = 0.04.
    /// </summary>
    public static double GetDelayMeterU(double measurmentValue)
    {
        double range;
        double error=0;
        double resolution;

        // Selection works as in GetCO3000U but over this method's own rows. A reading from just
        // above 0.99 up to 19.99 takes the second row, because the 0.999 row comes after it.
        var switchCalibration = new Dictionary<Func<double, bool>, Action>
        {
            //напряжение
            {
                (x) => { return (x <= (range = 0.99)); },
                () =>
                {
                    resolution = 0.01;
                    error = measurmentValue * 4 / 100 + resolution * 2;
                   
                }
            },
            {
                (x) => { return (x <= (range = 19.99)); },
                () =>
                {
                    resolution = 0.01;
                    // Example 5: error = 5 × 4/100 + 3 × 0.01 = 0.2 + 0.03 = 0.23. A reading of
                    // 0.995 also lands here and gets 0.0398 + 0.03 = 0.0698.
                    error = measurmentValue * 4 / 100 + resolution * 3;
                }
            },
            {
                (x) => { return (x <= (range = 0.999)); },
                () =>
                {
                    resolution = 0.001;
                    error = measurmentValue * 3 / 100 + resolution * 4;
                }
            },
            {
                (x) => { return (x <= (range = 1.99)); },
                () =>
                {
                    resolution = 0.01;
                    error = measurmentValue * 3 / 100 + resolution * 4;
                }
            },
             {
                (x) => { return (x <= (range = 0.999)); },
                () =>
                {
                    resolution = 0.001;
                    error = measurmentValue * 3 / 100 + resolution * 4;
                }
            },
            {
                (x) => { return (x <= (range = 0.00199)); },
                () =>
                {
                    resolution = 0.01;
                    error = measurmentValue * 3 / 100 + resolution * 4;
                }
            },
            {
                (x) => { return (x <= (range = 0.00399)); },
                () =>
                {
                    resolution = 0.00001;
                    error = measurmentValue * 5 / 100 + resolution * 2;
                }
            },
            {
                (x) => { return (x <= (range = 0.0199)); },
                () =>
                {
                    resolution = 0.0001;
                    error = measurmentValue * 5 / 100 + resolution * 2;
                }
            },
            {
                (x) => { return (x <= (range = 0.00399)); },
                () =>
                {
                    resolution = 0.00001;
                    error = measurmentValue * 5 / 100 + resolution * 2;
                }
            },
            {
                (x) => { return (x <= (range = 0.0199)); },
                () =>
                {
                    resolution = 0.0001;
                    error = measurmentValue * 5 / 100 + resolution * 2;
                }
            },
            {
                (x) => { return (x <= (range = 0.00399)); },
                () =>
                {
                    resolution = 0.00001;
                    error = measurmentValue * 5 / 100 + resolution * 2;
                }
            },
            {
                (x) => { return (x <= (range = 0.0199)); },
                () =>
                {
                    resolution = 0.0001;
                    error = measurmentValue * 5 / 100 + resolution * 2;
                }
            },
            {
                (x) => { return (x <= (range = 0.00999)); },
                () =>
                {
                    resolution = 0.00001;
                    error = measurmentValue * 5 / 100 + resolution * 5;
                }
            },
            {
                (x) => { return (x <= (range = 0.0999)); },
                () =>
                {
                    resolution = 0.0001;
                    error = measurmentValue * 5 / 100 + resolution * 5;
                }
            },
            {
                (x) => { return (x <= (range = 0.004999)); },
                () =>
                {
                    resolution = 0.000001;
                    error = measurmentValue * 5 / 100 + resolution * 3;
                }
            },
          
            {
                (x) => { return (x <= (range = 9.99e6)); },
                () =>
                {
                    // Example 1e6: error = 1e6 × 5/100 + 8 × 10000 = 130000.
                    resolution = 10000;
                    error = measurmentValue * 5 / 100 + resolution * 8;
                }
            },
             {
                (x) => { return (x <= (range = 1.999e8)); },
                () =>
                {
                    resolution = 100000;
                    error = measurmentValue * 5 / 100 + resolution * 8;
                }
            },
              {
                (x) => { return (x <= (range = 0.3)); },
                () =>
                {
                    resolution = 0.001;
                    error = measurmentValue * 2 / 100 + resolution * 2;
                }
            },
            {
                (x) => { return (x <= (range = 500)); },
                () =>
                {
                    resolution = 0.1;
                    error = measurmentValue * 2 / 100 + resolution * 2;
                }
            },
             {
                (x) => { return (x <= (range = 100)); },
                () =>
                {
                    resolution = 0.1;
                    error = measurmentValue * 2 / 100 + resolution * 2;
                }
            },
            {
                (x) => { return (x <= (range = 999)); },
                () =>
                {
                    resolution = 1;
                    error = measurmentValue * 6 / 100 + resolution * 5;
                }
            },
            {
                (x) => { return (x <= (range = 4990)); },
                () =>
                {
                    resolution = 10;
                    error = measurmentValue * 6 / 100 + resolution * 5;
                }
            },

        };

        double result = 0;
        var item = switchCalibration.FirstOrDefault((sw) =>
        {
            return sw.Key(measurmentValue);
        });
        // 1.999e8 is the largest bound in this list. A reading above it, or NaN, matches no row
        // and throws here before any result is formed.
        item.Value();
        // No distribution divisor is applied, so this value is not comparable to the √3-scaled
        // results of the other methods.
        result = error;

        return result;
    }

}
