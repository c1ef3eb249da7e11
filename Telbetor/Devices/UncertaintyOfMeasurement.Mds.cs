/*
 * Maps one reading, for a given instrument series and measurement mode, to an ExpandedPoint that
 * holds the reading, the resolution of the band it falls in, and the permissible error for that
 * band. Each mode has bands ordered by rising upper bound, and the first band whose bound the
 * reading does not exceed (or, where the test is strict, stays below) supplies the resolution and
 * the error formula. Error is usually a percentage of the reading plus a fixed amount, a share of
 * the band bound, or a multiple of the resolution. Mds and Mds30 build dictionaries that map
 * predicates to actions, and those closures write into shared locals. Mds03 uses guarded switch
 * cases instead. Readings outside every band give NaN results in the dictionary branches, while
 * the guarded switch branches throw.
 */
using Telbetor.Devices;
using System;
using System.Collections.Generic;
using XP = Telbetor.Devices.ExpandedPoint;

namespace Telbetor.Devices
{
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Chooses the band table by mode; only VoltageAC also looks at the series. The result
        /// carries NaN resolution and error when no band matches or the mode has no table. It
        /// throws only in the MDS_01 VoltageAC branch.
        /// </summary>
        public static ExpandedPoint Mds(MainDeviceSerie serie, Mode mode, double measurmentValue, double converterCoefficient1 = 1)
		{
			// The predicates and actions below are closures over these locals, so writes made
			// inside them change the values returned at the end. Starting at NaN is what lets an
			// unmatched reading come back as NaN.
			var range = double.NaN;
			var error = double.NaN;
			var resolution = double.NaN;
			// Rebuilt in each case. The keys test the reading and the values set resolution and
			// error for that band.
			Dictionary<Func<double, bool>, Action> dictionary;

			switch (mode)
			{
				case Mode.VoltageAC:
					// MDS_01 has one inclusive band up to 1999. A larger reading, or NaN (which
					// fails every comparison), raises a plain Exception here instead of returning
					// NaN.
					if (serie == MainDeviceSerie.MDS_01)
					{
						switch (measurmentValue)
						{
							// The guard assigns range before comparing. For example, 230 gives
							// resolution 1 and a fixed error of 0.2, because the reading is
							// multiplied by zero.
							case var x when x <= (range = 1999):
								resolution = 1;
								error = measurmentValue * 0 + 0.2;
								break;
							default:
								throw new Exception();
						}
					}
					else
					{
						// Other series use two inclusive bands. A reading of 5 gives resolution
						// 0.1 and error 0.5. Anything above 99.9 matches neither band, so both
						// values stay NaN.
						dictionary = new Dictionary<Func<double, bool>, Action>
					{
						{
							x => x <= (range = 9.99),
							() => {resolution = 0.1; error = measurmentValue * 0 + 0.5;}
						},
						{
							x => x <= (range = 99.9),
							() => {resolution = 0.1; error = measurmentValue * 0;}
						}
					};

						// Predicates are tested in enumeration order. Each call assigns range
						// before comparing, so range ends up holding the bound of the last
						// predicate tested.
						foreach (var sw in dictionary)
						{
							if (sw.Key(measurmentValue))
							{
								sw.Value();
								// The bounds rise, so a wider band would also accept the same
								// reading. Without this break, the last matching band's action
								// would overwrite the narrower one's values.
								break;
							}
						}
					}
					break;
				// Worked values: 12 gives resolution 0.01 and error 12*0.015+0.03 = 0.21. 150
				// gives 0.1 and 2.25+0.3 = 2.55. 300 gives 1 and a fixed 5. Above 5000 both stay
				// NaN. Negative readings satisfy the first bound.
				case Mode.VoltageDC:
					// A value matches the first entry whose bound it does not exceed, so it takes
					// that entry's resolution and error. The bounds therefore rise from the
					// narrowest band.
					dictionary = new Dictionary<Func<double, bool>, Action>
					{
						{
							x => x <= (range = 19.99),
							() => {resolution = 0.01; error = measurmentValue * 0.015 + 0.03;}
						},
						{
							x => x <= (range = 199.9),
							() => {resolution = 0.1; error = measurmentValue * 0.015 + 0.3;}
						},
						{
							x => x <= (range = 500),
							() => {resolution = 1; error = measurmentValue * 0 + 5;}
						},
						{
							x => x <= (range = 1999),
							() => {resolution = 1; error = measurmentValue * 0;}
						},
						{
							x => x <= (range = 5000),
							() => {resolution = 10; error = measurmentValue * 0 + 80;}
						}
					};

					foreach (var sw in dictionary)
					{
						if (sw.Key(measurmentValue))
						{
							sw.Value();
							break;
						}
					}

					break;
				// There is only one inclusive band, up to 0.3, with resolution 0.001 and a fixed
				// error of 0.002. Any larger reading leaves both values NaN.
				case Mode.CurrentDC:
					dictionary = new Dictionary<Func<double, bool>, Action>
					{
						{
							x => x <= (range = 0.3),
							() => {resolution = 0.001; error = measurmentValue * 0 + 0.002;}
						}
					};

					foreach (var sw in dictionary)
					{
						if (sw.Key(measurmentValue))
						{
							sw.Value();
							break;
						}
					}
					break;
				// Error is 5% of the reading plus eight resolution steps. Each action assigns
				// resolution before error because error reads it. For example, 1,000,000 gives
				// resolution 1000 and error 50,000 + 8,000 = 58,000. The upper four bands share
				// resolution 100000, so they differ only in bound.
				case Mode.Resistance:
					dictionary = new Dictionary<Func<double, bool>, Action>
					{
						{
							x => x <= (range = 1999000),
							() => {resolution = 1000; error = measurmentValue * 5 / 100 + resolution * 8;}
						},
						{
							x => x <= (range = 19990000),
							() => {resolution = 10000; error = measurmentValue * 5 / 100 + resolution * 8;}
						},
						{
							x => x <= (range = 49900000),
							() => {resolution = 100000; error = measurmentValue * 5 / 100 + resolution * 8;}
						},
						{
							x => x <= (range = 99900000),
							() => {resolution = 100000; error = measurmentValue * 5 / 100 + resolution * 8;}
						},
						{
							x => x <= (range = 199900000),
							() => {resolution = 100000; error = measurmentValue * 5 / 100 + resolution * 8;}
						},
						{
							x => x <= (range = 599900000),
							() => {resolution = 100000; error = measurmentValue * 5 / 100 + resolution * 8;}
						}
					};

					foreach (var sw in dictionary)
					{
						if (sw.Key(measurmentValue))
						{
							sw.Value();
							break;
						}
					}
					break;
				// These bounds are strict, so a reading equal to a bound falls into the next band.
				// The actions read range, which still holds the bound of the predicate that just
				// matched. For example, 1.0 fails 0.205 and passes 2.05, giving error 0.0005 +
				// 0.0001025 + 0.00005 = 0.0006525 and resolution 0.000001.
				case Mode.Capacity:
					dictionary = new Dictionary<Func<double, bool>, Action>
					{
						{
							x => x < (range = 0.205),
							() => {
								error = measurmentValue * 0.05 / 100 + (range * 0.005 / 100) + 0.00005;
								resolution = 0.0000001;
							}
						},
						{
							x => x < (range = 2.05),
							() => {
								error = measurmentValue * 0.05 / 100 + (range * 0.005 / 100) + 0.00005;
								resolution = 0.000001;
							}
						},
						{
							x => x < (range = 20.5),
							() => {
								error = measurmentValue * 0.05 / 100 + range * 0.005 / 100 + 0.00005;
								resolution = 0.00001;
							}
						},
						{
							x => x < (range = 205),
							() => {
								// From this band upward the fixed 0.00005 term is dropped, leaving
								// only the reading share and the bound share.
								error = measurmentValue * 0.05 / 100 + (range * 0.005 / 100);
								resolution = 0.0001;
							}
						},
						{
							x => x < (range = 1100),
							() => {
								error = measurmentValue * 0.05 / 100 + (range * 0.005 / 100);
								resolution = 0.001;
							}
						}
					};

					foreach (var sw in dictionary)
					{
						if (sw.Key(measurmentValue))
						{
							sw.Value();
							break;
						}
					}
					break;
				// Uses the same strict bounds, coefficients and resolutions as Capacity, so both
				// modes give identical results. A reading of 1100 or more leaves NaN.
				case Mode.Accuracy:
					dictionary = new Dictionary<Func<double, bool>, Action>
					{
						{
							x => x < (range = 0.205),
							() => {
								error = measurmentValue * 0.05 / 100 + (range * 0.005 / 100) + 0.00005;
								resolution = 0.0000001;
							}
						},
						{
							x => x < (range = 2.05),
							() => {
								error = measurmentValue * 0.05 / 100 + (range * 0.005 / 100) + 0.00005;
								resolution = 0.000001;
							}
						},
						{
							x => x < (range = 20.5),
							() => {
								error = measurmentValue * 0.05 / 100 + (range * 0.005 / 100) + 0.00005;
								resolution = 0.00001;
							}
						},
						{
							x => x < (range = 205),
							() => {
								error = measurmentValue * 0.05 / 100 + range * 0.005 / 100;
								resolution = 0.0001;
							}
						},
						{
							x => x < (range = 1100),
							() => {
								error = measurmentValue * 0.05 / 100 + range * 0.005 / 100;
								resolution = 0.001;
							}
						}
					};

					foreach (var sw in dictionary)
					{
						if (sw.Key(measurmentValue))
						{
							sw.Value();
							break;
						}
					}
					break;
				// The lowest band uses 0.03% of the reading plus 0.005% of the bound. Above 0.205
				// these fall to 0.02% and 0.002%. For example, 10 lands in the 20.5 band: 0.002 +
				// 0.00041 + 0.00005 = 0.00246, with resolution 0.00001.
				case Mode.FrequencyWithAC:
					dictionary = new Dictionary<Func<double, bool>, Action>
					{
						{
							x => x < (range = 0.205),
							() => {
								error = measurmentValue * 0.03 / 100 + (range * 0.005 / 100) + 0.00005;
								resolution = 0.0000001;
							}
						},
						{
							x => x < (range = 2.05),
							() => {
								error = measurmentValue * 0.02 / 100 + (range * 0.002 / 100) + 0.00005;
								resolution = 0.000001;
							}
						},
						{
							x => x < (range = 20.5),
							() => {
								error = measurmentValue * 0.02 / 100 + (range * 0.002 / 100) + 0.00005;
								resolution = 0.00001;
							}
						},
						{
							x => x < (range = 205),
							() => {
								error = measurmentValue * 0.02 / 100 + range * 0.002 / 100;
								resolution = 0.0001;
							}
						},
						{
							x => x < (range = 1100),
							() => {
								error = measurmentValue * 0.02 / 100 + range * 0.002 / 100;
								resolution = 0.001;
							}
						}
					};

					foreach (var sw in dictionary)
					{
						if (sw.Key(measurmentValue))
						{
							sw.Value();
							break;
						}
					}
					break;
				// Bounds run from 0.00205 to 100, and the fixed 0.0000005 is added only below
				// 0.205. For example, 0.01 lands in the 0.0205 band: 0.000005 + 0.000001025 +
				// 0.0000005 = 0.000006525, with resolution 0.00000001.
				case Mode.CurrentForA:
					dictionary = new Dictionary<Func<double, bool>, Action>
					{
						{
							x => x < (range = 0.00205),
							() => {
								error = measurmentValue * 0.05 / 100 + (range * 0.005 / 100) + 0.0000005;
								resolution = 0.000000001;
							}
						},
						{
							x => x < (range = 0.0205),
							() => {
								error = measurmentValue * 0.05 / 100 + (range * 0.005 / 100) + 0.0000005;
								resolution = 0.00000001;
							}
						},
						{
							x => x < (range = 0.205),
							() => {
								error = measurmentValue * 0.05 / 100 + (range * 0.005 / 100) + 0.0000005;
								resolution = 0.0000001;
							}
						},
						{
							x => x < (range = 1.1),
							() => {
								error = measurmentValue * 0.05 / 100 + (range * 0.005 / 100);
								resolution = 0.000001;
							}
						},
						{
							x => x < (range = 20.5),
							() => {
								error = measurmentValue * 0.05 / 100 + (range * 0.005 / 100);
								resolution = 0.00001;
							}
						},
						{
							x => x < (range = 100),
							() => {
								// The top band raises both coefficients. A reading of 50 gives
								// 50*0.002 + 100*0.0005 = 0.1 + 0.05 = 0.15.
								error = measurmentValue * 0.2 / 100 + range * 0.05 / 100;
								resolution = 0.0001;
							}
						}
					};

					foreach (var sw in dictionary)
					{
						if (sw.Key(measurmentValue))
						{
							sw.Value();
							break;
						}
					}
					break;
				// No fixed term is added here. The reading share is 0.02% below 0.205 and 0.03%
				// from there up to 20.5. For example, 1.0 lands in the 1.1 band: 0.0003 + 0.000033
				// = 0.000333, with resolution 0.000001.
				case Mode.FrequencyWithA:
					dictionary = new Dictionary<Func<double, bool>, Action>
					{
						{
							x => x < (range = 0.00205),
							() => {
								error = measurmentValue * 0.02 / 100 + (range * 0.003 / 100);
								resolution = 0.000000001;
							}
						},
						{
							x => x < (range = 0.0205),
							() => {
								error = measurmentValue * 0.02 / 100 + (range * 0.003 / 100);
								resolution = 0.00000001;
							}
						},
						{
							x => x < (range = 0.205),
							() => {
								error = measurmentValue * 0.02 / 100 + (range * 0.003 / 100);
								resolution = 0.0000001;
							}
						},
						{
							x => x < (range = 1.1),
							() => {
								error = measurmentValue * 0.03 / 100 + (range * 0.003 / 100);
								resolution = 0.000001;
							}
						},
						{
							x => x < (range = 20.5),
							() => {
								error = measurmentValue * 0.03 / 100 + (range * 0.003 / 100);
								resolution = 0.00001;
							}
						}
					};

					foreach (var sw in dictionary)
					{
						if (sw.Key(measurmentValue))
						{
							sw.Value();
							break;
						}
					}
					break;
				// In these bands the error equals the resolution. Because the test is strict,
				// 99.99 itself falls into the 0.1 band, and 2000 or more leaves NaN.
				case Mode.CountOfTurns:
					dictionary = new Dictionary<Func<double, bool>, Action>
					{
						{
							x => x < (range = 99.99),
							() => {
								error = 0.01;
								resolution = 0.01;
							}
						},
						{
							x => x < (range = 999.9),
							() => {
								error = 0.1;
								resolution = 0.1;
							}
						},
						{
							x => x < (range = 2000),
							() => {
								error = 1;
								resolution = 1;
							}
						}
					};

					foreach (var sw in dictionary)
					{
						if (sw.Key(measurmentValue))
						{
							sw.Value();
							break;
						}
					}
					break;
				// Modes without a table here return the reading with NaN resolution and error; no
				// exception is raised.
				default:
					break;
			}

			// The constructor receives the reading, resolution and error in that order. The band
			// bound in range is not passed on.
			return new ExpandedPoint(measurmentValue, resolution, error);
		}

		/// <summary>
		/// Accepts only the MDS_30 and MDS_31 series and handles four modes. Unmatched readings and
		/// other modes return NaN resolution and error.
		/// </summary>
		public static ExpandedPoint Mds30(MainDeviceSerie serie, Mode mode, double measurmentValue, double converterCoefficient1 = 1)
		{
			// The series is checked before any band work. Any other series raises
			// InvalidOperationException, with a message naming this method and the current series.
			if (serie != MainDeviceSerie.MDS_30 && serie != MainDeviceSerie.MDS_31)
				throw new InvalidOperationException($"{nameof(Mds30)}() должен быть использован для серии Мегаомметров `MDS-30, `MDS-31`. Тип серии текущего устройства: {serie}");

			// This is assigned only inside the predicates, and none of the actions in this method
			// read it.
			double range;
			double resolution = double.NaN, error = double.NaN;
			switch (mode)
			{
				// The braces give each case its own scope, which lets each one declare a local
				// named dictionary. Worked values: 10 gives 0.2 + 0.03 = 0.23, and 500 gives 20 +
				// 3 = 23 with resolution 1.
				case Mode.VoltageDC:
					{
						var dictionary = new Dictionary<Func<double, bool>, Action>
						{
							{
								x => x <= (range = 19.99),
								() => {resolution = 0.01; error = measurmentValue * 2 / 100 + resolution * 3;}
							},
							{
								x => x <= (range = 199.9),
								() => {resolution = 0.1; error = measurmentValue * 2 / 100 + resolution * 3;}
							},
							{
								x => x <= (range = 999),
								() => {resolution = 1; error = measurmentValue * 4 / 100 + resolution * 3;}
							}
						};
						foreach (var sw in dictionary)
						{
							if (sw.Key(measurmentValue))
							{
								sw.Value();
								break;
							}
						}
					}
					break;
				// The two lowest bands use 2% plus 3 steps and 4% plus 4 steps. From 999 up, every
				// band uses 3% plus 20 resolution steps. For example, 5000 lands in the 999900
				// band: 150 + 2000 = 2150.
				case Mode.Resistance:
					{
						var dictionary = new Dictionary<Func<double, bool>, Action>
						{
							{
								x => x <= (range = 199.9),
								() => {resolution = 0.1; error = measurmentValue * 2 / 100 + resolution * 3;}
							},
							{
								x => x <= (range = 999),
								() => {resolution = 1; error = measurmentValue * 4 / 100 + resolution * 4;}
							},
							{
								x => x <= (range = 999900),
								() => {resolution = 100; error = measurmentValue * 3 / 100 + resolution * 20;}
							},
							{
								x => x <= (range = 9999000),
								() => {resolution = 1000; error = measurmentValue * 3 / 100 + resolution * 20;}
							},
							{
								x => x <= (range = 99990000),
								() => {resolution = 10000; error = measurmentValue * 3 / 100 + resolution * 20;}
							},
							{
								x => x <= (range = 999900000),
								() => {resolution = 100000; error = measurmentValue * 3 / 100 + resolution * 20;}
							},
							{
								x => x <= (range = 9999000000),
								() => {resolution = 1000000; error = measurmentValue * 3 / 100 + resolution * 20;}
							},
							{
								x => x <= (range = 99990000000),
								() => {resolution = 10000000; error = measurmentValue * 3 / 100 + resolution * 20;}
							},
							{
								x => x <= (range = 999900000000),
								() => {resolution = 100000000; error = measurmentValue * 3 / 100 + resolution * 20;}
							},
							{
								x => x <= (range = 2000000000000),
								() => {resolution = 1000000000; error = measurmentValue * 3 / 100 + resolution * 20;}
							}
						};
						foreach (var sw in dictionary)
						{
							if (sw.Key(measurmentValue))
							{
								sw.Value();
								break;
							}
						}
					}
					break;
				// Bands start at 999900. The reading share is 3% up to 999900000 and 8% above
				// that. The last band's resolution is 100 times the one before it. For example,
				// 500000 gives 15000 + 2000 = 17000, and anything above 1e13 leaves NaN.
				case Mode.Capacity:
					{
						var dictionary = new Dictionary<Func<double, bool>, Action>
						{
							{
								x => x <= (range = 999900),
								() => {resolution = 100; error = measurmentValue * 3 / 100 + resolution * 20;}
							},
							{
								x => x <= (range = 9999000),
								() => {resolution = 1000; error = measurmentValue * 3 / 100 + resolution * 20;}
							},
							{
								x => x <= (range = 99990000),
								() => {resolution = 10000; error = measurmentValue * 3 / 100 + resolution * 20;}
							},
							{
								x => x <= (range = 999900000),
								() => {resolution = 100000; error = measurmentValue * 3 / 100 + resolution * 20;}
							},
							{
								x => x <= (range = 9999000000),
								() => {resolution = 1000000; error = measurmentValue * 3 / 100 + resolution * 20;}
							},
							{
								x => x <= (range = 99990000000),
								() => {resolution = 10000000; error = measurmentValue * 3 / 100 + resolution * 20;}
							},
							{
								x => x <= (range = 999900000000),
								() => {resolution = 100000000; error = measurmentValue * 8 / 100 + resolution * 20;}
							},
							{
								x => x <= (range = 10000000000000),
								() => {resolution = 10000000000; error = measurmentValue * 8 / 100 + resolution * 20;}
							}
						};
						foreach (var sw in dictionary)
						{
							if (sw.Key(measurmentValue))
							{
								sw.Value();
								break;
							}
						}
					}
					break;
				// There is one inclusive band up to 1500. A reading of 50 gives resolution 1 and
				// error 1.5 + 2 = 3.5.
				case Mode.FrequencyWithAC:
					{
						var dictionary = new Dictionary<Func<double, bool>, Action>
						{
							{
								x => x <= (range = 1500),
								() => {resolution = 1; error = measurmentValue * 3 / 100 + resolution * 2;}
							}
						};
						foreach (var sw in dictionary)
						{
							if (sw.Key(measurmentValue))
							{
								sw.Value();
								break;
							}
						}
					}
					break;
				// Other modes return NaN resolution and error.
				default:
					break;
			}

			return new ExpandedPoint(measurmentValue, resolution, error);
		}

        /// <summary>
        /// Uses the same inputs and result type as the public methods, but selects bands with
        /// guarded switch cases. Readings beyond a mode's top bound throw, while modes that are not
        /// listed return NaN.
        /// </summary>
        private static XP Mds03(MainDeviceSerie serie, Mode Mode, double measurmentValue, double converterCoefficient1 = 1)
        {
            var error = double.NaN;
            var resolution = double.NaN;

            // Each mode case declares its own range in a block. Every guard assigns range before
            // comparing, so the case body sees its own bound. Cases are tried from top to bottom.
            switch (Mode)
            {
                // For example, 0.5 lands in the 1 band: 0.0005 + 0.0004 = 0.0009, with resolution
                // 0.000001. A reading of 5 gives 0.00075 + 0.004 = 0.00475. The two top bands
                // share resolution 0.00001.
                case Mode.VoltageDC:
                    {
                        var range = 0.0;
                        switch (measurmentValue)
                        {
                            case var x when x < (range = 0.0001):
                                error = measurmentValue * 0.1 / 100 + (range * 0.04 / 100);
                                resolution = 0.0000000001;
                                break;
                            case var x when x < (range = 0.001):
                                error = measurmentValue * 0.1 / 100 + (range * 0.04 / 100);
                                resolution = 0.000000001;
                                break;
                            case var x when x < (range = 0.01):
                                error = measurmentValue * 0.1 / 100 + (range * 0.04 / 100);
                                resolution = 0.00000001;
                                break;
                            case var x when x < (range = 0.1):
                                error = measurmentValue * 0.1 / 100 + (range * 0.04 / 100);
                                resolution = 0.0000001;
                                break;
                            case var x when x < (range = 1):
                                error = measurmentValue * 0.1 / 100 + (range * 0.04 / 100);
                                resolution = 0.000001;
                                break;
                            case var x when x < (range = 3):
                                error = measurmentValue * 0.15 / 100 + (range * 0.06 / 100);
                                resolution = 0.00001;
                                break;
                            case var x when x < (range = 10):
                                error = measurmentValue * 0.015 / 100 + (range * 0.04 / 100);
                                resolution = 0.00001;
                                break;
                            // Reached for 10 or more and for NaN, since NaN fails every
                            // comparison.
                            default:
                                throw new Exception();
                        }
                    }
                    break;
                // The bound coefficient changes from band to band. For example, 0.05 lands in the
                // 0.1 band: 0.000025 + 0.000005 = 0.00003, with resolution 0.0000001.
                case Mode.CurrentDC:
                    {
                        var range = 0.0;
                        switch (measurmentValue)
                        {
                            case var x when x < (range = 0.0001):
                                error = measurmentValue * 0.05 / 100 + (range * 0.025 / 100);
                                resolution = 0.0000000001;
                                break;
                            case var x when x < (range = 0.001):
                                error = measurmentValue * 0.05 / 100 + (range * 0.005 / 100);
                                resolution = 0.000000001;
                                break;
                            case var x when x < (range = 0.01):
                                error = measurmentValue * 0.05 / 100 + (range * 0.02 / 100);
                                resolution = 0.00000001;
                                break;
                            case var x when x < (range = 0.1):
                                error = measurmentValue * 0.05 / 100 + (range * 0.005 / 100);
                                resolution = 0.0000001;
                                break;
                            case var x when x < (range = 1):
                                error = measurmentValue * 0.05 / 100 + (range * 0.02 / 100);
                                resolution = 0.000001;
                                break;
                            case var x when x < (range = 3):
                                error = measurmentValue * 0.01 / 100 + (range * 0.02 / 100);
                                resolution = 0.00001;
                                break;
                            case var x when x < (range = 10):
                                error = measurmentValue * 0.015 / 100 + (range * 0.008 / 100);
                                resolution = 0.00001;
                                break;
                            default:
                                throw new Exception();
                        }
                    }
                    break;
                // The bound share is 0.04% below 0.1 and 0.03% from there up to 1000. For example,
                // 50 gives 0.03 + 0.03 = 0.06, with resolution 0.0001. A reading of 1000 or more
                // throws.
                case Mode.Resistance:
                    {
                        var range = 0.0;
                        switch (measurmentValue)
                        {
                            case var x when x < (range = 0.1):
                                error = measurmentValue * 0.06 / 100 + (range * 0.04 / 100);
                                resolution = 0.0000001;
                                break;
                            case var x when x < (range = 1):
                                error = measurmentValue * 0.06 / 100 + (range * 0.03 / 100);
                                resolution = 0.000001;
                                break;
                            case var x when x < (range = 10):
                                error = measurmentValue * 0.06 / 100 + (range * 0.03 / 100);
                                resolution = 0.00001;
                                break;
                            case var x when x < (range = 100):
                                error = measurmentValue * 0.06 / 100 + (range * 0.03 / 100);
                                resolution = 0.0001;
                                break;
                            case var x when x < (range = 1000):
                                error = measurmentValue * 0.06 / 100 + (range * 0.03 / 100);
                                resolution = 0.001;
                                break;
                            default:
                                throw new Exception();
                        }
                    }
                    break;
                // For example, 50 lands in the 100 band: 0.00225 + 0.0006 = 0.00285, with
                // resolution 0.0001.
                case Mode.Accuracy:
                    {
                        var range = 0.0;
                        switch (measurmentValue)
                        {
                            case var x when x < (range = 0.1):
                                error = measurmentValue * 0.005 / 100 + (range * 0.0035 / 100);
                                resolution = 0.0000001;
                                break;
                            case var x when x < (range = 1):
                                error = measurmentValue * 0.004 / 100 + (range * 0.0007 / 100);
                                resolution = 0.000001;
                                break;
                            case var x when x < (range = 10):
                                error = measurmentValue * 0.0035 / 100 + (range * 0.0005 / 100);
                                resolution = 0.00001;
                                break;
                            case var x when x < (range = 100):
                                error = measurmentValue * 0.0045 / 100 + (range * 0.0006 / 100);
                                resolution = 0.0001;
                                break;
                            case var x when x < (range = 1000):
                                error = measurmentValue * 0.0045 / 100 + (range * 0.001 / 100);
                                resolution = 0.001;
                                break;
                            default:
                                throw new Exception();
                        }
                    }
                    break;
                // The error here is only a share of the reading, with no bound term. For example,
                // 20 lands in the 40 band and gives 0.006. A reading of 300000 or more throws.
                case Mode.FrequencyWithA:
                    {
                        var range = 0.0;
                        switch (measurmentValue)
                        {
                            case var x when x < (range = 5):
                                error = measurmentValue * 0.1 / 100;
                                resolution = 0.0000001;
                                break;
                            case var x when x < (range = 10):
                                error = measurmentValue * 0.05 / 100;
                                resolution = 0.000001;
                                break;
                            case var x when x < (range = 40):
                                error = measurmentValue * 0.03 / 100;
                                resolution = 0.00001;
                                break;
                            case var x when x < (range = 300000):
                                error = measurmentValue * 0.01 / 100;
                                resolution = 0.0001;
                                break;
                            default:
                                throw new Exception();
                        }
                    }
                    break;
                // Here the bound is multiplied directly by 0.00004, 0.00001 or 0.0001, without
                // dividing by 100. For example, 500 gives 0.05 + 0.01 = 0.06 with resolution
                // 0.001, and 5e7 gives 400000 + 10000 = 410000.
                case Mode.FrequencyWithAC:
                    {
                        var range = 0.0;
                        switch (measurmentValue)
                        {
                            case var x when x < (range = 100):
                                error = measurmentValue * 0.01 / 100 + 0.00004 * range;
                                resolution = 0.0001;
                                break;
                            case var x when x < (range = 1000):
                                error = measurmentValue * 0.01 / 100 + 0.00001 * range;
                                resolution = 0.001;
                                break;
                            case var x when x < (range = 10000):
                                error = measurmentValue * 0.01 / 100 + 0.00001 * range;
                                resolution = 0.01;
                                break;
                            case var x when x < (range = 100000):
                                error = measurmentValue * 0.01 / 100 + 0.00001 * range;
                                resolution = 0.1;
                                break;
                            case var x when x < (range = 1000000):
                                error = measurmentValue * 0.01 / 100 + 0.00001 * range;
                                resolution = 1;
                                break;
                            case var x when x < (range = 10000000):
                                error = measurmentValue * 0.04 / 100 + 0.00001 * range;
                                resolution = 10;
                                break;
                            case var x when x < (range = 100000000):
                                error = measurmentValue * 0.8 / 100 + 0.0001 * range;
                                resolution = 10;
                                break;
                            default:
                                throw new Exception();
                        }
                    }
                    break;
                // Modes that are not listed do not throw; they return NaN resolution and error.
                default:
                    break;
            }

            // Packs the reading, resolution and error in the same order as the other two methods.
            return new ExpandedPoint(measurmentValue, resolution, error);
        }
	}
}
