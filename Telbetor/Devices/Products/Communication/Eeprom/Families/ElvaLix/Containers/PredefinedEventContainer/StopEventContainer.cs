/*
 * Creates a StopMeasure event container from the event tuple alone, whose value is 0, passing no
 * measure type or parameters.
 */
using System;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer
{
    public class StopEventContainer : EventContainer
    {
        public StopEventContainer()
            : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.StopMeasure, 0))
        {

        }
    }
}
