/*
 * A single call switches ramp mode on; the interface has no call to switch it off.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT;

public interface IGeneratorRamp
{
    void SetGeneratorRampOn();
}
