/*
 * Internal contract adding, on top of ICheckMeasure, a triggered I-U measurement that takes a
 * setup byte and a minimum time, and a fuse-burn time reading.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard;

internal interface ICheckTriggerIUMeasure : ICheckMeasure
{
    IUTriggerResult CheckTriggerIUMeasure(byte triggerSetup, float measureTimeMin);
    float CheckFuseBurnTimeMesaure();
}
