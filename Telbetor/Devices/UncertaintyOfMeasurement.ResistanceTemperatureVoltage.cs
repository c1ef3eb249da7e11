/*
 * Turns one measured value (resistance, temperature or DC voltage) into an error, resolution or
 * combined uncertainty figure by finding the band the value falls in. Every method builds a table
 * of predicate-to-action rows. Each predicate first writes its band threshold into the local
 * range, then compares the value, and First picks the earliest row in listed order whose predicate
 * passes. That row's action writes error and resolution into captured locals, which the method
 * returns alone or combined, often as error plus two resolution steps. A value past the last
 * threshold, or NaN, matches no row and First throws InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices
{
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Returns a percentage of the reading plus a percentage of the band threshold, for values
        /// below 10. Each threshold tested overwrites the range argument, so the caller's value
        /// never reaches the formula; only the band chosen by measurmentValue does. Example: 0.001
        /// fails the 0.0002 row and passes the 0.002 row, giving 0.001*0.12/100 + 0.002*0.04/100 =
        /// 2.0E-06.
        /// </summary>
        public static double GetResistanceUncertainty(double range, double measurmentValue)
        {
            double error = 0, resolution = 0;
            // Each key is a separate lambda instance, so rows with identical text are still
            // distinct keys. The assignment inside each predicate runs before the comparison. That
            // leaves range equal to the threshold of the last row tested, which is the matching
            // one.
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x < (range = 0.0002), () => { error = measurmentValue * 0.15 / 100 + range * 0.06 / 100; resolution = 1E-10; } },
                {x => x < (range = 0.002), () => { error = measurmentValue * 0.12 / 100 + range * 0.04 / 100; resolution = 1E-09; } },
                {x => x < (range = 0.02), () => { error = measurmentValue * 0.15 / 100 + range * 0.06 / 100; resolution = 1E-08; } },
                {x => x < (range = 0.2), () => { error = measurmentValue * 0.1 / 100 + range * 0.04 / 100; resolution = 1E-07; } },
                {x => x < (range = 2.0), () => { error = measurmentValue * 0.15 / 100 + range * 0.06 / 100; resolution = 1E-06; } },
                {x => x < (range = 10.0), () => { error = measurmentValue * 0.15 / 100 + range * 0.1 / 100; resolution = 1E-05; } },
            };
            // A value at or above 10 passes no row, and First throws InvalidOperationException.
            // Any negative value passes the first row.
            var sw = dict.First(x => x.Key(measurmentValue));
            sw.Value();

            return error;
        }

        /// <summary>
        /// Uses the same band layout as GetResistanceUncertainty with smaller coefficients, and
        /// again replaces the range argument with the band threshold. Example: 1.0 lands in the
        /// below-2.0 row, so error = 1.0*0.1/100 + 2.0*0.012/100 = 0.00124.
        /// </summary>
        public static double GetResistanceError(double range, double measurmentValue)
        {
            double error = 0, resolution = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x < (range = 0.0002), () => { error = measurmentValue * 0.05 / 100 + range * 0.005 / 100; resolution = 1E-10; } },
                {x => x < (range = 0.002), () => { error = measurmentValue * 0.05 / 100 + range * 0.002 / 100; resolution = 1E-09; } },
                {x => x < (range = 0.02), () => { error = measurmentValue * 0.05 / 100 + range * 0.005 / 100; resolution = 1E-08; } },
                {x => x < (range = 0.2), () => { error = measurmentValue * 0.05 / 100 + range * 0.002 / 100; resolution = 1E-07; } },
                {x => x < (range = 2.0), () => { error = measurmentValue * 0.1 / 100 + range * 0.012 / 100; resolution = 1E-06; } },
                {x => x < (range = 10.0), () => { error = measurmentValue * 0.15 / 100 + range * 0.005 / 100; resolution = 1E-05; } },
            };
            var sw = dict.First(x => x.Key(measurmentValue));
            sw.Value();

            return error;
        }
        /// <summary>
        /// Has five bands up to 750, each with a reading term and a range term. The last two rows
        /// share coefficients, so they differ only in the threshold fed into the range term: 100
        /// gives 0.08 + 0.06 = 0.14, while 500 gives 0.4 + 0.225 = 0.625. Values at or above 750
        /// throw.
        /// </summary>
        public static double GetResistanceError_0_5(double range, double measurmentValue)
        {
            double error = 0, resolution = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x < (range = 2E-01), () => { error = measurmentValue * 0.06 / 100 + range * 0.04 / 100; resolution = 1E-07; } },
                {x => x < (range = 2.0), () => { error = measurmentValue * 0.06 / 100 + range * 0.03 / 100; resolution = 1E-06; } },
                {x => x < (range = 20.0), () => { error = measurmentValue * 0.08 / 100 + range * 0.04 / 100; resolution = 1E-05; } },
                {x => x < (range = 200.0), () => { error = measurmentValue * 0.08 / 100 + range * 0.03 / 100; resolution = 1E-04; } },
                {x => x < (range = 750.0), () => { error = measurmentValue * 0.08 / 100 + range * 0.03 / 100; resolution = 1E-04; } },
            };
            var sw = dict.First(x => x.Key(measurmentValue));
            sw.Value();

            return error;
        }

        /// <summary>
        /// Uses the same thresholds as GetResistanceError_0_5 except that the top band reaches
        /// 1000, and its coefficients are far smaller. Example: 10 falls below 20.0, so error =
        /// 10*0.004/100 + 20*0.0004/100 = 0.00048.
        /// </summary>
        public static double GetResistanceError_0_5_Low(double range, double measurmentValue)
        {
            double error = 0, resolution = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x < (range = 2e-01), () => { error = measurmentValue * 0.004 / 100 + range * 0.0023 / 100; resolution = 1E-07; } },
                {x => x < (range = 2.0), () => { error = measurmentValue * 0.0035 / 100 + range * 0.0006 / 100; resolution = 1E-06; } },
                {x => x < (range = 20.0), () => { error = measurmentValue * 0.004 / 100 + range * 0.0004 / 100; resolution = 1E-05; } },
                {x => x < (range = 200.0), () => { error = measurmentValue * 0.005 / 100 + range * 0.0005 / 100; resolution = 1E-04; } },
                {x => x < (range = 1000.0), () => { error = measurmentValue * 0.0055 / 100 + range * 0.0008 / 100; resolution = 1E-03; } },
            };
            var sw = dict.First(x => x.Key(measurmentValue));
            sw.Value();

            return error;
        }
        /// <summary>
        /// The error here is a pure percentage of the reading. No row uses range, so the band only
        /// picks the percentage. Example: 50 passes the below-100 row, giving 50*0.007/100 =
        /// 0.0035. Values at or above 1,000,000 throw.
        /// </summary>
        public static double GetResistanceError_0_5_High(double range, double measurmentValue)
        {
            double error = 0, resolution = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x < (range = 5), () => { error = measurmentValue * 0.07 / 100; resolution = 1e-06; } },
                {x => x < (range = 10), () => { error = measurmentValue * 0.04 / 100; resolution = 1e-06; } },
                {x => x < (range = 40), () => { error = measurmentValue * 0.02 / 100; resolution = 1e-05; } },
                {x => x < (range = 100), () => { error = measurmentValue * 0.007 / 100; resolution = 1e-05; } },
                {x => x < (range = 1000), () => { error = measurmentValue * 0.007 / 100; resolution = 0.0001; } },
                {x => x < (range = 10000), () => { error = measurmentValue * 0.007 / 100; resolution = 0.001; } },
                {x => x < (range = 100000), () => { error = measurmentValue * 0.007 / 100; resolution = 0.01; } },
                {x => x < (range = 1000000), () => { error = measurmentValue * 0.007 / 100; resolution = 0.1; } },
            };
            var sw = dict.First(x => x.Key(measurmentValue));
            sw.Value();

            return error;
        }

        /// <summary>
        /// Uses the same table as GetResistanceError_0_5_High but returns the chosen band's
        /// resolution instead of its error. Example: 50 gives 1e-05, and 2 gives 1e-06. Values at
        /// or above 1,000,000 throw.
        /// </summary>
        public static double GetResistanceResolution_0_5(double range, double measurmentValue)
        {
            double error = 0, resolution = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x < (range = 5), () => { error = measurmentValue * 0.07 / 100; resolution = 1e-06; } },
                {x => x < (range = 10), () => { error = measurmentValue * 0.04 / 100; resolution = 1e-06; } },
                {x => x < (range = 40), () => { error = measurmentValue * 0.02 / 100; resolution = 1e-05; } },
                {x => x < (range = 100), () => { error = measurmentValue * 0.007 / 100; resolution = 1e-05; } },
                {x => x < (range = 1000), () => { error = measurmentValue * 0.007 / 100; resolution = 0.0001; } },
                {x => x < (range = 10000), () => { error = measurmentValue * 0.007 / 100; resolution = 0.001; } },
                {x => x < (range = 100000), () => { error = measurmentValue * 0.007 / 100; resolution = 0.01; } },
                {x => x < (range = 1000000), () => { error = measurmentValue * 0.007 / 100; resolution = 0.1; } },
            };
            var sw = dict.First(x => x.Key(measurmentValue));
            sw.Value();

            return resolution;
        }

        /// <summary>
        /// Takes no range argument, so the local range is set only by the predicates. The result
        /// adds two resolution steps to the error and takes the absolute value. Example: 100 passes
        /// the below-200 row: 100*0.01/100 + 0.00004*200 = 0.018, plus 2*0.0001, gives 0.0182.
        /// Values at or above 100,000,000 throw.
        /// </summary>
        public static double GetResistanceErrorWideRange(double measurmentValue)
        {
            double range = 0, resolution = 0, error = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x < (range = 200), () => { error = measurmentValue * 0.01 /100 + 0.00004 * range ; resolution = 0.0001 ; } },
                {x => x < (range = 2000), () => { error = measurmentValue * 0.01 /100 + 0.00001 * range ; resolution =0.001 ;  } },
                {x => x < (range = 20000), () => { error = measurmentValue * 0.01 /100 + 0.00001 * range ; resolution =0.01 ; } },
                {x => x < (range = 200000), () => { error = measurmentValue * 0.01 /100 + 0.00001 * range ; resolution =0.1 ; } },
                {x => x < (range = 1000000), () => { error =  measurmentValue * 0.012 /100 + 0.00001 * range ; resolution = 1 ;  } },
                {x => x < (range = 10000000), () => { error = measurmentValue * 0.04 /100 + 0.00001 * range ; resolution =10 ; } },
                {x => x < (range = 100000000), () => { error =  measurmentValue * 0.8 /100 + 0.0001 * range ; resolution =100 ;  } },
            };

            var sw = dict.First(x => x.Key(measurmentValue));
            sw.Value();

            // Math.Abs changes the result only when the sum is negative, which a negative reading
            // in the first band can cause. Example: -300 gives -0.03 + 0.008 + 0.0002 = -0.0218,
            // returned as 0.0218.
            return Math.Abs(error + resolution * 2);
        }

        /// <summary>
        /// Returns the error plus two resolution steps, not the resolution alone. The three lowest
        /// bands use only a percentage of the reading, while higher bands add a term proportional
        /// to the band threshold. Example: 2 gives 2*0.05/100 + 2*0.000001 = 0.001002, and 50 gives
        /// 0.003 + 0.0002 = 0.0032.
        /// </summary>
        public static double GetResistanceResolution(double range, double measurmentValue)
        {
            double error = 0, resolution = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x < (range = 4) , () => {error =  measurmentValue * 0.05 /100; resolution = 0.000001 ; } },
                {x => x < (range = 40), () => { error = measurmentValue * 0.03 /100; resolution = 0.00001 ; } },
                {x => x < (range = 100), () => { error = measurmentValue * 0.006 /100;resolution = 0.0001 ; } },
                {x => x < (range = 100), () => { error = measurmentValue * 0.01 /100 + 0.00004 * range ; resolution = 0.0001 ; } },
                {x => x < (range = 1000), () => { error = measurmentValue * 0.01 /100 + 0.00001 * range ; resolution =0.001 ;  } },
                {x => x < (range = 10000), () => { error = measurmentValue * 0.01 /100 + 0.00001 * range ; resolution =0.01 ; } },
                {x => x < (range = 100000), () => { error = measurmentValue * 0.01 /100 + 0.00001 * range ; resolution =0.1 ; } },
                {x => x < (range = 1000000), () => { error =  measurmentValue * 0.01 /100 + 0.00001 * range ; resolution = 1 ;  } },
                {x => x < (range = 10000000), () => { error = measurmentValue * 0.04 /100 + 0.00001 * range ; resolution =10 ; } },
                {x => x < (range = 100000000), () => { error =  measurmentValue * 0.8 /100 + 0.0001 * range ; resolution =100 ;  } },
            };

            // First stops at the earliest passing row in listed order, so the 40 to 100 band takes
            // its pure percentage and the second 100 row is never reached. Values at or above
            // 100,000,000 throw.
            var sw = dict.First(x => x.Key(measurmentValue));
            sw.Value();

            return Math.Abs(error + resolution * 2);
        }


        /// <summary>
        /// Predicates use &lt;= here, so a value equal to a threshold stays in the lower band.
        /// Example: 1000 passes the 5000 row, giving 1000*0.05/100 + 2*10 = 20.5. The sum is
        /// returned without Math.Abs, so a negative reading, which lands in the first band, yields
        /// a negative figure: -10 gives -0.06 + 0.02 = -0.04.
        /// </summary>
        public static double ResistanceUncertaintyLow(double range, double measurmentValue)
        {
            double error = 0, resolution = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x <= (range = 10), () => {error =  measurmentValue * 0.6 /100; resolution = 0.01;  } },
                {x => x <= (range = 500), () => { error = measurmentValue * 0.3 /100; resolution = 0.1;   } },
                {x => x <= (range = 5000), () => { error = measurmentValue * 0.05 /100; resolution = 10 ;  } },
                {x => x <= (range = 50000), () => { error =  measurmentValue * 0.1 /100;resolution =100;  } },
                {x => x <= (range = 500000), () => { error = measurmentValue * 0.4 /100; resolution =1000;} },
                {x => x <= (range = 5000000), () => { error = measurmentValue * 0.2 /100;resolution =10000;} },
                {x => x <= (range = 50000000), () => { error =  measurmentValue * 0.2 /100; resolution = 100000;}   },
            };
            var sw = dict.First(x => x.Key(measurmentValue));
            sw.Value();

            return error + resolution * 2;
        }
        /// <summary>
        /// Works like ResistanceUncertaintyLow but with its own thresholds up to 600,000,000, and
        /// the result passes through Math.Abs. Example: 1000 lands in the 6000 row: 1000*0.2/100 +
        /// 2*10 = 22. Readings between 60,000 and 6,000,000 all take the 6,000,000 row, so 100,000
        /// gives 500 + 20,000 = 20,500.
        /// </summary>
        public static double ResistanceUncertaintyHigh(double range, double measurmentValue)
        {
            double error = 0, resolution = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x <= (range = 600), () => {error =  measurmentValue * 0.05 /100; resolution = 1;  } },
                {x => x <= (range = 6000), () => { error = measurmentValue * 0.2 /100; resolution = 10 ;   } },
                {x => x <= (range = 60000), () => { error = measurmentValue * 0.4 /100; resolution = 100 ;  } },
                {x => x <= (range = 6000000), () => { error = measurmentValue * 0.5 /100; resolution =10000 ;} },
                {x => x <= (range = 60000000), () => { error = measurmentValue * 0.05 /100;resolution =100000 ;} },
                {x => x <= (range = 600000000), () => { error =  measurmentValue * 0.1 /100;resolution =1000000;  } },
            };
            var sw = dict.First(x => x.Key(measurmentValue));
            sw.Value();

            return Math.Abs(error + resolution * 2);
        }
        /// <summary>
        /// Has the same shape as ResistanceUncertaintyLow, with thresholds up to 36,000,000. The
        /// third threshold, written as 3.6 * 1000, is 3600. Example: 100 passes the 360 row, giving
        /// 100*0.2/100 + 2*1 = 2.2. No Math.Abs is applied. Values above 36,000,000 throw.
        /// </summary>
        public static double Ohms240mAUncertaintyLow(double range, double measurmentValue)
        {
            double error = 0, resolution = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x <= (range = 40), () => {error =  measurmentValue * 0.1 /100; resolution = 0.1;  } },
                {x => x <= (range = 360), () => { error = measurmentValue * 0.2 /100; resolution = 1 ;   } },
                {x => x <= (range = 3.6 * 1000), () => { error = measurmentValue * 0.2 /100; resolution = 10 ;  } },
                {x => x <= (range = 36000), () => { error =  measurmentValue * 0.4 /100;resolution =100;  } },
                {x => x <= (range = 360000), () => { error = measurmentValue * 0.1 /100; resolution =1000 ;} },
                {x => x <= (range = 3600000), () => { error = measurmentValue * 0.3 /100;resolution =10000 ;} },
                {x => x <= (range = 36000000), () => { error =  measurmentValue * 0.2/100; resolution = 100000;}   },
            };
            var sw = dict.First(x => x.Key(measurmentValue));
            sw.Value();

            return error + resolution * 2;
        }
        /// <summary>
        /// Holds a single band, so only values up to 2E-05 (including any negative value) return;
        /// larger ones throw. Example: 1E-05 gives 1E-05*0.05/100 + 2*1E-07 = 2.05E-07.
        /// </summary>
        public static double Ohms240mAUncertaintyHigh(double range, double measurmentValue)
        {
            double error = 0, resolution = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x <= (range = 2E-05), () => {error =  measurmentValue * 0.05 /100; resolution = 1E-07; } },
            };
            var sw = dict.First(x => x.Key(measurmentValue));
            sw.Value();

            return error + resolution * 2;
        }

        /// <summary>
        /// The action sets resolution before computing error, so the two resolution steps are
        /// already inside error, and the method returns error directly. Example: 1000 gives
        /// 1000*5/100 + 2*1 = 52. Values above 1400 throw.
        /// </summary>
        public static double UncertaintyUpTo1400(double measurmentValue)
        {
            double range = 0, resolution = 0, error = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                { x => x <= (range = 1400), () => {resolution = 1; error = measurmentValue * 5 / 100 + resolution * 2; } },
            };

            dict.First(x => x.Key(measurmentValue)).Value();
            return error;
        }
        /// <summary>
        /// Adds five resolution steps rather than two, inside error. Example: 50 gives 50*1/100 +
        /// 5*0.1 = 1.0. Values above 100 throw.
        /// </summary>
        public static double UncertaintyUpTo100(double measurmentValue)
        {
            double range = 0, resolution = 0, error = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                { x => x <= (range = 100), () => {resolution = 0.1; error = measurmentValue * 1 / 100 + resolution * 5; } },
            };

            dict.First(x => x.Key(measurmentValue)).Value();
            return error;
        }
        /// <summary>
        /// The result does not depend on the reading. Any value up to 90 gives 4 + 2*1 = 6, and
        /// larger values throw.
        /// </summary>
        public static double UncertaintyUpTo90(double measurmentValue)
        {
            double range = 0, resolution = 0, error = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x <= (range = 90), () => { error = 4; resolution = 1; } },
            };
            var sw = dict.First(x => x.Key(measurmentValue));
            sw.Value();

            return error + resolution * 2;
        }
        /// <summary>
        /// Also constant: any value up to 360 gives 7 + 2*1 = 9, and larger values throw.
        /// </summary>
        public static double UncertaintyUpTo360(double measurmentValue)
        {
            double range = 0, resolution = 0, error = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x <= (range = 360), () => { error = 7; resolution = 1; } },
            };
            var sw = dict.First(x => x.Key(measurmentValue));
            sw.Value();

            return error + resolution * 2;
        }

        /// <summary>
        /// Every row takes 0.25 percent of the reading; bands differ only in resolution. Resolution
        /// is added twice, once inside error and again at return, so four steps count in total.
        /// Example: 0.01 passes the 0.019999 row with resolution 1E-05, giving error = 2.5E-05 +
        /// 2E-05 = 4.5E-05, returned as 6.5E-05. A value between a threshold such as 0.019999 and
        /// 0.02 falls to the next band. Values above 1999.9 throw.
        /// </summary>
        public static double ResistanceRipple_0_5Uncertainty(double range, double measurmentValue)
        {
            double error = 0, resolution = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x <= (range = 0.0009999), () => {resolution = 1E-06;error =  measurmentValue * 0.25 /100+resolution*2; } },
                {x => x <= (range = 0.0019999), () => { resolution = 1E-06;error = measurmentValue * 0.25 /100 + resolution * 2 ; } },
                {x => x <= (range = 0.019999), () => { resolution = 1E-05;error = measurmentValue * 0.25 /100 + resolution*2 ; } },
                {x => x <= (range = 0.19999), () => { resolution = 1E-04;error = measurmentValue * 0.25 /100 + resolution*2 ; } },
                {x => x <= (range =  0.9999), () => { resolution = 1E-03;error = measurmentValue * 0.25 /100 + resolution*2 ; } },
                {x => x <= (range =  1.9999), () => { resolution = 1E-03;error = measurmentValue * 0.25 /100 + resolution*2 ; } },
                {x => x <= (range =  19.999), () => { resolution = 1E-02;error = measurmentValue * 0.25 /100 + resolution*2 ; } },
                {x => x <= (range =  199.99), () => { resolution = 1E-01;error = measurmentValue * 0.25 /100 + resolution*2 ; } },
                {x => x <= (range =  1999.9), () => { resolution = 1;error = measurmentValue * 0.25 /100 + resolution*2 ; } },

            };
            var sw = dict.First(x => x.Key(measurmentValue));
            sw.Value();

            return error + resolution * 2;
        }
        /// <summary>
        /// Uses the same thresholds as ResistanceRipple_0_5Uncertainty, with each resolution ten
        /// times finer, and again counts four resolution steps. Example: 0.01 gives error = 2.5E-05
        /// + 2E-06 = 2.7E-05, returned as 2.9E-05.
        /// </summary>
        public static double ResistanceRipple_10Uncertainty(double range, double measurmentValue)
        {
            double error = 0, resolution = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x <= (range = 0.0009999), () => {resolution = 1E-07;error =  measurmentValue * 0.25 /100+resolution*2; } },
                {x => x <= (range = 0.0019999), () => { resolution = 1E-07;error = measurmentValue * 0.25 /100 + resolution * 2 ; } },
                {x => x <= (range = 0.019999), () => { resolution = 1E-06;error = measurmentValue * 0.25 /100 + resolution*2 ; } },
                {x => x <= (range = 0.19999), () => { resolution = 1E-05;error = measurmentValue * 0.25 /100 + resolution*2 ; } },
                {x => x <= (range =  0.9999), () => { resolution = 1E-04;error = measurmentValue * 0.25 /100 + resolution*2 ; } },
                {x => x <= (range =  1.9999), () => { resolution = 1E-04;error = measurmentValue * 0.25 /100 + resolution*2 ; } },
                {x => x <= (range =  19.999), () => { resolution = 1E-03;error = measurmentValue * 0.25 /100 + resolution*2 ; } },
                {x => x <= (range =  199.99), () => { resolution = 1E-02;error = measurmentValue * 0.25 /100 + resolution*2 ; } },
                {x => x <= (range =  1999.9), () => { resolution = 1E-01;error = measurmentValue * 0.25 /100 + resolution*2 ; } },

            };
            var sw = dict.First(x => x.Key(measurmentValue));
            sw.Value();

            return error + resolution * 2;
        }

        /// <summary>
        /// In every band the result is 0.2 percent of the reading plus four resolution steps of
        /// 0.01: two inside error and two at return. Example: 75 gives 0.15 + 0.02 = 0.17 for
        /// error, returned as 0.19. The first row's threshold is 0, so it takes every negative
        /// reading. Without Math.Abs, -20 gives -0.04 + 0.02 + 0.02 = 0. Values above 120 throw.
        /// </summary>
        public static double Temperature(double measurmentValue)
        {
            double range = 0, resolution = 0, error = 0, tempMin = 0, tempMax = 0, tempMin2 = 0, tempMax2 = 0, uncertaintyDown = 0, uncertaintyUp = 0, stabilityDown = 0, stabilityUp = 0, uniformityDown = 0, uniformityUp = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {

                {x => x <= (range = 00), () => { resolution = 0.01; error = measurmentValue * 0.2 / 100 + resolution * 2; tempMin = -15; tempMax = 00; tempMin2 = -15; tempMax2 = 00;uncertaintyDown=0.4;uncertaintyUp=0.4;stabilityDown=0.10;stabilityUp=0.05;uniformityDown=0.1;uniformityUp=0.1;  } },
                {x => x <= (range = 50),   () => { resolution = 0.01; error = measurmentValue * 0.2 / 100 + resolution * 2; tempMin = 00;  tempMax = 50; tempMin2 = 000;  tempMax2 = 120;uncertaintyDown=0.4;uncertaintyUp=0.5;stabilityDown=0.05;stabilityUp=0.1;uniformityDown=0.1;uniformityUp=0.2;} },
                {x => x <= (range = 100),  () => { resolution = 0.01; error = measurmentValue * 0.2 / 100 + resolution * 2; tempMin = 50;  tempMax = 100;tempMin2 = 000;  tempMax2 = 120;uncertaintyDown=0.5;uncertaintyUp=0.5;stabilityDown=0.05;stabilityUp=0.1;uniformityDown=0.1;uniformityUp=0.2;} },
                {x => x <= (range = 120),     () => { resolution = 0.01; error = measurmentValue * 0.2 / 100 + resolution * 2; tempMin = 100; tempMax =120 ;tempMin2 = 000;  tempMax2 = 120;uncertaintyDown=0.5;uncertaintyUp=0.55;stabilityDown=0.05;stabilityUp=0.1;uniformityDown=0.1;uniformityUp=0.2;} }
            };

            var sw = dict.First(x => x.Key(measurmentValue));
            sw.Value();
            return error + resolution * 2;

        }
        /// <summary>
        /// Uses the same result formula as Temperature over bands up to 500. Example: 300 gives 0.6
        /// + 0.02 + 0.02 = 0.64. The first band has no lower bound, so any value up to 100,
        /// negatives included, uses it. Values above 500 throw.
        /// </summary>
        public static double Temperature1200(double measurmentValue)
        {
            double range = 0, resolution = 0, error = 0, tempMin = 0, tempMax = 0, tempMin2 = 0, tempMax2 = 0, uncertaintyDown = 0, uncertaintyUp = 0, stabilityDown = 0, stabilityUp = 0, uniformityDown = 0, uniformityUp = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x <= (range = 100),   () => { resolution = 0.01; error = measurmentValue * 0.2 / 100 + resolution * 2; tempMin =  35; tempMax = 100; tempMin2 = 35;  tempMax2 = 200;uncertaintyDown=0.35;uncertaintyUp=0.5;stabilityDown=0.1;stabilityUp=0.5;uniformityDown=0.1;uniformityUp=0.25;} },
                {x => x <= (range = 200),   () => { resolution = 0.01; error = measurmentValue * 0.2 / 100 + resolution * 2; tempMin = 100; tempMax = 200; tempMin2 = 35;  tempMax2 = 200;uncertaintyDown=0.5;uncertaintyUp=0.7;stabilityDown=0.1;stabilityUp=0.5;uniformityDown=0.1;uniformityUp=0.25;} },
                {x => x <= (range = 350),   () => { resolution = 0.01; error = measurmentValue * 0.2 / 100 + resolution * 2; tempMin = 200; tempMax = 350; tempMin2 = 200; tempMax2 = 500;uncertaintyDown=0.7;uncertaintyUp=1.2;stabilityDown=0.5;stabilityUp=1;uniformityDown=0.25;uniformityUp=0.5;} },
                {x => x <= (range = 500),   () => { resolution = 0.01; error = measurmentValue * 0.2 / 100 + resolution * 2; tempMin = 350; tempMax = 500; tempMin2 = 200; tempMax2 = 500;uncertaintyDown=1.2;uncertaintyUp=1.6   ;stabilityDown=0.5;stabilityUp=1;uniformityDown=0.25;uniformityUp=0.5;} }
            };
            var sw = dict.First(x => x.Key(measurmentValue));
            sw.Value();
            return error + resolution * 2;
        }

        /// <summary>
        /// Readings at or below -20 get a fixed error of 5; above that, the error grows with the
        /// reading. Example: 100 gives 100*1.5/100 + 2 = 3.5, and 300 gives 6 + 2 = 8. Between -20
        /// and 0 the percentage term is negative, so -10 gives 1.85. Values above 350 throw.
        /// </summary>
        public static double TemperatureMeasurement(double measurmentValue)
        {
            double range = 0, resolution = 0, error = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x <= (range = -20), () => { resolution = 0.1; error = 5; } },
                {x => x <= (range = 200), () => { resolution = 0.1; error = measurmentValue * 1.5 / 100 + 2; } },
                {x => x <= (range = 350), () => { resolution = 0.1; error = measurmentValue * 2 / 100 + 2; } }
            };

            dict.First(x => x.Key(measurmentValue)).Value();
            return error;
        }

        /// <summary>
        /// Up to 20 the error is a fixed 3.5. The middle band adds 1 to a 1 percent term, and the
        /// top band uses 1.5 percent alone. Example: 100 gives 2, and 500 gives 7.5. Exactly 20
        /// still returns 3.5 because the predicates use &lt;=. Values above 1000 throw.
        /// </summary>
        public static double DCVoltageHigh(double measurmentValue)
        {
            double range = 0, resolution = 0, error = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x <= (range = 20), () => { resolution = 0.1; error = 3.5; } },
                {x => x <= (range = 300), () => { resolution = 0.1; error = measurmentValue * 1 / 100 + 1; } },
                {x => x <= (range = 1000), () => { resolution = 0.1; error = measurmentValue * 1.5 / 100; } }
            };

            dict.First(x => x.Key(measurmentValue)).Value();
            return error;
        }
        /// <summary>
        /// Has the same bands as DCVoltageHigh except that the top one stops at 650, so readings
        /// between 650 and 1000 throw here. Example: 600 gives 600*1.5/100 = 9.
        /// </summary>
        public static double DCVoltageHigh650(double measurmentValue)
        {
            double range = 0, resolution = 0, error = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x <= (range = 20), () => { resolution = 0.1; error = 3.5; } },
                {x => x <= (range = 300), () => { resolution = 0.1; error = measurmentValue * 1 / 100 + 1; } },
                {x => x <= (range = 650), () => { resolution = 0.1; error = measurmentValue * 1.5 / 100; } }
            };

            dict.First(x => x.Key(measurmentValue)).Value();
            return error;
        }
        /// <summary>
        /// Has four bands up to 1600, with resolution 0.1 in the first band and 1 in the rest.
        /// Example: 10 gives 2.5, 100 gives 2, 500 gives 7.5 + 2 = 9.5, and 1000 gives 25. Values
        /// above 1600 throw.
        /// </summary>
        public static double DCVoltageLow(double measurmentValue)
        {
            double range = 0, resolution = 0, error = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                {x => x <= (range = 20), () => { resolution = 0.1; error = 2.5; } },
                {x => x <= (range = 400), () => { resolution = 1; error = measurmentValue * 1 / 100 + 1; } },
                {x => x <= (range = 800), () => { resolution = 1; error = measurmentValue * 1.5 / 100 + 2; } },
                {x => x <= (range = 1600), () => { resolution = 1; error = measurmentValue * 2.5 / 100; } },
            };

            dict.First(x => x.Key(measurmentValue)).Value();
            return error;
        }
        /// <summary>
        /// Each band takes 5 percent of the reading plus two resolution steps, already inside
        /// error. Example: 5 gives 0.25 + 0.2 = 0.45, and 100 gives 5 + 2 = 7. A value just above
        /// 9.9 moves to resolution 1. The 299 and 600 rows compute the same value. Readings above
        /// 600 throw.
        /// </summary>
        public static double ClampMeterDCVoltage(double measurmentValue)
        {
            double range = 0, resolution = 0, error = 0;
            var dict = new Dictionary<Func<double, bool>, Action>
            {
                { x => x <= (range = 9.9), () => {resolution = 0.1; error = measurmentValue *5 / 100 + resolution*2; } },
                { x => x <= (range = 299),() => {resolution = 1; error = measurmentValue * 5 / 100 + resolution * 2; } },
                { x => x <= (range = 600), () => { resolution = 1; error = measurmentValue * 5 / 100 + resolution * 2; } },
            };

            dict.First(x => x.Key(measurmentValue)).Value();
            return error;
        }
    }
}
