/*
 * Computes the intrinsic error and two standard-uncertainty components for one reading taken with
 * the MRU200, MRU10, MRU11 or MRU21, with one static method per meter in this part of the partial
 * class. Each method switches on the measurement function and builds a table that maps a band
 * predicate to an action. It then runs the action of the first band that accepts the reading, and
 * that action writes resolution, error and range into the method's locals through closure capture.
 * After the switch, all four methods derive SigmaWx and SigmaWw by the same formulas and copy
 * everything into a new UncertaintyOfMeasurementResult. The methods share no state, so they can be
 * called in any order; a function a meter does not list throws NotImplementedException, and a
 * reading that no band accepts makes First throw InvalidOperationException.
 */
namespace Telbetor.Devices 
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Telbetor.Devices.Measurements;
  using Telbetor.Devices.Measurments.Enums;
  using Telbetor.Devices.MRU200.Enums;
  using Telbetor.Devices.MRU10.Enums;
  using Telbetor.Devices.MRU11.Enums;
  using Telbetor.Devices.MRU21.Enums;

  public static partial class UncertaintyOfMeasurement
  {
    /// <summary>
    /// For the MRU200, maps a reading and its measurement function to the band's resolution step,
    /// intrinsic error and range, and from them to the two standard uncertainties. The twelve
    /// MeasurementFunction values listed in the switch are accepted. The reading must fall inside
    /// one band of the chosen function's table, or the call throws before any result is returned.
    /// </summary>
    public static UncertaintyOfMeasurementResult UncertaintyMRU200(double measurmentValue, MeasurementFunction measurementFunction)
    {   
    
      // The result object is filled only after the switch, so an exception during band selection
      // never leaves a partly filled result with the caller.
      var result = new UncertaintyOfMeasurementResult();
            
      // All three locals start as NaN and are overwritten by whichever band action runs. The
      // lambdas below assign them through closure capture, which is the only way a band's values
      // leave the dictionary.
      double resolution = double.NaN;
      double error = double.NaN;
      // range holds a numeric range constant, not an index, and is passed straight through to
      // result.Range.
      double range = double.NaN;

      // Each case picks one table of bands, so the reading is tested only against the bands of its
      // own function.
      switch (measurementFunction)
      {
          case MeasurementFunction.MeasureVoltageAc:
              // The dictionary keys are predicates on the reading and the values are actions.
              // First enumerates the entries and returns the first one whose predicate accepts
              // measurmentValue, and the trailing .Value() invokes that entry's action. If no
              // predicate accepts, First throws InvalidOperationException. This table has one
              // band, so any reading above 9.9999 throws, and a NaN reading fails every comparison
              // and throws too. Each key is a distinct lambda, so entries never collide as keys,
              // and a new dictionary and its closures are built on every call.
              new Dictionary<Func<double, bool>, Action>()
                  {
                          { 
                              val =>val <= 9.9999,
                              ()  =>
                                  {
                                      resolution = MRU200VoltageAutoResolution.V0001;
                                      // measurmentValue is a double, so the percentage is computed
                                      // in floating point. Example: a reading of 5 gives 5 * 1 /
                                      // 100 = 0.05, plus four resolution steps.
                                      error = ((measurmentValue * 1 )/100) + (4 * resolution);
                                      range = MRU200VoltageAutoRange.V10;                              
                                  }
                          }
                  }.First(x => x.Key(measurmentValue)).Value();
              break;
          // Five bands; the first has only an upper bound, so it also accepts zero and negative
          // readings.
          case MeasurementFunction.MeasureHardClampsCurrentAc:
              // Each band above the first has both a lower and an upper limit, so a large reading
              // satisfies only one predicate and the order of the entries does not decide the band.
              new Dictionary<Func<double, bool>, Action>()
                  {
                          { 
                              val =>val <= 0.019999,
                              ()  =>
                                  {
                                      resolution = MRU200ClampCurrentAutoResolution.mA0_00001;
                                      // Example: a reading of 0.01 falls in this band and gives
                                      // 0.01 * 3 / 100 = 0.0003, plus four resolution steps.
                                      error = ((measurmentValue * 3)/100) + (4 * resolution);
                                      range = MRU200ClampCurrentAutoRange.mA20;
                                  }
                          },

                          { 
                              val =>val >= 0.02 && val < 0.2,
                              ()  =>
                                  {
                                      resolution = MRU200ClampCurrentAutoResolution.mA0_0001;
                                      error = ((measurmentValue * 3)/100) + (4 * resolution);
                                      range = MRU200ClampCurrentAutoRange.mA200 ;
                                  }
                          },
                          { 
                              val => val >= 0.2 && val < 2,
                              () =>
                                  {
                                      resolution = MRU200ClampCurrentAutoResolution.mA0_001;
                                      // This band and the 2 to below 200 band use 2 percent of the
                                      // reading, while the two lower bands and the top band use 3
                                      // percent; every band adds four resolution steps.
                                      error = ((measurmentValue * 2)/100) + (4 * resolution);
                                      range = MRU200ClampCurrentAutoRange.mA2000;
                                  }
                          },
                          { 
                              val =>val >= 2 && val < 200,
                              ()  =>
                                  {
                                      resolution = MRU200ClampCurrentAutoResolution.mA0_01;
                                      error = ((measurmentValue * 2) / 100 ) + (4 * resolution);
                                      // Lower bounds here use >= and upper bounds use <, so a
                                      // reading of exactly 200 lands in the next band, not this
                                      // one.
                                      range = MRU200ClampCurrentAutoRange.mA200000;
                                  }
                          },
                          { 
                              val =>val >= 200,
                              ()  =>
                              {
                                  resolution = MRU200ClampCurrentAutoResolution.mA0_1;
                                  // The top band has no upper limit, so any reading of 200 or more
                                  // is accepted and this table never makes First throw for large
                                  // values.
                                  error = ((measurmentValue * 3)/100) + (4 * resolution);
                                  range = MRU200ClampCurrentAutoRange.A2000;
                              }
                          }
                  }.First(x => x.Key(measurmentValue)).Value();
              break;
          // The MeasureFlexClampsCurrentAc table repeats the MeasureHardClampsCurrentAc bands,
          // percentages and constants entry for entry. It is a separate dictionary, so changing
          // one table leaves the other as it is.
          case MeasurementFunction.MeasureFlexClampsCurrentAc:
              new Dictionary<Func<double, bool>, Action>()
                  {
                          { 
                              val =>val <= 0.019999,
                              ()  =>
                                  {
                                      resolution = MRU200ClampCurrentAutoResolution.mA0_00001;
                                      error = ((measurmentValue * 3)/100) + ( 4 * resolution);
                                      range = MRU200ClampCurrentAutoRange.mA20;
                                  }
                          },
                          { 
                              val =>val >= 0.02 && val < 0.2,
                              ()  =>
                                  {
                                      resolution = MRU200ClampCurrentAutoResolution.mA0_0001;
                                      error = ((measurmentValue * 3)/100) + (4 * resolution);
                                      range = MRU200ClampCurrentAutoRange.mA200 ;
                                  }
                          },
                          { 
                              val => val >= 0.2 && val < 2,
                              () =>
                                  {
                                      resolution = MRU200ClampCurrentAutoResolution.mA0_001;
                                      error = ((measurmentValue * 2)/100) + (4 * resolution);
                                      range = MRU200ClampCurrentAutoRange.mA2000;
                                  }
                          },
                          { 
                              val =>val >= 2 && val < 200,
                              ()  =>
                                  {
                                      resolution = MRU200ClampCurrentAutoResolution.mA0_01;
                                      error = ((measurmentValue * 2) / 100 ) + (4 * resolution);
                                      range = MRU200ClampCurrentAutoRange.mA200000;
                                  }
                          },
                          { 
                              val =>val >= 200,
                              ()  =>
                              {
                                  resolution = MRU200ClampCurrentAutoResolution.mA0_1;
                                  error = ((measurmentValue * 3)/100) + (4 * resolution);
                                  range = MRU200ClampCurrentAutoRange.A2000;
                              }
                          }
                  }.First(x => x.Key(measurmentValue)).Value();
              break;
          // Five bands whose upper limits use <=; the top band, starting at 20000, has no upper
          // bound. The resolution term here is three steps instead of the four used for voltage
          // and clamp current.
          case MeasurementFunction.MeasureRe2p:
              new Dictionary<Func<double, bool>, Action>()
                  {
                          { 
                              val =>val <= 19.999,
                              ()  =>
                                  {
                                      resolution = MRU200ErthRs2pResolution.Ohm0_0001;
                                      error = ((measurmentValue * 1)/100) + (3 * resolution);
                                      range = MRU200EarthRs2pRange.Ohm200;
                                  }
                          },
                          { 
                              val =>val >= 20 && val <= 199.99,
                              ()  =>
                                  {
                                      resolution = MRU200ErthRs2pResolution.Ohm0_001;
                                      // Example: a reading of 50 lies in the 20 to 199.99 band, so
                                      // error = 50 * 1 / 100 = 0.5 plus three resolution steps.
                                      error = ((measurmentValue * 1 )/100  ) + (3 * resolution);
                                      range = MRU200EarthRs2pRange.KOhm2;
                                  }
                          },
                          { 
                              val =>val >= 200 && val <= 1999.9,
                              ()  =>
                                  {
                                      resolution = MRU200ErthRs2pResolution.Ohm0_01;
                                      // From this band upward the percentage rises: 2 percent
                                      // here, 3 percent in the next band, then a flat 5 percent.
                                      error = ((measurmentValue * 2)/100  ) + (3 * resolution);
                                      range = MRU200EarthRs2pRange.KOhm20;
                                  }
                          },
                          { 
                              val =>val >= 2000 && val <= 19999,
                              ()  =>
                              {
                                  resolution = MRU200ErthRs2pResolution.Ohm0_1;
                                  error = ((measurmentValue * 3 )/100 ) + (3 * resolution);
                                  range = MRU200EarthRs2pRange.KOhm200;
                              }
                          },
                          { 
                              val =>val >=20000,
                              ()  =>
                              {
                                  resolution = MRU200ErthRs2pResolution.KOhm0_001;
                                  // The top band drops the resolution term and takes a flat 5
                                  // percent of the reading; for example, 30000 gives 1500.
                                  // Math.Abs makes the stored error non-negative whatever the sign
                                  // of the product.
                                  error = Math.Abs(measurmentValue * 0.05);
                                  range = MRU200EarthRs2pRange.MOhm2;
                              }
                          }
                  }.First(x => x.Key(measurmentValue)).Value();
              break;
          // MeasureRe4p falls through to MeasureRe3p, so both functions use this one table, and an
          // edit here changes both.
          case MeasurementFunction.MeasureRe4p:
          case MeasurementFunction.MeasureRe3p:
              new Dictionary<Func<double, bool>, Action>()
                  {
                          { 
                              val =>val <= 19.999,
                              ()  =>
                                  {
                                      resolution = MRU200ErthRs3p4pManualResolution.Ohm0_0001;
                                      // Unlike the MeasureRe2p table, the first three bands here
                                      // all use 2 percent; the fourth uses 3 percent, each plus
                                      // three resolution steps.
                                      error = ((measurmentValue * 2)/100) + (3 *resolution);
                                      range = MRU200EarthRs3p4pManualRange.Ohm200;
                                  }
                          },
                          { 
                              val =>val >= 20 && val <= 199.99,
                              ()  =>
                                  {
                                      resolution = MRU200ErthRs3p4pManualResolution.Ohm0_001;
                                      error = ((measurmentValue * 2 )/100  ) + (3 * resolution);
                                      range = MRU200EarthRs3p4pManualRange.KOhm2;
                                  }
                          },
                          { 
                              val =>val >= 200 && val <= 1999.9,
                              ()  =>
                                  {
                                      resolution = MRU200ErthRs3p4pManualResolution.Ohm0_01;
                                      error = ((measurmentValue * 2)/100  ) + (3 * resolution);
                                      range = MRU200EarthRs3p4pManualRange.KOhm20;
                                  }
                          },
                          { 
                              val =>val >= 2000 && val <= 19999,
                              ()  =>
                                  {
                                      resolution = MRU200ErthRs3p4pManualResolution.Ohm0_1;
                                      error = ((measurmentValue * 3)/100  ) + (3 * resolution);
                                      range = MRU200EarthRs3p4pManualRange.Kohm200;
                                  }
                          },
                          { 
                              val =>val >= 20000,
                              ()  =>
                              {
                                      resolution = MRU200ErthRs3p4pManualResolution.KOhm0_001;
                                      // A flat 5 percent of the reading, with no resolution term
                                      // and no Math.Abs; for example, 40000 gives 2000.
                                      error = (measurmentValue * 0.05);
                                      range = MRU200EarthRs3p4pManualRange.MOhm2;
                              }
                          }
                  }.First(x => x.Key(measurmentValue)).Value();
              break;
          // Only two bands exist, so a reading above 1999.9 matches nothing and First throws
          // InvalidOperationException.
          case MeasurementFunction.MeasureRe4pImpact:
            new Dictionary<Func<double, bool>, Action>()
                {
                    { 
                        val =>val <= 199.99,
                        ()  =>
                            {
                                resolution = MRU200ErthRs4pImpactResolution.Ohm0_01;
                                // Example: a reading of 100 gives 100 * 2 / 100 = 2, plus three
                                // resolution steps.
                                error = ((measurmentValue * 2)/100) + ( 3 * resolution);
                                range = MRU200EarthRs4pImpacRange.Ohm200;
                            }
                    },
                    { 
                        val =>val >= 200 && val <= 1999.9,
                        ()  =>
                            {
                                resolution = MRU200ErthRs4pImpactResolution.Ohm0_1;
                                error = ((measurmentValue * 2) / 100  ) + (3 * resolution);
                                range = MRU200EarthRs4pImpacRange.KOhm2;
                            }
                    }
                }.First(x => x.Key(measurmentValue)).Value();
              break;
          // Soil resistivity adds a single resolution step instead of three. Its percentage grows
          // band by band: 3, 3, 5 and 10, then a flat 10 percent through the multiplier 0.1.
          case MeasurementFunction.MeasureSoilResistivity:
              new Dictionary<Func<double, bool>, Action>()
                  {
                          { 
                              val =>val <= 19.999,
                              ()  =>
                                  {
                                      resolution = MRU200EarthResistivityResolution.OhmM0_0001;
                                      error = ((measurmentValue * 3)/100) + resolution;
                                      range = MRU200EarthResistivityRange.OhmM200;
                                  }
                          },
                          { 
                              val =>val >= 20 && val <= 199.99,
                              ()  =>
                                  {
                                      resolution = MRU200EarthResistivityResolution.OhmM0_001;
                                      error = ((measurmentValue * 3 )/100  ) + resolution;
                                      range = MRU200EarthResistivityRange.KOhmM2;
                                  }
                          },
                          { 
                              val =>val >= 200 && val <= 1999.9,
                              ()  =>
                                  {
                                      resolution = MRU200EarthResistivityResolution.OhmM0_01;
                                      error = ((measurmentValue * 5)/100  ) + resolution;
                                      range = MRU200EarthResistivityRange.KOhmM20;
                                  }
                          },
                          { 
                              val =>val >= 2000 && val <= 19999,
                              ()  =>
                              {
                                  resolution = MRU200EarthResistivityResolution.OhmM0_1;
                                  // Example: a reading of 5000 gives 5000 * 10 / 100 = 500, plus
                                  // one resolution step.
                                  error = ((measurmentValue * 10 ) /100 ) + resolution;
                                  range = MRU200EarthResistivityRange.KOhmM200;
                              }
                          },
                          { 
                              val =>val >=20000,
                              ()  =>
                              {
                                  resolution = MRU200EarthResistivityResolution.KOhmM0_001;
                                  // Example: 25000 gives an error of 2500, so SigmaWw later
                                  // becomes 2500 / √3, about 1443.4.
                                  error = Math.Abs(measurmentValue * 0.1);
                                  range = MRU200EarthResistivityRange.MOhmM2;
                              }
                          }
                  }.First(x => x.Key(measurmentValue)).Value();
              break;
          // Three bands; readings above 19999 match nothing and throw from First.
          case MeasurementFunction.MeasureRe3pWithClamps:
              new Dictionary<Func<double, bool>, Action>()
                  {
                          { 
                              val =>val <= 199.99,
                              ()  =>
                                  {
                                      resolution = MRU200ErthRs3p4pClampResolution.Ohm0_01;
                                      // One resolution step is added here, as in the
                                      // soil-resistivity table, rather than three.
                                      error = ((measurmentValue * 2)/100) + resolution;
                                      range = MRU200EarthRs3p4pClampRange.Ohm200;
                                  }
                          },
                          { 
                              val =>val >= 200 && val <= 1999.9,
                              ()  =>
                                  {
                                      resolution = MRU200ErthRs3p4pClampResolution.Ohm0_1;
                                      error = ((measurmentValue * 2) / 100  ) + resolution;
                                      range = MRU200EarthRs3p4pClampRange.KOhm2;
                                  }
                          },
                          { 
                              val =>val >= 2000 && val <= 19999,
                              ()  =>
                              {
                                  resolution = MRU200ErthRs3p4pClampResolution.KOhm0_001;
                                  // The top band takes a flat 5 percent of the reading with no
                                  // resolution term; for example, 10000 gives 500.
                                  error = (measurmentValue * 0.05);
                                  range = MRU200EarthRs3p4pClampRange.KOhm20;
                              }
                          }
                  }.First(x => x.Key(measurmentValue)).Value();
              break;
          // Two bands, both using 1 percent of the reading plus three resolution steps; readings
          // above 1999.9 throw from First.
          case MeasurementFunction.MeasureRe2Clamps:
              new Dictionary<Func<double, bool>, Action>()
                  {
                          { 
                              val => val <= 199.99,
                              () => {
                                  resolution = MRU200ErthRs2ClampsResolution.Ohm0_01;
                                  error = ((measurmentValue * 1)/100) + ( 3 * resolution);
                                  range = MRU200EarthRs2ClampsRange.Ohm200;
                              }
                          },
                          { 
                              val => val >= 200 && val <= 1999.9,
                              ()  =>
                              {
                                  resolution =  MRU200ErthRs2ClampsResolution.Ohm0_1;
                                  error = ((measurmentValue * 1) / 100) + ( 3 * resolution);
                                  range = MRU200EarthRs2ClampsRange.KOhm2;
                              }
                          }
                  }.First(x => x.Key(measurmentValue)).Value();
              break;
          // A single band accepts readings up to 30; higher or NaN readings throw from First.
          case MeasurementFunction.MeasureFrequency:
              new Dictionary<Func<double, bool>, Action>()
                  {
                          {
                              val => val <= 30 ,
                              ()  =>
                                  {
                                       
                                    resolution = MRU200FrequencyResolution.Hz0_01;
                                    // The error is a constant 0.2 whatever the reading, so for
                                    // frequency SigmaWw is always 0.2 / √3, about 0.1155.
                                    error =  0.2;
                                    range = MRU200FrequencyRange.Hz;
                              }
                          }
                  }.First(x => x.Key(measurmentValue)).Value();
              break;
          // The first two bands share one resolution constant but report different range
          // constants; the third band uses a different resolution constant.
          case MeasurementFunction.MeasureEarthResistanceElectrode:
              new Dictionary<Func<double, bool>, Action>()
                  {
                          {
                            val => val <= 19.99,
                            () => 
                                { 
                                    resolution = MRU200ErthRsElectrodeResolution.Ohm0_01;
                                    error = ((measurmentValue * 2) / 100)  + ( 3 * resolution );
                                    range = MRU200ErthRsElectrodeRange.Ohm20;
                                }
                          },
                          {
                            val => val >= 20 && val <= 199.99,
                            () =>
                                {
                                    resolution = MRU200ErthRsElectrodeResolution.Ohm0_01;
                                     error = ((measurmentValue * 2) / 100 ) + ( 3 * resolution );
                                     range = MRU200ErthRsElectrodeRange.Ohm200;
                                }
                          },
                          {
                            val => val >= 200 && val <= 19999,
                            () =>
                                {
                                    resolution = MRU200ErthRsElectrodeResolution.Ohm0_1;
                                    // Only this top band uses 3 percent; the two lower bands use 2
                                    // percent. Readings above 19999 throw from First.
                                    error = ((measurmentValue * 3) / 100 ) + ( 3 * resolution );
                                    range = MRU200ErthRsElectrodeRange.kOhm2;
                                }
                          }
                  }.First(x => x.Key(measurmentValue)).Value();
              break;           
          // Any function not listed for the MRU200 ends here, before any local is set or the
          // result is filled.
          default:
              throw new NotImplementedException();
      }

      if (double.IsNaN(resolution))
      {
          result.SigmaWx = double.NaN;
      }
      else
      {
          // Treats the resolution step as a uniform distribution of full width resolution, whose
          // standard deviation is resolution / (2√3), about 0.2887 times the resolution.
          result.SigmaWx = resolution / (2 * Math.Sqrt(3));
      }

      // Treats the intrinsic error as the half-width of a uniform distribution, giving error / √3,
      // about 0.5774 times the error; for example, an error of 0.5 gives about 0.2887.
      result.SigmaWw = error / Math.Sqrt(3);
      // Range, resolution and intrinsic error are copied unchanged from the band that was chosen,
      // alongside the two derived components.
      result.Range = range;
      result.ResolutionOnRange = resolution;
      result.IntrinsicError = error;

      return result;
    }

    /// <summary>
    /// The MRU10 counterpart of UncertaintyMRU200, accepting five MeasurementFunction values; any
    /// other value throws NotImplementedException. The band tables and the post-processing follow
    /// the same pattern, but every table except soil resistivity adds five resolution steps.
    /// </summary>
    public static UncertaintyOfMeasurementResult UncertaintyMRU10(double measurmentValue, MeasurementFunction measurementFunction)
    {

        var result = new UncertaintyOfMeasurementResult();

        double resolution = double.NaN;
        double error = double.NaN;
        // As in UncertaintyMRU200, the locals start as NaN and are written by the captured band
        // actions.
        double range = double.NaN;

        switch (measurementFunction)
        {
            // A single band up to 9.9999; higher or NaN readings throw InvalidOperationException
            // from First.
            case MeasurementFunction.MeasureVoltageAc:
                new Dictionary<Func<double, bool>, Action>()
                    {
                          {
                              val =>val<=9.9999,
                              ()  =>
                                  {
                                      resolution = MRU10VoltageAutoResolution.V0001;
                                      // Example: a reading of 5 gives 0.05 plus five resolution
                                      // steps, one step more than the MRU200 voltage formula.
                                      error      = ((measurmentValue * 1) / 100) + (5 * resolution);
                                      range      = MRU10VoltageAutoRange.V10;
                                  }
                          }
                    }.First(x => x.Key(measurmentValue)).Value();
                break;
            // MeasureRe3p falls through, so it shares the MeasureRe2p table.
            case MeasurementFunction.MeasureRe3p:
            case MeasurementFunction.MeasureRe2p:
                new Dictionary<Func<double, bool>, Action>()
                    {
                          { 
                              val =>val <= 19.999,
                              ()  =>
                                  {
                                      resolution = MRU10ErthRs2pResolution.Ohm0_0001;
                                      // The percentage across the four bands runs 3, 1, 3 and 3,
                                      // so only the 20 to 199.99 band uses 1 percent; every band
                                      // adds five resolution steps.
                                      error      = ((measurmentValue * 3)/100) + (5 *resolution);
                                      range      = MRU10EarthRs2pRange.Ohm20;
                                  }
                          },
                          { 
                              val =>val >= 20 && val <= 199.99,
                              ()  =>
                                  {
                                      resolution = MRU10ErthRs2pResolution.Ohm0_001;
                                      error      = ((measurmentValue * 1 )/100  ) + (5 * resolution);
                                      range      = MRU10EarthRs2pRange.Ohm200;
                                  }
                          },
                          { 
                              val =>val >= 200 && val <= 1999.9,
                              ()  =>
                                  {
                                      resolution = MRU10ErthRs2pResolution.Ohm0_01;
                                      error      = ((measurmentValue * 3)/100  ) + (5 * resolution);
                                      range      = MRU10EarthRs2pRange.KOhm2;
                                  }
                          },
                          { 
                              val =>val >= 2000 && val <= 20000,
                              ()  =>
                              {
                                  resolution = MRU10ErthRs2pResolution.Ohm0_1;
                                  error      = ((measurmentValue * 3 )/100 ) + (5 * resolution);
                                  range      = MRU10EarthRs2pRange.KOhm20;
                              }
                          }
                    }.First(x => x.Key(measurmentValue)).Value();
                break;
            // All three bands use 5 percent plus five resolution steps; only the resolution and
            // range constants change between them.
            case MeasurementFunction.MeasureEarthResistanceElectrode:
                new Dictionary<Func<double, bool>, Action>()
                    {
                          { 
                              val =>val <= 19.99,
                              ()  =>
                                  {
                                      resolution = MRU10ErthRsElectrodeResolution.Ohm0_01;
                                      // measurmentValue * 5 / 100 is evaluated left to right in
                                      // double arithmetic, so it equals a 5 percent share with no
                                      // integer truncation; for example, 10 gives 0.5.
                                      error      = ((measurmentValue * 5 / 100)  ) +  ( 5 * resolution);
                                      range      = MRU10ErthRsElectrodeRange.Ohm20;
                                  }
                          },
                          { 
                              val =>val >= 20 && val <= 199.99,
                              ()  =>
                                  {
                                      resolution = MRU10ErthRsElectrodeResolution.Ohm0_01;
                                      error      = ((measurmentValue * 5 / 100  ) +  (5 * resolution));
                                      range      = MRU10ErthRsElectrodeRange.Ohm200;
                                  }
                          },
                          { 
                              val =>val >= 200 && val <= 2000,
                              ()  =>
                              {
                                  resolution = MRU10ErthRsElectrodeResolution.Ohm0_1;
                                  // Readings up to and including 2000 are accepted here; above
                                  // that, First throws.
                                  error      = ((measurmentValue * 5 ) /100 ) +  (5 * resolution);
                                  range      = MRU10ErthRsElectrodeRange.kOhm2;
                              }
                          }
                    }.First(x => x.Key(measurmentValue)).Value();
                break;
            // Three bands, each 5 percent of the reading plus one resolution step; readings above
            // 1999.9 throw.
            case MeasurementFunction.MeasureSoilResistivity:
                new Dictionary<Func<double, bool>, Action>()
                    {
                          { 
                              val =>val <= 19.999,
                              ()  =>
                                  {
                                      resolution = MRU10EarthResistivityResolution.OhmM0_0001;
                                      error      = ((measurmentValue * 5/100)  ) + ( resolution );
                                      range      = MRU10EarthResistivityRange.OhmM20;
                                  }
                          },
                          { 
                              val =>val >= 20 && val <= 199.99,
                              ()  =>
                                  {
                                      resolution = MRU10EarthResistivityResolution.OhmM0_001;
                                      // Example: a reading of 100 gives 100 * 5 / 100 = 5, plus
                                      // one resolution step.
                                      error      = ((measurmentValue * 5 / 100  ) + ( resolution ));
                                      range      = MRU10EarthResistivityRange.OhmM200;
                                  }
                          },
                          { 
                              val =>val >= 200 && val <= 1999.9,
                              ()  =>
                                  {
                                      resolution = MRU10EarthResistivityResolution.OhmM0_01;
                                      error      = ((measurmentValue * 5 / 100  )  ) + ( resolution );
                                      range      = MRU10EarthResistivityRange.KOhmM2;
                                  }
                          }
                    }.First(x => x.Key(measurmentValue)).Value();
                break;
            // Functions not in this switch, such as the clamp-current and frequency measurements,
            // throw here.
            default:
                throw new NotImplementedException();
        }

        if (double.IsNaN(resolution))
        {
            result.SigmaWx = double.NaN;
        }
        else
        {
            // Same conversion as in UncertaintyMRU200: resolution / (2√3) gives the resolution
            // component.
            result.SigmaWx = resolution / (2 * Math.Sqrt(3));
        }

        // The intrinsic error becomes a standard uncertainty by dividing by √3, as for the MRU200.
        result.SigmaWw = error / Math.Sqrt(3);
        result.Range = range;
        result.ResolutionOnRange = resolution;
        result.IntrinsicError = error;

        return result;
    }

    /// <summary>
    /// The MRU11 version accepts six MeasurementFunction values through four tables. MeasureRe4p,
    /// MeasureRe3p and MeasureRe2p share one of them, and any other value throws
    /// NotImplementedException.
    /// </summary>
    public static UncertaintyOfMeasurementResult UncertaintyMRU11(double measurmentValue, MeasurementFunction measurementFunction)
    {

        var result = new UncertaintyOfMeasurementResult();

        double resolution = double.NaN;
        double error = double.NaN;
        double range = double.NaN;

        switch (measurementFunction)
        {
            case MeasurementFunction.MeasureVoltageAc:
                new Dictionary<Func<double, bool>, Action>()
                    {
                          {
                              val =>val<=9.9999,
                              ()  =>
                                  {
                                      resolution = MRU11VoltageAutoResolution.V0001;
                                      // Same voltage formula as the MRU10: 1 percent plus five
                                      // steps, in a single band up to 9.9999.
                                      error      = ((measurmentValue * 1) / 100) + (5 * resolution);
                                      range      = MRU11VoltageAutoRange.V10;
                                  }
                          }
                    }.First(x => x.Key(measurmentValue)).Value();
                break;
            // The three functions fall through to one table, so a change here affects MeasureRe4p,
            // MeasureRe3p and MeasureRe2p together.
            case MeasurementFunction.MeasureRe4p:
            case MeasurementFunction.MeasureRe3p:
            case MeasurementFunction.MeasureRe2p:
                new Dictionary<Func<double, bool>, Action>()
                    {
                          { 
                              val =>val <= 19.999,
                              ()  =>
                                  {
                                      resolution = MRU11ErthRs2pResolution.Ohm0_0001;
                                      // The three lower bands use 2 percent and the top band uses
                                      // 3 percent, each plus five resolution steps.
                                      error      = ((measurmentValue * 2)/100) + (5 *resolution);
                                      range      = MRU11EarthRs2pRange.Ohm20;
                                  }
                          },
                          { 
                              val =>val >= 20 && val <= 199.99,
                              ()  =>
                                  {
                                      resolution = MRU11ErthRs2pResolution.Ohm0_001;
                                      error      = ((measurmentValue * 2) /100  ) + (5 * resolution);
                                      range      = MRU11EarthRs2pRange.Ohm200;
                                  }
                          },
                          { 
                              val =>val >= 200 && val <= 1999.9,
                              ()  =>
                                  {
                                      resolution = MRU11ErthRs2pResolution.Ohm0_01;
                                      error      = ((measurmentValue * 2)/100  ) + (5 * resolution);
                                      range      = MRU11EarthRs2pRange.KOhm2;
                                  }
                          },
                          { 
                              val =>val >= 2000 && val <= 20000,
                              ()  =>
                              {
                                  resolution = MRU11ErthRs2pResolution.Ohm0_1;
                                  // Example: a reading of 10000 gives 10000 * 3 / 100 = 300 plus
                                  // five resolution steps; above 20000, First throws.
                                  error      = ((measurmentValue * 3 )/100 ) + (5 * resolution);
                                  range      = MRU11EarthRs2pRange.KOhm20;
                              }
                          }
                    }.First(x => x.Key(measurmentValue)).Value();
                break;
            // Six bands in pairs: each pair of neighbouring bands shares a resolution constant but
            // reports a different range constant. Every band uses 5 percent plus one resolution
            // step.
            case MeasurementFunction.MeasureSoilResistivity:
                new Dictionary<Func<double, bool>, Action>()
                    {
                          { 
                              val => val <= 9.999,
                              ()  =>
                                  {
                                      resolution = MRU11EarthResistivityResolution.OhmM0_001;
                                      error      = ((measurmentValue * 5 / 100)  ) + ( resolution);
                                      range      = MRU11EarthResistivityRange.OhmM10;
                                  }
                          },
                          { 
                              val =>val >= 10 && val <= 19.999,
                              ()  =>
                                  {
                                      resolution = MRU11EarthResistivityResolution.OhmM0_001;
                                      error      = ((measurmentValue * 5 / 100  ) + ( resolution ));
                                      range      = MRU11EarthResistivityRange.OhmM20;
                                  }
                          },
                          { 
                              val =>val >= 20 && val <= 99.99,
                              ()  =>
                                  {
                                      // Example: a reading of 50 lies in the 20 to 99.99 band and
                                      // gives 2.5 plus one resolution step.
                                      resolution = MRU11EarthResistivityResolution.OhmM0_01;
                                      error      = ((measurmentValue * 5 / 100  )  ) + ( resolution );
                                      range      = MRU11EarthResistivityRange.OhmM100;
                                  }
                          },
                          { 
                              val =>val >= 100 && val <= 199.99,
                              ()  =>
                              {
                                  resolution = MRU11EarthResistivityResolution.OhmM0_01;
                                  error      = ((measurmentValue * 5 / 100 ) + resolution);
                                  range      = MRU11EarthResistivityRange.OhmM200;
                              }
                          },
                          { 
                              val =>val >= 200 && val <= 999.9,
                              ()  =>
                                  {
                                      resolution = MRU11EarthResistivityResolution.OhmM0_1;
                                      error      = ((measurmentValue * 5 / 100  )  ) + ( resolution );
                                      range      = MRU11EarthResistivityRange.OhmM1000;
                                  }
                          },
                          { 
                              val =>val >= 1000 && val <= 1999.99,
                              ()  =>
                              {
                                  // The top limit here is 1999.99, and any reading above it throws
                                  // from First.
                                  resolution = MRU11EarthResistivityResolution.OhmM0_1;
                                  error      = ((measurmentValue * 5 / 100 ) + resolution);
                                  range      = MRU11EarthResistivityRange.OhmM2000;
                              }
                          }
                    }.First(x => x.Key(measurmentValue)).Value();
                break;
            // Three bands, each 5 percent plus five resolution steps; readings up to 2000
            // inclusive are accepted.
            case MeasurementFunction.MeasureEarthResistanceElectrode:
                new Dictionary<Func<double, bool>, Action>()
                    {
                          {
                              val => val <= 19.99,
                              () =>
                                  {
                                      resolution = MRU11ErthRsElectrodeResolution.Ohm0_01;
                                      error      = ((measurmentValue * 5 / 100)  ) +  ( 5 * resolution );
                                      range      = MRU11ErthRsElectrodeRange.Ohm20;
                                  }
                          },
                          {
                              val => val >= 20 && val <= 199.99,
                              () =>
                              {
                                  resolution = MRU11ErthRsElectrodeResolution.Ohm0_01;
                                  error      = ((measurmentValue * 5 / 100 ) + ( 5 * resolution ));
                                  range      = MRU11ErthRsElectrodeRange.Ohm200;
                              }
                          },
                          {
                              val => val >= 200 && val <= 2000,
                              () =>
                              {
                                  resolution = MRU11ErthRsElectrodeResolution.Ohm0_1;
                                  error      = ((measurmentValue * 5 / 100) + ( 5 * resolution) );
                                  range      = MRU11ErthRsElectrodeRange.kOhm2;
                              }
                          }
                    }.First(x => x.Key(measurmentValue)).Value();
                break;
            // Every other MeasurementFunction value, including MeasureRe3pWithClamps and
            // MeasureFrequency, throws here.
            default:
                throw new NotImplementedException();
        }

        if (double.IsNaN(resolution))
        {
            result.SigmaWx = double.NaN;
        }
        else
        {
            result.SigmaWx = resolution / (2 * Math.Sqrt(3));
        }
         
        // Same derivation as in the other methods: error / √3 for the intrinsic-error component.
        result.SigmaWw             = error / Math.Sqrt(3);
        result.Range               = range;
        result.ResolutionOnRange   = resolution;
        result.IntrinsicError      = error;

        return result;
    }

    /// <summary>
    /// The MRU21 version accepts five MeasurementFunction values through four tables. These include
    /// MeasureContinousResistance, which none of the other three methods here accept; any other
    /// value throws NotImplementedException.
    /// </summary>
    public static UncertaintyOfMeasurementResult UncertaintyMRU21(double measurmentValue, MeasurementFunction measurementFunction)
    {

        var result = new UncertaintyOfMeasurementResult();

        double resolution = double.NaN;
        double error      = double.NaN;
        double range      = double.NaN;

        switch (measurementFunction)
        {
            case MeasurementFunction.MeasureVoltageAc:
                new Dictionary<Func<double, bool>, Action>()
                    {
                          {
                              val =>val<=9.9999,
                              ()  =>
                                  {
                                      resolution = MRU21VoltageAutoResolution.V0001;
                                      error      = ((measurmentValue * 1) / 100) + (5 * resolution);
                                      range      = MRU21VoltageAutoRange.V10;
                                  }
                          }
                    }.First(x => x.Key(measurmentValue)).Value();
                break;
            // MeasureRe3p shares the MeasureRe2p table by falling through.
            case MeasurementFunction.MeasureRe3p:
            case MeasurementFunction.MeasureRe2p:
                new Dictionary<Func<double, bool>, Action>()
                    {
                          { 
                              val =>val <= 19.999,
                              ()  =>
                                  {
                                      resolution = MRU21ErthRs2pResolution.Ohm0_0001;
                                      // Percentages across the four bands run 3, 2, 2 and 3, each
                                      // plus five resolution steps.
                                      error      = ((measurmentValue * 3)/100) + (5 * resolution);
                                      range      = MRU21EarthRs2pRange.Ohm20;
                                  }
                          },
                          { 
                              val =>val >= 20 && val <= 199.99,
                              ()  =>
                                  {
                                      resolution = MRU21ErthRs2pResolution.Ohm0_001;
                                      error      = ((measurmentValue * 2 )/100  ) + (5 * resolution);
                                      range      = MRU21EarthRs2pRange.Ohm200;
                                  }
                          },
                          { 
                              val =>val >= 200 && val <= 1999.9,
                              ()  =>
                                  {
                                      resolution = MRU21ErthRs2pResolution.Ohm0_01;
                                      error      = ((measurmentValue * 2)/100  ) + (5 * resolution);
                                      range      = MRU21EarthRs2pRange.KOhm2;
                                  }
                          },
                          { 
                              val =>val >= 2000 && val <= 20000,
                              ()  =>
                              {
                                  resolution = MRU21ErthRs2pResolution.Ohm0_1;
                                  error      = ((measurmentValue * 3 )/100 ) + (5 * resolution);
                                  range      = MRU21EarthRs2pRange.KOhm20;
                              }
                          }
                    }.First(x => x.Key(measurmentValue)).Value();
                break;
            // Three bands cover readings up to 99999, each with its own resolution constant;
            // larger or NaN readings throw from First.
            case MeasurementFunction.MeasureContinousResistance:
                new Dictionary<Func<double, bool>, Action>()
                    {
                          { 
                              val => val <= 19.999,
                              ()  =>
                                  {
                                      resolution = MRU21ErthRsCountResolution.Ohm0_01;
                                      error      = ((measurmentValue * 3/100)  ) + ( 5 * resolution);
                                      range      = MRU21ErthRsCountRange.Ohm20;
                                  }
                          },
                          { 
                              val =>val >= 20 && val <= 19999,
                              ()  =>
                                  {
                                      // Example: a reading of 1000 falls in the 20 to 19999 band,
                                      // giving 1000 * 2 / 100 = 20 plus five resolution steps.
                                      resolution = MRU21ErthRsCountResolution.Ohm1;
                                      error      = ((measurmentValue * 2 / 100 )  ) + ( 5 * resolution );
                                      range      = MRU21ErthRsCountRange.Ohm20000;
                                  }
                          },
                          { 
                              val => val >= 20000 && val <= 99999,
                              ()  =>
                                  {
                                      resolution = MRU21ErthRsCountResolution.Ohm10;
                                      // The top band returns to 3 percent; for example, 50000
                                      // gives 1500 plus five steps.
                                      error      = ((measurmentValue * 3 / 100 )  ) + ( 5 * resolution );
                                      range      = MRU21ErthRsCountRange.Ohm100000;
                                  }
                          }
                    }.First(x => x.Key(measurmentValue)).Value();
                break;
            // Three bands with the same limits as the MRU10 and MRU11 electrode tables; the first
            // two share a resolution constant.
            case MeasurementFunction.MeasureEarthResistanceElectrode:
                new Dictionary<Func<double, bool>, Action>()
                    {
                          {
                              val => val <= 19.99,
                              () =>
                                  {
                                      resolution = MRU21ErthRsElectrodeResolution.Ohm0_01;
                                      error      = ((measurmentValue * 5 / 100)  ) +  ( 5 * resolution );
                                      range      = MRU21ErthRsElectrodeRange.Ohm20;
                                  }
                          },
                          {
                              val => val >= 20 && val <= 199.99,
                              () =>
                              {
                                  resolution = MRU21ErthRsElectrodeResolution.Ohm0_01;
                                  // In this band, five resolution steps are added, as in the
                                  // other bands.
                                  error      = ((measurmentValue * 5 / 100  ) + (5 * resolution));
                                  range      = MRU21ErthRsElectrodeRange.Ohm200;
                              }
                          },
                          {
                              val => val >= 200 && val <= 2000,
                              () =>
                              {
                                  resolution = MRU21ErthRsElectrodeResolution.Ohm0_1;
                                  // The top band uses 3 percent where the MRU10 and MRU11
                                  // electrode tables use 5; for example, 1000 gives 30 plus five
                                  // steps.
                                  error      = ((measurmentValue * 3 / 100) + ( 5 * resolution) );
                                  range      = MRU21ErthRsElectrodeRange.kOhm2;
                              }
                          }
                    }.First(x => x.Key(measurmentValue)).Value();
                break;
            // Any function outside these five throws NotImplementedException before the result is
            // filled.
            default:
                throw new NotImplementedException();
        }

        if (double.IsNaN(resolution))
        {
            result.SigmaWx = double.NaN;
        }
        else
        {
            // Same resolution-to-uncertainty conversion as the other methods, resolution / (2√3).
            result.SigmaWx = resolution / (2 * Math.Sqrt(3));
        }

        // error / √3 as elsewhere; the remaining fields are copied unchanged from the chosen band.
        result.SigmaWw           = error / Math.Sqrt(3);
        result.Range             = range;
        result.ResolutionOnRange = resolution;
        result.IntrinsicError    = error;

        return result;
    }

  }
}
