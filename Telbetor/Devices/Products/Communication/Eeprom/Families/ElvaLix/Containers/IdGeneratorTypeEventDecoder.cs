/*
 * Maps generator event types to generator types and holds four pairs: NONE, RX, RCONT and RISO.
 * Indexing with any other key throws KeyNotFoundException; the AdjustmentSetGenerator event
 * builders cast the looked-up value to byte.
 */
using Telbetor.Devices.ElvaLix.Containers;

using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

public static class IdGeneratorTypeEventDecoder
{
    public static readonly Dictionary<IdGeneratorTypeEventEnum, IdGeneratorTypeEnum> KeyValuePairs =
        new Dictionary<IdGeneratorTypeEventEnum, IdGeneratorTypeEnum>()
        {
            { IdGeneratorTypeEventEnum.GENERATOR_NONE, IdGeneratorTypeEnum.GENERATOR_NONE },
            { IdGeneratorTypeEventEnum.GENERATOR_RX, IdGeneratorTypeEnum.GENERATOR_RX },
            { IdGeneratorTypeEventEnum.GENERATOR_RCONT, IdGeneratorTypeEnum.GENERATOR_RCONT },
            { IdGeneratorTypeEventEnum.GENERATOR_RISO, IdGeneratorTypeEnum.GENERATOR_RISO },
        };
}
