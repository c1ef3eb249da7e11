/*
 * Converts one reading from either of two instruments into uncertainty figures for a chosen
 * measurement function. Each method switches on the function and builds a table pairing
 * value-range predicates with actions. It runs the action of the first entry whose predicate
 * accepts the reading, and that action sets the locals for resolution, intrinsic error and range.
 * Those two figures are then turned into standard uncertainties by dividing by 2√3 and √3, and all
 * five values are copied into a new result object. A reading outside every band makes First throw
 * InvalidOperationException, and a function with no case throws NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices;

public static partial class UncertaintyOfMeasurement
{
    /// <summary>
    /// Returns the figures for the MZC330S. Each call builds its band tables anew, and the switch
    /// must leave resolution, error and range set before the shared tail computes the sigmas from
    /// them.
    /// </summary>
    public static UncertaintyOfMeasurementResult UncertaintyMZC330S(double measurmentValue, MeasurementFunction measurementFunction)
    {
        // Every figure starts as NaN, so a value that no band assigns reaches the result as NaN
        // rather than zero.
        var sigmaWx = double.NaN;
        var sigmaWw = double.NaN;
        var error = double.NaN;
        var resolution = double.NaN;
        var range = double.NaN;
        // Only the prospective short-circuit cases fill this, with 230 or 400 divided by the
        // reading. A zero reading therefore gives positive infinity, which no band accepts.
        double? calculatedResistance = double.NaN;



        var result = new UncertaintyOfMeasurementResult();

        switch (measurementFunction)
        {
            case MeasurementFunction.MeasureVoltageAc:
            case MeasurementFunction.MeasureVoltageDc:
                // First walks the entries in the dictionary's enumeration order and invokes the
                // action of the first predicate that returns true. For a table that is only ever
                // added to, that is the order written, and it decides every overlap below. Here a
                // reading of 230 gives resolution 0.1, error 0.02 x 230 + 0.4 = 5.0 and range 300.
                // Zero, negatives and anything above 299.9 throw.
                new Dictionary<Func<double, bool>, Action> // msw 0,1
                {
                    { (x) => x > 0 && x <= 299.9, () => 
                        {
                            resolution = 0.1;
                            error = 0.02 * measurmentValue + 0.4;
                            range = 300;
                            
                        }
                    }


                }.First(x => x.Key(measurmentValue)).Value();

                
                break;

            // The error is a flat 0.2 whatever the reading, so 50 and 450 get the same figures.
            // Readings outside (0, 499.99] throw.
            case MeasurementFunction.MeasureFrequency:
                new Dictionary<Func<double, bool>, Action> // msw 16, 17
                {
                    { (x) => x > 0 && x <= 499.99, () => 
                        {
                            resolution = 0.01;
                            error = 0.2;
                            range = 500;
                            
                        }
                    }


                }.First(x => x.Key(measurmentValue)).Value();

                break;

            case MeasurementFunction.MeasureImpedanceLoopLN2P:
            case MeasurementFunction.MeasureImpedanceLoopLL2P:
                // The two bands leave a gap between 0.99 and 1, so a reading such as 0.995 throws.
                // In the lower band, 0.5 gives error 0.015 + 0.496 = 0.511 on range 1.
                new Dictionary<Func<double, bool>, Action> //224, 225
                {
                    { (x) => x > 0 && x <= 0.99, () => 
                        {
                            resolution = 0.01;
                            error = 0.03 * measurmentValue + 0.5 - 0.004; 
                            range = 1;
                        }
                    },
                    { (x) => x >= 1 && x <= 9.99, () =>
                        { // 226 - 12" msw
                            resolution = 0.01;
                            error = 0.01 * measurmentValue + 0.4; 
                            range = 10;
                        }
                    }

                }.First(x => x.Key(measurmentValue)).Value();

                break;

            case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLN2P:
                {
                    // Dividing 230 by the reading turns it into a resistance for the first table;
                    // a reading of 200 gives about 1.15. That table accepts only resistances in
                    // (0, 2.99], so readings below about 76.9 (230 / 2.99), zero and negatives
                    // throw before the second table is reached.
                    calculatedResistance = 230 / measurmentValue;

                    // msw - 325, 322, 324, 323, 320, 321
                    new Dictionary<Func<double, bool>, Action>
                    {
                            { 
                                (x) => x > 0 && x <= 0.99, 
                                () => 
                                {
                                    resolution = 0.01;
                                    error = 0.04 * calculatedResistance.Value + 0.4;
                                    range = 1;
                                }
                            }, 
                            { 
                                (x) => x > 0 && x <= 2.99,
                                () => 
                                {
                                    // This band overlaps the one above for every resistance up to
                                    // 0.99. It therefore only decides resistances between 0.99 and
                                    // 2.99.
                                    resolution = 0.01 / 1.51;
                                    error = 0.04 * calculatedResistance.Value + 0.3;
                                    range = 3;
                                }
                            }
                    }.First(x=> x.Key(calculatedResistance.Value)).Value();


                    // msw 318, 319, 316, 317, 314, 315, 312, 313, 310, 311, 308, 309
                    new Dictionary<Func<double, bool>, Action>
                    {
                            { 
                                (x) => x >= 1000, 
                                () => // 100A - 230A
                                { 
                                    // This second table is keyed on the reading itself and assigns
                                    // resolution, error and range again, so its band is what
                                    // reaches the result. With 200, the 100 to 225.2 band gives
                                    // resolution 0.97 x 200 / 100 = 1.94, error 2 and range 225.2.
                                    // Readings between 225.2 and 1000, or between 99.9 and 100,
                                    // match no band and throw.
                                    resolution = 0.82 * measurmentValue / 100;
                                    error = measurmentValue / 100;
                                    range = 1000;
                                }
                            }, 
                            { 
                                (x) => x >= 100 && x <= 225.2, 
                                () => // 228A 90 degree corr cos 180/(333.93E-3)
                                {
                                    resolution = 0.97 * measurmentValue / 100;
                                    error = measurmentValue / 100;
                                    range = 225.2;
                                }
                            }, 
                            { 
                                (x) => x >= 10 && x <= 99.9, 
                                () => 
                                {
                                    resolution = 0.1;
                                    error = 0.015 * measurmentValue + 0.5; 
                                    range = 99.9;
                                }
                            }, 
                            { 
                                (x) => x <= 9.99, 
                                () => 
                                {
                                    resolution = 0.01;
                                    error = 0.015 * measurmentValue + 0.4;
                                    range = 9.99;
                                }
                            }, 
                            { 
                                (x) => x >=1 && x <= 9.99, 
                                () => 
                                {
                                    resolution = 0.01;
                                    error = 0.015 * measurmentValue + 0.4;
                                    range = 9.99;
                                }
                            }, 
                            { 
                                (x) => x <= 0.99, 
                                () => 
                                {
                                    resolution = 0.1;
                                    error = 0.029 * measurmentValue + 0.399;
                                    range = 0.99;
                                }
                            } 
                    }.First(x=> x.Key(measurmentValue)).Value();

                    break;
                    
                }

            case MeasurementFunction.MeasureProspectiveShortCircuitCurrentLoopLL2P:
                {
                    // Follows the same scheme as the line-to-neutral case but with 400 as the
                    // numerator. The first table therefore rejects readings below about 133.8 (400
                    // / 2.99).
                    calculatedResistance = 400 / measurmentValue; // (326, 327 msw)
                

                    // msw 334, 335, 332, 333, 330, 331
                    new Dictionary<Func<double, bool>, Action>
                    {
                            { 
                                (x) => x > 0 && x <= 0.99, 
                                () => 
                                {
                                    resolution = 0.01;
                                    error = 0.04 * calculatedResistance.Value + 0.4;
                                    range = 1;
                                }
                            }, 
                            { 
                                (x) => x > 0 && x <= 2.99,
                                () => 
                                {
                                    resolution = 0.01 / 1.51;
                                    error = 0.04 * calculatedResistance.Value + 0.3;
                                    range = 3;
                                }
                            }
                    }.First(x=> x.Key(calculatedResistance.Value)).Value();


                    // msw 328, 329, 326, 327, 324, 325, 322, 323, 320, 321, 318, 319
                    new Dictionary<Func<double, bool>, Action>
                    {
                            { 
                                (x) => x >= 1000, 
                                () => // 100A - 230A
                                { 
                                    resolution = 0.82 * measurmentValue / 100;
                                    error = measurmentValue / 100;
                                    range = 1000;
                                }
                            }, 
                            { 
                                (x) => x >= 100 && x <= 399.9, 
                                () => 
                                {
                                    // For 300, this band gives resolution 0.101 x 300 / 100 =
                                    // 0.303, error 3 and range 399.9. Readings above 399.9 and
                                    // below 1000 match no band and throw.
                                    resolution = 0.101  * measurmentValue / 100;
                                    error = measurmentValue / 100;
                                    range = 399.9;
                                }
                            }, 
                            { 
                                (x) => x >= 10 && x <= 99.9, 
                                () => 
                                {
                                    resolution = 0.1;
                                    error = 0.015 * measurmentValue + 0.5; 
                                    range = 99.9;
                                }
                            }, 
                            { 
                                (x) => x <= 9.99, 
                                () => 
                                {
                                    resolution = 0.01;
                                    error = 0.015 * measurmentValue + 0.4;
                                    range = 9.99;
                                }
                            }, 
                            { 
                                (x) => x >=1 && x <= 9.99, 
                                () => 
                                {
                                    resolution = 0.01;
                                    error = 0.015 * measurmentValue + 0.4;
                                    range = 9.99;
                                }
                            }, 
                            { 
                                (x) => x <= 0.99, 
                                () => 
                                {
                                    resolution = 0.1;
                                    error = 0.029 * measurmentValue + 0.399;
                                    range = 0.99;
                                }
                            } 
                    }.First(x=> x.Key(measurmentValue)).Value();

                    break;

                }

            case MeasurementFunction.MeasureImpedanceLoopLPE4P:
            case MeasurementFunction.MeasureImpedanceLoopLL4P:
                // The two bands meet at 10.09 ohm. For 50 ohm, resolution = 0.5, error =
                // 2.5 and range = 1000.
                new Dictionary<Func<double, bool>, Action> //residance measure ohm
                {
                    { 
                        (x) => x > 10.09 && x <= 1000, 
                        () =>
                        {
                            // Resolution here is 1% of the reading, and the error is 5% of it with
                            // no fixed offset.
                            resolution = 0.10 * measurmentValue / 10;
                            error = 0.05 * measurmentValue;
                            range = 1000;
                        }
                    }, 
                    { 
                        (x) => x >= 0 && x <= 10.09,
                        () => 
                        { // 226 - 12" msw
                            // The offset 0.03 x 10 is 0.3, so a reading of 5 gives error 0.1 + 0.3
                            // = 0.4 on range 10. This band accepts a zero reading, while negatives
                            // and anything above 1000 throw.
                            resolution = 0.01;
                            error = 0.02 * measurmentValue + 0.03 * 10;
                            range = 10;
                        }
                    }

                }.First(x => x.Key(measurmentValue)).Value();

                break;

            // Uses the same band and formulas as the voltage case, so 230 again gives error 5.0
            // and range 300.
            case MeasurementFunction.MeasureUstUt:
                new Dictionary<Func<double, bool>, Action> // msw - 0, 2
                {
                    { (x) => x > 0 && x <= 299.9, () => 
                        {
                            resolution = 0.1;
                            error = 0.02 * measurmentValue + 0.4;
                            range = 300;
                        }
                    }


                }.First(x => x.Key(measurmentValue)).Value();

                break;

            default:
                // Reached before any figure is computed, so no partial result is returned for an
                // unhandled function.
                throw new NotImplementedException();
        }

        // Resolution is treated as the full width of a rectangular distribution, giving resolution
        // / (2√3), about 0.0289 for 0.1. The intrinsic error is treated as its half-width, giving
        // error / √3, about 2.887 for an error of 5.0.
        if (double.IsNaN(resolution))
            sigmaWx = double.NaN;
        else
            sigmaWx = resolution / (2 * Math.Sqrt(3));

        // error limits in % is equal to error limits of measp. value
        sigmaWw = error / Math.Sqrt(3);

            // The result carries both the raw figures and their standard uncertainties.
            result.SigmaWx = sigmaWx;
            result.SigmaWw = sigmaWw;
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;
            return result;

    }

    /// <summary>
    /// Returns the figures for the MZC340PV using the same flow as the method above. It has
    /// narrower voltage bands and different four-wire impedance bands, and it has no short-circuit
    /// current cases, so those functions fall to the default and throw.
    /// </summary>
    public static UncertaintyOfMeasurementResult UncertaintyMZC340PV(double measurmentValue, MeasurementFunction measurementFunction)
    {
        var sigmaWx = double.NaN;
        var sigmaWw = double.NaN;
        var error = double.NaN;
        var resolution = double.NaN;
        var range = double.NaN;

        var result = new UncertaintyOfMeasurementResult();

        switch (measurementFunction)
        {
            case MeasurementFunction.MeasureVoltageAc:
            case MeasurementFunction.MeasureVoltageDc:
                // Both bands accept 0 < x ≤ 0.99, and there the first entry written decides. The
                // second band alone settles readings of zero or below; zero gives resolution 0.01,
                // error 0.4 and range 1. A reading of 100 gives error 2.4 and range 200, and
                // anything above 199.9 throws.
                new Dictionary<Func<double, bool>, Action>
                {
                    { (x) => x > 0 && x <= 199.9, () => 
                        {
                            resolution = 0.1;
                            error = 0.02 * measurmentValue + 0.4;
                            range = 200;
                        }
                    },
                    { (x) => x <= 0.99, () => 
                        {
                            resolution = 0.01;
                            error = 0.03 * measurmentValue + 0.4;
                            range = 1;
                        }
                    }


                }.First(x => x.Key(measurmentValue)).Value();

                break;

            case MeasurementFunction.MeasureFrequency:
                // Same as the other instrument's frequency case: a flat error of 0.2 on range 500.
                new Dictionary<Func<double, bool>, Action>
                {
                    { (x) => x > 0 && x <= 499.99, () => 
                        {
                            resolution = 0.01;
                            error = 0.2;
                            range = 500;
                        }
                    }


                }.First(x => x.Key(measurmentValue)).Value();

                break;

            case MeasurementFunction.MeasureImpedanceLoopLPE4P:
            case MeasurementFunction.MeasureImpedanceLoopLL4P:
                // The bands overlap from 1 to 1.99, where the first entry written wins. A reading
                // of 0.5 gives error 0.05 + 0.05 = 0.1 on range 2, and 10 gives 0.2 + 0.5 = 0.7 on
                // range 30. Readings above 29.99 throw. The first band has no lower bound, so zero
                // and negative readings are accepted.
                new Dictionary<Func<double, bool>, Action>
                {
                    {
                        (x) => x <= 1.99,
                        () =>
                        {
                            resolution = 0.01;
                            error = 0.1 * measurmentValue + 0.05;
                            range = 2;
                        }
                    },
                    { 
                        (x) => x >= 1 && x <= 29.99, 
                        () =>
                        {
                            resolution = 0.01;
                            error = 0.02 * measurmentValue + 0.5;
                            range = 30;
                        }
                    }

                }.First(x => x.Key(measurmentValue)).Value();

                break;

            case MeasurementFunction.MeasureUstUt:
                // Same band and formulas as the voltage case, capped at 199.9 with range 200.
                new Dictionary<Func<double, bool>, Action>
                {
                    {
                        (x) => x > 0 && x <= 199.9, () =>
                        {
                            resolution = 0.1;
                            error = 0.02 * measurmentValue + 0.4;
                            range = 200;
                        }
                    }


                }.First(x => x.Key(measurmentValue)).Value();

                break;

            default:
                throw new NotImplementedException();
        }

        // Same conversion as in the other method. A resolution of 0.01 gives about 0.00289, and an
        // error of 0.7 gives about 0.404.
        if (double.IsNaN(resolution))
            sigmaWx = double.NaN;
        else
            sigmaWx = resolution / (2 * Math.Sqrt(3));

        // error limits in % is equal to error limits of measp. value
        sigmaWw = error / Math.Sqrt(3);

        result.SigmaWx = sigmaWx;
        result.SigmaWw = sigmaWw;
        result.Range = range;
        result.ResolutionOnRange = resolution;
        result.IntrinsicError = error;
        return result;

    }

}
