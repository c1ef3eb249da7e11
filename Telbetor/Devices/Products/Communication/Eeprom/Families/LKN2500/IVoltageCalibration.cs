/*
 * A prepare call plus float readings of voltage and of battery voltage in bits.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500;

public interface IVoltageCalibration
{
    void PrepareVoltageCalibration();

    float GetVoltageMeasurement();

    float GetBatteryVoltageBit();
}
