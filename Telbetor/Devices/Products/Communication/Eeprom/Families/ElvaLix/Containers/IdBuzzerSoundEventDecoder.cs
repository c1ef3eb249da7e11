/*
 * Provides a fixed lookup from each buzzer sound event value to the sound value of the same name.
 */
using Telbetor.Devices.ElvaLix.Containers;

using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

public static class IdBuzzerSoundEventDecoder
{
    /// <summary>
    /// Holds 15 one-to-one pairs, each key mapping to the member with the identical name in
    /// IdBuzzerSoundEnum. Indexing with a key not listed throws KeyNotFoundException, so a new
    /// event member also needs an entry here. The readonly modifier only fixes the reference:
    /// callers can still add, remove or replace entries in this shared dictionary, and every later
    /// lookup would see the change.
    /// </summary>
    public static readonly Dictionary<IdBuzzerSoundEventEnum, IdBuzzerSoundEnum> KeyValuePairs =
        new Dictionary<IdBuzzerSoundEventEnum, IdBuzzerSoundEnum>()
        {
            { IdBuzzerSoundEventEnum.BUZZER_DONOTHING, IdBuzzerSoundEnum.BUZZER_DONOTHING },
            { IdBuzzerSoundEventEnum.BUZZER_SHORT_BEEP, IdBuzzerSoundEnum.BUZZER_SHORT_BEEP },
            { IdBuzzerSoundEventEnum.BUZZER_MID_BEEP, IdBuzzerSoundEnum.BUZZER_MID_BEEP },
            { IdBuzzerSoundEventEnum.BUZZER_LONG_BEEP, IdBuzzerSoundEnum.BUZZER_LONG_BEEP },
            { IdBuzzerSoundEventEnum.BUZZER_SHORT, IdBuzzerSoundEnum.BUZZER_SHORT },
            { IdBuzzerSoundEventEnum.BUZZER_MID, IdBuzzerSoundEnum.BUZZER_MID },
            { IdBuzzerSoundEventEnum.BUZZER_LONG, IdBuzzerSoundEnum.BUZZER_LONG },
            { IdBuzzerSoundEventEnum.BUZZER_SHORT_SOUND, IdBuzzerSoundEnum.BUZZER_SHORT_SOUND },
            { IdBuzzerSoundEventEnum.BUZZER_MID_SOUND, IdBuzzerSoundEnum.BUZZER_MID_SOUND },
            { IdBuzzerSoundEventEnum.BUZZER_LONG_SOUND, IdBuzzerSoundEnum.BUZZER_LONG_SOUND },
            { IdBuzzerSoundEventEnum.BUZZER_CONTINUOUS_TONE, IdBuzzerSoundEnum.BUZZER_CONTINUOUS_TONE },
            { IdBuzzerSoundEventEnum.BUZZER_DUAL_UDET, IdBuzzerSoundEnum.BUZZER_DUAL_UDET },
            { IdBuzzerSoundEventEnum.BUZZER_DUAL_END, IdBuzzerSoundEnum.BUZZER_DUAL_END },
            { IdBuzzerSoundEventEnum.BUZZER_THREE_TONE, IdBuzzerSoundEnum.BUZZER_THREE_TONE },
            { IdBuzzerSoundEventEnum.BUZZER_SILENCE, IdBuzzerSoundEnum.BUZZER_SILENCE },
        };
}
