/*
 * Computes measurement-uncertainty components for several instruments from one reading and the
 * measurement function in use. The PQM-707, PQM-750, EVSE-100 and AZP-3 methods choose a tier for
 * the function by testing the reading against predicates in the order written, and the chosen tier
 * sets the intrinsic error, the resolution and the range. These become two standard uncertainties:
 * SigmaWw is error / √3 and SigmaWx is resolution / (2√3), each treating its limit as the
 * half-width of a rectangular distribution. A reading outside every tier of a handled function
 * makes First throw InvalidOperationException. PQM-710 and PQM-711 forward to UncertaintyPQM702,
 * and two private helpers return fixed per-band and per-clamp values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices
{
    /// <summary>
    /// Класс для рачетов неопреденности измероений
    /// </summary>
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Погрешность для PQM-707
        /// </summary>
        /// <param name="measurmentValue">результат измерения</param>
        /// <param name="measurementFunction">Функция измерения</param>
        /// <returns>Расчитанная неопределенность измерения</returns>
        public static UncertaintyOfMeasurementResult UncertaintyPQM707(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // All three start as NaN, so a function the switch does not handle, or a tier that
            // sets only some of them, carries NaN through to the result.
            double error = double.NaN;
            double resolution = double.NaN;
            double range= double.NaN;

            UncertaintyOfMeasurementResult uncertaintyOfMeasurement = new UncertaintyOfMeasurementResult();
            // A measurement function with no case here skips the switch, and the result holds only
            // NaN values.
            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureVoltageDcPq:
                case MeasurementFunction.MeasureVoltageAcPq:
                    {
                        // First walks the entries in the order written and runs the action of the
                        // first predicate that holds, so plain x < limit bounds act as bands. For
                        // example, 200 fails x < 150 and matches x < 345, giving error 0.81,
                        // resolution 0.01 and range 345. A reading of 1500 or more matches nothing
                        // and First throws. NaN also throws, because every comparison with NaN is
                        // false.
                        new Dictionary<Func<double, bool>,Action>
                        {
                            {x=> x < 150, ()=>{ error=0.6;resolution=0.1;range = 150; } },
                            {x=> x < 345 , ()=>{ error=0.81;resolution=0.01;range = 345; } },
                            {x=> x < 600, ()=>{ error=1.25;resolution=0.1;range = 600; } },
                            {x=> x < 1500 ,()=>{ error=2.9;resolution=0.1;range = 1500; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // The three hard-clamp voltage functions share a single tier, so any reading of
                // 150 or above throws from First.
                case MeasurementFunction.MeasureHardClampsC4Voltage:
                case MeasurementFunction.MeasureAcHardClampsC5Voltage:
                case MeasurementFunction.MeasureDcHardClampsC5Voltage:
                    {
                        new Dictionary<Func<double, bool>,Action>
                        {
                            {x=> x < 150, ()=>{ error=1.95;resolution=0.1;range = 150; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // The first tier also needs x > 0, so a reading in (0, 30) sets only resolution
                // 0.01 and range 50 and leaves error NaN. Zero or a negative reading falls through
                // to the x < 80 tier and gets error 0.6. Readings of 3000 or more throw.
                case MeasurementFunction.MeasureCurrentHardClampsC4:
                    {
                        new Dictionary<Func<double, bool>,Action>
                        {
                            {x=> x < 30.0 && x > 0 , ()=>{ resolution=0.01;range = 50; } } ,
                            {x=> x < 80 , ()=>{ error=0.6;resolution=0.1;range = 80; } } ,
                            {x=> x < 300 , ()=>{ error=0.5;resolution=0.1;range = 300; } } ,
                            {x=> x < 800 , ()=>{ error=0.5;resolution=0.1;range = 800; } } ,
                            {x=> x < 3000 , ()=>{ error=0.5;resolution=0.1;range = 3000; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // Below 30 only resolution and range are set, so SigmaWw comes out NaN while
                // SigmaWx is 0.01 / (2√3) ≈ 0.00289. Readings of 4000 or more throw.
                case MeasurementFunction.MeasureDcCurrentHardClampsC5:
                    {
                        new Dictionary<Func<double, bool>,Action>
                        {
                            {x=> x < 30 , ()=>{ resolution=0.01;range = 30; } },
                            {x=> x < 160 , ()=>{ error=2.2;resolution=0.1;range = 160; } },
                            {x=> x < 4000 , ()=>{ error=0.65;resolution=0.1;range = 4000; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // Every tier here sets an error, so even readings below 300 get error 0.53 with
                // resolution 0.01. Readings of 3000 or more throw.
                case MeasurementFunction.MeasureCurrentHardClampsC6:
                    {
                        new Dictionary<Func<double, bool>,Action>
                        {
                            {x=> x < 300 , ()=>{ error=0.53;resolution=0.01;range = 300; } },
                            {x=> x < 1000 , ()=>{ error=0.47;resolution=0.1;range = 1000; } },
                            {x=> x < 3000 , ()=>{ error=0.55;resolution=0.1;range = 3000; } },
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // The three flexible-clamp variants share five bands up to 10000. The band below
                // 30 sets no error, so SigmaWw is NaN there.
                case MeasurementFunction.MeasureFlexClampsFxVoltage:
                case MeasurementFunction.MeasureFlexClampsFxA6Voltage:
                case MeasurementFunction.MeasureFlexClampsFxA1Voltage:
                    {
                        new Dictionary<Func<double, bool>,Action>
                        {
                            {x=> x < 30 , ()=>{ resolution=0.01;range = 30; } },
                            {x=> x < 160 , ()=>{ error=2.2;resolution=0.1;range = 160; } },
                            {x=> x < 2000 , ()=>{ error=0.65;resolution=0.1;range = 2000; } },
                            {x=> x < 5000 , ()=>{ error=0.77;resolution=0.1;range = 5000; } },
                            {x=> x < 10000 , ()=>{ error=0.88;resolution=0.1;range = 10000; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // These bands and values match the flexible-clamp voltage case above but sit in a
                // separate table, so a change to one must be repeated in the other to keep them
                // equal.
                case MeasurementFunction.MeasureCurrentFlexClampsFx:
                case MeasurementFunction.MeasureCurrentFlexClampsFxA6:
                case MeasurementFunction.MeasureCurrentFlexClampsFxA1:
                    {
                        new Dictionary<Func<double, bool>,Action>
                        {
                            {x=> x < 30 , ()=>{ resolution = 0.01;range = 30; }},
                            {x=> x < 160 , ()=>{ error = 2.2; resolution = 0.1; range = 160; }},
                            {x=> x < 2000 , ()=>{ error = 0.65; resolution = 0.1; range = 2000; }},
                            {x=> x < 5000 , ()=>{ error = 0.77; resolution = 0.1; range = 5000; }},
                            {x=> x < 10000 , ()=>{ error = 0.88; resolution = 0.1; range = 10000; }}
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // Any frequency below 1000 maps to error 0.045, resolution 0.0001 and range 100.
                // Higher readings throw.
                case MeasurementFunction.MeasureFrequencyPq:
                    {
                        new Dictionary<Func<double, bool>, Action>
                        {
                            {x=> x < 1000 , ()=>{ error=0.045;resolution=0.0001;range = 100; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // For example, 120 fails x < 100 and matches x < 150, giving error 0.31 and
                // SigmaWw = 0.31 / √3 ≈ 0.179. Readings of 600 or more throw.
                case MeasurementFunction.MeasureVoltageHarmonics:
                    {
                        new Dictionary<Func<double, bool>, Action>
                        {
                            {x=> x < 100 , ()=>{ error=0.3;resolution=0.01;range = 100; } },
                            {x=> x < 150 , ()=>{ error=0.31;resolution=0.01;range = 150; } },
                            {x=> x < 345 , ()=>{ error=0.43;resolution=0.01;range = 345; } },
                            {x=> x < 600 ,()=>{ error=0.67;resolution=0.1;range = 600; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // Below 30 no error is set, so SigmaWw is NaN. From 30 up to 10000 the error rises
                // from 0.65 to 1.59 by band.
                case MeasurementFunction.MeasureCurrentHarmonics:
                    {
                        new Dictionary<Func<double, bool>, Action>
                        {
                            {x=> x < 30 , ()=>{ resolution=0.01;range = 30; } },
                            {x=> x < 300 , ()=>{ error=0.65;resolution=0.01;range = 300; } },
                            {x=> x < 2000 , ()=>{ error=0.88;resolution=0.1;range = 2000; } },
                            {x=> x < 5000 , ()=>{ error=1.18;resolution=0.1;range = 5000; } },
                            {x=> x < 10000 , ()=>{ error=1.59;resolution=0.1;range = 10000; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
            }
            // A tier or function that set no resolution leaves SigmaWx NaN here.
            if (double.IsNaN(resolution))
            {
                uncertaintyOfMeasurement.SigmaWx = double.NaN;
            }
            else
            {
                // Resolution is treated as a rectangular distribution of half-width resolution /
                // 2, giving resolution / (2√3). For example, resolution 0.1 gives about 0.0289.
                uncertaintyOfMeasurement.SigmaWx = resolution / (2 * Math.Sqrt(3));
            }
            // Error is taken as the half-width of a rectangular distribution, giving error / √3.
            // For example, error 0.6 gives about 0.346. A tier that set no error gives NaN here.
            uncertaintyOfMeasurement.SigmaWw = error / Math.Sqrt(3);
            // The raw tier values are stored alongside the two standard uncertainties.
            uncertaintyOfMeasurement.Range = range;
            uncertaintyOfMeasurement.ResolutionOnRange = resolution;
            uncertaintyOfMeasurement.IntrinsicError = error;
            return uncertaintyOfMeasurement;
        }

        /// <summary>
        /// Погрешность для PQM-710
        /// </summary>
        /// <param name="measurmentValue">результат измерения</param>
        /// <param name="measurementFunction">Функция измерения</param>
        /// <returns>Расчитанная неопределенность измерения</returns>
        public static UncertaintyOfMeasurementResult UncertaintyPQM710(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Forwards both arguments unchanged to UncertaintyPQM702, so PQM-710 results are
            // whatever that method returns for the same reading and function.
            return UncertaintyOfMeasurement.UncertaintyPQM702(measurmentValue, measurementFunction);
        }

        /// <summary>
        /// Погрешность для PQM-711
        /// </summary>
        /// <param name="measurmentValue">результат измерения</param>
        /// <param name="measurementFunction">Функция измерения</param>
        /// <returns>Расчитанная неопределенность измерения</returns>
        public static UncertaintyOfMeasurementResult UncertaintyPQM711(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // PQM-711 takes the same path as PQM-710 and shares its implementation.
            return UncertaintyOfMeasurement.UncertaintyPQM702(measurmentValue, measurementFunction);
        }

        /// <summary>
        /// Погрешность для PQM-750
        /// </summary>
        /// <param name="measurmentValue">результат измерения</param>
        /// <param name="measurementFunction">Функция измерения</param>
        /// <returns>Расчитанная неопределенность измерения</returns>
        public static UncertaintyOfMeasurementResult UncertaintyPQM750(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // This uses the same NaN start and final conversion as the PQM-707 method; only the
            // tier tables differ.
            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;

            UncertaintyOfMeasurementResult uncertaintyOfMeasurement = new UncertaintyOfMeasurementResult();
            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureVoltageDcPq:
                case MeasurementFunction.MeasureVoltageAcPq:
                    {
                        // The bands are < 1.5, < 9, < 150 and < 1000. A reading of 5 fails the
                        // first and matches the second, giving error 0.2, resolution 0.1 and range
                        // 150. A reading of 500 lands in the last band with range 400. Readings of
                        // 1000 or more throw.
                        new Dictionary<Func<double, bool>,Action>
                        {
                            {x=> x < 1.5 , ()=>{ error=0.02;resolution=0.01;range = 150; } } ,
                            {x=> x < 9 , ()=>{ error=0.2;resolution=0.1;range = 150; } } ,
                            {x=> x < 150 , ()=>{ error=0.02;resolution=0.01;range = 150; } } ,
                            {x=> x < 1000 , ()=>{ error=0.6;resolution=0.01;range = 400; } } 
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // Only readings below 2.5 are covered; a reading of 2.5 or more makes First throw
                // InvalidOperationException.
                case MeasurementFunction.MeasureCurrentAc:
                    {
                        new Dictionary<Func<double, bool>,Action>
                        {
                            {x=> x < 1 , ()=>{ error=0.02;resolution=0.01;range = 30; } } ,
                            {x=> x < 2.5 , ()=>{ error=0.03;resolution=0.01;range = 30; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // There is a single tier for frequencies below 60, so a reading of 60 or more
                // throws.
                case MeasurementFunction.MeasureFrequencyPq:
                    {
                        new Dictionary<Func<double, bool>, Action>
                        {
                            {x=> x < 60 , ()=>{ error=0.04;resolution=0.001;range = 1000; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // Readings below 1 get range 200, and readings from 1 up to 3.5 get error 0.4 and
                // range 400. Anything larger throws.
                case MeasurementFunction.MeasureVoltageHarmonics:
                    {
                        new Dictionary<Func<double, bool>, Action>
                        {
                            {x=> x < 1 , ()=>{ error=0.2;resolution=0.01;range = 200; } },
                            {x=> x < 3.5 , ()=>{ error=0.4;resolution=0.01;range = 400; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // For example, 0.3 matches the first tier, giving error 0.007, resolution 0.001
                // and range 20. Readings of 15 or more throw.
                case MeasurementFunction.MeasureCurrentHarmonics:
                    {
                        new Dictionary<Func<double, bool>, Action>
                        {
                            {x=> x < 0.5 , ()=>{ error=0.007;resolution=0.001;range = 20; } },
                            {x=> x < 15 , ()=>{ error=0.08;resolution=0.01;range = 200; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // High-frequency voltage below 350 gets error 1.2, resolution 0.01 and range 400.
                // Higher readings throw.
                case MeasurementFunction.MeasureHighFrequencyVoltage:
                    {
                        new Dictionary<Func<double, bool>, Action>
                        {
                            {x=> x < 350 , ()=>{ error=1.2;resolution=0.01;range = 400; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
            }
            // This is the same conversion as in the PQM-707 method: resolution / (2√3) for SigmaWx
            // and error / √3 for SigmaWw.
            if (double.IsNaN(resolution))
            {
                uncertaintyOfMeasurement.SigmaWx = double.NaN;
            }
            else
            {
                uncertaintyOfMeasurement.SigmaWx = resolution / (2 * Math.Sqrt(3));
            }
            uncertaintyOfMeasurement.SigmaWw = error / Math.Sqrt(3);
            uncertaintyOfMeasurement.Range = range;
            uncertaintyOfMeasurement.ResolutionOnRange = resolution;
            uncertaintyOfMeasurement.IntrinsicError = error;
            return uncertaintyOfMeasurement;
        }

        /// <summary>
        /// Погрешность для EVSE-100
        /// </summary>
        /// <param name="measurmentValue">результат измерения</param>
        /// <param name="measurementFunction">Функция измерения</param>
        /// <returns>Расчитанная неопределенность измерения</returns>
        public static UncertaintyOfMeasurementResult UncertaintyEVSE100(double measurmentValue, MeasurementFunction measurementFunction)
        {
             // As in the other methods, values left NaN mark a function or tier that does not
             // supply them.
             double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;

            UncertaintyOfMeasurementResult uncertaintyOfMeasurement = new UncertaintyOfMeasurementResult();
            switch (measurementFunction)
            {
                case MeasurementFunction.MeasureVoltageAc:
                case MeasurementFunction.MeasureVoltageDc:
                    {
                        // Both bands also require x >= 0, so a negative voltage matches no entry
                        // and throws, as does 600 or more. A reading of 50 also satisfies the
                        // second predicate but takes the first band (error 0.3, range 100) because
                        // that band is tested first.
                        new Dictionary<Func<double, bool>,Action>
                        {        
                            {x=> x >=0 && x < 100 , ()=>{ error=0.3;resolution=0.01;range = 100; } },
                            {x=> x >=0 && x < 600 , ()=>{ error=0.4;resolution=0.01;range = 600; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // Below 0.39 only resolution 0.02 and range 0.39 are set, leaving error NaN. For
                // example, 2.5 fails x < 0.39 and takes error 0.008, resolution 0.002 and range 4.
                // Readings of 40 or more throw.
                case MeasurementFunction.GenerateLoopLL:
                    {
                        new Dictionary<Func<double, bool>,Action>
                        {   
                            {x=> x < 0.39 , ()=>{ resolution=0.02;range = 0.39; } },
                            {x=> x < 4 , ()=>{ error=0.008;resolution=0.002;range = 4; } },
                            {x=> x < 40 , ()=>{ error=0.03;resolution=0.01;range = 40; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // The four loop functions use identical values held in separate tables, so a
                // change to one band must be repeated in each of them.
                case MeasurementFunction.GenerateLoopLN:
                    {
                        new Dictionary<Func<double, bool>,Action>
                        {     
                            {x=> x < 0.39 , ()=>{ resolution=0.02;range = 0.39; } },
                            {x=> x < 4 , ()=>{ error=0.008;resolution=0.002;range = 4; } },
                            {x=> x < 40 , ()=>{ error=0.03;resolution=0.01;range = 40; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                case MeasurementFunction.GenerateLoopLPE:
                    {
                        new Dictionary<Func<double, bool>,Action>
                        {    
                            {x=> x < 0.39 , ()=>{ resolution=0.02;range = 0.39; } },
                            {x=> x < 4 , ()=>{ error=0.008;resolution=0.002;range = 4; } },
                            {x=> x < 40 , ()=>{ error=0.03;resolution=0.01;range = 40; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                case MeasurementFunction.GenerateLoopLPERcd:
                    {
                        new Dictionary<Func<double, bool>,Action>
                        {    
                            {x=> x < 0.39 , ()=>{ resolution=0.02;range = 0.39; } },
                            {x=> x < 4 , ()=>{ error=0.008;resolution=0.002;range = 4; } },
                            {x=> x < 40 , ()=>{ error=0.03;resolution=0.01;range = 40; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // Negative readings throw, as do readings of 600 or more. For example, 10 falls in
                // the first band with error 0.4, resolution 0.1 and range 24.
                case MeasurementFunction.MeasureTouchVoltage:
                    {
                        new Dictionary<Func<double, bool>,Action>
                        {        
                            {x=> x >=0 && x < 24 , ()=>{ error=0.4;resolution=0.1;range = 24; } },
                            {x=> x >=0 && x < 600 , ()=>{ error=0.8;resolution=0.01;range = 600; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // Only readings from 10 up to but not including 9999 are covered. Anything else,
                // including readings below 10, throws.
                case MeasurementFunction.MeasureReRCD_10mA:
                    {
                        new Dictionary<Func<double, bool>,Action>
                        {     
                            {x=> x >=10 && x < 9999 , ()=>{ error=0.02;resolution=10; range = 9999; } },
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // This band includes its upper limit, so 1999 itself is accepted and 2000 throws.
                case MeasurementFunction.MeasureReRCD_100mA:
                    {
                        new Dictionary<Func<double, bool>,Action>
                        {    
                            { x => x >=0 && x <= 1999 , () => { error = 0.02; resolution = 1; range = 1999; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // 10 * 10^1, 10 * 10^2 and 10 * 10^3 are 100, 1000 and 10000, so the bands are [0,
                // 100), [100, 1000) and [1000, 10000). A reading of 250 gives error 0.05,
                // resolution 0.1 and range 1000. Negative readings and 10000 or more throw.
                case MeasurementFunction.MeasureRe3p:
                    {
                        new Dictionary<Func<double, bool>,Action>
                        {    
                            {x=> x >=0 && x < 10*Math.Pow(10,1) , ()=>{ error=0.3;resolution=0.01; range = 10 * Math.Pow(10, 1); } },
                            {x=> x >=10 * Math.Pow(10, 1) && x < 10 *Math.Pow(10,2) , ()=>{ error=0.05;resolution = 0.1;range = 10*Math.Pow(10,2); } },
                            {x=> x >=10 * Math.Pow(10, 2) && x < 10 *Math.Pow(10,3) , ()=>{ error=0.03;resolution = 1;range = 10*Math.Pow(10,3); } },
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // Break times from 0.2 up to 2000 map to error 6. Shorter or longer times throw.
                case MeasurementFunction.MeasureRCDBreakTime:
                    {
                        new Dictionary<Func<double, bool>,Action>
                        {    
                            {x=> x >=0.2 && x < 2000 , ()=>{ error=6;resolution=0.1;range = 2000; } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
                // The first four bands compute error from the reading itself. Because bands are
                // tried in order, the third predicate's lower bound of 20 is reached only by
                // readings of 200 or more, and the fourth's only by readings of 2000 or more. For
                // example, 10 gives 10 * 0.03 / 100 + 100 / 1024 = 0.10065625, and 1000 gives 0.2
                // + 16 / 1024 = 0.215625 with range 2000. From 200000 the error is a fixed 7.5 or
                // 13.5. Readings below 0.02, or of 200 * 10^6 or more, throw.
                case MeasurementFunction.MeasureIsulationResistance:
                    {
                        new Dictionary<Func<double, bool>,Action>
                        {    
                            {x=> x >=0.02 *Math.Pow(10,0) && x < 50 , ()=>{ error = measurmentValue * 0.03 / 100 + 100d / 1024 * Math.Pow(10, 0); resolution = 0.001 *Math.Pow(10,0); range = 50 * Math.Pow(10, 0); } },
                            {x=> x >=50 * Math.Pow(10, 0) && x < 200 ,()=>{ error = measurmentValue * 0.02 / 100 + 20d / 1024 *Math.Pow(10,0); resolution = 0.01 *Math.Pow(10,0); range = 200 * Math.Pow(10, 0); } },
                            {x=> x >=0.02 *Math.Pow(10,3) && x < 2 *Math.Pow(10,3) , ()=>{ error = measurmentValue * 0.02 / 100 + 16d / 1024 *Math.Pow(10,0); resolution = 0.1 *Math.Pow(10,0); range = 2 * Math.Pow(10, 3); } },
                            {x=> x >=20 * Math.Pow(10,0) && x < 200 * Math.Pow(10, 3) , ()=>{ error = measurmentValue * 0.02 / 100 + 7d / 1024 *10; resolution = 1 * Math.Pow(10,0); range = 200 * Math.Pow(10, 3); } },
                            {x=> x >=200 * Math.Pow(10, 3) && x < 2 * Math.Pow(10, 6) , ()=>{ error =  7.5; resolution = 10 * Math.Pow(10, 0); range = 2 * Math.Pow(10, 6); } },
                            {x=> x >=2 * Math.Pow(10, 6) && x < 200 * Math.Pow(10, 6) ,()=>{ error = 13.5; resolution = 100 * Math.Pow(10, 0); range = 200 * Math.Pow(10, 6); } }
                        }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
                        break;
                    }
            }
            // This is the same conversion as the other methods, so the insulation bands pass their
            // reading-dependent error straight into error / √3.
            if (double.IsNaN(resolution))
            {
                uncertaintyOfMeasurement.SigmaWx = double.NaN;
            }
            else
            {
                uncertaintyOfMeasurement.SigmaWx = resolution / (2 * Math.Sqrt(3));
            }
            uncertaintyOfMeasurement.SigmaWw = error / Math.Sqrt(3);
            uncertaintyOfMeasurement.Range = range;
            uncertaintyOfMeasurement.ResolutionOnRange = resolution;
            uncertaintyOfMeasurement.IntrinsicError = error;
            return uncertaintyOfMeasurement;
        }


        /// <summary>
        /// Таблица 20 Части 3. Измеряемая величина - постоянное напряжение
        /// </summary>
        /// <param name="measurmentValue">Результат</param>
        /// <returns>Интервал неопределенности начений</returns>
        private static double PqmUncertaintyAcDcVoltage(double measurmentValue)
        {
            // The first band [10, 150] includes both limits. Each later band excludes its lower
            // limit and includes its upper, so 150 gives 0.1 and 150.01 gives 0.23. Readings below
            // 10, above 1500, or NaN throw NotImplementedException.
            if (measurmentValue >= 10 && measurmentValue <= 150)
            {
                return 0.1;
            }
            else if(measurmentValue>150 && measurmentValue <= 345)
            {
                return 0.23;
            }
            else if (measurmentValue > 345 && measurmentValue <= 600)
            {
                return 0.4;
            }
            else if (measurmentValue > 600 && measurmentValue <= 1500)
            {
                return 0.69;
            }
            else
            {
                throw new NotImplementedException();
            }

        }

        /// <summary>
        /// Диапазон значений для вычисления (Дельта).
        /// </summary>
        /// <param name="measurementFunction">Текущее измерение</param>
        /// <returns>Дельта</returns>
        private static double PqmUncertaintyForNominalCurrentForClamps(MeasurementFunction measurementFunction)
        {
            //Таблица 21 Части 3. 
            switch (measurementFunction)
            {
                // Each clamp function maps to a fixed value. Hard clamps C4 and C5 share 1.0, C6
                // gives 0.01 and C7 gives 0.1. The flexible Fx, FxA6 and FxA1 clamps give 3.0, 6.0
                // and 1.5, the same for voltage and current.
                case MeasurementFunction.MeasureHardClampsC4Voltage:
                case MeasurementFunction.MeasureAcHardClampsC5Voltage:
                case MeasurementFunction.MeasureDcHardClampsC5Voltage:
                case MeasurementFunction.MeasureCurrentHardClampsC4:
                case MeasurementFunction.MeasureAcCurrentHardClampsC5:
                case MeasurementFunction.MeasureDcCurrentHardClampsC5:
                    {
                        return 1.0;
                    }
                case MeasurementFunction.MeasureCurrentHardClampsC6:
                    {
                        return 0.01;
                    }

                case MeasurementFunction.MeasureCurrentHardClampsC7:
                    {
                        return 0.1;
                    }
                case MeasurementFunction.MeasureFlexClampsFxVoltage:
                case MeasurementFunction.MeasureCurrentFlexClampsFx:
                    {
                        return 3.0;
                    }
                case MeasurementFunction.MeasureFlexClampsFxA6Voltage:
                case MeasurementFunction.MeasureCurrentFlexClampsFxA6:
                    {
                        return 6.0;
                    }
                case MeasurementFunction.MeasureFlexClampsFxA1Voltage:
                case MeasurementFunction.MeasureCurrentFlexClampsFxA1:
                    {
                        return 1.5;
                    }
                // Any function without a clamp entry throws NotImplementedException.
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Погрешность для AZP-3
        /// </summary>
        /// <param name="measurmentValue">результат измерения</param>
        /// <param name="measurementFunction">Функция измерения</param>
        /// <returns>Расчитанная неопределенность измерения</returns>
        /// <exception cref="NotImplementedException"></exception>
        public static UncertaintyOfMeasurementResult UncertaintyAzp3DecadeLoop(double measurmentValue, MeasurementFunction measurementFunction) {

            // Range is never assigned in this method, so the result carries whatever Range a new
            // result object starts with.
            UncertaintyOfMeasurementResult res = new UncertaintyOfMeasurementResult();

            double error= double.NaN;
            double resolution=double.NaN;


            // Only GenerateResistance is handled. Any other function throws
            // NotImplementedException instead of returning NaN values as the other methods do.
            if (measurementFunction == MeasurementFunction.GenerateResistance) { 
                // Error is 0.05 % of the reading plus a fixed 0.002. For example, 1000 gives 0.5 +
                // 0.002 = 0.502, and SigmaWw ≈ 0.290. Resolution is set to 0. Readings of 111111.1
                // or more, and NaN, match no entry, so First throws InvalidOperationException.
                new Dictionary<Func<double, bool>, Action>()
                {
                    { x=>x<111111.1,()=>{ error = (0.05 * measurmentValue) / 100 + 0.002; resolution = 0; } },
                }.First(sw => sw.Key.Invoke(measurmentValue)).Value.Invoke();
            }
            else
            {
                throw new NotImplementedException();
            }

            res.SigmaWw = error / Math.Sqrt(3);
            // With resolution 0, SigmaWx is 0, so only the error term contributes to the
            // uncertainty.
            res.SigmaWx = resolution / (2 * Math.Sqrt(3));
            res.ResolutionOnRange = resolution;
            res.IntrinsicError = error;

            return res;
        }
    }
}
