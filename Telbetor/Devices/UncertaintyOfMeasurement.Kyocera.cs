/*
 * Turns one reading into an allowed error for a reference instrument picked by an integer type
 * code, keeping no state between calls. GetUncertainty casts the code to FI21A.KyoceraType. Each
 * case declares the locals range, resolution and error, a run of local tests that assign a bound
 * to range and compare a value with it, and matching actions that set resolution and write error.
 * The test and action pairs go into a Dictionary; the first key that returns true has its action
 * run, and the error that action wrote is returned. The lookup value is measurmentValue in most
 * cases and calculatedResistance in MK_23H and MK_35H. Several formulas in MK41, MK_23H and MK_35H
 * compute from calculatedResistance.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Telbetor.Devices
{
	public static partial class UncertaintyOfMeasurement
	{
		/// <summary>
		/// Six members with the language's default int values, from Voltage as 0 up to Resistace as
		/// 5, so any number stored or cast for them depends on this declaration order.
		/// </summary>
		public enum UnitType
		{
			Voltage,
			Current,
			Power,
			Frequency,
			Probe,
			Resistace
		};

		/// <summary>
		/// Returns the allowed error for one reading of the reference instrument whose type code is
		/// typeKYOCERA. The code is cast to FI21A.KyoceraType, and any value outside the listed
		/// cases falls to default and returns 0. Each case builds its own table of range tests and
		/// formulas. The first test that accepts the value picks the formula, so the order of
		/// entries decides the result. A value above a type's last bound matches no test:
		/// FirstOrDefault then yields a default pair whose Value is null, and invoking it throws
		/// NullReferenceException. A NaN value fails every &lt;= test, so it throws the same way.
		/// Negative values and zero always match the first test of a case.
		/// </summary>
		public static double GetUncertainty(int typeKYOCERA, double calculatedResistance, double measurmentValue)
		{
			
				// An int that matches no enum member still casts without error. It reaches default
				// and returns 0, the same as an empty or unknown type.
				switch ((FI21A.KyoceraType)typeKYOCERA)
				{
					// Not means no instrument, so no error is added.
					case FI21A.KyoceraType.Not:
						return 0;
					// A single range with resolution 1. Readings above 999 throw as the summary
					// describes. At the bound, 999 gives 39.96 + 3 = 42.96.
					case FI21A.KyoceraType.BPF_D:
						{
							
							
								// The local functions below capture range, resolution and error
								// and share them. An action writes error here, and the return
								// below reads it after the lookup. Each case block declares its
								// own three, so no value carries over from one type code to
								// another.
								double range = 0;
								double resolution = 0;
								// error starts at 0, and the method returns 0 if the chosen action
								// leaves it unassigned.
								double error = 0;

								// Every test assigns range as a side effect before comparing.
								// After a lookup, range holds the bound of the last test
								// evaluated, not necessarily the range that was chosen. Bounds are
								// inclusive: a value equal to the bound belongs to this range.
								bool testRange(double x)
								{
									return x <= (range = 999);
								}

								// Runs only after testRange has accepted the value, and reads
								// measurmentValue directly rather than the x passed to the test. A
								// negative reading passes the test and gives a negative percentage
								// term: -100 gives -4 + 3 = -1.
								void setToTestRange()
								{
									resolution = 1;
									// Four percent of the reading plus three counts of resolution.
									// For a reading of 500 this gives 20 + 3 = 23.
									error = measurmentValue * 4 / 100 + resolution * 3;
								}

								// Each local function converts to its own delegate instance as a
								// key. Delegates for different methods are not equal, so the
								// initializer's Add calls do not collide, even where two tests in
								// one case share the same bound.
								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange},
				};

								// Only the matching entry's action runs. It writes error through
								// the captured local, and that value is returned next.
								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();

								// Where is lazy and FirstOrDefault stops at the first key that
								// returns true, so no test after the match runs.
								return error;
							
					}
					// Three ranges with bounds 29.9, 299.9 and 600. Readings above 600 throw.
					// Because the count multiplier falls from 20 to 6 at the first bound, the
					// error drops from 0.598 + 2 = 2.598 at 29.9 to 0.599 + 0.6 = 1.199 at 29.95.
					case FI21A.KyoceraType.BPF_B:
						{

							
								double range = 0;
								double resolution = 0;
								double error = 0;

								bool testRange(double x)
								{
									// Inclusive upper bound, so a reading of exactly 29.9 still
									// uses the 20-count formula rather than the 6-count one.
									return x <= (range = 29.9);
								}

								// Runs for every value up to 29.9, including zero and negatives.
								// At 0 only the count term is left, so the result is 2.
								void setToTestRange()
								{
									resolution = 0.1;
									// Two percent plus twenty counts of 0.1. For a reading of 10
									// this gives 0.2 + 2 = 2.2.
									error = measurmentValue * 2 / 100 + resolution * 20;
								}

								bool testRange2(double x)
								{
									return x <= (range = 299.9);
								}

								// Chosen for values above 29.9 up to 299.9.
								void setToTestRange2()
								{
									resolution = 0.1;
									// For a reading of 100 this gives 2 + 0.6 = 2.6.
									error = measurmentValue * 2 / 100 + resolution * 6;
								}
								bool testRange3(double x)
								{
									return x <= (range = 600);
								}

								// Chosen above 299.9 up to 600. At 600 this gives 12 + 2 = 14.
								void setToTestRange3()
								{
									resolution = 1;
									error = measurmentValue * 2 / 100 + resolution * 2;
								}

								// Entries must stay in ascending bound order. Each test only
								// checks the upper bound, so a smaller bound placed after a larger
								// one would never be reached first.
								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange},
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },
				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;
							


						}
					// Nine ranges from 999900 up to 15.0E+12. Resolution runs from 1000 to 1E+11
					// and the count multiplier stays at ten throughout. A reading of 1,000,000
					// just misses the first bound and uses the second: 30000 + 100000 = 130000.
					case FI21A.KyoceraType.BPF_C_:
						{
							double range = 0;
							double resolution = 0;
							double error = 0;

							bool testRange(double x)
							{
								// The nine bounds climb by roughly a decade each. Resolution grows
								// tenfold with them, and the percentage rises from 3 to 10 in the
								// top three ranges.
								return x <= (range = 999900);
							}

							void setToTestRange()
							{
								resolution = 1000;
								// For 500000 this gives 15000 + 10000 = 25000.
								error = measurmentValue * 3 / 100 + resolution * 10;
							}

							// Values above 999900 up to 9.99E+06 land here.
							bool testRange2(double x)
							{
								return x <= (range = 9.99E+06);
							}

							void setToTestRange2()
							{
								resolution = 10000;
								// For 5e6 this range applies: 150000 + 10 × 10000 = 250000.
								error = measurmentValue * 3 / 100 + resolution * 10;
							}

							bool testRange3(double x)
							{
								return x <= (range = 9.99E+07);
							}

							void setToTestRange3()
							{
								resolution = 100000;
								// For 5e7 this gives 1.5e6 + 1e6 = 2.5e6.
								error = measurmentValue * 3 / 100 + resolution * 10;
							}

							bool testRange4(double x)
							{
								return x <= (range = 9.999E+08);
							}

							void setToTestRange4()
							{
								resolution = 1000000;
								// For 5e8 this gives 1.5e7 + 1e7 = 2.5e7.
								error = measurmentValue * 3 / 100 + resolution * 10;
							}

							bool testRange5(double x)
							{
								return x <= (range = 9.99E+09);
							}

							void setToTestRange5()
							{
								resolution = 10000000;
								// For 5e9 this gives 1.5e8 + 1e8 = 2.5e8.
								error = measurmentValue * 3 / 100 + resolution * 10;
							}

							bool testRange6(double x)
							{
								return x <= (range = 9.99E+10);
							}

							void setToTestRange6()
							{
								resolution = 100000000;
								// For 5e10 this gives 1.5e9 + 1e9 = 2.5e9.
								error = measurmentValue * 3 / 100 + resolution * 10;
							}

							bool testRange7(double x)
							{
								return x <= (range = 9.99E+11);
							}

							void setToTestRange7()
							{
								// For 5e11 this gives 1.75e10 + 1e10 = 2.75e10.
								resolution = 1000000000;
								// The percentage rises to 3.5 here and to 7.5 and 10 in the next
								// two ranges, so the error grows faster than linearly across range
								// boundaries.
								error = measurmentValue * 3.5 / 100 + resolution * 10;
							}
							bool testRange8(double x)
							{
								return x <= (range = 9.99E+12);
							}

							void setToTestRange8()
							{
								resolution = 10000000000;
								// For 5e12 this gives 3.75e11 + 1e11 = 4.75e11.
								error = measurmentValue * 7.5 / 100 + resolution * 10;
							}

							bool testRange9(double x)
							{
								// 15.0E+12 is the highest accepted value for this type. Anything
								// above it throws as described above.
								return x <= (range = 15.0E+12);
							}

							void setToTestRange9()
							{
								resolution = 100000000000;
								// At the top bound 15.0E+12 this gives 1.5e12 + 1e12 = 2.5e12.
								error = measurmentValue * 10 / 100 + resolution * 10;
							}


							// The tests are tried in the order listed, so the lowest bound must
							// come first.
							var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange},
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },
								{testRange4, setToTestRange4},
								{ testRange5, setToTestRange5 },
								{ testRange6, setToTestRange6 },
								{testRange7, setToTestRange7 },
								{testRange8, setToTestRange8 }, {
								testRange9, setToTestRange9 }


				};

							switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
							return error;

						}
					// Five ranges up to 999. Each formula adds two percentages of the reading to a
					// count term, so the combined percentage falls from 8 in the lowest range
					// through 7, 6 and 5.5 to 5.3 in the highest. Readings above 999 throw.
					case FI21A.KyoceraType.GT_D_:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;

								bool testRange(double x)
								{
									return x <= (range = 0.0999);
								}

								void setToTestRange()
								{
									resolution = 0.0001;
									// Five percent plus three counts plus a second percentage
									// term, plus a tiny constant. For a reading of 0.05 this gives
									// 0.0025 + 0.0003 + 0.0015 + 0.0000005 = 0.0043005.
									error = measurmentValue * 5 / 100 + resolution * 3 + measurmentValue * 3 / 100 + 0.0005 / 1000;
								}

								// Values above 0.0999 land here. At 0.0999 the first range gives
								// 0.0082925, while 0.09995 gives 0.0049975 + 0.003 + 0.001999 +
								// 0.0000003 = 0.0099968.
								bool testRange2(double x)
								{
									return x <= (range = 0.999);
								}


								void setToTestRange2()
								{
									resolution = 0.001;
									// For 0.5 this gives 0.025 + 0.003 + 0.01 + 0.0000003 =
									// 0.0380003.
									error = measurmentValue * 5 / 100 + resolution * 3 + measurmentValue * 2 / 100 + 0.0003 / 1000;
								}

								bool testRange3(double x)
								{
									return x <= (range = 9.99);
								}

								void setToTestRange3()
								{
									resolution = 0.01;
									// From this range up there is no constant term. For 5 this
									// gives 0.25 + 0.05 + 0.05 = 0.35.
									error = measurmentValue * 5 / 100 + resolution * 5 + measurmentValue * 1 / 100;
								}

								bool testRange4(double x)
								{
									return x <= (range = 99.9);
								}

								void setToTestRange4()
								{
									resolution = 0.1;
									// For 50 this gives 2.5 + 0.5 + 0.25 = 3.25.
									error = measurmentValue * 5 / 100 + resolution * 5 + measurmentValue * 0.5 / 100;
								}

								bool testRange5(double x)
								{
									return x <= (range = 999);
								}

								void setToTestRange5()
								{
									resolution = 1;
									// For 500 this gives 25 + 5 + 1.5 = 31.5.
									error = measurmentValue * 5 / 100 + resolution * 5 + measurmentValue * 0.3 / 100;
								}

								// Five entries in ascending bound order, each bound about ten
								// times the one before, as is the resolution.
								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange},
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },
					{ testRange4, setToTestRange4 },
					{ testRange5, setToTestRange5 },
				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;
							
					}
					// A single range with resolution 0.01. Any reading from 0 up to 0.04 yields a
					// result between 0.05 and 0.001 + 0.05 = 0.051.
					case FI21A.KyoceraType.GT_E_:
						{
							double range = 0;
							double resolution = 0;
							double error = 0;

							bool testRange(double x)
							{
								// A single range up to 0.04. Any larger reading throws.
								return x <= (range = 0.04);
							}

							void setToTestRange()
							{
								resolution = 0.01;
								// For 0.03 this gives 0.00075 + 0.05 = 0.05075. The count term
								// dominates at these small values.
								error = measurmentValue * 2.5 / 100 + resolution * 5;
							}


							var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange},

				};

							switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
							return error;
						}
					// Six ranges up to 3000, with resolution growing tenfold per range. The
					// formula changes sharply at 0.999: there the error is 0.04995 + 0.003 =
					// 0.05295, while 1.0 falls into the third range and gives 0.001 + 0.02 =
					// 0.021.
					case FI21A.KyoceraType.GT_L_:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;

								bool testRange(double x)
								{
									return x <= (range = 0.0999);
								}

								void setToTestRange()
								{
									resolution = 0.0001;
									// The first two ranges use 5 percent. The higher ones drop to
									// 0.1 percent plus two counts.
									error = measurmentValue * 5 / 100 + resolution * 3;
								}

								bool testRange2(double x)
								{
									return x <= (range = 0.999);
								}

								void setToTestRange2()
								{
									resolution = 0.001;
									// For 0.5 this gives 0.025 + 0.003 = 0.028.
									error = measurmentValue * 5 / 100 + resolution * 3;
								}

								bool testRange3(double x)
								{
									return x <= (range = 9.99);
								}

								void setToTestRange3()
								{
									resolution = 0.01;
									// For 5 this gives 0.005 + 0.02 = 0.025.
									error = measurmentValue * 0.1 / 100 + resolution * 2;
								}

								bool testRange4(double x)
								{
									return x <= (range = 99.9);
								}

								void setToTestRange4()
								{
									resolution = 0.1;
									// For 50 this gives 0.05 + 0.2 = 0.25.
									error = measurmentValue * 0.1 / 100 + resolution * 2;
								}

								bool testRange5(double x)
								{
									return x <= (range = 999);
								}

								void setToTestRange5()
								{
									resolution = 1;
									// For 500 this gives 0.5 + 2 = 2.5.
									error = measurmentValue * 0.1 / 100 + resolution * 2;
								}

								// Reached for values above 999 up to 3000. Higher readings throw.
								bool testRange6(double x)
								{
									return x <= (range = 3000);
								}

								void setToTestRange6()
								{
									resolution = 10;
									// For 2000 this gives 2 + 20 = 22.
									error = measurmentValue * 0.1 / 100 + resolution * 2;
								}

								// At the top bound 3000 the error is 3 + 20 = 23.
								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange},
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },
					{ testRange4, setToTestRange4 },
					{ testRange5, setToTestRange5 },
					{ testRange6, setToTestRange6 },
				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;
							
					}
					// Five ranges at 7 percent with bounds 999, 9990, 99900, 999000 and 1500000.
					// Readings above 1500000 throw.
					case FI21A.KyoceraType.KEITH:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;

								bool testRange(double x)
								{
									return x <= (range = 999);
								}

								void setToTestRange()
								{
									resolution = 1;
									// Seven percent in every range. The count multiplier goes from
									// 3 to 5 from the third range on. For 500 this gives 35 + 3 =
									// 38.
									error = measurmentValue * 7 / 100 + resolution * 3;
								}

								bool testRange2(double x)
								{
									return x <= (range = 9990);
								}

								void setToTestRange2()
								{
									resolution = 10;
									// For 5000 this gives 350 + 30 = 380.
									error = measurmentValue * 7 / 100 + resolution * 3;
								}

								bool testRange3(double x)
								{
									return x <= (range = 99900);
								}

								void setToTestRange3()
								{
									resolution = 100;
									// For 50000 this gives 3500 + 500 = 4000.
									error = measurmentValue * 7 / 100 + resolution * 5;
								}

								bool testRange4(double x)
								{
									return x <= (range = 999000);
								}

								void setToTestRange4()
								{
									resolution = 1000;
									// For 500000 this gives 35000 + 5000 = 40000. At the bound
									// 999000 it is 69930 + 5000 = 74930.
									error = measurmentValue * 7 / 100 + resolution * 5;
								}

								// Values above 999000 up to 1500000 share resolution 10000.
								bool testRange5(double x)
								{
									return x <= (range = 1500000);
								}

								void setToTestRange5()
								{
									resolution = 10000;
									// For 1,200,000 this gives 84000 + 50000 = 134000.
									error = measurmentValue * 7 / 100 + resolution * 5;
								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange},
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },
					{ testRange4, setToTestRange4 },
					{ testRange5, setToTestRange5 },
				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;

						}
					// Three ranges of 2 percent plus three counts, with resolution 0.01, 0.1 and
					// 1. Readings above 400 throw.
					case FI21A.KyoceraType.MK10_H:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;

								bool testRange(double x)
								{
									return x <= (range = 19.99);
								}

								void setToTestRange()
								{
									resolution = 0.01;
									// For 10 this gives 0.2 + 0.03 = 0.23.
									error = measurmentValue * 2 / 100 + resolution * 3;
								}

								bool testRange2(double x)
								{
									return x <= (range = 199.9);
								}

								void setToTestRange2()
								{
									resolution = 0.1;
									// For 100 this gives 2 + 0.3 = 2.3.
									error = measurmentValue * 2 / 100 + resolution * 3;
								}

								bool testRange3(double x)
								{
									// 400 is the highest reading accepted for this type.
									return x <= (range = 400);
								}

								void setToTestRange3()
								{
									resolution = 1;
									// For 300 this gives 6 + 3 = 9.
									error = measurmentValue * 2 / 100 + resolution * 3;
								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange},
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;


							

						}
					// Two ranges at 3 percent plus three counts, ending at 199.9 and 1999. A
					// reading above 1999 throws.
					case FI21A.KyoceraType.MK13_A:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;

								bool testRange(double x)
								{
									return x <= (range = 199.9);
								}

								void setToTestRange()
								{
									resolution = 0.1;
									// For 100 this gives 3 + 0.3 = 3.3.
									error = measurmentValue * 3 / 100 + resolution * 3;
								}

								// Above 199.9 the resolution jumps tenfold. So 199.9 gives 5.997 +
								// 0.3 = 6.297, while 200 gives 6 + 3 = 9.
								bool testRange2(double x)
								{
									return x <= (range = 1999);
								}

								void setToTestRange2()
								{
									resolution = 1;
									// For 1000 this gives 30 + 3 = 33.
									error = measurmentValue * 3 / 100 + resolution * 3;
								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange},
					{ testRange2, setToTestRange2 },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;
							


						}
					// Three ranges of 5 percent plus thirty counts. The count term alone is 0.03,
					// 0.3 and 3 as resolution goes from 0.001 to 0.1.
					case FI21A.KyoceraType.MK23_D:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;

								bool testRange(double x)
								{
									return x <= (range = 19.999);
								}

								void setToTestRange()
								{
									resolution = 0.001;
									// Thirty counts of resolution. For 10 this gives 0.5 + 0.03 =
									// 0.53.
									error = measurmentValue * 5 / 100 + resolution * 30;
								}

								bool testRange2(double x)
								{
									return x <= (range = 199.99);
								}

								void setToTestRange2()
								{
									resolution = 0.01;
									// For 100 this gives 5 + 0.3 = 5.3.
									error = measurmentValue * 5 / 100 + resolution * 30;
								}

								// Values above 199.99 up to 1999.9 land here. Higher readings
								// throw.
								bool testRange3(double x)
								{
									return x <= (range = 1999.9);
								}

								void setToTestRange3()
								{
									resolution = 0.1;
									// For 1000 this gives 50 + 3 = 53.
									error = measurmentValue * 5 / 100 + resolution * 30;
								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange},
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;
							


						}
					// One range up to 1999.9, and readings above it throw. At the bound this gives
					// 99.995 + 0.05 = 100.045.
					case FI21A.KyoceraType.MK27_K:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;

								bool testRange(double x)
								{
									return x <= (range = 1999.9);
								}

								void setToTestRange()
								{
									resolution = 0.001;
									// A fixed 0.05 replaces the count term. For 100 this gives 5 +
									// 0.05 = 5.05.
									error = measurmentValue * 5 / 100 + 0.05;
								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{testRange, setToTestRange },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;


							

						}
					// Ten entries of three kinds. The first prices the reading. The next three
					// divide 400 by a term built from calculatedResistance. The rest set only
					// resolution. Only readings above 19.99 up to 19.999 reach the second entry.
					// For 19.995 with a resistance of 20 it gives 400 / (1 + 0.03) ≈ 388.35.
					case FI21A.KyoceraType.MK41:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;

								bool testRange(double x)
								{
									// The tests are keyed on measurmentValue. Any value up to
									// 19.99, including one that also fits the smaller bounds
									// below, is taken by this first entry.
									return x <= (range = 19.99);
								}

								void setToTestRange()
								{
									resolution = 0.001;
									// For 10 this gives 0.5 + 0.05 = 0.55.
									error = measurmentValue * 5 / 100 + 0.05;
								}

								bool testRange2(double x)
								{
									return x <= (range = 19.999);
								}

								void setToTestRange2()
								{
									resolution = 0.001;
									// This formula uses calculatedResistance instead of the
									// reading and divides 400 by it. With a resistance of 10 this
									// gives 400 / (0.5 + 0.03) ≈ 754.7. A resistance of 0 gives
									// 400 / 0.03 ≈ 13333.3. A resistance of -0.6 makes the divisor
									// 0 and yields Infinity instead of throwing.
									error = 400 / ((calculatedResistance) * 5 / 100 + resolution * 30);
									// Resolution and range are set to NaN after the formula has
									// used them, so only error carries a value out of this action.
									resolution = Double.NaN;
									range = Double.NaN;
								}

								// Reached for readings above 19.999 up to 199.99, since the two
								// earlier bounds take everything lower.
								bool testRange3(double x)
								{
									return x <= (range = 199.99);
								}

								void setToTestRange3()
								{
									resolution = 0.01;
									// With a resistance of 10 this gives 400 / (0.5 + 0.3) = 500.
									error = 400 / ((calculatedResistance) * 5 / 100 + resolution * 30);
									resolution = Double.NaN;
									range = Double.NaN;
								}

								// Reached for readings above 199.99 up to 1999.9.
								bool testRange4(double x)
								{
									return x <= (range = 1999.9);
								}

								void setToTestRange4()
								{
									resolution = 0.1;
									// With a resistance of 10 this gives 400 / (0.5 + 3) ≈ 114.29.
									error = 400 / ((calculatedResistance) * 5 / 100 + resolution * 30);
									resolution = Double.NaN;
									range = Double.NaN;
								}

								bool testRange5(double x)
								{
									return x <= (range = 1.999);
								}

								void setToTestRange5()
								{
									// Only resolution is set here, so error keeps its initial 0 if
									// this entry is the one chosen.
									resolution = 0.001;
								}

								bool testRange6(double x)
								{
									return x <= (range = 19.99);
								}

								void setToTestRange6()
								{
									resolution = 0.01;
								}

								bool testRange7(double x)
								{
									return x <= (range = 199.9);
								}

								void setToTestRange7()
								{
									resolution = 0.1;
								}

								bool testRange8(double x)
								{
									return x <= (range = 1999);
								}

								void setToTestRange8()
								{
									resolution = 1;
								}

								// Readings above 1999.9 fail every earlier test. From there up to
								// 19990 this entry is chosen. The next entry's bound, 40000, is
								// the highest value this type accepts.
								bool testRange9(double x)
								{
									return x <= (range = 19990);
								}

								void setToTestRange9()
								{
									resolution = 10;
								}

								bool testRange10(double x)
								{
									return x <= (range = 40000);
								}

								void setToTestRange10()
								{
									resolution = 100;
								}



								// Ten entries in the order listed. The first four carry the error
								// formulas; the rest set only resolution.
								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },
					{ testRange4, setToTestRange4 },
					{ testRange5, setToTestRange5 },
					{ testRange6, setToTestRange6 },
					{ testRange7, setToTestRange7 },
					{ testRange8, setToTestRange8 },
					{ testRange9, setToTestRange9 },
					{ testRange10, setToTestRange10 },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;


							

						}
					// Up to a resistance of 1999.9 one of the three dividing formulas applies, so
					// the result shrinks as the resistance grows. For a resistance of 100 the
					// second entry runs: 230 / (5 + 0.3) ≈ 43.40.
					case FI21A.KyoceraType.MK_23H:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;

								bool testRange(double x)
								{
									return x <= (range = 19.999);
								}

								void setToTestRange()
								{
									// A resistance of 0 gives 230 / 0.03 ≈ 7666.7, the largest
									// result for non-negative input. A resistance of -0.6 makes
									// the divisor zero and the result Infinity.
									resolution = 0.001;
									// Divides 230 by a term built from calculatedResistance. With
									// a resistance of 10 this gives 230 / (0.5 + 0.03) ≈ 434.0.
									error = 230 / ((calculatedResistance) * 5 / 100 + resolution * 30);
								}

								bool testRange2(double x)
								{
									return x <= (range = 199.99);
								}

								void setToTestRange2()
								{
									resolution = 0.01;
									error = 230 / ((calculatedResistance) * 5 / 100 + resolution * 30);
								}

								bool testRange3(double x)
								{
									return x <= (range = 1999.9);
								}

								void setToTestRange3()
								{
									resolution = 0.1;
									// For a resistance of 1000 this gives 230 / (50 + 3) ≈ 4.34.
									error = 230 / ((calculatedResistance) * 5 / 100 + resolution * 30);
								}

								bool testRange4(double x)
								{
									return x <= (range = 1.999);
								}

								void setToTestRange4()
								{
									// Sets only resolution, so this choice returns an error of 0.
									resolution = 0.001;
								}

								bool testRange5(double x)
								{
									return x <= (range = 19.99);
								}

								void setToTestRange5()
								{
									resolution = 0.01;
								}

								bool testRange6(double x)
								{
									return x <= (range = 199.9);
								}

								void setToTestRange6()
								{
									resolution = 0.1;
								}

								bool testRange7(double x)
								{
									return x <= (range = 1999);
								}

								void setToTestRange7()
								{
									resolution = 1;
								}

								bool testRange8(double x)
								{
									return x <= (range = 19990);
								}

								void setToTestRange8()
								{
									resolution = 10;
								}

								bool testRange9(double x)
								{
									return x <= (range = 40000);
								}

								void setToTestRange9()
								{
									resolution = 100;
								}



								// Nine entries. The highest bound, 40000, is the largest
								// resistance this type accepts. Anything above it throws.
								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },
					{ testRange4, setToTestRange4 },
					{ testRange5, setToTestRange5 },
					{ testRange6, setToTestRange6 },
					{ testRange7, setToTestRange7 },
					{ testRange8, setToTestRange8 },
					{ testRange9, setToTestRange9 },


				};

								// Unlike most cases, the lookup tests calculatedResistance, not
								// measurmentValue. The reading plays no part in this type's
								// result.
								switches.Where(sw => sw.Key(calculatedResistance)).FirstOrDefault().Value();
								return error;


						}
					// Chosen by calculatedResistance and priced by it too. Each formula takes 6
					// percent of the resistance, plus ten counts in the first range and five in
					// the next two.
					case FI21A.KyoceraType.MK_35H:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;

								bool testRange(double x)
								{
									return x <= (range = 19.999);
								}

								void setToTestRange()
								{
									resolution = 0.01;
									// Six percent of the resistance plus ten counts. For a
									// resistance of 10 this gives 0.6 + 0.1 = 0.7.
									error = (calculatedResistance) * 6 / 100 + resolution * 10;
									resolution = Double.NaN;
									range = Double.NaN;
								}

								bool testRange2(double x)
								{
									return x <= (range = 199.99);
								}

								void setToTestRange2()
								{
									resolution = 0.1;
									// For 100 this gives 6 + 0.5 = 6.5.
									error = (calculatedResistance) * 6 / 100 + resolution * 5;
									resolution = Double.NaN;
									range = Double.NaN;
								}

								// Reached for resistances above 199.99 up to 1999.9.
								bool testRange3(double x)
								{
									return x <= (range = 1999.9);
								}

								void setToTestRange3()
								{
									resolution = 1;
									// For a resistance of 1000 this gives 60 + 5 = 65.
									error = (calculatedResistance) * 6 / 100 + resolution * 5;
									resolution = Double.NaN;
									range = Double.NaN;
								}

								bool testRange4(double x)
								{
									return x <= (range = 1.999);
								}

								void setToTestRange4()
								{
									// Sets only resolution, so error stays 0 if chosen.
									resolution = 0.001;
								}

								bool testRange5(double x)
								{
									return x <= (range = 19.99);
								}

								void setToTestRange5()
								{
									resolution = 0.01;
								}

								bool testRange6(double x)
								{
									return x <= (range = 199.9);
								}

								void setToTestRange6()
								{
									resolution = 0.1;
								}

								bool testRange7(double x)
								{
									return x <= (range = 1999);
								}

								void setToTestRange7()
								{
									resolution = 1;
								}

								bool testRange8(double x)
								{
									return x <= (range = 19990);
								}

								void setToTestRange8()
								{
									resolution = 10;
								}

								bool testRange9(double x)
								{
									return x <= (range = 40000);
								}

								void setToTestRange9()
								{
									resolution = 100;
								}

								// Nine entries with the same bounds, in the same order, as MK_23H.
								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },
					{ testRange4, setToTestRange4 },
					{ testRange5, setToTestRange5 },
					{ testRange6, setToTestRange6 },
					{ testRange7, setToTestRange7 },
					{ testRange8, setToTestRange8 },
					{ testRange9, setToTestRange9 },
				};

								// Keyed on calculatedResistance, as with MK_23H.
								switches.Where(sw => sw.Key(calculatedResistance)).FirstOrDefault().Value();
								return error;


							

						}
					// Eight entries. No bound exceeds 1999.9, so a reading above it matches none
					// and throws.
					case FI21A.KyoceraType.MK_38H:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;

								bool testRange(double x)
								{
									return x <= (range = 19.999);
								}

								void setToTestRange()
								{
									resolution = 0.01;
									// For 10 this gives 0.6 + 0.1 = 0.7.
									error = measurmentValue * 6 / 100 + resolution * 10;
								}

								bool testRange2(double x)
								{
									return x <= (range = 199.99);
								}

								void setToTestRange2()
								{
									resolution = 0.1;
									// For 100 this gives 6 + 0.5 = 6.5.
									error = measurmentValue * 6 / 100 + resolution * 5;
								}

								bool testRange3(double x)
								{
									return x <= (range = 1999.9);
								}

								void setToTestRange3()
								{
									resolution = 1;
									// For 1000 this gives 60 + 5 = 65.
									error = measurmentValue * 6 / 100 + resolution * 5;
								}

								bool testRange4(double x)
								{
									// This test shares the 1999.9 bound with the entry before it,
									// so the earlier entry takes every value it would accept.
									return x <= (range = 1999.9);
								}

								void setToTestRange4()
								{
									resolution = 0.01;
									error = measurmentValue * 6 / 100 + resolution * 10;
								}

								bool testRange5(double x)
								{
									return x <= (range = 9.99);
								}

								void setToTestRange5()
								{
									resolution = 0.01;
									error = measurmentValue * 2 / 100 + resolution * 4;
								}

								bool testRange6(double x)
								{
									return x <= (range = 99.9);
								}

								void setToTestRange6()
								{
									resolution = 0.1;
									error = measurmentValue * 2 / 100 + resolution * 4;
								}

								bool testRange7(double x)
								{
									return x <= (range = 999);
								}

								void setToTestRange7()
								{
									resolution = 1;
									// For 500 this gives 10 + 3 = 13.
									error = measurmentValue * 2 / 100 + resolution * 3;
								}

								bool testRange8(double x)
								{
									return x <= (range = 1990);
								}

								void setToTestRange8()
								{
									resolution = 10;
									// 1990 is the top entry's bound for this type.
									error = measurmentValue * 2 / 100 + resolution * 3;
								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },
					{ testRange4, setToTestRange4 },
					{ testRange5, setToTestRange5 },
					{ testRange6, setToTestRange6 },
					{ testRange7, setToTestRange7 },
					{ testRange8, setToTestRange8 },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;


						}
					// Four ranges with bounds 99.9, 999, 9990 and 99900. Readings above 99900
					// throw.
					case FI21A.KyoceraType.MK_40:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;

								bool testRange1(double x)
								{
									return x <= (range = 99.9);
								}

								void setToTestRange1()
								{
									// No action in this case assigns error, so any in-range
									// reading returns 0.
									resolution = 0.1;
								}

								bool testRange2(double x)
								{
									return x <= (range = 999);
								}

								void setToTestRange2()
								{
									resolution = 1;
								}

								bool testRange3(double x)
								{
									return x <= (range = 9990);
								}

								void setToTestRange3()
								{
									resolution = 10;
								}

								bool testRange4(double x)
								{
									return x <= (range = 99900);
								}

								void setToTestRange4()
								{
									resolution = 100;
								}

								// Four entries. The chosen one changes only resolution.
								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange1, setToTestRange1 },
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },
					{ testRange4, setToTestRange4 },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;
							

						}
					// Four ranges at 2 percent plus four counts, with resolution from 0.01 to 10.
					// Readings above 1990 throw.
					case FI21A.KyoceraType.MK_40A:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;

								bool testRange1(double x)
								{
									return x <= (range = 9.99);
								}

								void setToTestRange1()
								{
									resolution = 0.01;
									// Two percent plus four counts in every range. For 5 this
									// gives 0.1 + 0.04 = 0.14.
									error = measurmentValue * 2 / 100 + resolution * 4;
								}

								bool testRange2(double x)
								{
									return x <= (range = 99.9);
								}

								void setToTestRange2()
								{
									resolution = 0.1;
									// For 50 this gives 1 + 0.4 = 1.4.
									error = measurmentValue * 2 / 100 + resolution * 4;
								}

								bool testRange3(double x)
								{
									return x <= (range = 999);
								}

								void setToTestRange3()
								{
									resolution = 1;
									// For 500 this gives 10 + 4 = 14.
									error = measurmentValue * 2 / 100 + resolution * 4;
								}

								bool testRange4(double x)
								{
									// Values above 999 up to 1990 land here with resolution 10.
									return x <= (range = 1990);
								}

								void setToTestRange4()
								{
									resolution = 10;
									// For 1500 this gives 30 + 40 = 70.
									error = measurmentValue * 2 / 100 + resolution * 4;
								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange1, setToTestRange1 },
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3},
					{ testRange4, setToTestRange4 },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;
							

						}
					// Same bounds and resolutions as MK_40A but at 8 percent. Readings above 1990
					// throw.
					case FI21A.KyoceraType.MK_52:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;

								bool testRange(double x)
								{
									return x <= (range = 9.99);
								}

								void setToTestRange()
								{
									resolution = 0.01;
									// Eight percent plus four counts. For 5 this gives 0.4 + 0.04
									// = 0.44.
									error = measurmentValue * 8 / 100 + resolution * 4;
								}

								bool testRange2(double x)
								{
									return x <= (range = 99.9);
								}

								void setToTestRange2()
								{
									resolution = 0.1;
									// For 50 this gives 4 + 0.4 = 4.4.
									error = (measurmentValue) * 8 / 100 + resolution * 4;
								}

								bool testRange3(double x)
								{
									return x <= (range = 999);
								}

								void setToTestRange3()
								{
									resolution = 1;
									// For 500 this gives 40 + 4 = 44.
									error = measurmentValue * 8 / 100 + resolution * 4;
								}

								bool testRange4(double x)
								{
									return x <= (range = 1990);
								}

								void setToTestRange4()
								{
									resolution = 10;
									// For 1500 this gives 120 + 40 = 160.
									error = measurmentValue * 8 / 100 + resolution * 4;
								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },
					{ testRange4, setToTestRange4 },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;
							


						}
					// Three ranges up to 99.9. The second and third share resolution 0.1, so only
					// the percentage changes at 19.9.
					case FI21A.KyoceraType.MK22_C3:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;
								bool testRange(double x)
								{
									return x <= (range = 9.99);
								}

								void setToTestRange()
								{
									resolution = 0.01;
									// For 5 this gives 0.5 + 0.04 = 0.54.
									error = measurmentValue * 10 / 100 + resolution * 4;
								}

								bool testRange2(double x)
								{
									return x <= (range = 19.9);
								}

								void setToTestRange2()
								{
									resolution = 0.1;
									// For 15 this gives 1.5 + 0.4 = 1.9.
									error = measurmentValue * 10 / 100 + resolution * 4;
								}

								// A reading of 19.9 gives 2.39, while 19.95 moves here and gives
								// 3.99 + 0.4 = 4.39.
								bool testRange3(double x)
								{
									return x <= (range = 99.9);
								}

								void setToTestRange3()
								{
									resolution = 0.1;
									// The percentage doubles to 20 in the top range. For 50 this
									// gives 10 + 0.4 = 10.4.
									error = measurmentValue * 20 / 100 + resolution * 4;
								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },
				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;
							

						}
					// One range up to 5000 with resolution 10. At the bound this gives 250 + 80 =
					// 330.
					case FI21A.KyoceraType.MK09:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;



								bool testRange(double x)
								{
									return x <= (range = 5000);
								}

								void setToTestRange()
								{
									resolution = 10;
									// Half of ten percent, that is 5 percent, plus eight counts.
									// For 1000 this gives 50 + 80 = 130.
									error = measurmentValue * 10 / 100 / 2 + resolution * 8;
								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;


						}
					// One range up to 1660. At the bound this gives 83 + 50 = 133.
					case FI21A.KyoceraType.MK09_1_1:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;





								bool testRange(double x)
								{
									return x <= (range = 1660);
								}

								void setToTestRange()
								{
									resolution = 10;
									// For 1000 this gives 50 + 50 = 100.
									error = (measurmentValue) * 10 / 100 / 2 + resolution * 5;
								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;


						}
					// One range up to 500. At the bound this gives 12.5 + 5 = 17.5.
					case FI21A.KyoceraType.MK09_1_2:
						{
							
							double range = 0;
								double resolution = 0;
								double error = 0;








								bool testRange(double x)
								{
									return x <= (range = 500);
								}

								void setToTestRange()
								{
									resolution = 1;
									// Half of five percent. For 100 this gives 2.5 + 5 = 7.5.
									error = measurmentValue * 5 / 100 / 2 + resolution * 5;
								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;
							

						}
					// One range up to 1.999e6: 3 percent plus eight counts of 1000. At the bound
					// this gives 59970 + 8000 = 67970.
					case FI21A.KyoceraType.MK_31:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;





								bool testRange(double x)
								{
									return x <= (range = 1.999e6);
								}

								void setToTestRange()
								{
									resolution = 1000;
									// For 1e6 this gives 30000 + 8000 = 38000.
									error = (measurmentValue) * 3 / 100 + resolution * 8;
								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
				};
								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;

						}
					// Ten times MK_31's bound and resolution with the same percentage and count,
					// so a reading ten times larger gives a result exactly ten times MK_31's.
					case FI21A.KyoceraType.MK_32:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;





								bool testRange(double x)
								{
									return x <= (range = 1.999e7);
								}

								void setToTestRange()
								{
									resolution = 10000;
									// For 1e7 this gives 300000 + 80000 = 380000.
									error = (measurmentValue) * 3 / 100 + resolution * 8;
								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
				};
								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;

						}
					// Three ranges up to 9.99e9. The first continues MK_32's pattern one decade
					// higher.
					case FI21A.KyoceraType.MK_33:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;





								bool testRange(double x)
								{
									return x <= (range = 1.999e8);
								}

								void setToTestRange()
								{
									resolution = 100000;
									// For 1e8 this gives 3e6 + 8e5 = 3.8e6.
									error = (measurmentValue) * 3 / 100 + resolution * 8;

								}

								// 0.999e9 equals 9.99e8. Readings above 1.999e8 up to it land
								// here.
								bool testRange2(double x)
								{
									return x <= (range = 0.999e9);
								}

								void setToTestRange2()
								{
									resolution = 1000000;
									// For 5e8 this gives 1.5e7 + 8e6 = 2.3e7.
									error = (measurmentValue) * 3 / 100 + resolution * 8;

								}

								// Chosen above 0.999e9 up to 9.99e9. Higher readings throw.
								bool testRange3(double x)
								{
									return x <= (range = 9.99e9);
								}

								void setToTestRange3()
								{
									resolution = 10000000;
									// The top range uses 4 percent and six counts. For 5e9 this
									// gives 2e8 + 6e7 = 2.6e8.
									error = (measurmentValue) * 4 / 100 + resolution * 6;

								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },
				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;


						}
					// Two ranges that share resolution 0.1. Crossing 9.9 drops the count term: 9.9
					// gives 0.495 + 0.5 = 0.995, while 9.95 gives 0.74625.
					case FI21A.KyoceraType.MK_720:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;


								bool testRange(double x)
								{
									return x <= (range = 9.9);
								}

								void setToTestRange()
								{
									resolution = 0.1;
									// For 5 this gives 0.25 + 0.5 = 0.75.
									error = measurmentValue * 10 / 100 / 2 + resolution * 5;
								}
								// Chosen for readings above 9.9 up to 99.9.
								bool testRange2(double x)
								{
									return x <= (range = 99.9);
								}

								void setToTestRange2()
								{
									resolution = 0.1;
									// There is no count term, only 7.5 percent. For 50 this gives
									// 3.75.
									error = measurmentValue * 15 / 100 / 2;

								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
					{ testRange2, setToTestRange2 },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;


						}

					// Three ranges up to 50000, with resolution 1, 10 and 100. Readings above
					// 50000 throw.
					case FI21A.KyoceraType.MK_730:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;





								bool testRange(double x)
								{
									return x <= (range = 999);
								}

								void setToTestRange()
								{
									resolution = 1;
									// The error is a constant per range, independent of the
									// reading: 503, 530 and 800 for the three ranges.
									error = 500 + resolution * 3;

								}

								bool testRange2(double x)
								{
									return x <= (range = 9990);
								}

								void setToTestRange2()
								{
									resolution = 10;
									error = 500 + resolution * 3;

								}

								// Chosen above 9990 up to 50000.
								bool testRange3(double x)
								{
									return x <= (range = 50000);
								}

								void setToTestRange3()
								{
									resolution = 100;
									error = 500 + resolution * 3;

								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;
							

						}
					// Same bounds and resolutions as MK_730, with a base of 25 instead of 500.
					// Readings above 50000 throw.
					case FI21A.KyoceraType.MK_730_2_1:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;

								bool testRange(double x)
								{
									return x <= (range = 999);
								}

								void setToTestRange()
								{
									resolution = 1;
									// Constant per range: 28, 55 and 325.
									error = 25 + resolution * 3;

								}

								bool testRange2(double x)
								{
									return x <= (range = 9990);
								}

								void setToTestRange2()
								{
									resolution = 10;
									error = 25 + resolution * 3;

								}

								bool testRange3(double x)
								{
									return x <= (range = 50000);
								}

								void setToTestRange3()
								{
									resolution = 100;
									error = 25 + resolution * 3;

								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;


							

						}
					// Three ranges. The middle one uses four counts and the outer two use two.
					case FI21A.KyoceraType.MK_750:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;

								bool testRange(double x)
								{
									return x <= (range = 0.5);
								}

								void setToTestRange()
								{
									resolution = 0.001;
									// For 0.2 this gives 0.004 + 0.002 = 0.006.
									error = measurmentValue * 2 / 100 + resolution * 2;

								}

								// Chosen above 0.5 up to 299.9. A reading of 0.5 still gives 0.01
								// + 0.002 = 0.012, while 0.6 gives 0.012 + 0.4 = 0.412.
								bool testRange2(double x)
								{
									return x <= (range = 299.9);
								}

								void setToTestRange2()
								{
									resolution = 0.1;
									// For 100 this gives 2 + 0.4 = 2.4.
									error = measurmentValue * 2 / 100 + resolution * 4;

								}

								bool testRange3(double x)
								{
									return x <= (range = 500);
								}

								void setToTestRange3()
								{
									resolution = 1;
									// For 400 this gives 8 + 2 = 10.
									error = measurmentValue * 2 / 100 + resolution * 2;

								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;


							

						}
					// One range up to 65: 0.1 percent plus one count of 0.1. At the bound this
					// gives 0.065 + 0.1 = 0.165.
					case FI21A.KyoceraType.MK_780:
						{
							
							double range = 0;
								double resolution = 0;
								double error = 0;

								bool testRange(double x)
								{
									return x <= (range = 65);
								}

								void setToTestRange()
								{
									resolution = 0.1;
									// For 50 this gives 0.05 + 0.1 = 0.15.
									error = measurmentValue * 0.1 / 100 + resolution * 1;

								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;


							

						}
					// Two ranges. Readings above 600 throw.
					case FI21A.KyoceraType.MK_PRO:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;


								bool testRange(double x)
								{
									return x <= (range = 150);
								}

								void setToTestRange()
								{
									resolution = 0.0001;
									// A fixed error of 0.5 up to 150 and 1.15 up to 600, whatever
									// the reading.
									error = 0.5;
								}
								// Chosen for readings above 150 up to 600.
								bool testRange2(double x)
								{
									return x <= (range = 600);
								}

								void setToTestRange2()
								{
									resolution = 0.001;
									error = 1.15;
								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
					{ testRange2, setToTestRange2 },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;


							

						}
					// One range. Readings above 75 throw.
					case FI21A.KyoceraType.MK_PRO_2:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;


								bool testRange(double x)
								{
									return x <= (range = 75);
								}

								void setToTestRange()
								{
									resolution = 0.001;
									// A fixed 0.05 for any reading up to 75.
									error = 0.05;
								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;
							

						}
					// Four ranges up to 1200. The error is 0 for finite readings, yet the bounds
					// still decide whether a reading throws.
					case FI21A.KyoceraType.MK_V:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;


								bool testRange(double x)
								{
									return x <= (range = 10);
								}

								// Negative infinity passes the first test, and negative infinity
								// times 0 is NaN, so that input returns NaN instead of 0.
								void setToTestRange()
								{
									resolution = 0.000001;
									// Multiplying by 0 gives an error of 0 for any finite in-range
									// reading, in every range of this type.
									error = measurmentValue * 0;
								}
								bool testRange2(double x)
								{
									return x <= (range = 50);
								}

								void setToTestRange2()
								{
									resolution = 0.000001;
									error = measurmentValue * 0;
								}
								bool testRange3(double x)
								{
									return x <= (range = 200);
								}

								void setToTestRange3()
								{
									resolution = 0.00001;
									error = measurmentValue * 0;
								}

								bool testRange4(double x)
								{
									return x <= (range = 1200);
								}

								void setToTestRange4()
								{
									resolution = 0.0001;
									error = measurmentValue * 0;
								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 }, {
						testRange4, setToTestRange4},

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;


							

						}
					// Five ranges from 10 to 1200, with the percentage stepping down through 3, 3,
					// 1.5, 0.75 and 0.5.
					case FI21A.KyoceraType.MK_V_1:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;



							bool testRange(double x)
								{
									return x <= (range = 10);
								}

								void setToTestRange()
								{
									resolution = 0.000001;
									// Only the first range adds the constant 0.1. For 5 this gives
									// 0.15 + 0.1 = 0.25. The trailing × 0 term contributes nothing
									// for finite values.
									error = measurmentValue * 3 / 100 + 0.1 + measurmentValue * 0;
								}
								// Crossing 10 removes the constant: 10 gives 0.3 + 0.1 = 0.4,
								// while 10.5 gives 0.315.
								bool testRange2(double x)
								{
									return x <= (range = 50);
								}

								void setToTestRange2()
								{
									resolution = 0.000001;
									// For 20 this gives 0.6.
									error = measurmentValue * 3 / 100 + measurmentValue * 0;
								}
								bool testRange3(double x)
								{
									return x <= (range = 200);
								}

								void setToTestRange3()
								{
									resolution = 0.00001;
									// For 100 this gives 1.5.
									error = measurmentValue * 1.5 / 100 + measurmentValue * 0;
								}

								bool testRange4(double x)
								{
									return x <= (range = 1000);
								}

								void setToTestRange4()
								{
									resolution = 0.0001;
									// For 500 this gives 3.75.
									error = measurmentValue * 0.75 / 100 + measurmentValue * 0;
								}

								// Values above 1000 up to 1200 land here. Resolution is the same
								// as in the range below and only the percentage drops, so 1000
								// gives 7.5 and 1001 gives 5.005.
								bool testRange5(double x)
								{
									return x <= (range = 1200);
								}

								void setToTestRange5()
								{
									resolution = 0.0001;
									// For 1100 this gives 5.5.
									error = measurmentValue * 0.5 / 100 + measurmentValue * 0;
								}

								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 }, {
						testRange4, setToTestRange4},
					{ testRange5, setToTestRange5 },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;


							

						}
					// Three ranges with bounds 100, 800 and 1000. Readings above 1000 throw.
					case FI21A.KyoceraType.MK_V_2:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;


								bool testRange(double x)
								{
									return x <= (range = 100);
								}

								void setToTestRange()
								{
									resolution = 0.000001;
									// The error is 0 in every range of this type.
									error = measurmentValue * 0 ;
								}
								bool testRange2(double x)
								{
									return x <= (range = 800);
								}

								void setToTestRange2()
								{
									resolution = 0.00001;
									error = measurmentValue * 0 ;
								}
								bool testRange3(double x)
								{
									return x <= (range = 1000);
								}

								void setToTestRange3()
								{
									resolution = 0.0001;
									error = measurmentValue * 0 ;
								}



								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;
							

						}
					// Three ranges at 1.5, 2.5 and 4 percent. Only the first adds the constant 1.
					// Readings above 1000 throw.
					case FI21A.KyoceraType.MK_V_3:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;


								bool testRange(double x)
								{
									return x <= (range = 100);
								}

								void setToTestRange()
								{
									resolution = 0.000001;
									// 1.5 percent plus a constant 1. For 50 this gives 0.75 + 1 =
									// 1.75.
									error = measurmentValue * 1.5 / 100 + 1 + measurmentValue * 0;
								}
								// Crossing 100 drops the constant: 100 gives 1.5 + 1 = 2.5, while
								// 100.5 moves here and gives 2.5125.
								bool testRange2(double x)
								{
									return x <= (range = 800);
								}

								void setToTestRange2()
								{
									resolution = 0.00001;
									// For 500 this gives 12.5.
									error = measurmentValue * 2.5 / 100 + measurmentValue * 0;
								}
								// Crossing 800 raises the percentage: 800 gives 20, while 800.5
								// gives 32.02.
								bool testRange3(double x)
								{
									return x <= (range = 1000);
								}

								void setToTestRange3()
								{
									resolution = 0.0001;
									// For 900 this gives 36.
									error = measurmentValue * 4 / 100 + measurmentValue * 0;
								}


								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;
							

						}
					// Readings up to 1400 return 0 for finite values. Above 1400 the lookup
					// throws.
					case FI21A.KyoceraType.MK_V_4:
						{
							double range = 0;
								double resolution = 0;
								double error = 0;


								bool testRange(double x)
								{
									return x <= (range = 100);
								}

								void setToTestRange()
								{
									resolution = 0.000001;
									// The error is 0 in every range. The top bound here is 1400
									// rather than 1000.
									error = measurmentValue * 0 ;
								}
								bool testRange2(double x)
								{
									return x <= (range = 800);
								}

								void setToTestRange2()
								{
									resolution = 0.00001;
									error = measurmentValue * 0 ;
								}
								bool testRange3(double x)
								{
									return x <= (range = 1400);
								}

								void setToTestRange3()
								{
									resolution = 0.0001;
									error = measurmentValue * 0 ;
								}



								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;


						}
					// Same three bounds and the same first two formulas as MK_V_3. Readings above
					// 1000 throw.
					case FI21A.KyoceraType.MK_V_5:
						{
							
							
								double range = 0;
								double resolution = 0;
								double error = 0;



								bool testRange(double x)
								{
									return x <= (range = 100);
								}

								void setToTestRange()
								{
									resolution = 0.000001;
									// Same first range as MK_V_3. For 50 this gives 1.75.
									error = measurmentValue * 1.5 / 100 + 1 + measurmentValue * 0;
								}
								bool testRange2(double x)
								{
									return x <= (range = 800);
								}

								void setToTestRange2()
								{
									resolution = 0.00001;
									// For 500 this gives 12.5.
									error = measurmentValue * 2.5 / 100 + measurmentValue * 0;
								}
								bool testRange3(double x)
								{
									return x <= (range = 1000);
								}

								void setToTestRange3()
								{
									resolution = 0.0001;
									// Unlike MK_V_3, the top range keeps 2.5 percent. For 900 this
									// gives 22.5.
									error = measurmentValue * 2.5 / 100 + measurmentValue * 0;
								}




								var switches = new Dictionary<Func<double, bool>, Action>()
				{
					{ testRange, setToTestRange },
					{ testRange2, setToTestRange2 },
					{ testRange3, setToTestRange3 },

				};

								switches.Where(sw => sw.Key(measurmentValue)).FirstOrDefault().Value();
								return error;


							


						}
					// Any type code without its own case gives no error.
					default:
						return 0;
				}
			
		}

		
	}
}
