/*
 * Creates a StartMeasure event container for the SelectivityPowerPath measure type. Its three
 * float parameters are the start voltage, stop voltage and voltage delta, stored under the
 * matching SelectivityPowerPath ids in that order. The event and measure type tuples carry the
 * value 0.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer
{
    public class StartSPDEventContainer : EventContainer
    {
        public StartSPDEventContainer(float voltageStart, float voltageStop, float voltageDelta)
            : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.StartMeasure, 0),
            new Tuple<IdValueMeasureTypeEnum, object>(IdValueMeasureTypeEnum.SelectivityPowerPath, 0),
            new List<Tuple<IdValueEventParameterEnum, object>>()
            {
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.SelectivityPowerPathVoltageStart, voltageStart),
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.SelectivityPowerPathVoltageStop, voltageStop),
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.SelectivityPowerPathVoltageDelta, voltageDelta)
            })
        {

        }
    }
}
