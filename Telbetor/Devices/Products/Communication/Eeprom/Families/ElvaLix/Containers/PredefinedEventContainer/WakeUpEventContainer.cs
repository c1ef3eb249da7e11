/*
 * Creates an event container whose event id is SilentMode with a null value, passing no measure
 * type or parameters.
 */
using System;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer
{
    public class WakeUpEventContainer : EventContainer
    {
        public WakeUpEventContainer()
            : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.SilentMode, null))
        {

        }
    }
}
