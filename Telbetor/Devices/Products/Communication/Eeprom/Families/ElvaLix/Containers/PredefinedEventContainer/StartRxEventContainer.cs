/*
 * Creates a StartMeasure event container for the Rx measure type with no parameter list; both
 * tuples carry the value 0.
 */
using System;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer
{
    public class StartRxEventContainer : EventContainer
    {
        public StartRxEventContainer()
            : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.StartMeasure, 0),
            new Tuple<IdValueMeasureTypeEnum, object>(IdValueMeasureTypeEnum.Rx, 0))
        {

        }
    }
}
