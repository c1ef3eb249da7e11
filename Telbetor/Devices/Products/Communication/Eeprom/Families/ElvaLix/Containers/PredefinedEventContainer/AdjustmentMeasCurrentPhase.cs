/*
 * Builds an event carrying ADJ_MEAS_CURRENT_PHASE with value 0 and no parameters for the
 * EventContainer base.
 */
using Telbetor.Devices.ElvaLix.Containers;

using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class AdjustmentMeasCurrentPhase : EventContainer
{
    public AdjustmentMeasCurrentPhase() : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.ADJ_MEAS_CURRENT_PHASE, 0), null, null)
    {

    }
}
