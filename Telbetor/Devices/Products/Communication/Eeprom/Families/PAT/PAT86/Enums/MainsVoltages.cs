/*
 * Nominal mains voltages numbered implicitly 0 to 4, Un110V to Un240V.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

public enum MainsVoltages
{
    Un110V,
    Un120V,
    Un220V,
    Un230V,
    Un240V,
}
