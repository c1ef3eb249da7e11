/*
 * Turns a single reading into an error allowance by finding the bracket that contains the reading
 * and applying that bracket's formula. The formula is usually a percentage of the reading plus a
 * multiple of the bracket's resolution step. Each method builds one or more dictionaries: the keys
 * are predicates of the form reading <= upper bound (strict < in two brackets of ResistanceU), and
 * the values are actions that set resolution and error through closures over the method's own
 * parameters. Each dictionary is resolved with FirstOrDefault, which runs the first accepting
 * action, and the captured error is returned. When several dictionaries are run in sequence, a
 * later one that accepts the reading overwrites what an earlier one computed. When nothing accepts
 * the reading, the error passed in comes back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices
{
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Runs four one-entry stages in sequence, and every stage whose bound covers the reading
        /// fires, so later stages overwrite earlier ones. For 50, stage two gives 5 + 2 = 7, stage
        /// three 1 + 2 = 3 and stage four 0.05 + 0.1 = 0.15, and 0.15 is returned. For 80, stage
        /// four rejects it, leaving 1.6 + 2 = 3.6. Above 440, only the first stage can match, so
        /// the passed-in error is returned.
        /// </summary>
        public static double ACU(double range, double resolution, double error, double measurmentValue)
        {
            // Each predicate writes its upper bound into the captured range parameter every time
            // it is tested, so after a lookup range holds the bound of the last predicate
            // evaluated. Distinct lambdas are distinct delegate keys, so adding them does not trip
            // the duplicate-key check.
            var switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=>x <= (range = 230000),
                    ()=> {
                        // This stage only changes resolution and leaves error alone, so a reading
                        // caught by this stage alone returns the error that was passed in.
                        resolution = 1000;} }
            };
            // When no predicate accepts the reading, FirstOrDefault yields a default pair whose
            // Value is null, and the null-conditional Invoke then does nothing. NaN fails every <=
            // test and takes this path.
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            // Reassigning switchBlock starts a new, independent stage that is tested regardless of
            // whether the previous one matched.
            switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x => x <= (range = 100),
                    ()=> {
                        resolution = 1;
                        // Ten percent of the reading plus two steps of 1. For example, 100 gives
                        // 10 + 2 = 12 before the next stages run.
                        error = (measurmentValue * 10 / 100) + resolution * 2;} }
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=>x <= (range = 440),
                    ()=> {
                        resolution = 1;
                        // Two percent plus two steps. This stage covers everything up to 440,
                        // including readings stage two already handled, and replaces their result.
                        error = (measurmentValue * 2 / 100) + resolution * 2;} }
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=>x <= (range = 65),
                    ()=> {
                        resolution = 0.1;
                        // Tightest stage, up to 65, giving 0.1 percent plus one 0.1 step. It runs
                        // last, so for readings at or below 65 this value is returned; 65 gives
                        // 0.065 + 0.1 = 0.165.
                        error = (measurmentValue * 0.1 / 100) + resolution * 1;} }
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            // Returns the captured error as modified by the invoked actions. Assignments to range
            // and resolution stay inside this call because all parameters are passed by value.
            return error;
        }
        /// <summary>
        /// Single lookup over four decade brackets (40, 400, 4000, 40000). Resolution grows tenfold
        /// per bracket, and error is 5 percent of the reading plus five resolution steps. For
        /// example, 100 fails the 40 test and passes the 400 test, giving resolution 0.1 and error
        /// 5 + 0.5 = 5.5. Readings above 40000 match nothing and keep the passed-in error.
        /// </summary>
        public static double Voltage50ACU(double range, double resolution, double error, double measurmentValue)
        {
            // Entries are tried in the dictionary's enumeration order, which for a dictionary
            // built only by additions follows the written order in practice. Listing bounds from
            // smallest to largest is what makes the first match the tightest bracket.
            var switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=>x <= (range = 40 ),
                    ()=> {
                        resolution = 0.01;
                        // The formula is the same in every bracket and only the resolution term
                        // changes, so the result jumps at each bound: 40 gives 2 + 0.05 = 2.05,
                        // while 40.01 gives 2.0005 + 0.5 = 2.5005.
                        error = (measurmentValue * 5 / 100) + (5 * resolution);} },
                {
                    x=>x <= (range = 400),
                    ()=> {
                        resolution = 0.1;
                        error = (measurmentValue * 5 / 100) + (5 * resolution);} },
                {
                    x=>x <= (range = 4000),
                    ()=> {
                        resolution = 1;
                        error = (measurmentValue * 5 / 100) + (5 * resolution);} },
                {
                    x=>x <= (range = 40000),
                    ()=> {
                        resolution = 10;
                        error = (measurmentValue * 5 / 100 )+ (5 * resolution);} }
            };
            // Negative readings pass the first test and get the smallest bracket's step; -100
            // gives -5 + 0.05 = -4.95.
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            return error;
        }
        /// <summary>
        /// Five brackets, each giving 3 percent of the reading plus a second term. Up to 10000 that
        /// term is 0.005 times range; in the 40000 and 400000 brackets it is ten resolution steps.
        /// The range term works because each predicate stores its bound in range before comparing
        /// and FirstOrDefault stops at the first acceptance, so range holds the matched bracket's
        /// bound when the action runs.
        /// </summary>
        public static double Voltage50ACI(double range, double resolution, double error, double measurmentValue)
        {
            var switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=>x <= (range = 400),
                    ()=> {
                        resolution = 0.1;
                        // 300 stops at the first predicate with range = 400, so error is 9 + 2 =
                        // 11.
                        error = (measurmentValue * 3 /100 ) + (0.005 * range );} },
                {
                    x=>x <= (range = 4000),
                    ()=> {
                        resolution = 1;
                        // 1000 fails the 400 test and passes with range = 4000, giving 30 + 20 =
                        // 50.
                        error = (measurmentValue * 3 /100 )+ (0.005 * range);} },
                {
                    x=>x <= (range = 10000),
                    ()=> {
                        resolution = 10;
                        // At the 10000 bound itself, error is 300 + 0.005 × 10000 = 350.
                        error = (measurmentValue * 3 /100 )+ (0.005 * range);} },
                {
                    x=>x <= (range = 40000),
                    ()=> {
                        resolution = 10;
                        // From this bracket on, the second term is ten resolution steps; 20000
                        // gives 600 + 100 = 700.
                        error = (measurmentValue * 3 /100) + (10 * resolution) ;} },
                {
                    x=>x <= (range = 400000),
                    ()=> {
                        resolution = 100;
                        // Top bracket: 100000 gives 3000 + 1000 = 4000, and readings above 400000
                        // match nothing and keep the incoming error.
                        error = (measurmentValue * 3 /100 )+ (10 * resolution) ;} }
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            return error;
        }
        /// <summary>
        /// Three brackets ending at 399.9, 3999 and 19900, each giving 5 percent plus five
        /// resolution steps. A reading between 399.9 and 400 falls into the 3999 bracket. For
        /// example, 2000 gives resolution 1 and error 100 + 5 = 105. Above 19900 the incoming error
        /// is returned.
        /// </summary>
        public static double Voltage55ACU(double range, double resolution, double error, double measurmentValue)
        {
            var switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=>x <= (range = 399.9),
                    ()=> {
                        resolution = 0.1;
                        // 200 gives 10 + 0.5 = 10.5.
                        error = (measurmentValue * 5 / 100 )+ (5 * resolution);} },
                {
                    x=>x <= (range = 3999),
                    ()=> {
                        resolution = 1;
                        error = (measurmentValue * 5 / 100) + (5 * resolution);} },
                {
                    x=>x <= (range = 19900),
                    ()=> {
                        resolution = 10;
                        error = (measurmentValue * 5 / 100 )+ (5 * resolution);} }
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            return error;
        }
        public static double Voltage55DCU(double range, double resolution, double error, double measurmentValue)
        {
            // Five brackets from 39.9 to 399900. Resolution rises tenfold from 0.01 to 100, and
            // every bracket uses 5 percent plus five steps. For example, 10 matches the first
            // bracket, giving 0.5 + 0.05 = 0.55, while 50000 passes only at the 399900 bound,
            // giving 2500 + 500 = 3000.
            var switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=>x <= (range = 39.9),
                    ()=> {
                        resolution = 0.01;
                        // At low readings the five-step constant is as large as the percentage
                        // part: 1 gives 0.05 + 0.05 = 0.1.
                        error = (measurmentValue * 5 / 100) + (5 * resolution);} },
                {
                    x=>x <= (range = 399.9),
                    ()=> {
                        resolution = 0.1;
                        error = (measurmentValue * 5 / 100 )+ (5 * resolution);} },
                {
                    x=>x <= (range = 3999),
                    ()=> {
                        resolution = 1;
                        error = (measurmentValue * 5 / 100 )+ (5 * resolution);} },
                {
                    x=>x <= (range = 39990),
                    ()=> {
                        resolution = 10;
                        error = (measurmentValue * 5 / 100) + (5 * resolution);} },
                {
                    x=>x <= (range = 399900),
                    ()=> {
                        resolution = 100;
                        error = (measurmentValue * 5 / 100 )+ (5 * resolution);} }
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            return error;
        }
        /// <summary>
        /// Six brackets from 3.999 to 399900, each giving 2 percent of the reading plus five
        /// resolution steps, with resolution stepping from 0.001 to 100. For example, 2 matches the
        /// first bracket, giving 0.04 + 0.005 = 0.045. 100 lands in the 399.9 bracket, giving 2 +
        /// 0.5 = 2.5.
        /// </summary>
        public static double Voltage55DCI(double range, double resolution, double error, double measurmentValue)
        {
            var switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=>x <= (range = 3.999),
                    ()=> {
                        resolution = 0.001;
                        error = ((measurmentValue * 2 /100) + (5 *resolution));} },
                {
                    x=>x <= (range = 39.9),
                    ()=> {
                        resolution = 0.01;
                        error = ((measurmentValue * 2/100) + (5 *resolution));} },
                {
                    x=>x <= (range = 399.9),
                    ()=> {
                        resolution = 0.1;
                        error = ((measurmentValue * 2/100) + (5 *resolution));} },
                {
                    x=>x <= (range = 3999),
                    ()=> {
                        resolution = 1;
                        error = ((measurmentValue * 2/100) + (5 *resolution));} },
                {
                    x=>x <= (range = 39990),
                    ()=> {
                        resolution = 10;
                        error = ((measurmentValue * 2/100) + (5 *resolution));} },
                {
                    x=>x <= (range = 399900),
                    ()=> {
                        resolution = 100;
                        // The trailing comma after the last entry is allowed by the collection
                        // initializer and adds no entry.
                        error = ((measurmentValue * 2/100) + (5 *resolution));} },
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            return error;
        }
        /// <summary>
        /// The parameter order differs from the voltage methods, with error second and resolution
        /// last, so arguments must be passed in this order. Every bracket computes 1.5 percent of
        /// the reading and sets resolution afterwards, so the result depends only on whether any
        /// bracket accepts the reading. For example, 1000000 gives 15000. Anything above 5e12
        /// returns the incoming error.
        /// </summary>
        public static double ResistanceU(double range, double error, double measurmentValue, double resolution)
        {
            var switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=>x < (range = 999950000),
                    ()=> {
                        error = measurmentValue * 1.5 / 100;
                        resolution =50000;} },
                {
                    x=> x< (range = 999999000000),
                    ()=> {
                        error = measurmentValue * 1.5 / 100;
                        resolution =1000000;} },
                {
                    x=>x <= (range = 5e+12),
                    ()=> {
                        error = measurmentValue * 1.5 / 100;
                        resolution =100000000;} }
            };
            // Because the first two predicates use strict <, the value 999950000 itself falls into
            // the second bracket; the result is 1.5 percent either way.
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            return error;
        }
        /// <summary>
        /// Same parameter order as ResistanceU, with a percentage-only error whose rate grows by
        /// bracket: 0.1 percent up to 2e7, 0.2 up to 2e8, 0.5 up to 2e9 and 1 up to 1e10. For
        /// example, 5e7 fails the 2e7 test and passes at 1e8, giving 0.2 percent, or 100000. Above
        /// 1e10 nothing matches and the incoming error is returned.
        /// </summary>
        public static double ResistanceI(double range, double error, double measurmentValue, double resolution)
        {
            var switchBlock = new Dictionary<Func<double, bool>, Action>
            {

                {
                    x=>x <= (range = 20000000),
                    ()=> {
                        error = measurmentValue * 0.1 / 100;
                        resolution =50000;} },
                {
                    x=> x <= (range = 100000000),
                    ()=> {
                        // The rate changes at this bound, so the result jumps: 2e7 gives 20000,
                        // but a reading just above it gives about 40000.
                        error = measurmentValue * 0.2/ 100;
                        resolution =50000;} },
                {
                    x=>x <= (range = 200000000),
                    ()=> {
                        error = measurmentValue * 0.2/ 100;
                        resolution =100000;} },
                {
                    x=>x <= (range = 1000000000),
                    ()=> {
                        error = measurmentValue * 0.5/ 100;
                        resolution =100000;} },
                {
                    x=>x <= (range = 2000000000),
                    ()=> {
                        error = measurmentValue * 0.5/ 100;
                        resolution =1000000;} },
                {
                    x=>x <= (range = 10000000000),
                    ()=> {
                        error = measurmentValue * 1/ 100;
                        resolution =1000000;} },
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            return error;
        }

        /// <summary>
        /// Same shape and parameter order as ResistanceI. Each shared bracket uses a lower rate
        /// (0.05, 0.1, 0.1, 0.2, 0.2, 0.5 percent), and a seventh bracket at 0.5 percent reaches
        /// 1e11. For example, 1.5e9 lands in the 2e9 bracket and returns 0.2 percent, or 3000000.
        /// </summary>
        public static double Insulation(double range, double error, double measurmentValue, double resolution)
        {
            var switchBlock = new Dictionary<Func<double, bool>, Action>
            {

                {
                    x=>x <= (range = 20000000),
                    ()=> {
                        error = measurmentValue * 0.05/ 100;
                        resolution =50000;} },
                {
                    x=> x <= (range = 100000000),
                    ()=> {
                        error = measurmentValue * 0.1/ 100;
                        resolution =50000;} },
                {
                    x=>x <= (range = 200000000),
                    ()=> {
                        error = measurmentValue * 0.1/ 100;
                        resolution =100000;} },
                {
                    x=>x <= (range = 1000000000),
                    ()=> {
                        error = measurmentValue * 0.2/ 100;
                        resolution =100000;} },
                {
                    x=>x <= (range = 2000000000),
                    ()=> {
                        error = measurmentValue * 0.2/ 100;
                        resolution =1000000;} },
                {
                    x=>x <= (range = 10000000000),
                    ()=> {
                        error = measurmentValue * 0.5/ 100;
                        resolution =1000000;} },
                {
                    x=>x <= (range = 100000000000),
                    ()=> {
                        error = measurmentValue * 0.5/ 100;
                        // This bracket extends coverage from 1e10 to 1e11 at the same rate as the
                        // one below it.
                        resolution =1000000;} },

            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            return error;
        }
        /// <summary>
        /// Nine brackets from 0.0009999 to 1999.9, each giving 0.25 percent of the reading plus two
        /// resolution steps. Resolution is 1E-07 for the two lowest brackets and then rises tenfold
        /// per bracket, except that the 0.9999 and 1.9999 brackets share 0.0001. For example, 1.5
        /// passes first at the 1.9999 bound, giving 0.00375 + 0.0002 = 0.00395. Readings above
        /// 1999.9 keep the incoming error.
        /// </summary>
        public static double resistanceecoSet(double range, double resolution, double error, double measurmentValue)
        {
            var switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=>x <= (range = 0.0009999),
                    ()=> {
                        resolution = 1E-07 ;
                        // For tiny readings the step term outweighs the percentage: 0.0005 gives
                        // 0.00000125 + 0.0000002 = 0.00000145.
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} },
                {
                    x=>x <= (range = 0.0019999),
                    ()=> {
                        resolution = 1E-07;
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} },
                {
                    x=>x <= (range = 0.019999),
                    ()=> {
                        resolution = 1E-06;
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} },
                {
                    x=>x <= (range = 0.19999),
                    ()=> {
                        resolution = 1E-05;
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} },
                {
                    x => x <= (range = 0.9999),
                    ()=> {
                        resolution = 0.0001;
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} },
                {
                    x=>x <= (range = 1.9999),
                    ()=> {
                        resolution =  0.0001;
                        error = (measurmentValue * 0.25/ 100) + resolution * 2;} },
                {
                    x=>x <= (range = 19.999),
                    ()=> {
                        resolution =  0.001;
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} },
                {
                    x=>x <= (range = 199.99),
                    ()=> {
                        resolution =  0.01;
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} },
                {
                    x=>x <= (range = 1999.9),
                    ()=> {
                        resolution =  0.1;
                        error = (measurmentValue * 0.25 / 100 )+ resolution * 2;} }
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            return error;
        }
        /// <summary>
        /// Same nine bounds, resolutions and formula as resistanceecoSet, entry by entry. The two
        /// tables are separate literals, so a change to one does not carry to the other.
        /// </summary>
        public static double resistanceeco_Set(double range, double resolution, double error, double measurmentValue)
        {
            var switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=>x <= (range = 0.0009999),
                    ()=> {
                        resolution = 1E-07;
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} },
                {
                    x=>x <= (range = 0.0019999),
                    ()=> {
                        resolution = 1E-07;
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} },
                {
                    x=>x <= (range = 0.019999),
                    ()=> {
                        resolution = 1E-06;
                        error = (measurmentValue * 0.25 / 100 )+ resolution * 2;} },
                {
                    x=>x <= (range = 0.19999),
                    ()=> {
                        resolution = 1E-05;
                        error = (measurmentValue * 0.25 / 100 )+ resolution * 2;} },
                {
                    x => x <= (range = 0.9999),
                    ()=> {
                        resolution = 0.0001;
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} },
                {
                    x=> x <= (range = 1.9999),
                    ()=> {
                        resolution = 0.0001;
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} },
                {
                    x=> x <= (range = 19.999),
                    ()=> {
                        resolution = 0.001;
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} },
                {
                    x=> x <= (range = 199.99),
                    ()=> {
                        resolution = 0.01;
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} },
                {
                    x=>x <=  (range = 1999.9),
                    ()=> {
                        resolution = 0.1;
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} }
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            return error;
        }
        /// <summary>
        /// A third copy of the resistanceecoSet table with identical bounds, steps and formula; all
        /// three must be edited together to stay in line.
        /// </summary>
        public static double resistanceeco__Set(double range, double resolution, double error, double measurmentValue)
        {
            var switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=> x <= (range = 0.0009999),
                    ()=> {
                        resolution = 1E-07;
                        error = (measurmentValue* 0.25 / 100) + resolution * 2;} },
                {
                    x=>  x <= (range = 0.0019999),
                    ()=> {
                        resolution = 1E-07;
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} },
                {
                    x=>x <= (range = 0.019999),
                    ()=> {
                        resolution = 1E-06;
                        error = (measurmentValue * 0.25 / 100 )+ resolution * 2;} },
                {
                    x=> x <= (range = 0.19999),
                    ()=> {
                        resolution = 1E-05;
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} },
                {
                    x => x <= (range = 0.9999),
                    ()=> {
                        resolution = 0.0001;
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} },
                {
                    x=> x <= (range = 1.9999),
                    ()=> {
                        resolution = 0.0001;
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} },
                {
                    x=> x <= (range = 19.999),
                    ()=> {
                        resolution = 0.001;
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} },
                {
                    x=> x <= (range = 199.99),
                    ()=> {
                        resolution = 0.01;
                        error = (measurmentValue * 0.25 / 100) + resolution * 2;} },
                {
                    x=>x <= (range = 1999.9),
                    ()=> {
                        resolution = 0.1;
                        error = (measurmentValue * 0.25 / 100 )+ resolution * 2;} }
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            return error;
        }
        /// <summary>
        /// Three stages run in sequence, and each accepting stage overwrites error: a low range up
        /// to 600, a wide range up to 1.5e13 using ten resolution steps, and a final low range up
        /// to 999. Because the wide stage's first bracket accepts every reading up to 999900, its
        /// result replaces the first stage's for all such readings. For 10, stage one gives 2.2,
        /// stage two 0.3 + 10000 = 10000.3, and stage three 0.2 + 0.03 = 0.23, which is returned.
        /// </summary>
        public static double ContinuityAC(double range, double resolution, double error, double measurmentValue)
        {
            var switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=>x <= (range = 29.9),
                    ()=> {
                        resolution = 0.1;
                        // The constant is twenty 0.1 steps, or 2, so low readings carry a large
                        // fixed part: 5 gives 0.1 + 2 = 2.1.
                        error = (measurmentValue * 2 / 100 )+ resolution * 20;} },
                {
                    x=> x <= (range = 299.9),
                    ()=> {
                        resolution = 0.1;
                        error = (measurmentValue * 2 / 100 )+ resolution * 6;} },
                {
                    x=>x <= (range = 600),
                    ()=> {
                        resolution = 1;
                        error = (measurmentValue * 2 / 100) + resolution * 2;} }
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            // This stage uses 3 percent plus ten resolution steps, with the rate raised to 3.5,
            // 7.5 and 10 percent in the top three brackets.
            switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=> x <= (range = 999900),
                    ()=> {
                        resolution = 1000;
                        // 5000 is outside stages one and three, so this result is final: 150 +
                        // 10000 = 10150.
                        error = (measurmentValue * 3 / 100) + resolution * 10;} },
                {
                    x=> x <= (range = 9990000),
                    ()=> {
                        resolution = 10000;
                        error = (measurmentValue * 3 / 100 )+ resolution * 10;} },
                {
                    x=>x <= (range = 99900000),
                    ()=> {
                        resolution = 100000;
                        error = (measurmentValue * 3 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 999900000),
                    ()=> {
                        resolution = 1000000;
                        error = (measurmentValue * 3 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 9990000000),
                    ()=> {
                        resolution = 10000000;
                        error = (measurmentValue * 3 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 99900000000),
                    ()=> {
                        resolution = 100000000;
                        error = (measurmentValue * 3 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 999000000000),
                    ()=> {
                        resolution = 1000000000;
                        // 5e11 fails the 99900000000 test and passes here, giving 1.75e10 + 1e10 =
                        // 2.75e10.
                        error = (measurmentValue * 3.5 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 9990000000000),
                    ()=> {
                        resolution = 10000000000;
                        error = (measurmentValue * 7.5 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 15000000000000),
                    ()=> {
                        resolution = 100000000000;
                        error = (measurmentValue * 10 / 100) + resolution * 10;} }
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            // This stage runs last, so for readings up to 999 its value is the one returned.
            switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=>x <= (range = 19.99),
                    ()=> {
                        resolution = 0.01;
                        error = (measurmentValue * 2 / 100) + resolution * 3;} },
                {
                    x=> x <= (range = 199.9),
                    ()=> {
                        resolution = 0.1;
                        error = (measurmentValue * 2 / 100) + resolution * 3;} },
                {
                    x=> x <= (range = 999),
                    ()=> {
                        resolution = 1;
                        // Between 199.9 and 999 the result is 4 percent plus three whole steps.
                        // For example, 700 skips stage one (above 600), gets 10021 from stage two,
                        // and ends at 28 + 3 = 31.
                        error = (measurmentValue * 4 / 100) + resolution * 3;} }
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            return error;
        }
        /// <summary>
        /// Same three-stage structure and formulas as ContinuityAC, except that stage one reaches
        /// 750 instead of 600, and stage two's top bracket runs to 4e13 at 12.5 percent instead of
        /// 1.5e13 at 10 percent. Readings above 4e13 match no stage and return the incoming error.
        /// </summary>
        public static double ContinuityDC(double range, double resolution, double error, double measurmentValue)
        {
            var switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=>x <= (range = 29.9),
                    ()=> {
                        resolution = 0.1;
                        error = (measurmentValue * 2 / 100 )+ resolution * 20;} },
                {
                    x => x <= (range = 299.9),
                    ()=> {
                        resolution = 0.1;
                        error = (measurmentValue * 2 / 100 )+ resolution * 6;} },
                {
                    x=>x <= (range = 750),
                    ()=> {
                        resolution = 1;
                        error = (measurmentValue * 2 / 100 )+ resolution * 2;} }
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=> x <= (range = 999900),
                    ()=> {
                        resolution = 1000;
                        error = (measurmentValue * 3 / 100) + resolution * 10;} },
                {
                    x=> x <= (range = 9990000),
                    ()=> {
                        resolution = 10000;
                        error = (measurmentValue * 3 / 100 )+ resolution * 10;} },
                {
                    x=>x <= (range = 99900000),
                    ()=> {
                        resolution = 100000;
                        error = (measurmentValue * 3 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 999900000),
                    ()=> {
                        resolution = 1000000;
                        error = (measurmentValue * 3 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 9990000000),
                    ()=> {
                        resolution = 10000000;
                        error = (measurmentValue * 3 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 99900000000),
                    ()=> {
                        resolution = 100000000;
                        error = (measurmentValue * 3 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 999000000000),
                    ()=> {
                        resolution = 1000000000;
                        error = (measurmentValue * 3.5 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 9990000000000),
                    ()=> {
                        resolution = 10000000000;
                        error = (measurmentValue * 7.5 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 40000000000000),
                    ()=> {
                        resolution = 100000000000;
                        // 2e13 passes only in this bracket, giving 2.5e12 + 1e12 = 3.5e12.
                        error = (measurmentValue * 12.5 / 100) + resolution * 10;} }
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=>x <= (range = 19.99),
                    ()=> {
                        resolution = 0.01;
                        error = (measurmentValue * 2 / 100) + resolution * 3;} },
                {
                    x=> x <= (range = 199.9),
                    ()=> {
                        resolution = 0.1;
                        error = (measurmentValue * 2 / 100) + resolution * 3;} },
                {
                    x=> x <= (range = 999),
                    ()=> {
                        resolution = 1;
                        error = (measurmentValue * 4 / 100) + resolution * 3;} }
            };
            // This is the last stage, so readings up to 999 return its value; 150 gives 3 + 0.3 =
            // 3.3.
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            return error;
        }
        /// <summary>
        /// Two stages only: a low stage up to 1500, then the same wide stage as ContinuityDC up to
        /// 4e13, with no final low stage. The wide stage's first bracket accepts every reading up
        /// to 999900, so it overwrites every low-stage result. For example, 1000 gives 20 + 2 = 22
        /// in stage one and then 30 + 10000 = 10030, which is returned.
        /// </summary>
        public static double PowersellSet(double range, double resolution, double error, double measurmentValue)
        {
            var switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=> x <= (range = 29.9) ,
                    ()=> {
                        resolution = 0.1;
                        error = (measurmentValue * 2 / 100) + resolution * 20;} },
                {
                    x=> x <= (range = 299.9) ,
                    ()=> {
                        resolution = 0.1;
                        error = (measurmentValue * 2 / 100) + resolution * 6;} },
                {
                    x=>x <= (range = 1500) ,
                    ()=> {
                        resolution = 1;
                        error = (measurmentValue * 2 / 100) + resolution * 2;} }
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=> x <= (range = 999900 ) ,
                    ()=> {
                        resolution = 1000;
                        error = (measurmentValue * 3 / 100) + resolution * 10;} },
                {
                    x=> x <= (range = 9990000 ),
                    ()=> {
                        resolution = 10000;
                        error = (measurmentValue * 3 / 100 )+ resolution * 10;} },
                {
                    x=>x <= (range = 99900000 ),
                    ()=> {
                        resolution = 100000;
                        error = (measurmentValue * 3 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 999900000 ),
                    ()=> {
                        resolution = 1000000;
                        error = (measurmentValue * 3 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 9990000000 ),
                    ()=> {
                        resolution = 10000000;
                        error = (measurmentValue * 3 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 99900000000 ),
                    ()=> {
                        resolution = 100000000;
                        error = (measurmentValue * 3 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 999000000000 ),
                    ()=> {
                        resolution = 1000000000;
                        error = (measurmentValue * 3.5 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 9990000000000 ),
                    ()=> {
                        resolution = 10000000000;
                        error = (measurmentValue * 7.5 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 40000000000000 ),
                    ()=> {
                        resolution = 100000000000;
                        error = (measurmentValue * 12.5 / 100) + resolution * 10;} }
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            return error;
        }
        /// <summary>
        /// Three stages like ContinuityDC, with stage one up to 750 and stage two up to 4e13, but
        /// the last stage has only the 19.99 and 199.9 brackets. For example, 500 gets 12 from
        /// stage one and 15 + 10000 = 10015 from stage two; stage three rejects it, so 10015 is
        /// returned. 100 ends at 2 + 0.3 = 2.3.
        /// </summary>
        public static double eco_Set(double range, double resolution, double error, double measurmentValue)
        {
            var switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=> x <= (range = 29.9) ,
                    ()=> {
                        resolution = 0.1;
                        error = (measurmentValue * 2 / 100) + resolution * 20;} },
                {
                    x=> x <= (range = 299.9) ,
                    ()=> {
                        resolution = 0.1;
                        error = (measurmentValue * 2 / 100) + resolution * 6;} },
                {
                    x=>x <= (range = 750) ,
                    ()=> {
                        resolution = 1;
                        error = (measurmentValue * 2 / 100) + resolution * 2;} }
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=>x <= (range = 999900) ,
                    ()=> {
                        resolution = 1000;
                        error = (measurmentValue * 3 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 9990000) ,
                    ()=> {
                        resolution = 10000;
                        error = (measurmentValue * 3 / 100 )+ resolution * 10;} },
                {
                    x=> x <= (range = 99900000) ,
                    ()=> {
                        resolution = 100000;
                        error = (measurmentValue * 3 / 100 )+ resolution * 10;} },
                {
                    x=> x <= (range = 999900000) ,
                    ()=> {
                        resolution = 1000000;
                        error = (measurmentValue * 3 / 100 )+ resolution * 10;} },
                {
                    x=>x <= (range = 9990000000) ,
                    ()=> {
                        resolution = 10000000;
                        error = (measurmentValue * 3 / 100 )+ resolution * 10;} },
                {
                    x=> x <= (range = 99900000000) ,
                    ()=> {
                        resolution = 100000000;
                        error = (measurmentValue * 3 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 999000000000) ,
                    ()=> {
                        resolution = 1000000000;
                        error = (measurmentValue * 3.5 / 100) + resolution * 10;} },
                {
                    x=>x <= (range = 9990000000000) ,
                    ()=> {
                        resolution = 10000000000;
                        error = (measurmentValue * 7.5 / 100) + resolution * 10;} },
                {
                    x=> x <= (range = 40000000000000) ,
                    ()=> {
                        resolution = 100000000000;
                        error = (measurmentValue * 12.5 / 100) + resolution * 10;} }
            };
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            switchBlock = new Dictionary<Func<double, bool>, Action>
            {
                {
                    x=> x <= (range = 19.99) ,
                    ()=> {
                        resolution = 0.01;
                        error = (measurmentValue * 2 / 100 )+ resolution * 3;} },
                {
                    x=> x <= (range = 199.9) ,
                    ()=> {
                        resolution = 0.1;
                        error = (measurmentValue * 2 / 100) + resolution * 3;} }
            };
            // With no 999 bracket in this stage, nothing above 199.9 matches here, and the
            // stage-two error stays in place.
            switchBlock.FirstOrDefault(sw => sw.Key(measurmentValue)).Value?.Invoke();
            return error;
        }
    }
}
