/*
 * Measurement calls. They choose the measure type and auto-range type, start a measurement in a
 * given mode and stop it. Results come back as resistance, voltage, current or capacity floats.
 * Capacity mode takes an on/off flag, and one call exchanges an IO byte.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2ObvoLix;

/// <summary>
/// ID функций интерфейса измерительного устройства MIC2 tester
/// </summary>
public interface IMIC2Measure
{
    public void SetMeasureType(MeasureType measureType);
    public void StartMeasure(MeasureMode measureMode);
    public void StopMeasure();
    public void SetAutoRangeType(AutoRangeType autoRangeType);
    public float ReadResistance();
    public float ReadVoltage();
    public float ReadCurrent();
    public float ReadCapacity();
    public void SetCapacityMode(bool onOff);
    public byte ReadWriteIO(byte param);
}
