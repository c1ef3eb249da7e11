/*
 * Range ids numbered from 1 in declaration order, so VOLTMETER_1200V is 1 and BATTERY is 16, and
 * no range has the value 0.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Enums
{
    public enum Ranges
    {
        VOLTMETER_1200V = 1,
        VOLTMETER_300V,
        VOLTMETER_20V,
        VOLTMETER_3V,
        AMMETER_200m,
        AMMETER_25m,
        AMMETER_2m,
        AMMETER_30u,
        RCONT,
        RX,
        ISC_OFFSET,
        ISC,
        CLAMP,
        DAC_270V,
        DAC_1100V,
        BATTERY
    }
}
