/*
 * Creates a StartMeasure event container for the RisoZ measure type. The two constructor arguments
 * go into the parameter list as RisoZVoltage and RisoZVoltageRange, in that order, boxed as float.
 * The event and measure type tuples carry the value 0.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer
{
    public class StartRisoEventContainer : EventContainer
    {
        public StartRisoEventContainer(float voltage, float voltageRange)
            : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.StartMeasure, 0),
            new Tuple<IdValueMeasureTypeEnum, object>(IdValueMeasureTypeEnum.RisoZ, 0),
            new List<Tuple<IdValueEventParameterEnum, object>>()
            {
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoZVoltage, voltage),
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoZVoltageRange, voltageRange)
            })
        {

        }
    }
}
