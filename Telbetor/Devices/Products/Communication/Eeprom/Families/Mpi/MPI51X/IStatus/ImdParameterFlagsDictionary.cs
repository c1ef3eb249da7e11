/*
 * Converts an insulation reading into a set of measurement flag bits through a lookup table that
 * the static constructor builds once. Resistances in ohms are used as given, while currents in
 * amperes are first turned into a resistance as 400 divided by the current. GetFlags rounds the
 * result down to a multiple of 5000 and looks it up, returning 0 for any key the table lacks.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.IStatus;

public static class ImdParameterFlagsDictionary
{
    private const double _imdUpperLimit = 635000;
    private const double _imdStep = 5000;
    private const double _imdMaxValue = 640000;

    private static readonly Dictionary<double, ulong> _imdDictionary;
    
    /// <summary>
    /// Each binary-weighted step adds up to exactly 635000, so every multiple of 5000 up to that
    /// limit can be built from these steps.
    /// </summary>
    private static readonly (double, ulong)[] _baseValues =
    [
        (_imdStep, (ulong) MeasureFlagsType.Imd5kR1),
        (10000, (ulong) MeasureFlagsType.Imd10k),
        (20000, (ulong) MeasureFlagsType.Imd20k),
        (40000, (ulong) MeasureFlagsType.Imd40k),
        (80000, (ulong) MeasureFlagsType.Imd80k),
        (160000, (ulong) MeasureFlagsType.Imd160k),
        (320000, (ulong) MeasureFlagsType.Imd320k)
    ];

    static ImdParameterFlagsDictionary()
    {
        _imdDictionary = new Dictionary<double, ulong>();

        for (var key = _imdStep; key <= _imdUpperLimit; key += _imdStep)
        {
            ulong value = 0;
            var currentKey = key;

            // Greedy decomposition from the largest threshold down, e.g. 15000 skips everything
            // above 10000, takes Imd10k leaving 5000, then takes Imd5kR1.
            foreach (var (threshold, flag) in _baseValues.OrderByDescending(x => x.Item1))
            {
                if (currentKey >= threshold)
                {
                    value |= flag;
                    currentKey -= threshold;
                }
            }

            _imdDictionary[key] = value;
        }
        
        // 640000 is one step past the sum of the base values, so it sets every flag including
        // Imd5kR2, which no base value uses.
        ulong value640000 = (ulong)(MeasureFlagsType.Imd5kR1 | MeasureFlagsType.Imd5kR2 | MeasureFlagsType.Imd10k | MeasureFlagsType.Imd20k |
                                          MeasureFlagsType.Imd40k | MeasureFlagsType.Imd80k | MeasureFlagsType.Imd160k | MeasureFlagsType.Imd320k);
        
        _imdDictionary[_imdMaxValue] = value640000;
    }

    public static ulong GetFlags(double value, DeciPatUnit deciPatUnit)
    {
        var key = 0.0;
        key = deciPatUnit switch
        {
            DeciPatUnit.Ampere => double.IsInfinity(value) ? value : Math.Floor(400 / value / _imdStep) * _imdStep,
            DeciPatUnit.Ohm => double.IsInfinity(value) ? value : Math.Floor(value / _imdStep) * _imdStep,
            _ => 0
        };

        // Values under 5000 floor to 0, and values of 645000 or more, infinities and negatives are
        // not keys, so all of them yield 0.
        return _imdDictionary.TryGetValue(key, out var result) ? result : 0;
    }
}
