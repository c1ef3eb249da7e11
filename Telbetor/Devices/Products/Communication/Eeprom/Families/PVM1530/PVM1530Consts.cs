/*
 * Device names, in a two-entry array, that identify PVM1530-family meters.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530;

public static class PVM1530Consts
{
    public static readonly string[] PvmMeterDeviceNames = { "PVM1530", "PVM15xx" };
}
