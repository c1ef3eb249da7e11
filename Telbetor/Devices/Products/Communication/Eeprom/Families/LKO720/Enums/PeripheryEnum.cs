/*
 * Peripheral commands for AudiovisualSystemTest. The high nibble picks the group (0x1 backlight,
 * 0x2 torch, 0x3 audio), the low nibble picks the level or sound, and 0x00 is ALL_OFF.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKO720.Enums;

public enum PeripheryEnum : byte
{
    ALL_OFF = 0x00,

    LCD_BACKLIGHT_OFF = 0x10,
    LCD_BACKLIGHT_LEVEL_1 = 0x11,
    LCD_BACKLIGHT_LEVEL_2 = 0x12,

    TORCH_OFF = 0x20,
    TORCH_LEVEL_1 = 0x21,
    TORCH_LEVEL_2 = 0x22,
    TORCH_LEVEL_3 = 0x23,
    TORCH_POWER = 0x24,

    AUDIO_MELODY_1 = 0x31,
    AUDIO_BUTTON_PRESS = 0x32,
    AUDIO_ACCESSORY_CONNECTED = 0x33
}
