/*
 * Turns a measured resistance into an absolute measurement uncertainty for two kinds of resistance
 * decade. Each method walks an ordered list of range tests paired with actions, runs the action of
 * the first test the value passes, and returns the error that action wrote into a captured local.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using Telbetor.UI;

namespace Telbetor.Devices
{
    [PublicAPI]
    public static partial class UncertaintyOfMeasurement
    {
        #region public section

        public static double CalculateUncertaintyLVResistanceDecade(double measurmentValue)
        {
            double range = 0;
            double resolution = 0;
            double error = 1;

            List<KeyValuePair<Func<double, bool>, Action>> switcher = new List<KeyValuePair<Func<double, bool>, Action>>
            {
                new KeyValuePair<Func<double, bool>, Action>(x => x <= (range = 400d), () =>
                {
                    resolution = 0.1;
                    error = measurmentValue * 2 / 100d;
                })
            };

            // First throws InvalidOperationException when no test passes, so any value above 400
            // throws instead of returning.
            switcher.First(sw => sw.Key(measurmentValue)).Value();

            return error;
        }

        public static double CalculateUncertaintyLoopResistanceDecade(double measurmentValue)
        {
            double range = 0;
            double resolution = 0;
            double error = 1;

            List<KeyValuePair<Func<double, bool>, Action>> switcher = new List<KeyValuePair<Func<double, bool>, Action>>
            {
                new KeyValuePair<Func<double, bool>, Action>(x => x <= (range = 0.19), () =>
                {
                    resolution = 0.0001;
                    // Example: 0.1 passes the first test and gives 0.1 × 0.2 / 100 + 0.0002 =
                    // 0.0004.
                    error = measurmentValue * 0.2 / 100d + resolution * 2;
                }),
                new KeyValuePair<Func<double, bool>, Action>(x => x <= (range = 0.9), () =>
                {
                    resolution = 0.0001;
                    // Reached only for values above 0.19 and up to 0.9: 0.5 gives 0.0025 + 0.0002
                    // = 0.0027.
                    error = measurmentValue * 0.5 / 100d + resolution * 2;
                })
            };

            switcher.First(sw => sw.Key(measurmentValue)).Value();

            return error;
        }

        #endregion
    }
}
