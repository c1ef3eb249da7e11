namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard.Enums;

/// <summary>
/// Перечисление диапазонов для измерение напряжения, тока и сопротивления через перечисление в управлении ФПЧС SWITCH_VOLTAGE_CURRENT
/// Диапазоны U_RCONT_0 и U_RCONT_1 не должны использоваться к ФПЧС SWITCH_VOLTAGE_CURRENT, как они вызываю параллельное
/// измерение тока и напряжения.
/// </summary>
public enum Ranges
{
    /// <summary>
    /// Voltage ranges take codes 0 to 3, inside 0 to 63 (UMax 0x3F).
    /// </summary>
    U_RCONT_0 = 0,
    U_RCONT_1 = 1,
    U_RISO_2 = 2,
    U_RISO_3 = 3,

    /// <summary>
    /// Current ranges take codes 64 and above, which means bit 6 is set.
    /// </summary>
    I_RISO_0 = 64,
    I_RISO_1 = 65,
    I_RISO_2 = 66,
    I_RISO_3 = 67,
    I_RISO_4 = 68,
    I_RISO_5 = 69,
    I_RISO_6 = 70,
    I_RISO_7 = 71,

    I_RCONT_0 = 72,
    I_RCONT_1 = 73,

    /// <summary>
    /// Each unfiltered code is the filtered code with bit 5 (0x20) added. For example, I_RISO_3 67
    /// (0x43) becomes 0x63, which is 99.
    /// </summary>
    I_RISO_UNFLT_0 = 0x60,
    I_RISO_UNFLT_1 = 0x61,
    I_RISO_UNFLT_2 = 0x62,
    I_RISO_UNFLT_3 = 0x63,
    I_RISO_UNFLT_4 = 0x64,
    I_RISO_UNFLT_5 = 0x65,
    I_RISO_UNFLT_6 = 0x66,
    I_RISO_UNFLT_7 = 0x67,

    I_RCONT_UNFLT_0 = 0x68,
    I_RCONT_UNFLT_1 = 0x69
}
