namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

/// <summary>
/// Enumeration specifying state IDs for the PAT85 and PAT86
/// </summary>
public enum StateId
{
    /// <summary>
    /// The indices run 0 to 11 with no gaps.
    /// </summary>
    R25A_SUP_EN     = 0,   // Разрешение 25А
    GEN_EN          = 1,   // Разрешение генератора +- 42В
    TRMS_EN         = 2,   // Разрешение подсчета TRMS
    RMS_FILT        = 3,   // Изменение фильтра TRMS

    /// <summary>
    /// CHARGE_EN must be cleared in scenarios. Otherwise, changing the operating mode after a start
    /// trips the protections.
    /// </summary>
    CHARGE_EN       = 4,   // Разрешение зарядки (его обязательно надо сбросить в сценариях, иначе при смене режима работы после старта, будет рваться защиты)
    F_CHARGE        = 5,   // Разрешение быстрой зарядки
    ISO_DISCH       = 6,   // Разрешение разряда «шины»
    LED_R           = 7,   // Управление красным светодиодом
    LED_G           = 8,   // Управление зеленым светодиодом
    R25A_EN         = 9,   // Управление каналом 25А

    RISO_I2MA       = 10,  // Режим 2мА, для измерения дополнительного тока для RISO
    IS_AC_PRSNT     = 11,  // Замыкание PP на Pg

}
