/*
 * Turns one reading into an uncertainty figure for several instruments by looking the reading up
 * in a table of range rows. Each method builds one or two dictionaries whose keys test the reading
 * against an upper bound and whose values set a resolution and an error. It walks the rows in the
 * order they are written, runs only the first row the reading fits and returns error plus
 * resolution. A reading above the last bound fits no row, so the method returns 0. The MK5 voltage
 * methods take their error from PqMboxUncertaintyAcDcVoltage and add their own resolution on top;
 * all state lives in locals of a single call.
 */
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices;

/// <summary>
/// klasa do obliczeń błędu pomiarowego urządzenia, na podstawie jego dokumentacji
/// </summary>
public static partial class UncertaintyOfMeasurement
{
    #region Multimeter MK5



    /// <summary>
    /// Voltage Uncertainty AC
    /// </summary>
    /// <param name="measurmentValue"></param>
    /// <returns></returns>
    public static double MK5UncertaintyOfVoltageAC(double measurmentValue)
    {
        // The error comes entirely from PqMboxUncertaintyAcDcVoltage, and the resolution chosen
        // here is added to the resolution that call already includes. For 230 the first row fits,
        // giving 4.8301 from the call plus 0.0001, so 4.8302.
        double error = 0;//niepewność pomiarowa
        double resolution = 0;//piłka na rozdzielczość

        var range = 0d;
        var switchExpr = new Dictionary<Func<double, bool>, Action>
        {
            {
                x => x <= (range = 1000.0),
                () =>
                {
                    resolution = 1.0e-04;
                    error = PqMboxUncertaintyAcDcVoltage(measurmentValue);
                }
            },
            {
                x => x <= (range = 10.0),
                () =>
                {
                    resolution = 1.0e-03;
                    error = PqMboxUncertaintyAcDcVoltage(measurmentValue);
                }
            },
        };
        // The first key whose test holds wins, and break stops the walk there; without it a later
        // fitting row would overwrite resolution and error. The lookup depends on the dictionary
        // giving back its rows in the order they were added.
        foreach (var sw in switchExpr)
        {
            // The reading is not made positive here, so a negative value passes the 1000 test and
            // PqMboxUncertaintyAcDcVoltage uses its magnitude. For -5 that call gives 0.105001,
            // and adding 0.0001 returns 0.105101.
            if (sw.Key(measurmentValue))
            {
                sw.Value(); break;
            }
        }

        // A reading above 1000 fits no row, so both values stay at their initial 0 and the result
        // is 0.
        return error + resolution;
    }

    /// <summary>
    /// Voltage Uncertainty DC
    /// </summary>
    /// <param name="measurmentValue"></param>
    /// <returns></returns>
    public static double MK5UncertaintyOfVoltageDC(double measurmentValue)
    {

        // Same scheme as the AC method, with an upper bound of 1500. For 1200,
        // PqMboxUncertaintyAcDcVoltage falls in its 3000 band: 25.2 + 0.001 = 25.201. Adding
        // 0.0001 here gives 25.2011.
        double error = 0;//niepewność pomiarowa
        double resolution = 0;//piłka na rozdzielczość


        var range = 0d;

        var switchExpr = new Dictionary<Func<double, bool>, Action>
        {
            {
                x => x <= (range = 1500.0),
                () =>
                {
                    resolution = 1.0e-04;
                    error = PqMboxUncertaintyAcDcVoltage(measurmentValue);
                }
            },
            {
                x => x <= (range = 10.0),
                () =>
                {
                    resolution = 1.0e-03;
                    error = PqMboxUncertaintyAcDcVoltage(measurmentValue);
                }
            },
        };
        foreach (var sw in switchExpr)
        {
            if (sw.Key(measurmentValue))
            {
                sw.Value(); break;
            }
        }

        // Readings above 1500 fit no row and return 0.
        return error + resolution;

    }

    /// <summary>
    /// uncertainty for nominal Range Current For Clamps for MultimeterMK5
    /// </summary>
    /// <param name="measurementFunction">measurementFunction</param>
    /// <param name="measurmentValue">wartość pomiaru</param>
    /// <returns></returns>
    public static double MK5UncertaintyForNominalCurrentForClamps(MeasurementFunction measurementFunction, double measurmentValue)
    {
        // The error is a fixed amount, not a share of the reading: 0.02 up to 600 and 1.0 up to
        // 1500. Only the resolution steps with the band. For 400 on AC the 600 row fits: 0.02 +
        // 0.0001 = 0.0201.
        double error = 0;//niepewność pomiarowa
        double resolution = 0;//piłka na rozdzielczość

        //wyliczanie również dla clampMeter
        var switchExpr = new Dictionary<Func<double, bool>, Action>
        {
            {
                x => x <= 150.0 && (measurementFunction == MeasurementFunction.ACAmperes),
                () =>
                {
                    // Each bound has an AC row and a DC row carrying the same numbers, so for
                    // either function only the bound decides the result.
                    resolution = 1.0e-06;
                    error = 0.02;
                }
            },
            {
                x => x <= 150.0 && (measurementFunction == MeasurementFunction.DCAmperes),
                () =>
                {
                    resolution = 1.0e-06;
                    error = 0.02;
                }
            },
            {
                x => x <= 345.0 && (measurementFunction == MeasurementFunction.ACAmperes),
                () =>
                {
                    resolution = 1.0e-05;
                    error =0.02;
                }
            },
            {
                x => x <= 345.0 && (measurementFunction == MeasurementFunction.DCAmperes),
                () =>
                {
                    resolution = 1.0e-05;
                    error = 0.02;
                }
            },
            {
                x => x <= 600.0 && (measurementFunction == MeasurementFunction.ACAmperes),
                () =>
                {
                    resolution = 1.0e-04;
                    error = 0.02;
                }
            },
            {
                x => x <= 600.0 && (measurementFunction == MeasurementFunction.DCAmperes),
                () =>
                {
                    resolution = 1.0e-04;
                    error = 0.02;
                }
            },
            {
                x => x <= 1500.0 && (measurementFunction == MeasurementFunction.ACAmperes),
                () =>
                {
                    // Between 600 and 1500 the fixed error rises to 1.0, so 1000 gives 1.0001.
                    resolution = 1.0e-04;
                    error = 1.0;
                }
            },
            {
                x => x <= 1500.0 && (measurementFunction == MeasurementFunction.DCAmperes),
                () =>
                {
                    resolution = 1.0e-04;
                    error = 1.0;
                }
            },
          
        };
        foreach (var sw in switchExpr)
        {
            // The current picks the row: 100 gives 0.02 + 0.000001 = 0.020001. Any other
            // function, or a current above 1500, matches nothing and returns 0.
            if (sw.Key(measurmentValue))
            {
                sw.Value(); break;
            }
        }

        // The reading is not made positive, so a negative current fits the first row of its
        // function and gives 0.020001.
        return error + resolution;
    }

    #endregion

    #region CC-65

    /// <summary>
    /// Uncertainty Of Voltage dla AC i DC MK5
    /// </summary>
    /// <param name="measurmentValue"></param>
    /// <returns></returns>
    public static double PQMUncertaintyOfVoltageAcDcVoltage(double measurmentValue)
    {

        // The error is 2 % of the magnitude, with a resolution of 0.0001 for every reading up to
        // 1500. For 230: 4.6 + 0.0001 = 4.6001.
        double error = 0;//niepewność pomiarowa
        double resolution = 0;//piłka na rozdzielczość


        var range = 0d;
        // Taking the magnitude first makes -230 give the same 4.6001 as 230.
        measurmentValue = Math.Abs(measurmentValue);

        var switchExpr = new Dictionary<Func<double, bool>, Action>
        {
            {
                x => x <= (range = 1500.0),
                () =>
                {
                    resolution = 1.0e-04;
                    error = measurmentValue*2.0/100.0;
                }
            },
            {
                x => x <= (range = 10.0),
                () =>
                {
                    resolution = 1.0e-03;
                    error = measurmentValue*2.0/100.0;
                }
            },
        };
        foreach (var sw in switchExpr)
        {
            if (sw.Key(measurmentValue))
            {
                sw.Value(); break;
            }
        }

        // Magnitudes above 1500 fit no row and return 0.
        return error + resolution;
    }

    /// <summary>
    /// Obliczanie Unicertanity For Clamps dla puszki CC-65 - dokładność określona na 2%
    /// </summary>
    /// <param name="measurementFunction">funkcja pomiaru</param>
    /// <param name="measurmentValue">wartość pomiaru</param>
    /// <returns></returns>
    public static double PqmUncertaintyForClampCurrent(MeasurementFunction measurementFunction, double measurmentValue)
    {

        // The error is always 2 % of the magnitude, and the band sets only the resolution. For 300
        // the 400 row fits: 6 + 0.0001 = 6.0001.
        double error = 0;//niepewność pomiarowa
        double resolution = 0;//piłka na rozdzielczość


        var range = 0d;
        // The magnitude is used for both the band test and the percentage, because the row actions
        // read this reassigned variable.
        measurmentValue = Math.Abs(measurmentValue);
        var switchExpr = new Dictionary<Func<double, bool>, Action>
        {
            {
                x => x <= (range = 100.0),
                () =>
                {
                    resolution = 1.0e-05;
                    // Error is 2 % of the reading in every row. For 50 A: 1 + 0.00001 = 1.00001.
                    error = measurmentValue*2.0/100.0;
                }
            },
            {
                x => x <= (range = 230.0),
                () =>
                {
                    resolution = 1.0e-04;
                    error = measurmentValue*2.0/100.0;
                }
            },
            {
                x => x <= (range = 400.0),
                () =>
                {
                    resolution = 1.0e-04;
                    error = measurmentValue*2.0/100.0;
                }
            },
            {
                x => x <= (range = 1150.0),
                () =>
                {
                    // In this band the resolution is 0.001, coarser than in the band after it. For
                    // 1000: 20 + 0.001 = 20.001.
                    resolution = 1.0e-03;
                    error = measurmentValue*2.0/100.0;
                }
            },
            {
                x => x <= (range = 1200.0),
                () =>
                {
                    resolution = 1.0e-04;
                    // For 1200: 24 + 0.0001 = 24.0001.
                    error = measurmentValue*2.0/100.0;
                }
            },
        };
        // Readings above 1200 match nothing and return 0. A negative reading is placed and
        // counted by its magnitude.
        foreach (var sw in switchExpr)
        {
            if (sw.Key(measurmentValue))
            {
                sw.Value(); break;
            }
        }

        return error + resolution;
    }

    /// <summary>
    /// Obliczanie Unicertanity For Clamps dla puszki CC-65 - dokładność określona na 2%
    /// </summary>
    /// <param name="measurementFunction">funkcja pomiaru</param>
    /// <param name="measurmentValue">wartość pomiaru</param>
    /// <returns></returns>
    public static double PqmUncertaintyForClamps(MeasurementFunction measurementFunction, double measurmentValue)
    {

        // The error is 2 % of the reading plus a second percentage that shrinks as the band rises:
        // 3, 3, 1.5, 0.75 and 0.5 %. The lowest band also adds a fixed 0.1. For 8: 0.4 + 0.1 +
        // 0.000001 = 0.500001; for 100: 3.5 + 0.00001 = 3.50001.
        double error = 0;//niepewność pomiarowa
        double resolution = 0;//piłka na rozdzielczość


        var range = 0d;
        // No magnitude is taken here, so a negative reading fits the first row and its percentage
        // terms come out negative. For -10: -0.5 + 0.1 + 0.000001 = -0.399999.
        var switchExpr = new Dictionary<Func<double, bool>, Action>
        {
            {
                x => x <= (range = 10.0),
                () =>
                {
                    resolution = 1.0e-06;
                    error = measurmentValue*2.0/100.0 + measurmentValue*3.0/100.0+0.1;
                }
            },
            {
                x => x <= (range = 50.0),
                () =>
                {
                    resolution = 1.0e-06;
                    error = measurmentValue*2.0/100.0 + measurmentValue*3.0/100.0;
                }
            },
            {
                x => x <= (range = 200.0),
                () =>
                {
                    resolution = 1.0e-05;
                    error = measurmentValue*2.0/100.0 + measurmentValue*1.5/100.0;
                }
            },
            {
                x => x <= (range = 1000.0),
                () =>
                {
                    // For 500 the two terms give 2.75 %: 13.75 + 0.0001 = 13.7501.
                    resolution = 1.0e-04;
                    error = measurmentValue*2.0/100.0 + measurmentValue*0.75/100.0;
                }
            },
            {
                x => x <= (range = 1200.0),
                () =>
                {
                    resolution = 1.0e-04;
                    error = measurmentValue*2.0/100.0 + measurmentValue*0.5/100.0;
                }
            },
        };
        foreach (var sw in switchExpr)
        {
            if (sw.Key(measurmentValue))
            {
                sw.Value(); break;
            }
        }

        // Readings above 1200 fit no row and return 0.
        return error + resolution;
    }

    /// <summary>
    /// Obliczanie Unicertanity For Clamps dla CC65
    /// </summary>
    /// <param name="measurementFunction">funkcja pomiaru</param>
    /// <param name="measurmentValue">wartość pomiaru</param>
    /// <returns></returns>
    public static double PQMUncertaintyForClamps(MeasurementFunction measurementFunction, double measurmentValue)
    {

        // The name differs from PqmUncertaintyForClamps only in letter case; C# treats them as
        // separate methods, so the exact spelling a caller uses picks which table applies. Here
        // the bands end at 100, 800 and 1400. The first band adds a fixed 1.0 to 3.5 %, so 50
        // gives 1.75 + 1 + 0.000001 = 2.750001.
        double error = 0;//niepewność pomiarowa
        double resolution = 0;//piłka na rozdzielczość


        var range = 0d;
        var switchExpr = new Dictionary<Func<double, bool>, Action>
        {
            {
                x => x <= (range = 100.0),
                () =>
                {
                    resolution = 1.0e-06;
                    error = measurmentValue*2.0/100.0 + measurmentValue*1.5/100.0+1.0;
                }
            },
            {
                x => x <= (range = 800.0),
                () =>
                {
                    // From 100 to 800 the error is 4.5 % of the reading: 500 gives 22.5 + 0.00001
                    // = 22.50001.
                    resolution = 1.0e-05;
                    error = measurmentValue*2.0/100.0 + measurmentValue*2.5/100.0;
                }
            },
            {
                x => x <= (range = 1400.0),
                () =>
                {
                    resolution = 1.0e-04;
                    // From 800 to 1400 the error is 6 %: 1200 gives 72 + 0.0001 = 72.0001.
                    error =measurmentValue*2.0/100.0 + measurmentValue*4.0/100.0;
                }
            },
           
        };
        foreach (var sw in switchExpr)
        {
            if (sw.Key(measurmentValue))
            {
                sw.Value(); break;
            }
        }

        // Readings above 1400 fit no row and return 0. A negative reading is not made positive, so
        // it fits the first row.
        return error + resolution;
    }


    #endregion

    #region PqMbox

    



    /// <summary>
    ///obliczenie Niepewności pomiarowej dla prądów AC
    /// </summary>
    /// <param name="measurmentValue">wartość pomiaru</param>
    /// <returns></returns>
    public static double UncertaintyOfPqMboxCurrentMeasurementAC(double measurmentValue)
    {
        // Only readings up to 12 get a figure. The first band adds 0.001 to 5 % of the reading:
        // 0.05 gives 0.0025 + 0.001 + 0.00000001 = 0.00350001. A negative reading is not made
        // positive and fits that first row.
        double error = 0;//niepewność pomiarowa
        double resolution = 0;//piłka na rozdzielczość


        //dla AC
        var range = 0d;

        var switchExpr = new Dictionary<Func<double, bool>, Action>
        {
            {
                x => x <= (range = 0.1),
                () =>
                {
                    resolution = 1.0e-08;
                    error = measurmentValue*2.0/100.0 + measurmentValue*3.0/100.0+0.001;
                }
            },
            {
                x => x <= (range = 1.0),
                () =>
                {
                    resolution = 1.0e-07;
                    // Up to 1 the error is 4.5 %: 0.5 gives 0.0225 + 0.0000001 = 0.0225001.
                    error = measurmentValue*2.0/100.0 + measurmentValue*2.5/100.0;
                }
            },
            {
                x => x <= (range = 12.0),
                () =>
                {
                    resolution = 1.0e-06;
                    // Up to 12 the error is 3 %: 10 gives 0.3 + 0.000001 = 0.300001.
                    error = measurmentValue*2.0/100.0 + measurmentValue*1.0/100.0;
                }
            },
        };
        foreach (var sw in switchExpr)
        {
            if (sw.Key(measurmentValue))
            {
                sw.Value(); break;
            }
        }
        // Readings above 12 fit no row and return 0.
        return error + resolution;

    }

    /// <summary>
    /// obliczenie niepewności pomiarowej dla prądów DC
    /// </summary>
    /// <param name="measurmentValue">wartość zmierzona</param>
    /// <returns></returns>
    public static double UncertaintyOfPqMboxCurrentMeasurementDC(double measurmentValue)
    {
        // The error is 2 % of the magnitude, and the resolution grows tenfold per band, from
        // 0.000001 up to 0.01. For 2500 the 3000 row fits: 50 + 0.001 = 50.001.
        double error = 0;//niepewność pomiarowa
        double resolution = 0;//piłka na rozdzielczość

        var range = 0d;
        measurmentValue = Math.Abs(measurmentValue);

        var switchExpr = new Dictionary<Func<double, bool>, Action>
        {
            {
                x => x <= (range = 10.0),
                () =>
                {
                    resolution = 1.0e-06;
                    error = measurmentValue*2.0/100.0;
                }
            },
            {
                x => x <= (range = 100.0),
                () =>
                {
                    resolution = 1.0e-05;
                    error =  measurmentValue*2.0/100.0;
                }
            },
            {
                x => x <= (range = 1000.0),
                () =>
                {
                    resolution = 1.0e-04;
                    error = measurmentValue*2.0/100.0;
                }
            },
            {
                x => x <= (range = 3000.0),
                () =>
                {
                    resolution = 1.0e-03;
                    error = measurmentValue*2.0/100.0;
                }
            },
            {
                x => x <= (range = 6000.0),
                () =>
                {
                    resolution = 1.0e-02;
                    error =  measurmentValue*2.0/100.0;
                }
            },
        };
        foreach (var sw in switchExpr)
        {
            if (sw.Key(measurmentValue))
            {
                sw.Value(); break;
            }
        }

        // Magnitudes above 6000 fit no row and return 0.
        return error + resolution;
    }


    /// <summary>
    /// obliczenie Niepewności pomiarowej dla napiecia AC i DC
    /// </summary>
    /// <param name="measurmentValue">wartość pomiaru</param>
    /// <returns></returns>
    public static double PqMboxUncertaintyAcDcVoltage(double measurmentValue)
    {

        // Both MK5 voltage methods get their error from here. In every band the error is 2 % plus
        // 0.1 % of the magnitude, i.e. 2.1 %, and the band sets only the resolution. For 230 the
        // 1000 row fits: 4.83 + 0.0001 = 4.8301.
        double error = 0;//niepewność pomiarowa
        double resolution = 0;//piłka na rozdzielczość


        var range = 0d;
        measurmentValue = Math.Abs(measurmentValue);
        var switchExpr = new Dictionary<Func<double, bool>, Action>
        {
            {
                x => x <= (range = 10.0),
                () =>
                {
                    resolution = 1.0e-06;
                    error = measurmentValue*2.0/100.0 + measurmentValue*0.1/100.0;
                }
            },
            {
                x => x <= (range = 100.0),
                () =>
                {
                    resolution = 1.0e-05;
                    error = measurmentValue*2.0/100.0 + measurmentValue*0.1/100.0;
                }
            },
            {
                x => x <= (range = 1000.0),
                () =>
                {
                    resolution = 1.0e-04;
                    error = measurmentValue*2.0/100.0 + measurmentValue*0.1/100.0;
                }
            },
            {
                x => x <= (range = 3000.0),
                () =>
                {
                    resolution = 1.0e-03;
                    error = measurmentValue*2.0/100.0 + measurmentValue*0.1/100.0;
                }
            },
            {
                x => x <= (range = 6000.0),
                () =>
                {
                    resolution = 1.0e-02;
                    error = measurmentValue*2.0/100.0 + measurmentValue*0.1/100.0;
                }
            },
        };
        // Readings above 6000 match nothing and return 0. A negative reading is placed and
        // counted by its magnitude.
        foreach (var sw in switchExpr)
        {
            if (sw.Key(measurmentValue))
            {
                sw.Value(); break;
            }
        }
        return error + resolution;
    }


    #endregion

    #region PowerThreeFazeAnalizer

  

    /// <summary>
    /// obliczanie niepewności pomiarowy urządzeń zakresach prądowych
    /// </summary>
    /// <param name="measurmentValue">wartość pomiaru</param>
    /// <param name="measurement">rodzaj pomiaru</param>
    /// <returns></returns>
    public static double UnicertaintyOfCurrentMeasurement(double measurmentValue, string measurement)
    {
        // The measurement name picks one of two tables. The four neutral-current names listed
        // below use the first table, and every other name uses the clamp table. A null name throws
        // NullReferenceException at the Contains call before any table is read. In both tables the
        // reading-dependent term is multiplied by zero, so for a finite reading each row adds a
        // fixed error.
        double error = 0;//niepewność pomiarowa
        double resolution = 0;//piłka na rozdzielczość
        double measurmentRange = 0;
        double clampRange = 1;//zakres urzadzenia punkowego domyslnie 1A


        // Each test assigns its bound to measurmentRange before comparing, so when a row's action
        // runs, measurmentRange holds that row's own bound. Neutral-table examples: 50 gives 0.01
        // + 0.01 = 0.02, 100 gives 0.005 + 0.00001 = 0.00501, 1000 gives 0.006, and anything above
        // 3000 gives 0.
        var switchExpr = new Dictionary<Func<double, bool>, Action>
        {
            {
                x => x <= (measurmentRange = 70.0),
                () =>
                {
                    resolution = 0.01; error = 0.01 + measurmentValue*0;
                }
            },
            {
                x => x <= (measurmentRange = 150.0),
                () =>
                {
                    resolution = 0.00001; error = 0.005 + measurmentValue*0/measurmentRange;
                }
            },
            {
                x => x <= (measurmentRange = 345.0),
                () =>
                {
                    resolution = 0.0001; error = 0.005 + measurmentValue*0/measurmentRange;
                }
            },
            {
                x => x <= (measurmentRange = 600.0),
                () =>
                {
                    resolution = 0.0001; error = 0.005 + measurmentValue*0/measurmentRange;
                }
            },
            {
                x => x <= (measurmentRange = 1500.0),
                () =>
                {
                    resolution = 0.001; error = 0.005 + measurmentValue*0/measurmentRange;
                }
            },
            {
                x => x <= (measurmentRange = 3000.0),
                () =>
                {
                    resolution = 0.01; error = 0.005 + measurmentValue*0/measurmentRange;
                }
            },
        };
        // clampRange is likewise set to the bound of the row being tested. The 10–50 band carries
        // a larger error than its neighbours: 30 gives 0.005 + 0.000001 = 0.005001, while 100
        // gives 0.0015 + 0.00001 = 0.00151. Anything above 1200 gives 0.
        var switchExpr2 = new Dictionary<Func<double, bool>, Action>
        {
            {
                x => x <= (clampRange = 10.0),//prąd 0-10A
                () =>
                {
                    resolution = 0.000001;
                    error = 0.0015 + measurmentValue*0/clampRange;
                }
            },
            {
                x => x <= (clampRange = 50.0),//prąd 10-50A
                () =>
                {
                    resolution = 0.000001;
                    error = 0.005 + measurmentValue*0/clampRange;
                }
            },
            {
                x => x <= (clampRange = 200.0),//prąd 50-200A
                () =>
                {
                    resolution = 0.00001;
                    error = 0.0015 + measurmentValue*0/clampRange;
                }
            },
            {
                x => x <= (clampRange = 1000.0),//prąd 200-1000A
                () =>
                {
                    resolution = 0.0001;
                    error = 0.0015 + measurmentValue*0/clampRange;
                }
            },
            {
                x => x <= (clampRange = 1200.0),//prąd >1000A
                () =>
                {
                    resolution = 0.0001;
                    error = 0.0015 + measurmentValue*0/clampRange;
                }
            },
        };
        //sprawdza czy to pomiar harmoniczny
        if (measurement.Contains("Harm"))
            switch (measurement)
            {
                // Names are matched exactly and case-sensitively, so any variant spelling of these
                // neutral names falls to default and uses the clamp table.
                case "Harm:Current N":
                case "Harm:Avg Harm Current:N":
                {
                    foreach (var sw in switchExpr)
                    {
                        if (sw.Key(measurmentValue))
                        {
                            sw.Value(); break;
                        }
                    }

                    break;
                }
                // Harmonic readings of any conductor other than the two neutral names above use
                // the clamp table.
                default:
                {
                    foreach (var sw in switchExpr2)
                    {
                        if (sw.Key(measurmentValue))
                        {
                            sw.Value(); break;
                        }
                    }

                    break;
                }
            }
        else
        {
            // Non-harmonic names follow the same split: the two RMS neutral names use the first
            // table, and everything else uses the clamp table.
            switch (measurement)
            {
                case "RMS:Current N":
                case "RMS:Average Current:N":
                    foreach (var sw in switchExpr)
                    {
                        if (sw.Key(measurmentValue))
                        {
                            sw.Value(); break;
                        }
                    }

                    break;
                default:
                    foreach (var sw in switchExpr2)
                    {
                        if (sw.Key(measurmentValue))
                        {
                            sw.Value(); break;
                        }
                    }

                    break;
            }
        }

        // Readings are not made positive, so a negative value fits the first row of its table:
        // 0.02 for the neutral table, 0.001501 for the clamp table.
        return error + resolution;
    }

    /// <summary>
    /// obliczanie niepewności pomiarowy napięc
    /// </summary>
    /// <param name="measurmentValue">wartość pomiaru</param>
    /// <returns></returns>
    public static double UnicertaintyOfVoltageMeasurement(double measurmentValue)
    {
        // The error is a fixed amount per band, not a share of the reading. 50 gives 0.05 + 0.01 =
        // 0.06, 100 gives 0.00151, 230 gives 0.0005 + 0.000001 = 0.000501, and 1000 gives 0.0006.
        double error = 0;
        double resolution = 0;
        var measurmentRange = 0d;
        // Each test assigns its bound to measurmentRange before comparing, so the action that runs
        // divides by its own row's bound.
        var switchExpr = new Dictionary<Func<double, bool>, Action>
        {
            {
                x => x <= (measurmentRange = 70.0),
                () =>
                {
                    resolution = 0.01; error = 0.05 + measurmentValue*0;
                }
            },
            {
                x => x <= (measurmentRange = 100.0),
                () =>
                {
                    resolution = 0.00001; error = 0.0015 + measurmentValue*0/measurmentRange;
                }
            },
            {
                x => x <= (measurmentRange = 230.0),
                () =>
                {
                    resolution = 0.000001; error = 0.0005 + measurmentValue*0/measurmentRange;
                }
            },
            {
                x => x <= (measurmentRange = 400.0),
                () =>
                {
                    resolution = 0.000001; error = 0.0005 + measurmentValue*0/measurmentRange;
                }
            },
            {
                x => x <= (measurmentRange = 750.0),
                () =>
                {
                    resolution = 0.00001; error = 0.0005 + measurmentValue*0/measurmentRange;
                }
            },
            {
                x => x <= (measurmentRange = 1150.0),
                () =>
                {
                    resolution = 0.0001; error = 0.0005 + measurmentValue*0/measurmentRange;
                }
            },
            {
                x => x <= (measurmentRange = 1500.0),
                () =>
                {
                    resolution = 0.001; error = 0.0005 + measurmentValue*0/measurmentRange;
                }
            },
            {
                x => x <= (measurmentRange = 3000.0),
                () =>
                {
                    resolution = 0.01; error = 0.0005 + measurmentValue*0/measurmentRange;
                }
            },
        };
        foreach (var sw in switchExpr)
        {
            if (sw.Key(measurmentValue))
            {
                sw.Value(); break;
            }
        }

        // Readings above 3000 fit no row and return 0. A negative reading is not made positive, so
        // it fits the 70 row and returns 0.06.
        return error + resolution;
    }

    #endregion
}
