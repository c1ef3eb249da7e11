/*
 * Low-level tester calls. They set the two multiplexers and the output voltage, either as a raw
 * DAC value or in volts. They also measure by two byte parameters, optionally with a count, and
 * read or write internal memory by parameter name or address. The rest read an ADC channel and the
 * supply voltage.
 */
using Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2ObvoLix;

/// <summary>
/// ID функций интерфейса измерительного устройства MIC2 tester
/// </summary>
public interface IMIC2
{
    void SetGate(byte mux1, byte mux2);
    void SetVoltageDac(ushort value);
    void SetVoltageHv(float voltage);
    float Meas(byte param1, byte param2);
    float Meas(byte param1, byte param2, int count);
    void UpdateMemory();
    byte[] ReadMemory();
    float GetFromInternalMemory(string parameterName);
    void SetIntoInternalMemory(string parameterName, float paramaterValue);
    void SetIntoInternalMemory(ushort address, byte value);
    ushort ReadFromAdc(AdcChannels channel);
    double GetSupplyVoltage();
}
