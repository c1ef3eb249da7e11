namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard.Enums;

/// <summary>
/// ID таблицы кнопок пульта
/// </summary>
public enum KeysId
{
    STOP = 0
}
