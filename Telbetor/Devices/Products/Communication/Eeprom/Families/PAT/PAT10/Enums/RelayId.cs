/*
 * Relay identifiers numbered from 0 by position, so REL_K_1 is 3 and REL_K_RCD is 13.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums
{
    /// <summary>
    /// Реле
    /// </summary>
    public enum RelayId : int
    {
        REL_K_LN,
        REL_K_PE,
        REL_K_LNC,
        REL_K_1,
        REL_K_2,
        REL_K_3,
        REL_K_4,
        REL_K_5,
        REL_K_6,
        REL_K_ISO,
        REL_K_IT,
        REL_K_IEC,
        REL_K_RPE,
        REL_K_RCD
    }
}
