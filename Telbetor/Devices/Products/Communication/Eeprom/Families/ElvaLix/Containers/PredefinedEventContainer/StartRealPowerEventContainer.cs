/*
 * Creates a StartMeasure event container for the RealPower measure type with no parameter list,
 * passing 0 as the value of both the event tuple and the measure type tuple.
 */
using System;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer
{
    public class StartRealPowerEventContainer : EventContainer
    {
        public StartRealPowerEventContainer()
            : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.StartMeasure, 0),
            new Tuple<IdValueMeasureTypeEnum, object>(IdValueMeasureTypeEnum.RealPower, 0))
        {

        }
    }
}
