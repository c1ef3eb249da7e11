/*
 * Builds an event carrying ADJ_SET_IO_CHECK with the caller's state byte as value and no
 * parameters.
 */
using Telbetor.Devices.ElvaLix.Containers;

using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class AdjustmentSetIoCheck : EventContainer
{
    public AdjustmentSetIoCheck(byte idState) :
        base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.ADJ_SET_IO_CHECK, idState),
        null,
        null)
    {

    }
}
