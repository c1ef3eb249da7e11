/*
 * Creates a StartMeasure event container for the RisoPvPn measure type with seven float
 * parameters. The first two reuse the RisoZVoltage and RisoZVoltageRange ids of the plain RisoZ
 * container. The rest carry the measurement time limits, the sample-to-sample ratio and two
 * average voltages, each under the id written beside it in the list. The list keeps constructor
 * argument order, and the event and measure type tuples carry the value 0.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer
{
    public class StartRisoPvCompensationEventContainer : EventContainer
    {
        public StartRisoPvCompensationEventContainer(float voltage, float voltageRange, float timeMin, float timeMax, float diffSampleToSampleRatio, float voltagePlusAvg,
            float voltageMinusAvg)
            : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.StartMeasure, 0),
            new Tuple<IdValueMeasureTypeEnum, object>(IdValueMeasureTypeEnum.RisoPvPn, 0),
            new List<Tuple<IdValueEventParameterEnum, object>>()
            {
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoZVoltage, voltage),
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoZVoltageRange, voltageRange),
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoPvPnVoltageMeasurementTimeMin, timeMin),
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoPvPnVoltageMeasurementTimeMax, timeMax),
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoPvPnVoltageDiffSampleToSampleRatio, diffSampleToSampleRatio),
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoPvPnMinusVoltageAvg, voltagePlusAvg),
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoPvPnPlusVoltageAvg, voltageMinusAvg)
            })
        {
        }
    }
}
