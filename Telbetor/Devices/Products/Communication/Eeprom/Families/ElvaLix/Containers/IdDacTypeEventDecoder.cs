/*
 * Maps the three DAC event types to the same-named DAC types; the AdjustmentSetDac event builders
 * read it and cast the result to byte.
 */
using Telbetor.Devices.ElvaLix.Containers;

using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

public static class IdDacTypeEventDecoder
{
    public static readonly Dictionary<IdDacTypeEventEnum, IdDacTypeEnum> KeyValuePairs =
        new Dictionary<IdDacTypeEventEnum, IdDacTypeEnum>()
        {
            { IdDacTypeEventEnum.DAC_GENERAL_PURPOSE, IdDacTypeEnum.DAC_GENERAL_PURPOSE },
            { IdDacTypeEventEnum.DAC_I, IdDacTypeEnum.DAC_I },
            { IdDacTypeEventEnum.DAC_U, IdDacTypeEnum.DAC_U },
        };
}
