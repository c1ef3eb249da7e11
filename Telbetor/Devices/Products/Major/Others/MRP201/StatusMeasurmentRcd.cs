/*
 * Seven outcomes are numbered 0 to 6 in declaration order. ErrorMeasurmentSettings is 0, so an
 * unset value reads as that error.
 */
namespace Telbetor.Devices.Products.Major.Others.MRP201;

public enum StatusMeasurmentRcd
{
    ErrorMeasurmentSettings,
    ErrorNonVoltageBeforeStartMeasurment,
    ErrorMeasurmentTermistor,
    StatusRcdNotTrigerOrTriggerAfterMeasurment,
    StatusRcdTriggerDurringMeasurment,
    ErrorMeasurmentIncorectMainVaoltageOrRe,
    ErrorMeasurmentDamagedCurrentGenerator,
}
