/*
 * Channel selectors numbered from 0 in declaration order, with DEFAULT as 0.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Enums
{
    public enum Channel
    {
        DEFAULT,
        RISO_VOLTMETER,
        RCONT_VOLTMETER,
        UISO_100V,
        RCONT_200m,
        RCONT_AUTO,
        ISC_OFFSET,
        ISC_SHORTCIRCUIT
    }
}
