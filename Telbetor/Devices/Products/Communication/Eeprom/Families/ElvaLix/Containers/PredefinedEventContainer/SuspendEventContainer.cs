/*
 * Creates a SuspendMeasure event container from the event tuple alone, whose value is null rather
 * than 0.
 */
using System;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer
{
    public class SuspendEventContainer : EventContainer
    {
        public SuspendEventContainer()
            : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.SuspendMeasure, null))
        {

        }
    }
}
