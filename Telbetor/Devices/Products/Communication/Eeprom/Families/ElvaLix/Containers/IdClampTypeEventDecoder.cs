/*
 * Maps clamp type event values to clamp type values; it holds a single pair, C_PV to C_PV.
 */
using Telbetor.Devices.ElvaLix.Containers;

using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

public static class IdClampTypeEventDecoder
{
    public static readonly Dictionary<IdClampTypeEventEnum, IdClampTypeEnum> KeyValuePairs =
        new Dictionary<IdClampTypeEventEnum, IdClampTypeEnum>()
        {
            { IdClampTypeEventEnum.C_PV, IdClampTypeEnum.C_PV },
        };
}
