/*
 * Builds an event carrying ADJ_ENTER_ADJ_MODE with value 0 and no parameters for the
 * EventContainer base.
 */
using Telbetor.Devices.ElvaLix.Containers;

using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class AdjustmentModeEventContainer : EventContainer
{
    public AdjustmentModeEventContainer() :
        base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.ADJ_ENTER_ADJ_MODE, 0), null, null)
    {

    }
}
