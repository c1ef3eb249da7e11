/*
 * Values 0 to 13 match IdBuzzerSoundEnum, but silence is 14. A plain numeric cast of silence
 * between the two enums gives an undefined value.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

public enum IdBuzzerSoundEventEnum
{
    BUZZER_DONOTHING = 0,
    BUZZER_SHORT_BEEP = 1,
    BUZZER_MID_BEEP = 2,
    BUZZER_LONG_BEEP = 3,
    BUZZER_SHORT = 4,
    BUZZER_MID = 5,
    BUZZER_LONG = 6,
    BUZZER_SHORT_SOUND = 7,
    BUZZER_MID_SOUND = 8,
    BUZZER_LONG_SOUND = 9,
    BUZZER_CONTINUOUS_TONE = 10,
    BUZZER_DUAL_UDET = 11,
    BUZZER_DUAL_END = 12,
    BUZZER_THREE_TONE = 13,
    BUZZER_SILENCE = 14
}
