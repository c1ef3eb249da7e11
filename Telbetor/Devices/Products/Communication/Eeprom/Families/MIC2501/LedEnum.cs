/*
 * Byte LED state codes. Each blinking code is its steady code plus 16 (LED_RISO_GREEN 2 becomes
 * 18). LED_CHARGING is 64 and LED_OFF is 255.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501;

/// <summary>
/// ID возможных состояния светоидов
/// </summary>
public enum LedEnum : byte
{
    LED_RCONT_RED = 0,
    LED_RCONT_GREEN = 1,
    /// <summary>
    /// RISO red is 3 and green is 2, the reverse of the RCONT pair's order.
    /// </summary>
    LED_RISO_RED = 3,
    LED_RISO_GREEN = 2,
    LED_MEMORY_RED = 4,
    LED_MEMORY_BLUE = 5,
    LED_VOLTMETER_GREEN = 6,
    LED_VOLTMETER_RED = 7,
    LED_RCONT_YELLOW = 8,
    LED_RISO_YELLOW = 10,

    LED_RCONT_RED_BLINK = 16,
    LED_RCONT_GREEN_BLINK = 17,
    LED_RISO_RED_BLINK = 19,
    LED_RISO_GREEN_BLINK = 18,
    LED_MEMORY_RED_BLINK = 20,
    LED_MEMORY_BLUE_BLINK = 21,
    LED_VOLTMETER_GREEN_BLINK = 22,
    LED_VOLTMETER_RED_BLINK = 23,
    LED_RCONT_YELLOW_BLINK = 24,
    LED_RISO_YELLOW_BLINK = 26,

    LED_CHARGING = 64,
    LED_OFF = 255
}
