namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;

/// <summary>
/// Which block of debug service data the charger/USB board is asked for.
/// </summary>
public enum DebugServiceTypeOfData
{
    DataTypeChargeController,
    DataTypeSmartBattery
}
