/*
 * Maps a measured value of an FT01 flash-test board to a display range. Static, read-only tables
 * of DeciPatRanges cover each quantity. Each of the two public methods picks a table from the
 * value's IdValueEnum and passes that table and the value to DeciPatRanges.GetDeciPatRanges.
 * Ft01MeasRanges serves measurement values and Ft01PreMeasRanges serves pre-measurement values.
 * Both return a default DeciPatRanges for NaN or for an id they do not handle.
 */
using DeciPatRanges = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.DeciPatRanges;
using IdValueEnum = Telbetor.Devices.ElvaLix.Containers.IdValueEnum;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.IStatus;
using Enums = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

public static class FT01Ranges
{
    /// <summary>
    /// The voltage tables split at 1999: the lower entry has no prefix and a third argument of 0,
    /// the upper one kilo and -2; 1999.0 is the upper bound of one entry and the lower bound of the
    /// next.
    /// </summary>
    private static readonly DeciPatRanges[] _voltageAcRanges =
    {
        new(0.0, 1999.0, 0, Enums.DeciPatPrefix.none, Enums.DeciPatUnit.VoltAc),
        new(1999.0 , 5990.0, -2, Enums.DeciPatPrefix.kilo, Enums.DeciPatUnit.VoltAc)
    };

    private static readonly DeciPatRanges[] _voltageDcRanges =
    {
        new(0.0, 1999.0, 0, Enums.DeciPatPrefix.none, Enums.DeciPatUnit.VoltDc),
        new(1999.0 , 5990.0, -2, Enums.DeciPatPrefix.kilo, Enums.DeciPatUnit.VoltDc)
    };

    private static readonly DeciPatRanges[] _uisoRanges =
    {
        new(0.0, 1999.0, 0, Enums.DeciPatPrefix.none, Enums.DeciPatUnit.Volt),
        new(1999.0 , 5990.0, -2, Enums.DeciPatPrefix.kilo, Enums.DeciPatUnit.Volt)
    };
    
    /// <summary>
    /// One entry only, covering the span 90 to 265.
    /// </summary>
    private static readonly DeciPatRanges[] _voltageSupplyRanges =
    {
        new(90.0 , 265.0, 0, Enums.DeciPatPrefix.none, Enums.DeciPatUnit.VoltAc)
    };

    /// <summary>
    /// Unlike _ihvRanges, this table starts below zero at -0.1, so negative Ic readings lie inside
    /// its span.
    /// </summary>
    private static readonly DeciPatRanges[] _IcRanges =
    {
        new(-0.1, 0.1, -1, Enums.DeciPatPrefix.mili, Enums.DeciPatUnit.Ampere)
    };
            
    private static readonly DeciPatRanges[] _ihvRanges =
    {
        new(0.0, 0.1, -1, Enums.DeciPatPrefix.mili, Enums.DeciPatUnit.Ampere)
    };

    public static DeciPatRanges Ft01MeasRanges(IdValueEnum idValue, float value, bool isAc = false)
    {
        // NaN is checked before the id, so a NaN value gets the default range for any id.
        if (float.IsNaN(value))
        {
            return new DeciPatRanges();
        }
        
        DeciPatRanges[] dpr;
        switch (idValue)
        {
            // In measurement, all three Us1 ids, the ramp one included, use the Uiso table rather
            // than the AC or DC voltage tables.
            case IdValueEnum.VTestUs1:
            case IdValueEnum.VTestUs1Fast:
            case IdValueEnum.VTestUs1Ramp:
                dpr = _uisoRanges;
                break;
                        
            case IdValueEnum.VTestUsup:
            case IdValueEnum.VTestUsupApi:
                dpr = _voltageSupplyRanges;
                break;
                        
            case IdValueEnum.VTestIh:
            case IdValueEnum.VTestIhLimitExtern:
            case IdValueEnum.VTestIhFast:
            case IdValueEnum.VTestIhFastApi:
            case IdValueEnum.VTestIhRamp:
            case IdValueEnum.VTestIhRampApi:
                dpr = _ihvRanges;
                break;
                        
            case IdValueEnum.VTestIc:
                dpr = _IcRanges;
                break;
            
            // Any id not listed returns a default DeciPatRanges without consulting a table.
            default:
                return new DeciPatRanges();
        }
                    
        return DeciPatRanges.GetDeciPatRanges(dpr, value);
    }
    public static DeciPatRanges Ft01PreMeasRanges(IdValueEnum idValue, float value, bool isAc = false)
    {
        if (float.IsNaN(value))
        {
            return new DeciPatRanges();
        }
        
        DeciPatRanges[] dpr;        
        switch (idValue)
        {
            case IdValueEnum.VTestUs1:
            case IdValueEnum.VTestUs1Fast:
            {
                // Pre-measurement of Us1 picks the AC or DC table by isAc; VTestUs1Ramp has no
                // case in this method and so gets the default range.
                dpr = isAc ? _voltageAcRanges : _voltageDcRanges;
                break;
            }                                                    
            case IdValueEnum.VTestUsup:
            case IdValueEnum.VTestUsupApi:
                dpr = _voltageSupplyRanges;
                break;
            
            default:
                return new();
        }
        
        return DeciPatRanges.GetDeciPatRanges(dpr, value);
    }
}
