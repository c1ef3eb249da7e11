/*
 * Measurement board calls. They select the voltage range and the voltage or current channel by
 * range and track. They run voltage-current or resistance measurements that return result objects.
 * They set HV with optional trim, reset relays, set the RCONT generator state and read
 * supply-board temperature.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010;

public interface IMeasurements
{
        
    void SetMeasureVoltageRange(byte range);
    void SetMeasureVoltageChannel(byte range, byte track);
    void SetMeasureCurrentChannel(byte range, byte track);
    MakeMeasuresVoltageCurrentMeasurementResult MakeMeasuresVoltageCurrent();
    MakeMeasuresResistanceMeasurementResult MakeMeasuresResistance();
    void SetHV(ushort voltage, bool trim);
    void ResetRelays();
    void SetRcontGenerator(byte State);
    double GetTemperatureFromSupplyBoard();
}
