/*
 * Creates a StartMeasure event container for the RisoPvPlus measure type with the same two
 * parameters as the RisoZ container: voltage as RisoZVoltage and voltageRange as
 * RisoZVoltageRange. The event and measure type tuples carry the value 0.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer
{
    public class StartRisoPvPlusEventContainer : EventContainer
    {
        public StartRisoPvPlusEventContainer(float voltage, float voltageRange)
            : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.StartMeasure, 0),
            new Tuple<IdValueMeasureTypeEnum, object>(IdValueMeasureTypeEnum.RisoPvPlus, 0),
            new List<Tuple<IdValueEventParameterEnum, object>>()
            {
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoZVoltage, voltage),
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoZVoltageRange, voltageRange)
            })
        {

        }
    }
}
