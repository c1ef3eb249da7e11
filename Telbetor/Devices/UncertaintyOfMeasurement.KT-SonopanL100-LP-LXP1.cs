/*
 * Computes standard-uncertainty components for one reading from a family of temperature and
 * light-intensity instruments. Each method first checks the measurement function. It then builds a
 * small table of predicate–action pairs over the reading and runs the action of the first
 * predicate that accepts it. That action fills captured locals for range, resolution and intrinsic
 * error, and a common tail turns them into an UncertaintyOfMeasurementResult. The methods share no
 * state, and every call builds its own table; a reading that no predicate accepts, NaN included,
 * makes Enumerable.First throw InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices;

/// <summary>
/// Uncertainty of measurement
/// </summary>
public static partial class UncertaintyOfMeasurement
{

  /// <summary>
  /// Uncertainty of measurement for KT-128
  /// </summary>
  /// <param name="measurmentValue">Value of measurement</param>
  /// <param name="measurementFunction">One of measurement function</param>
  public static UncertaintyOfMeasurementResult UncertaintyKT128(double measurmentValue, MeasurementFunction measurementFunction)
  {
    // The three locals start as NaN and are overwritten only through closure capture by the action
    // chosen below, so the result is filled after the lookup has run.
    var result = new UncertaintyOfMeasurementResult();
    var error = double.NaN;
    var resolution = double.NaN;
    var range = double.NaN;

    // Temperature is the only function handled here; any other value goes to the else branch and
    // throws before any result is built.
    if (measurementFunction == MeasurementFunction.MeasureTemperature)
    {
      // The dictionary is used as an ordered list of range tests, not searched by key: First calls
      // each predicate with the reading and invokes the action of the first match. With a single
      // entry, a reading at or below 75 or above 1370 has no match and First throws
      // InvalidOperationException.
      new Dictionary<Func<double, bool>, Action>
        {
          {x => x <= 1370.0 && x > 75, () => {
             range = 1370.0;
             resolution = 0.1;
             // Error grows with the reading: at 200 it is 0.5 + 0.003 · 200 = 1.1.
             error = 0.5 + 0.003 * measurmentValue;
             }
          },
        }.First(pair => pair.Key(measurmentValue)).Value();
    }
    else
    {
      // Reached for every function other than temperature, so callers must route other functions
      // elsewhere.
      throw new NotImplementedException();
    }

    // Resolution is treated as the full width of a rectangular distribution, so its standard
    // uncertainty is resolution / (2√3); for 0.1 that is about 0.0289.
    result.SigmaWx = resolution / (2 * Math.Sqrt(3));
    // Error is treated as the half-width of a rectangular distribution and divided by √3; for an
    // error of 1.1 this gives about 0.635.
    result.SigmaWw = error / Math.Sqrt(3);
    // The raw range, resolution and error are stored next to the sigmas so callers can show the
    // inputs that produced them.
    result.Range = range;
    result.ResolutionOnRange = resolution;
    result.IntrinsicError = error;

    return result;
  }
  
  /// <summary>
  /// Uncertainty of measurement for KT-256
  /// </summary>
  /// <param name="measurmentValue">Value of measurement</param>
  /// <param name="measurementFunction">One of measurement function</param>
  public static UncertaintyOfMeasurementResult UncertaintyKT256(double measurmentValue, MeasurementFunction measurementFunction)
  {
    var result = new UncertaintyOfMeasurementResult();
    var error = double.NaN;
    var resolution = double.NaN;
    var range = double.NaN;

    if (measurementFunction == MeasurementFunction.MeasureTemperature)
    {
      // Same shape as KT-128, but the lower bound is exclusive at 100: a reading of exactly 100.0
      // throws, while 100.1 gives an error of 0.5 + 0.3003 = 0.8003.
      new Dictionary<Func<double, bool>, Action>
        {
          {x => x <= 1370.0 && x > 100.0, () => {
             range = 1370.0;
             resolution = 0.1;
             error = 0.5 + 0.003 * measurmentValue;
             }
          },
        }.First(pair => pair.Key(measurmentValue)).Value();
    }
    else
    {
      throw new NotImplementedException();
    }

    // Same conversion as in every method here: resolution over 2√3, error over √3.
    result.SigmaWx = resolution / (2 * Math.Sqrt(3));
    result.SigmaWw = error / Math.Sqrt(3);
    result.Range = range;
    result.ResolutionOnRange = resolution;
    result.IntrinsicError = error;

    return result;
  }
  
  /// <summary>
  /// Uncertainty of measurement for KT-145
  /// </summary>
  /// <param name="measurmentValue">Value of measurement</param>
  /// <param name="measurementFunction">One of measurement function</param>
  public static UncertaintyOfMeasurementResult UncertaintyKT145(double measurmentValue, MeasurementFunction measurementFunction)
  {
    var result = new UncertaintyOfMeasurementResult();
    var error = double.NaN;
    var resolution = double.NaN;
    var range = double.NaN;

    if (measurementFunction == MeasurementFunction.MeasureTemperature)
    {
      // The lower bound of −100 is inclusive. Error is a constant 0.5, so SigmaWw is about 0.289
      // for every accepted reading.
      new Dictionary<Func<double, bool>, Action>
        {
          {x => x <= 1370.0 && x >= -100.0, () =>
             {
               range = 1370.0;
               resolution = 0.1;
               error = 0.5;
             }
          },
        }.First(pair => pair.Key(measurmentValue)).Value();
    }
    else
    {
      throw new NotImplementedException();
    }

    result.SigmaWx = resolution / (2 * Math.Sqrt(3));
    result.SigmaWw = error / Math.Sqrt(3);
    result.Range = range;
    result.ResolutionOnRange = resolution;
    result.IntrinsicError = error;

    return result;
  }
  
  /// <summary>
  /// Uncertainty of measurement for KT-80
  /// </summary>
  /// <param name="measurmentValue">Value of measurement</param>
  /// <param name="measurementFunction">One of measurement function</param>
  public static UncertaintyOfMeasurementResult UncertaintyKT80(double measurmentValue, MeasurementFunction measurementFunction)
  {
    var result = new UncertaintyOfMeasurementResult();
    var error = double.NaN;
    var resolution = double.NaN;
    var range = double.NaN;

    if (measurementFunction == MeasurementFunction.MeasureTemperature)
    {
      // Accepts 150 to 1370 with both ends inclusive; at 150 the error is 0.5 + 0.45 = 0.95, and
      // readings below 150 throw.
      new Dictionary<Func<double, bool>, Action>
        {
          {x => x <= 1370.0 && x >= 150.0, () => {
             range = 1370.0;
             resolution = 0.1;
             error = 0.5 + 0.003 * measurmentValue;
             }
          },
        }.First(pair => pair.Key(measurmentValue)).Value();
    }
    else
    {
      throw new NotImplementedException();
    }

    result.SigmaWx = resolution / (2 * Math.Sqrt(3));
    result.SigmaWw = error / Math.Sqrt(3);
    result.Range = range;
    result.ResolutionOnRange = resolution;
    result.IntrinsicError = error;

    return result;
  }
  
  /// <summary>
  /// Uncertainty of measurement for KT-165
  /// </summary>
  /// <param name="measurmentValue">Value of measurement</param>
  /// <param name="measurementFunction">One of measurement function</param>
  public static UncertaintyOfMeasurementResult UncertaintyKT165(double measurmentValue, MeasurementFunction measurementFunction)
  {
    var result = new UncertaintyOfMeasurementResult();
    var error = double.NaN;
    var resolution = double.NaN;
    var range = double.NaN;

    if (measurementFunction == MeasurementFunction.MeasureTemperature)
    {
      // Readings from −50 to 400 inclusive are accepted; anything outside throws
      // InvalidOperationException from First.
      new Dictionary<Func<double, bool>, Action>
        {
          {x => x <= 400.0 && x >= -50.0, () =>
             {
               range = 400.0;
               // The finer resolution of 0.01 gives a SigmaWx of about 0.00289, a tenth of that
               // for the 0.1 instruments.
               resolution = 0.01;
               error = 0.5;
             }
          },
        }.First(pair => pair.Key(measurmentValue)).Value();
    }
    else
    {
      throw new NotImplementedException();
    }

    result.SigmaWx = resolution / (2 * Math.Sqrt(3));
    result.SigmaWw = error / Math.Sqrt(3);
    result.Range = range;
    result.ResolutionOnRange = resolution;
    result.IntrinsicError = error;

    return result;
  }

  /// <summary>
  /// Uncertainty of measurement for KT-250
  /// </summary>
  /// <param name="measurmentValue">Value of measurement</param>
  /// <param name="measurementFunction">One of measurement function</param>
  public static UncertaintyOfMeasurementResult UncertaintyKT250(double measurmentValue, MeasurementFunction measurementFunction)
  {
    var result = new UncertaintyOfMeasurementResult();
    var error = double.NaN;
    var resolution = double.NaN;
    var range = double.NaN;

    if (measurementFunction == MeasurementFunction.MeasureTemperature)
    {
      // Accepts −50 to 250 inclusive; the fixed error of 0.3 gives a SigmaWw of about 0.173.
      new Dictionary<Func<double, bool>, Action>
        {
          {x => x <= 250.0 && x >= -50.0, () =>
             {
               range = 250.0;
               resolution = 0.1;
               error = 0.3;
             }
          },
        }.First(pair => pair.Key(measurmentValue)).Value();
    }
    else
    {
      throw new NotImplementedException();
    }

    result.SigmaWx = resolution / (2 * Math.Sqrt(3));
    result.SigmaWw = error / Math.Sqrt(3);
    result.Range = range;
    result.ResolutionOnRange = resolution;
    result.IntrinsicError = error;

    return result;
  }

  /// <summary>
  /// Uncertainty of measurement for KT-320
  /// </summary>
  /// <param name="measurmentValue">Value of measurement</param>
  /// <param name="measurementFunction">One of measurement function</param>
  public static UncertaintyOfMeasurementResult UncertaintyKT320(double measurmentValue, MeasurementFunction measurementFunction)
  {
    var result = new UncertaintyOfMeasurementResult();
    var error = double.NaN;
    var resolution = double.NaN;
    var range = double.NaN;

    if (measurementFunction == MeasurementFunction.MeasureTemperature)
    {
      // The lower bound is 0, so any negative reading throws even though the upper bound allows
      // 220.
      new Dictionary<Func<double, bool>, Action>
        {
          {x => x <= 220.0 && x >= 0.0, () =>
             {
               range = 220.0;
               resolution = 0.1;
               error = 0.5;
             }
          },
        }.First(pair => pair.Key(measurmentValue)).Value();
    }
    else
    {
      throw new NotImplementedException();
    }

    result.SigmaWx = resolution / (2 * Math.Sqrt(3));
    result.SigmaWw = error / Math.Sqrt(3);
    result.Range = range;
    result.ResolutionOnRange = resolution;
    result.IntrinsicError = error;

    return result;
  }
  
  /// <summary>
  /// Uncertainty of measurement for KT-200
  /// </summary>
  /// <param name="measurmentValue">Value of measurement</param>
  /// <param name="measurementFunction">One of measurement function</param>
  public static UncertaintyOfMeasurementResult UncertaintyKT200(double measurmentValue, MeasurementFunction measurementFunction)
  {
    var result = new UncertaintyOfMeasurementResult();
    var error = double.NaN;
    var resolution = double.NaN;
    var range = double.NaN;

    if (measurementFunction == MeasurementFunction.MeasureTemperature)
    {
      // Accepts −10 to 200 inclusive, with a fixed error of 0.3 and a resolution of 0.1.
      new Dictionary<Func<double, bool>, Action>
        {
          {x => x <= 200.0 && x >= -10.0, () =>
             {
               range = 200.0;
               resolution = 0.1;
               error = 0.3;
             }
          },
        }.First(pair => pair.Key(measurmentValue)).Value();
    }
    else
    {
      throw new NotImplementedException();
    }

    result.SigmaWx = resolution / (2 * Math.Sqrt(3));
    result.SigmaWw = error / Math.Sqrt(3);
    result.Range = range;
    result.ResolutionOnRange = resolution;
    result.IntrinsicError = error;

    return result;
  }
  
  /// <summary>
  /// Uncertainty of measurement for KT-400
  /// </summary>
  /// <param name="measurmentValue">Value of measurement</param>
  /// <param name="measurementFunction">One of measurement function</param>
  public static UncertaintyOfMeasurementResult UncertaintyKT400(double measurmentValue, MeasurementFunction measurementFunction)
  {
    var result = new UncertaintyOfMeasurementResult();
    var error = double.NaN;
    var resolution = double.NaN;
    var range = double.NaN;

    if (measurementFunction == MeasurementFunction.MeasureTemperature)
    {
      // Accepts only 100 to 400, so readings from 0 to just under 100 throw even though the
      // reported range is 400.
      new Dictionary<Func<double, bool>, Action>
        {
          {x => x <= 400.0 && x >= 100.0, () =>
             {
               range = 400.0;
               resolution = 0.01;
               error = 0.3;
             }
          },
        }.First(pair => pair.Key(measurmentValue)).Value();
    }
    else
    {
      throw new NotImplementedException();
    }

    result.SigmaWx = resolution / (2 * Math.Sqrt(3));
    result.SigmaWw = error / Math.Sqrt(3);
    result.Range = range;
    result.ResolutionOnRange = resolution;
    result.IntrinsicError = error;

    return result;
  }
  
  /// <summary>
  /// Uncertainty of measurement for KT-560
  /// </summary>
  /// <param name="measurmentValue">Value of measurement</param>
  /// <param name="measurementFunction">One of measurement function</param>
  public static UncertaintyOfMeasurementResult UncertaintyKT560(double measurmentValue, MeasurementFunction measurementFunction)
  {
    var result = new UncertaintyOfMeasurementResult();
    var error = double.NaN;
    var resolution = double.NaN;
    var range = double.NaN;

    if (measurementFunction == MeasurementFunction.MeasureTemperature)
    {
      // Accepts −30 to 600 inclusive; the fixed error of 0.4 gives a SigmaWw of about 0.231.
      new Dictionary<Func<double, bool>, Action>
        {
          {x => x <= 600.0 && x >= -30.0, () =>
             {
               range = 600.0;
               resolution = 0.1;
               error = 0.4;
             }
          },
        }.First(pair => pair.Key(measurmentValue)).Value();
    }
    else
    {
      throw new NotImplementedException();
    }

    result.SigmaWx = resolution / (2 * Math.Sqrt(3));
    result.SigmaWw = error / Math.Sqrt(3);
    result.Range = range;
    result.ResolutionOnRange = resolution;
    result.IntrinsicError = error;

    return result;
  }
  
  /// <summary>
  /// Uncertainty of measurement for KT-650
  /// </summary>
  /// <param name="measurmentValue">Value of measurement</param>
  /// <param name="measurementFunction">One of measurement function</param>
  public static UncertaintyOfMeasurementResult UncertaintyKT650(double measurmentValue, MeasurementFunction measurementFunction)
  {
    var result = new UncertaintyOfMeasurementResult();
    var error = double.NaN;
    var resolution = double.NaN;
    var range = double.NaN;

    if (measurementFunction == MeasurementFunction.MeasureTemperature)
    {
      // Accepts −60 to 600 inclusive; the fixed error of 1.5 gives a SigmaWw of about 0.866, the
      // largest constant error in this class.
      new Dictionary<Func<double, bool>, Action>
        {
          {x => x <= 600.0 && x >= -60.0, () =>
             {
               range = 600.0;
               resolution = 0.1;
               error = 1.5;
             }
          },
        }.First(pair => pair.Key(measurmentValue)).Value();
    }
    else
    {
      throw new NotImplementedException();
    }

    result.SigmaWx = resolution / (2 * Math.Sqrt(3));
    result.SigmaWw = error / Math.Sqrt(3);
    result.Range = range;
    result.ResolutionOnRange = resolution;
    result.IntrinsicError = error;

    return result;
  }
  
  /// <summary>
  /// Uncertainty of measurement for KT-670
  /// </summary>
  /// <param name="measurmentValue">Value of measurement</param>
  /// <param name="measurementFunction">One of measurement function</param>
  public static UncertaintyOfMeasurementResult UncertaintyKT670(double measurmentValue, MeasurementFunction measurementFunction)
  {
    var result = new UncertaintyOfMeasurementResult();
    var error = double.NaN;
    var resolution = double.NaN;
    var range = double.NaN;

    if (measurementFunction == MeasurementFunction.MeasureTemperature)
    {
      // Accepts −60 to 1000 inclusive, with a fixed error of 0.5.
      new Dictionary<Func<double, bool>, Action>
        {
          {x => x <= 1000.0 && x >= -60.0, () =>
             {
               range = 1000.0;
               resolution = 0.1;
               error = 0.5;
             }
          },
        }.First(pair => pair.Key(measurmentValue)).Value();
    }
    else
    {
      throw new NotImplementedException();
    }

    result.SigmaWx = resolution / (2 * Math.Sqrt(3));
    result.SigmaWw = error / Math.Sqrt(3);
    result.Range = range;
    result.ResolutionOnRange = resolution;
    result.IntrinsicError = error;

    return result;
  }

  /// <summary>
  /// Uncertainty of measurement for KT-120M
  /// </summary>
  /// <param name="measurmentValue">Value of measurement</param>
  /// <param name="measurementFunction">One of measurement function</param>
  public static UncertaintyOfMeasurementResult UncertaintyKT120M(double measurmentValue, MeasurementFunction measurementFunction)
  {
    var result = new UncertaintyOfMeasurementResult();
    var error = double.NaN;
    var resolution = double.NaN;
    var range = double.NaN;

    if (measurementFunction == MeasurementFunction.MeasureTemperature)
    {
      // The integer literal 1370 is compared as a double. The bound 0 is inclusive, so at 0 the
      // error is 0.5 and at 1370 it is 0.5 + 4.11 = 4.61.
      new Dictionary<Func<double, bool>, Action>
        {
          {x => x <= 1370 && x >= 0.0, () =>
             {
               range = 1370.0;
               resolution = 0.1;
               error = 0.5 + measurmentValue * 0.003;
             }
          },
        }.First(pair => pair.Key(measurmentValue)).Value();
    }
    else
    {
      throw new NotImplementedException();
    }

    result.SigmaWx = resolution / (2 * Math.Sqrt(3));
    result.SigmaWw = error / Math.Sqrt(3);
    result.Range = range;
    result.ResolutionOnRange = resolution;
    result.IntrinsicError = error;

    return result;
  }

  /// <summary>
  /// Uncertainty of measurement for SONOPAN-L-100
  /// </summary>
  /// <param name="measurmentValue">Value of measurement</param>
  /// <param name="measurementFunction">One of measurement function</param>
  public static UncertaintyOfMeasurementResult UncertaintySonopanL100(double measurmentValue,
    MeasurementFunction measurementFunction)
  {
    // There is no range local here, and Range is never assigned, so it keeps whatever the result
    // type starts with.
    var result = new UncertaintyOfMeasurementResult();
    var error = double.NaN;
    var resolution = double.NaN;

    // Only light intensity is handled; every other function throws NotImplementedException.
    if (measurementFunction == MeasurementFunction.MeasureLightIntesity)
    {
      // Six decade-wide buckets, each with its lower end exclusive except the last, so they are
      // disjoint. At most one predicate can match, and the result does not depend on the order in
      // which the dictionary is enumerated. Negative readings and readings above 200000 match
      // nothing and throw.
      new Dictionary<Func<double, bool>, Action>
        {
          {
            x => x is <= 200000 and > 20000, () =>
            {
              resolution = 200;
              // The error is 1 % of the reading; for 25000 this gives resolution 200 and error
              // 250.
              error = measurmentValue * 0.01;
            }
          },
          {
            x => x is <= 20000 and > 2000, () =>
            {
              resolution = 20;
              error = measurmentValue * 0.01;
            }
          },
          {
            x => x is <= 2000 and > 200, () =>
            {
              // For 1000 the resolution is 2 and the error 10, giving a SigmaWx of about 0.577 and
              // a SigmaWw of about 5.77.
              resolution = 2;
              error = measurmentValue * 0.01;
            }
          },
          {
            x => x is <= 200 and > 20, () =>
            {
              resolution = 0.2;
              error = measurmentValue * 0.01;
            }
          },
          {
            x => x is <= 20 and > 2, () =>
            {
              resolution = 0.02;
              error = measurmentValue * 0.01;
            }
          },
          {
            // The lowest bucket includes 0; a zero reading gives zero error and therefore a
            // SigmaWw of 0.
            x => x is <= 2 and >= 0, () =>
            {
              resolution = 0.002;
              // This bucket uses 1.5 % instead of 1 %: at 1.5 the error is 0.0225.
              error = measurmentValue * 0.015;
            }
          },
        }.First(pair => pair.Key(measurmentValue)).Value();
    }
    else
    {
      throw new NotImplementedException();
    }

    // The two sigmas are computed independently, so their order here has no effect.
    result.SigmaWw = error / Math.Sqrt(3);
    result.SigmaWx = resolution / (2 * Math.Sqrt(3));
    result.ResolutionOnRange = resolution;
    result.IntrinsicError = error;

    return result;
  }

  /// <summary>
  /// Uncertainty of measurement for LP1
  /// </summary>
  /// <param name="measurmentValue">Value of measurement</param>
  /// <param name="measurementFunction">One of measurement function</param>
  public static UncertaintyOfMeasurementResult UncertaintyLP1(double measurmentValue, MeasurementFunction measurementFunction)
  {
    var result = new UncertaintyOfMeasurementResult();
    var error = double.NaN;
    var resolution = double.NaN;
    // No bucket below assigns range, so Range is returned as NaN for every accepted reading.
    var range = double.NaN;

    if (measurementFunction == MeasurementFunction.MeasureLightIntesity)
    {
      // Four disjoint buckets. The span from just above 2 up to 2000 forms a single bucket with
      // resolution 2, and negative readings or readings above 200000 throw.
      new Dictionary<Func<double, bool>, Action>
        {
          {
            x => x is <= 200000 and > 20000, () =>
            {
              resolution = 200;
              error = measurmentValue * 0.03;
            }
          },
          {
            x => x is <= 20000 and > 2000, () =>
            {
              resolution = 20;
              error = measurmentValue * 0.03;
            }
          },
          {
            x => x is <= 2000 and > 2, () =>
            {
              resolution = 2;
              error = measurmentValue * 0.03;
            }
          },
          {
            x => x is <= 2 and >= 0, () =>
            {
              resolution = 0.002;
              // Below 2 the error rises to 20 % of the reading: at 1.5 it is 0.3, which is far
              // larger than the 0.002 resolution.
              error = measurmentValue * 0.2;
            }
          },
        }.First(pair => pair.Key(measurmentValue)).Value();
    }
    else
    {
      throw new NotImplementedException();
    }

    // The same rectangular-distribution conversion as the temperature methods.
    result.SigmaWx = resolution / (2 * Math.Sqrt(3));
    result.SigmaWw = error / Math.Sqrt(3);
    result.Range = range;
    result.ResolutionOnRange = resolution;
    result.IntrinsicError = error;

    return result;
  }
  
  /// <summary>
  /// Uncertainty of measurement for LP10A
  /// </summary>
  /// <param name="measurmentValue">Value of measurement</param>
  /// <param name="measurementFunction">One of measurement function</param>
  public static UncertaintyOfMeasurementResult UncertaintyLP10A(double measurmentValue, MeasurementFunction measurementFunction)
  {
    var result = new UncertaintyOfMeasurementResult();
    var error = double.NaN;
    var resolution = double.NaN;
    var range = double.NaN;

    if (measurementFunction == MeasurementFunction.MeasureLightIntesity)
    {
      // Five disjoint buckets with a top bound of 299999. The two upper buckets both use 6 %, but
      // with different resolutions, while 2000 up to 20000 uses 3 %.
      new Dictionary<Func<double, bool>, Action>
        {
          {
            x => x <= 299999 && x > 30000, () =>
            {
              resolution = 200;
              error = measurmentValue * 0.06;
            }
          },
          {
            x => x <= 30000 && x > 20000, () =>
            {
              // At 25000 the reading falls here, giving resolution 20 and error 1500.
              resolution = 20;
              error = measurmentValue * 0.06;
            }
          },
          {
            x => x <= 20000 && x > 2000, () =>
            {
              resolution = 20;
              error = measurmentValue * 0.03;
            }
          },
          {
            x => x <= 2000 && x > 0, () =>
            {
              resolution = 2;
              error = measurmentValue * 0.05;
            }
          },
          {
            // Zero and negative readings down to −200000 get zero error and resolution 200.
            // SigmaWw is then 0 and SigmaWx is about 57.7, so a reading of 0 lands here rather
            // than in the 0–2000 bucket.
            x => x <= 0 && x >= -200000, () =>
            {
              resolution = 200;
              error = 0.0;
            }
          },
        }.First(pair => pair.Key(measurmentValue)).Value();
    }
    else
    {
      throw new NotImplementedException();
    }

    result.SigmaWx = resolution / (2 * Math.Sqrt(3));
    result.SigmaWw = error / Math.Sqrt(3);
    // range is still NaN at this point, as no bucket sets it.
    result.Range = range;
    result.ResolutionOnRange = resolution;
    result.IntrinsicError = error;

    return result;
  }
  
  /// <summary>
  /// Uncertainty of measurement for LP10B
  /// </summary>
  /// <param name="measurmentValue">Value of measurement</param>
  /// <param name="measurementFunction">One of measurement function</param>
  public static UncertaintyOfMeasurementResult UncertaintyLP10B(double measurmentValue, MeasurementFunction measurementFunction)
  {
    var result = new UncertaintyOfMeasurementResult();
    var error = double.NaN;
    var resolution = double.NaN;
    var range = double.NaN;

    if (measurementFunction == MeasurementFunction.MeasureLightIntesity)
    {
      // Like LP10A, but the top bucket stops at 99999 and one bucket covers 2000 to 30000. A
      // reading of exactly 30000 falls in that middle bucket, giving error 900 and resolution 20.
      new Dictionary<Func<double, bool>, Action>
        {
          {
            x => x <= 99999 && x > 30000, () =>
            {
              resolution = 200;
              error = measurmentValue * 0.06;
            }
          },
          {
            x => x <= 30000 && x > 2000, () =>
            {
              resolution = 20;
              error = measurmentValue * 0.03;
            }
          },
          {
            x => x <= 2000 && x > 0, () =>
            {
              resolution = 2;
              error = measurmentValue * 0.05;
            }
          },
          {
            // Non-positive readings down to −200000 return zero error with resolution 200.
            x => x <= 0 && x >= -200000, () =>
            {
              resolution = 200;
              error = 0.0;
            }
          },
        }.First(pair => pair.Key(measurmentValue)).Value();
    }
    else
    {
      throw new NotImplementedException();
    }

    result.SigmaWx = resolution / (2 * Math.Sqrt(3));
    result.SigmaWw = error / Math.Sqrt(3);
    result.Range = range;
    result.ResolutionOnRange = resolution;
    result.IntrinsicError = error;

    return result;
  }

  /// <summary>
  /// Uncertainty of measurement for LXP1
  /// </summary>
  /// <param name="measurmentValue">Value of measurement</param>
  /// <param name="measurementFunction">One of measurement function</param>
  public static UncertaintyOfMeasurementResult UncertaintyLXP1(double measurmentValue, MeasurementFunction measurementFunction)
  {
    var result = new UncertaintyOfMeasurementResult();
    var error = double.NaN;
    var resolution = double.NaN;
    var range = double.NaN;

    if (measurementFunction == MeasurementFunction.MeasureLightIntesity)
    {
      // The buckets match LP10B except for the negative floor, which is −100000 here, so a reading
      // of −150000 throws InvalidOperationException.
      new Dictionary<Func<double, bool>, Action>
        {
          {
            x => x <= 99999 && x > 30000, () =>
            {
              resolution = 200;
              error = measurmentValue * 0.06;
            }
          },
          {
            x => x <= 30000 && x > 2000, () =>
            {
              resolution = 20;
              error = measurmentValue * 0.03;
            }
          },
          {
            x => x <= 2000 && x > 0, () =>
            {
              // At 1000 the error is 50 (5 %), giving a SigmaWw of about 28.9, while resolution 2
              // gives a SigmaWx of about 0.577.
              resolution = 2;
              error = measurmentValue * 0.05;
            }
          },
          {
            x => x <= 0 && x >= -100000, () =>
            {
              resolution = 200;
              error = 0.0;
            }
          },
        }.First(pair => pair.Key(measurmentValue)).Value();
    }
    else
    {
      throw new NotImplementedException();
    }

    // Range is copied as NaN, as in the other light-intensity methods that declare it.
    result.SigmaWx = resolution / (2 * Math.Sqrt(3));
    result.SigmaWw = error / Math.Sqrt(3);
    result.Range = range;
    result.ResolutionOnRange = resolution;
    result.IntrinsicError = error;

    return result;
  }
}
