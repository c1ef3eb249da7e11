/*
 * Manual controllers for a resistance decade: the base class drives no hardware and instead asks
 * the operator through ShowInfo to set or detach a resistance. It remembers the last request in
 * one field, so a repeated identical request stays silent. Markers in that field stand for states:
 * Double.MinValue before any call, -1 after ResetResistanceOnStart and Double.MaxValue once
 * detached. Each derived class adds Uncertainty for DC resistance from its own table of ranges.
 * The first range that holds the value fixes a percentage error, a resolution and the range limit,
 * and the standard uncertainty is that error divided by √3.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices;
using Telbetor.SF;
using Telbetor.Utilities;
using Action = System.Action;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.Manual
{
    /// <summary>
    /// dr5-a16
    /// </summary>
    [ComponentDataStoragePlace( "Manual\\DR5a16" )]
    [ComponentDescription( "CID_DR5a16LVResistanceDecadeController" )]
    [DeviceControllerOpenAccessTime( DeviceControllerOpenAccessTime.Manual )]
    public class DR5a16DecadeController : ManualLVResistanceDecadeController, IUncertaintyOfMeasurement
    {
        /// <summary>
        /// Entries are tested in enumeration order, which for this freshly filled dictionary is the
        /// order written, so the smallest range holding the value wins. Each key also writes its
        /// limit into range while it is tested, which leaves range at the limit of the match.
        /// Example: 50 sets range to 1, then 10, then 100, where it matches, so error = 50·0.05/100
        /// = 0.025 and resolution = 10. Values above 10000, or NaN, match nothing and First throws
        /// InvalidOperationException; negative values fall into the first entry.
        /// </summary>
        public Devices.Measurements.UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, Measurments.Enums.MeasurementFunction measurementFunction)
        {
            double range;
            double error;
            double resolution;
            Devices.Measurements.UncertaintyOfMeasurementResult rv = new Devices.Measurements.UncertaintyOfMeasurementResult();
            // The NaN starting values let range, error and resolution be read after the lambdas,
            // which the compiler cannot prove have run; on the DCResistance path the matched entry
            // overwrites all three.
            error = double.NaN;
            resolution = double.NaN;
            range = double.NaN;
            if( measurementFunction == Telbetor.Devices.Measurments.Enums.MeasurementFunction.DCResistance )//ослабление - забота массива сопротивлений, а не прибора
            {
                (new Dictionary<Func<double, bool>, Action>()
                {
                    {x => x < (range = 1), () =>  { error = measurmentValue * 0.1/100; resolution = 0.1; } },
                    {x => x < (range = 10), () =>  { error = measurmentValue * 0.05/100; resolution = 1; } },
                    {x => x < (range = 100), () =>  { error = measurmentValue * 0.05/100; resolution = 10; } },
                    {x => x < (range = 1000), () =>  { error = measurmentValue * 0.05/100; resolution = 100; } },
                    {x => x <= (range = 10000), () =>  { error = measurmentValue * 0.05/100; resolution = 1000; } }
                }).First(sw => sw.Key( measurmentValue )).Value();
            }
            else
            {
                // Only DC resistance has a table; every other function throws before any field of
                // the result is filled.
                throw new NotImplementedException();
            }
            // error is taken as the half-width of a rectangular distribution, whose standard
            // deviation is the half-width divided by √3; 0.025 gives about 0.01443.
            rv.SigmaWw = error/Math.Sqrt(3);
            rv.IntrinsicError = error;
            rv.ResolutionOnRange = resolution;
            rv.Range = range;
            return rv;
        }
    }

    /// <summary>
    /// dr6-a16
    /// </summary>
    [ComponentDataStoragePlace( "Manual\\DR6a16" )]
    [ComponentDescription( "CID_DR6a16LVResistanceDecadeController" )]
    [DeviceControllerOpenAccessTime( DeviceControllerOpenAccessTime.Manual )]
    public class DR6a16DecadeController : ManualLVResistanceDecadeController, IUncertaintyOfMeasurement
    {
        /// <summary>
        /// Same scheme as DR5a16DecadeController with one more decade. The last entry is inclusive
        /// up to 100000, so 100000 gives range 100000, error 100000·0.05/100 = 50 and resolution
        /// 10000; anything above that throws InvalidOperationException from First.
        /// </summary>
        public Devices.Measurements.UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, Measurments.Enums.MeasurementFunction measurementFunction)
        {
            double range;
            double error;
            double resolution;
            Devices.Measurements.UncertaintyOfMeasurementResult rv = new Devices.Measurements.UncertaintyOfMeasurementResult();
            error = double.NaN;
            resolution = double.NaN;
            range = double.NaN;
            if( measurementFunction == Telbetor.Devices.Measurments.Enums.MeasurementFunction.DCResistance )//ослабление - забота массива сопротивлений, а не прибора
            {
                (new Dictionary<Func<double, bool>, Action>()
                {
                    {x => x < (range = 1), () =>  { error = measurmentValue * 0.1/100; resolution = 0.1; } },
                    {x => x < (range = 10), () =>  { error = measurmentValue * 0.05/100; resolution = 1; } },
                    {x => x < (range = 100), () =>  { error = measurmentValue * 0.05/100; resolution = 10; } },
                    {x => x < (range = 1000), () =>  { error = measurmentValue * 0.05/100; resolution = 100; } },
                    {x => x < (range = 10000), () =>  { error = measurmentValue * 0.05/100; resolution = 1000; } },
                    {x => x <= (range = 100000), () =>  { error = measurmentValue * 0.05/100; resolution = 10000; } }
                }).First(sw => sw.Key( measurmentValue )).Value();
            }
            else
            {
                throw new NotImplementedException();
            }
            // For the error of 50 in the example above, this gives about 28.87.
            rv.SigmaWw = error/Math.Sqrt(3);
            rv.IntrinsicError = error;
            rv.ResolutionOnRange = resolution;
            // range holds the limit written by the predicate that matched, because First stops
            // evaluating keys at the first true one.
            rv.Range = range;
            return rv;
        }
    }

    /// <summary>
    /// Ручной контроллер магазина сопротивлений для 3-х/4-хпроводных схем подключения амперметров
    /// </summary>
    [ComponentDataStoragePlace( "Manual" )]
    [ComponentDescription( "CID_ManualLVResistanceDecadeController" )]
    [DeviceControllerOpenAccessTime( DeviceControllerOpenAccessTime.Manual )]
    public class ManualLVResistanceDecadeController : ManualDeviceController<ManualSimpleControllerSettings>, ILVResistanceDecadeFunctionality, ISecureDevice
    {
        //Текущее установленное сопротивление
        private double m_ActuallResistance = Double.MinValue;

        /// <summary>
        /// Статическая функция структуризации ЕИ сопротивления
        /// </summary>
        /// <param name="resistance">Выбранное сопротивление</param>
        /// <returns>Структурированная ЕИ</returns>
        public static string ConvertResistanceToString( double resistance )
        {
            // Picks the largest prefix whose threshold the value reaches and prints the scaled
            // value with up to ten significant digits in invariant culture, so 4700 becomes "4.7
            // [k" + Units.Ohm + "]". Values below 1000, including zero and negative ones, stay
            // unscaled.
            if( resistance >= 1E9 )
                return ( resistance / 1E9 ).ToString( "G10", CultureInfo.InvariantCulture ) + " [G" + Units.Ohm + "]";
            if( resistance >= 1E6 )
                return ( resistance / 1E6 ).ToString( "G10", CultureInfo.InvariantCulture ) + " [M" + Units.Ohm + "]";
            if( resistance >= 1E3 )
                return ( resistance / 1E3 ).ToString( "G10", CultureInfo.InvariantCulture ) + " [k" + Units.Ohm + "]";
            return resistance.ToString( "G10", CultureInfo.InvariantCulture ) + " [" + Units.Ohm + "]";
        }

        /// <summary>
        /// Применить настройки контроллера
        /// </summary>
        /// <returns>Результат применения - Ок/отказ. </returns>
        public override bool ApplySettings( )
        {
            // No settings reach any hardware, so applying them always succeeds.
            return true;
        }

        /// <summary>
        /// Сброс активного сопротивление перед следующим запуском.
        /// </summary>
        public void ResetResistanceOnStart( )
        {
            // A negative marker differs from any non-negative request, so the next SetResistance
            // prompts the operator even for the value from the previous run. UnsetResistance will
            // prompt as well, because -1 is not the detached marker.
            m_ActuallResistance = -1;
        }

        /// <summary>
        /// Обеспечить безопасность устройства
        /// </summary>
        public void SecureDevice( )
        {
            // Securing means asking the operator to detach the resistance; UnsetResistance skips
            // the prompt when the field already holds the detached marker.
            UnsetResistance();
        }

        /// <summary>
        /// This method only prompts the operator: imax and resistorType are never read, and imax is
        /// returned unchanged. The exact equality check means a request equal to the last one (for
        /// example 10 after 10) shows nothing, while any change or a reset marker shows the prompt.
        /// </summary>
        public void SetResistance( ref double resistance, ref double imax, ResistorType resistorType )
        {
            //Если сопротивление одинаковое, ничего не делаем.
            if( resistance == m_ActuallResistance ) return;

            // The value is stored only after the prompt, so the field holds the last resistance
            // the operator was asked to set.
            ShowInfo( Properties.Resources.M_LVResistanceDecadeSetResistance + " " + ConvertResistanceToString( resistance ) );

            //Запоминаем заданное сопротивление
            m_ActuallResistance = resistance;
        }

        /// <summary>
        /// Ручник не понимает понятие эталонности/прецезионности
        /// </summary>
        public void SetResistance( ref double resistance, ref double imax, WireType wireType )
        {
            // wireType is dropped and the call goes to the overload above with Precision, which
            // ignores the type as well, so both overloads prompt in the same way.
            SetResistance( ref resistance, ref imax, ResistorType.Precision );
        }

        /// <summary>
        /// Открепить выбранное сопротивление.
        /// </summary>
        public void UnsetResistance( )
        {
            //Если сопротивление уже открепленно
            if( m_ActuallResistance == Double.MaxValue )
                return;
            // Reached on the first call after construction, after a reset or after any
            // SetResistance. From then on, the Double.MaxValue marker keeps further unset calls
            // silent until a resistance is set again.
            ShowInfo( Properties.Resources.M_LVResistanceDecadeUnsetResistance );

            //Запоминаем заданное сопротивление
            m_ActuallResistance = Double.MaxValue;
        }
    }

    /// <summary>
    /// od-1-d6b-10 w
    /// </summary>
    [ComponentDataStoragePlace( "Manual\\OD-1-D6b" )]
    [ComponentDescription( "CID_OD1D6b10WLVResistanceDecadeController" )]
    [DeviceControllerOpenAccessTime( DeviceControllerOpenAccessTime.Manual )]
    public class OD1D6b10WDecadeController : ManualLVResistanceDecadeController, IUncertaintyOfMeasurement
    {
        /// <summary>
        /// Coarser at the bottom than DR6a16DecadeController: 0.5 % below 1 and 0.1 % below 10,
        /// then 0.05 % up to 100000 inclusive. Example: 0.5 sets range 1, error 0.5·0.5/100 =
        /// 0.0025 and resolution 0.1.
        /// </summary>
        public Devices.Measurements.UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, Measurments.Enums.MeasurementFunction measurementFunction)
        {
            double range;
            double error;
            double resolution;
            Devices.Measurements.UncertaintyOfMeasurementResult rv = new Devices.Measurements.UncertaintyOfMeasurementResult();
            error = double.NaN;
            resolution = double.NaN;
            range = double.NaN;
            if( measurementFunction == Telbetor.Devices.Measurments.Enums.MeasurementFunction.DCResistance )//ослабление - забота массива сопротивлений, а не прибора
            {
                (new Dictionary<Func<double, bool>, Action>()
                {
                    {x => x < (range = 1), () =>  { error = measurmentValue * 0.5/100; resolution = 0.1; } },
                    {x => x < (range = 10), () =>  { error = measurmentValue * 0.1/100; resolution = 1; } },
                    {x => x < (range = 100), () =>  { error = measurmentValue * 0.05/100; resolution = 10; } },
                    {x => x < (range = 1000), () =>  { error = measurmentValue * 0.05/100; resolution = 100; } },
                    {x => x < (range = 10000), () =>  { error = measurmentValue * 0.05/100; resolution = 1000; } },
                    {x => x <= (range = 100000), () =>  { error = measurmentValue * 0.05/100; resolution = 10000; } }
                }).First(sw => sw.Key( measurmentValue )).Value();
            }
            else
            {
                throw new NotImplementedException();
            }
            // The 0.0025 error from the example above gives about 0.001443.
            rv.SigmaWw = error/Math.Sqrt(3);
            rv.IntrinsicError = error;
            rv.ResolutionOnRange = resolution;
            rv.Range = range;
            return rv;
        }
    }

    /// <summary>
    /// od-1-d6b-a 1a
    /// </summary>
    [ComponentDataStoragePlace( "Manual\\OD-1-D6b-1A" )]
    [ComponentDescription( "CID_OD1D6b10Ohm1ALVResistanceDecadeController" )]
    [DeviceControllerOpenAccessTime( DeviceControllerOpenAccessTime.Manual )]
    public class OD1D6b10Ohm1ADecadeController : ManualLVResistanceDecadeController, IUncertaintyOfMeasurement
    {
        /// <summary>
        /// Uses the same table as OD1D6b10WDecadeController. For example, 5 skips the first entry
        /// and lands in range 10, with error 5·0.1/100 = 0.005 and resolution 1.
        /// </summary>
        public Devices.Measurements.UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, Measurments.Enums.MeasurementFunction measurementFunction)
        {
            double range;
            double error;
            double resolution;
            Devices.Measurements.UncertaintyOfMeasurementResult rv = new Devices.Measurements.UncertaintyOfMeasurementResult();
            error = double.NaN;
            resolution = double.NaN;
            range = double.NaN;
            if( measurementFunction == Telbetor.Devices.Measurments.Enums.MeasurementFunction.DCResistance )//ослабление - забота массива сопротивлений, а не прибора
            {
                (new Dictionary<Func<double, bool>, Action>()
                {
                    {x => x < (range = 1), () =>  { error = measurmentValue * 0.5/100; resolution = 0.1; } },
                    {x => x < (range = 10), () =>  { error = measurmentValue * 0.1/100; resolution = 1; } },
                    {x => x < (range = 100), () =>  { error = measurmentValue * 0.05/100; resolution = 10; } },
                    {x => x < (range = 1000), () =>  { error = measurmentValue * 0.05/100; resolution = 100; } },
                    {x => x < (range = 10000), () =>  { error = measurmentValue * 0.05/100; resolution = 1000; } },
                    {x => x <= (range = 100000), () =>  { error = measurmentValue * 0.05/100; resolution = 10000; } }
                }).First(sw => sw.Key( measurmentValue )).Value();
            }
            else
            {
                throw new NotImplementedException();
            }
            rv.SigmaWw = error/Math.Sqrt(3);
            rv.IntrinsicError = error;
            rv.ResolutionOnRange = resolution;
            rv.Range = range;
            return rv;
        }
    }

    /// <summary>
    /// od-1-d10-a
    /// </summary>
    [ComponentDataStoragePlace( "Manual\\OD1D10a" )]
    [ComponentDescription( "CID_OD1D10aLVResistanceDecadeController" )]
    [DeviceControllerOpenAccessTime( DeviceControllerOpenAccessTime.Manual )]
    public class OD1D10aDecadeController : ManualLVResistanceDecadeController, IUncertaintyOfMeasurement
    {
        /// <summary>
        /// The widest table here, starting with a 0.1 range at resolution 0.01 and reaching
        /// 100000000. The last two entries are both inclusive, so 10000000 stays in the 10000000
        /// range with error 1e7·0.01/100 = 1000 and resolution 1000000. By contrast, 50000000 moves
        /// to range 100000000, with error 25000 and resolution 10000000.
        /// </summary>
        public Devices.Measurements.UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, Measurments.Enums.MeasurementFunction measurementFunction)
        {
            double range;
            double error;
            double resolution;
            Devices.Measurements.UncertaintyOfMeasurementResult rv = new Devices.Measurements.UncertaintyOfMeasurementResult();
            error = double.NaN;
            resolution = double.NaN;
            range = double.NaN;
            if( measurementFunction == Telbetor.Devices.Measurments.Enums.MeasurementFunction.DCResistance )//ослабление - забота массива сопротивлений, а не прибора
            {
                (new Dictionary<Func<double, bool>, Action>()
                {
                    {x => x < (range = 0.1), () =>  { error = measurmentValue * 0.1/100; resolution = 0.01; } },
                    {x => x < (range = 1), () =>  { error = measurmentValue * 0.05/100; resolution = 0.1; } },
                    {x => x < (range = 10), () =>  { error = measurmentValue * 0.02/100; resolution = 1; } },
                    {x => x < (range = 100), () =>  { error = measurmentValue * 0.01/100; resolution = 10; } },
                    {x => x < (range = 1000), () =>  { error = measurmentValue * 0.01/100; resolution = 100; } },
                    {x => x < (range = 10000), () =>  { error = measurmentValue * 0.01/100; resolution = 1000; } },
                    {x => x < (range = 100000), () =>  { error = measurmentValue * 0.01/100; resolution = 10000;} },
                    {x => x < (range = 1000000), () =>  { error = measurmentValue * 0.01/100; resolution = 100000; } },
                    {x => x <= (range = 10000000), () =>  { error = measurmentValue * 0.01/100; resolution = 1000000; } }, 
                    {x => x <= (range = 100000000), () =>  { error = measurmentValue * 0.05/100; resolution = 10000000; } }
                }).First(sw => sw.Key( measurmentValue )).Value();
            }
            else
            {
                throw new NotImplementedException();
            }
            
            // The standard uncertainty again assumes a rectangular distribution, so the error of
            // 1000 above gives about 577.4.
            rv.SigmaWw = error/Math.Sqrt(3);
            rv.IntrinsicError = error;
            rv.ResolutionOnRange = resolution;
            rv.Range = range;
            return rv;
        }
    }

    /// <summary>
    /// od-1-e2
    /// </summary>
    [ComponentDataStoragePlace( "Manual\\OD-1-E2" )]
    [ComponentDescription( "CID_OD1E2LVResistanceDecadeController" )]
    [DeviceControllerOpenAccessTime( DeviceControllerOpenAccessTime.Manual )]
    public class OD1E2DecadeController : ManualLVResistanceDecadeController, IUncertaintyOfMeasurement
    {
        /// <summary>
        /// Same ranges, percentages and resolutions as DR6a16DecadeController. For example, 5 gives
        /// range 10, error 5·0.05/100 = 0.0025 and resolution 1.
        /// </summary>
        public Devices.Measurements.UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, Measurments.Enums.MeasurementFunction measurementFunction)
        {
            double range;
            double error;
            double resolution;
            Devices.Measurements.UncertaintyOfMeasurementResult rv = new Devices.Measurements.UncertaintyOfMeasurementResult();
            error = double.NaN;
            resolution = double.NaN;
            range = double.NaN;
            if( measurementFunction == Telbetor.Devices.Measurments.Enums.MeasurementFunction.DCResistance )//ослабление - забота массива сопротивлений, а не прибора
            {
                (new Dictionary<Func<double, bool>, Action>()
                {
                    {x => x < (range = 1), () =>  { error = measurmentValue * 0.1/100; resolution = 0.1; } },
                    {x => x < (range = 10), () =>  { error = measurmentValue * 0.05/100; resolution = 1; } },
                    {x => x < (range = 100), () =>  { error = measurmentValue * 0.05/100; resolution = 10; } },
                    {x => x < (range = 1000), () =>  { error = measurmentValue * 0.05/100; resolution = 100; } },
                    {x => x < (range = 10000), () =>  { error = measurmentValue * 0.05/100; resolution = 1000; } },
                    {x => x <= (range = 100000), () =>  { error = measurmentValue * 0.05/100; resolution = 10000; } }
                }).First(sw => sw.Key( measurmentValue )).Value();
            }
            else
            {
                throw new NotImplementedException();
            }
            rv.SigmaWw = error/Math.Sqrt(3);
            rv.IntrinsicError = error;
            rv.ResolutionOnRange = resolution;
            rv.Range = range;
            // Each call builds a new result object and rebuilds the table dictionary, so nothing
            // is kept between calls.
            return rv;
        }
    }
}
