/*
 * Implicit values 0 to 3: voltage, current, then both debug sample kinds.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

public enum HarmonicsType
{
    Voltage,
    Current,
    VoltageSamplesDebug,
    CurrentSamplesDebug,    
}
