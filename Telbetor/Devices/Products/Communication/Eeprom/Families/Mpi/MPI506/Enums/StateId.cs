using System.ComponentModel;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums;

public enum StateId
{
    /// <summary>
    /// The values are positions from 0 in declaration order; saved and transmitted ids depend on
    /// this order.
    /// </summary>
    ADAPTER_LED, // биты UIB и CBA биты аккумулятора
    IS_ON_OFF, // текущее состояние
    AC_EN, // разблокировка управления ключами плат CO2 - CO5 (управление)
    U_7V_EN, // активация питания + 7V и реле К12..К16
    U_12V_EN, // активация питания 12V
    RISO_EN, // активация питания для RISO
    BUZZER_EN, // активация зумера
    BAT_CHANGE_CLR, // очистить флаг авторазрешения на замену батареи (сохраняемый)
    BM_RESET, // сброс BM
    BM_EAN, // режим ЭАН - вход UART1 ?
    BM_P2_4, // код адаптера
    BM_P2_0, // код адаптера
    BACKLIGHT_EN, // вкл/выкл подсветки
    BACKLIGHT_LEVEL_EN, // режим подсветки
    UART_BM_SEL, // соединение УАРТ к BM
    BM_IDN1, // идентификатор 1
    BM_IDN2, // идентификатор 2
    TFLAG, // тестовый флаг для выполнения самодиагностики и естественного мониторинга
    RISO_DISCHARGE, // разряд UIso
    BAT_CHANGE, // флаг авторазрешения на замену батареи (сохраняемый)
    MUX2_A,
    MUX2_B,
    MUX3_A,
    MUX3_B,
    MUX3_C,
    MUX4_A,
    MUX4_B,

    /// <summary>
    /// This Description applies only to MUX1_PE, although the text covers the group of three MUX1
    /// signals that follows.
    /// </summary>
    [Description("Сигналы на плату коммутации. 1 - подключено.")]
    MUX1_PE,
    MUX1_N,
    MUX1_L,

    ISO_I_A,
    ISO_I_B, // установленный ток изоляции бит l двоичного кода
    RISO_GEN_RANGE,
    RCD_A,
    /// <summary>
    /// Together, RCD_A and RCD_B form a binary code for the selected RCD test current.
    /// </summary>
    RCD_B, // установленный ток УЗО бит l двоичного кода. Токи: 2.5, 15, 30, 100, 300, 500 мА
    RNG_A,
    RNG_B,
    RNG_C, // поддиапазоны
    Z_ZW2, // цепочка Zw=2 Ом
    BUZZER_SOUND, // генератор сигналов
    RCD_BLOK
}
