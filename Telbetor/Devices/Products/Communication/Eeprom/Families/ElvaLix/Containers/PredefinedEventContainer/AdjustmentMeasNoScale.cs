/*
 * Builds an event carrying ADJ_MEAS_NOSCALE with the caller's range byte as its value and no
 * parameters.
 */
using Telbetor.Devices.ElvaLix.Containers;

using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class AdjustmentMeasNoScale : EventContainer
{
    public AdjustmentMeasNoScale(byte range) :
        base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.ADJ_MEAS_NOSCALE, range), null, null)
    {

    }
}
