/*
 * Turns a single reading or generator setting into uncertainty components for a set of
 * instruments, with one static method per instrument. Each method checks the requested function
 * and then picks a sub-range from an ordered table of bound predicates. It computes the intrinsic
 * error and resolution for that sub-range, then derives two standard uncertainties from them:
 * SigmaWw is the error divided by √3, and SigmaWx is the resolution divided by 2√3. The methods
 * share no state and call none of each other, so they can be called in any order.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices
{
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Handles only light intensity, over three sub-ranges up to 40000. The percentage term and
        /// a per-range constant are combined under a square root. Any other function throws
        /// NotImplementedException.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyLXP2(double measurmentValue, MeasurementFunction measurementFunction)
        {
            UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();

            // The NaN starting values only satisfy definite assignment. Every path that reaches
            // the result either runs a table action or throws first, so NaN never ends up in the
            // result.
            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;

            if (measurementFunction == MeasurementFunction.MeasureLightIntesity)
            {
                // First tries the predicates in the order they were added and runs the action of
                // the first one that returns true. Each predicate assigns its bound to range
                // before comparing, so range ends up holding the bound that matched. A value above
                // the last bound, or NaN, matches nothing, and First throws
                // InvalidOperationException. A negative value falls into the first sub-range.
                new Dictionary<Func<double, bool>, Action>
                {
                    // Example: 100 fails the first predicate and passes the second, so range is
                    // 200 and resolution is 10. The error is √((100·1.5/100)² + 10) = √(2.25 + 10)
                    // = 3.5.
                    [x => (x <= (range = 34D))] = () => { resolution = 1D; error = Math.Sqrt(Math.Pow(measurmentValue * 1.5D / 100D, 2D) + 1); },
                    [x => (x <= (range = 200D))] = () => { resolution = 10D; error = Math.Sqrt(Math.Pow(measurmentValue * 1.5D / 100D, 2D) + 10); },
                    [x => (x <= (range = 40000D))] = () => { resolution = 1000D; error = Math.Sqrt(Math.Pow(measurmentValue * 1.5D / 100D, 2D) + 1000); }
                }.First(sw => sw.Key(measurmentValue)).Value();
            }
            else
                throw new NotImplementedException();

            // The resolution is treated as the full width of a rectangular distribution, and the
            // error as its half-width. For 100 lux this gives SigmaWx = 10/3.464 ≈ 2.887 and
            // SigmaWw = 3.5/1.732 ≈ 2.02.
            result.SigmaWx = resolution / (2D * Math.Sqrt(3D));
            result.SigmaWw = error / Math.Sqrt(3D);
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;

            return result;
        }


        /// <summary>
        /// Same scheme as UncertaintyLXP2, with five sub-ranges. Example: 500 passes only from the
        /// 2000 bound on, so range is 2000 and resolution is 1. The error is √(7.5² + 1) = √57.25 ≈
        /// 7.57.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyLXP10B(double measurmentValue, MeasurementFunction measurementFunction)
        {
            UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();

            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;

            if (measurementFunction == MeasurementFunction.MeasureLightIntesity)
            {
                new Dictionary<Func<double, bool>, Action>
                {
                    // The first three sub-ranges share the same resolution and error formula, so
                    // for them only the reported Range changes.
                    [x => (x <= (range = 34D))] = () => { resolution = 1D; error = Math.Sqrt(Math.Pow(measurmentValue * 1.5D / 100D, 2D) + 1); },
                    [x => (x <= (range = 200D))] = () => { resolution = 1D; error = Math.Sqrt(Math.Pow(measurmentValue * 1.5D / 100D, 2D) + 1); },
                    [x => (x <= (range = 2000.0D))] = () => { resolution = 1D; error = Math.Sqrt(Math.Pow(measurmentValue * 1.5D / 100D, 2D) + 1); },
                    [x => (x <= (range = 20000D))] = () => { resolution = 10D; error = Math.Sqrt(Math.Pow(measurmentValue * 1.5D / 100D, 2D) + 10); },
                    [x => (x <= (range = 40000D))] = () => { resolution = 1000D; error = Math.Sqrt(Math.Pow(measurmentValue * 1.5D / 100D, 2D) + 1000); }
                }.First(sw => sw.Key(measurmentValue)).Value();
            }
            else
                throw new NotImplementedException();

            result.SigmaWx = resolution / (2D * Math.Sqrt(3D));
            result.SigmaWw = error / Math.Sqrt(3D);
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;

            return result;
        }

        /// <summary>
        /// Identical to UncertaintyLXP10B except that the first bound is 35 instead of 34. A
        /// reading of 34.5 reports range 35 here but 200 there, while its error and resolution come
        /// out the same in both.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyLXP10A(double measurmentValue, MeasurementFunction measurementFunction)
        {
            UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();

            double error = double.NaN;
            double resolution = double.NaN;
            double range = double.NaN;

            if (measurementFunction == MeasurementFunction.MeasureLightIntesity)
            {
                new Dictionary<Func<double, bool>, Action>
                {
                    [x => (x <= (range = 35D))] = () => { resolution = 1D; error = Math.Sqrt(Math.Pow(measurmentValue * 1.5D / 100D, 2D) + 1); },
                    [x => (x <= (range = 200D))] = () => { resolution = 1D; error = Math.Sqrt(Math.Pow(measurmentValue * 1.5D / 100D, 2D) + 1); },
                    [x => (x <= (range = 2000.0D))] = () => { resolution = 1D; error = Math.Sqrt(Math.Pow(measurmentValue * 1.5D / 100D, 2D) + 1); },
                    [x => (x <= (range = 20000D))] = () => { resolution = 10D; error = Math.Sqrt(Math.Pow(measurmentValue * 1.5D / 100D, 2D) + 10); },
                    [x => (x <= (range = 40000D))] = () => { resolution = 1000D; error = Math.Sqrt(Math.Pow(measurmentValue * 1.5D / 100D, 2D) + 1000); }
                }.First(sw => sw.Key(measurmentValue)).Value();
            }
            else
                throw new NotImplementedException();

            result.SigmaWx = resolution / (2D * Math.Sqrt(3D));
            result.SigmaWw = error / Math.Sqrt(3D);
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;

            return result;
        }

        /// <summary>
        /// Resistance generation only. Here the percentage term and a multiple of the resolution
        /// are added linearly rather than in quadrature. Example: 5000 passes at 19999, so
        /// resolution is 10 and the error is 5000·0.001 + 2·10 = 25.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintySRP50K5T(double measurmentValue, MeasurementFunction measurementFunction)
        {
            UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();

            double error = double.NaN;
            double range = double.NaN;
            double resolution = double.NaN;

            if (measurementFunction == MeasurementFunction.GenerateResistance)
            {
                new Dictionary<Func<double, bool>, Action>
                {
                    // The first sub-range adds one resolution step and the higher ones add two.
                    // Values between 1999 and 1999.x already fall into the 19999 sub-range, and
                    // values above 199990 throw.
                    [x => (x <= (range = 1999.0D))] = () => { resolution = 1D; error = measurmentValue * 0.1D / 100D + resolution; },
                    [x => (x <= (range = 19999.0D))] = () => { resolution = 10D; error = measurmentValue * 0.1D / 100D + 2D * resolution; },
                    [x => (x <= (range = 199990.0D))] = () => { resolution = 100D; error = measurmentValue * 0.1D / 100D + 2D * resolution; }
                }.First(sw => sw.Key(measurmentValue)).Value();
            }
            else
                throw new NotImplementedException();

            // The same rectangular-distribution conversion as in the light methods. For the 5000
            // example, SigmaWw = 25/1.732 ≈ 14.43.
            result.SigmaWw = error / Math.Sqrt(3D);
            result.SigmaWx = resolution / (2D * Math.Sqrt(3D));
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;

            return result;
        }

        /// <summary>
        /// Six resistance sub-ranges up to 10e6. The percentage and the resolution multiplier both
        /// grow with the range. Example: 500e3 first passes at 1.2e6, so resolution is 1e3 and the
        /// error is 500e3·0.003 + 10·1e3 = 11500.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintySRP50K10G0(double measurmentValue, MeasurementFunction measurementFunction)
        {
            UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();

            double error = double.NaN;
            double range = double.NaN;
            double resolution = double.NaN;

            if (measurementFunction == MeasurementFunction.GenerateResistance)
            {
                new Dictionary<Func<double, bool>, Action>
                {
                    [x => (x <= (range = 1999.9D))] = () => { resolution = 1D; error = (measurmentValue * 0.3D / 100D) + 2 * resolution; },
                    [x => (x <= (range = 19999.0D))] = () => { resolution = 10D; error = (measurmentValue * 0.3D / 100D) + 5 * resolution; },
                    [x => (x <= (range = 199.99e3D))] = () => { resolution = 100D; error = (measurmentValue * 0.3D / 100D) + 10 * resolution; },
                    [x => (x <= (range = 1200.0e3D))] = () => { resolution = 1e3; error = (measurmentValue * 0.3D / 100D) + 10 * resolution; },
                    [x => (x <= (range = 2400.0e3D))] = () => { resolution = 10e3; error = (measurmentValue * 5D / 100D) + 15 * resolution; },
                    [x => (x <= (range = 10.0e6D))] = () => { resolution = 100e3; error = (measurmentValue * 15D / 100D) + 30 * resolution; }
                }.First(sw => sw.Key(measurmentValue)).Value();
            }
            else
                throw new NotImplementedException();

            result.SigmaWw = error / Math.Sqrt(3D);
            result.SigmaWx = resolution / (2D * Math.Sqrt(3D));
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;

            return result;
        }




        /// <summary>
        /// Seven resistance sub-ranges up to 200e6. Example: 1000 falls into the first sub-range,
        /// so the error is 1000·0.015 + 1·2 = 17.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintySRP50K100G0(double measurmentValue, MeasurementFunction measurementFunction)
        {
            UncertaintyOfMeasurementResult result = new UncertaintyOfMeasurementResult();

            double error = double.NaN;
            double range = double.NaN;
            double resolution = double.NaN;

            if (measurementFunction == MeasurementFunction.GenerateResistance)
            {
                new Dictionary<Func<double, bool>, Action>
                {
                    [x => (x <= (range = 1999.0D))] = () => { resolution = 1D; error = (measurmentValue * 1.5D / 100D) + resolution * 2D; },
                    [x => (x <= (range = 19999.0D))] = () => { resolution = 10D; error = (measurmentValue * 1.5D / 100D) + resolution * 10D; },
                    [x => (x <= (range = 199900.0D))] = () => { resolution = 100D; error = (measurmentValue * 1.5D / 100D) + resolution * 10D; },
                    [x => (x <= (range = 1200.0e3D))] = () => { resolution = 1e3; error = (measurmentValue * 3D / 100D) + resolution * 20D; },
                    [x => (x <= (range = 2400.0e3D))] = () => { resolution = 10e3; error = (measurmentValue * 8D / 100D) + resolution * 50D; },
                    [x => (x <= (range = 20.0e6D))] = () => { resolution = 100e3; error = (measurmentValue * 40D / 100D) + resolution * 200D; },
                    [x => (x <= (range = 200.0e6D))] = () => { resolution = 1e6; error = (measurmentValue * 40D / 100D) + resolution * 200D; }
                }.First(sw => sw.Key(measurmentValue)).Value();
            }
            else
                throw new NotImplementedException();

            result.SigmaWw = error / Math.Sqrt(3D);
            result.SigmaWx = resolution / (2D * Math.Sqrt(3D));
            result.Range = range;
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;

            return result;
        }

        /// <summary>
        /// Handles AC voltage and frequency generation with one table each, and each table holds a
        /// single entry. So a value that fails that entry's predicate makes First throw
        /// InvalidOperationException. Range is never assigned here.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyTektornixAGF3000Generator(double measurmentValue, MeasurementFunction measurementFunction)
        {
            var result = new UncertaintyOfMeasurementResult();

            double error = double.NaN;
            double resolution = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.GenerateVoltageAc:
                    {
                        new Dictionary<Func<double, bool>, Action>
                        {
                            // The bound is strict, so exactly 20 throws. Example: 2 gives an error
                            // of 2·0.01 + 0.001 = 0.021 with resolution 1e-4.
                            [x => x < 20e0] = () =>
                            {
                                error = measurmentValue * 1e0 / 100d + 1e-3;
                                resolution = 100.0e-6;
                            }
                        }.First(sw => sw.Key(measurmentValue)).Value();

                        break;
                    }
                case MeasurementFunction.GenerateFrequency:
                    {
                        new Dictionary<Func<double, bool>, Action>
                        {
                            // The interval is open at both ends, so 10 and 10e3 themselves throw.
                            // Example: 1000 gives an error of 1000·0.01 = 10 with resolution 1e-5.
                            [x => x > 10e0 && x < 10.0e3] = () =>
                            {
                                error = measurmentValue * 1e0 / 100d;
                                resolution = 10.0e-6;
                            }
                        }.First(sw => sw.Key(measurmentValue)).Value();

                        break;
                    }

                default: throw new NotImplementedException();
            }

            // Only the error and resolution fields are filled in. The result's Range keeps
            // whatever value the result type starts with.
            result.SigmaWw = error / Math.Sqrt(3D);
            result.SigmaWx = resolution / (2D * Math.Sqrt(3D));
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;

            return result;
        }

        /// <summary>
        /// Same structure as UncertaintyTektornixAGF3000Generator, but with inclusive upper bounds
        /// of 5 for voltage and 20e6 for frequency. Range is not assigned here either.
        /// </summary>
        public static UncertaintyOfMeasurementResult UncertaintyRigolDG1000ZGenerator(double measurmentValue, MeasurementFunction measurementFunction)
        {
            var result = new UncertaintyOfMeasurementResult();

            double error = double.NaN;
            double resolution = double.NaN;

            switch (measurementFunction)
            {
                case MeasurementFunction.GenerateVoltageAc:
                    {
                        new Dictionary<Func<double, bool>, Action>
                        {
                            [x => x <= 5] = () =>
                            {
                                // Example: 2 gives an error of 0.02 + 0.001 = 0.021.
                                error = measurmentValue * 1d / 100d + 0.001;
                                resolution = 100.0e-6;
                            }
                        }.First(sw => sw.Key(measurmentValue)).Value();

                        break;
                    }
                case MeasurementFunction.GenerateFrequency:
                    {
                        new Dictionary<Func<double, bool>, Action>
                        {
                            [x => x <= 20e6] = () =>
                            {
                                // The error is a fixed fraction of 1/10e6 of the frequency.
                                // Example: 1e6 gives an error of 0.1, and 20e6 gives 2.
                                error = measurmentValue / 10.0e6;
                                resolution = 100.0e-6;
                            }
                        }.First(sw => sw.Key(measurmentValue)).Value();

                        break;
                    }

                // Any function other than AC voltage or frequency throws before any field is set.
                default: throw new NotImplementedException();
            }

            result.SigmaWw = error / Math.Sqrt(3D);
            result.SigmaWx = resolution / (2D * Math.Sqrt(3D));
            result.ResolutionOnRange = resolution;
            result.IntrinsicError = error;

            return result;
        }
    }
}
