namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa.Enums;

/// <summary>
/// Режим работы приёмника
/// </summary>
public enum P2PRXMode
{
    /// <summary>
    /// 0x0000 - BOJ без тайм-аута
    /// </summary>
    Timeout_Non = 0,

    /// <summary>
    /// 0x03E8 -> 1 с - BOJ с таймаутом в 1 секунду
    /// </summary>
    Timeout_1s = 1000,

    /// <summary>
    /// 0x0BB8 -> 3 с - BOJ с таймаутом в 3 секунды
    /// </summary>
    Timeout_3s = 3000,

    /// <summary>
    /// 0x1388 -> 5 с - BOJ с таймаутом в 5 секунд
    /// </summary>
    Timeout_5s = 5000,

    /// <summary>
    /// 0x2710 -> 10 с - BOJ с таймаутом в 10 секунд
    /// </summary>
    Timeout_10s = 10000,

    /// <summary>
    /// 0xFFFE - Непрерывный прием без тайм-аута (бесконечный цикл)
    /// </summary>
    Timeout_Continous = 65534,

    /// <summary>
    /// 0xFFFF - режим непрерывного приёма с включением радиомодуля в спящий режим,
    /// таймаут зависит от ширины канала приёма (не работает при Bandwidth > 125)
    /// </summary>
    Timeout_Continous_Save_Power = 65535
}
