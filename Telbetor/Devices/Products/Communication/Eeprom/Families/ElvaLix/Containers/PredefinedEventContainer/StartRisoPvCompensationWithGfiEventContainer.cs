/*
 * Creates a StartMeasure event container for the RisoPvPnWithGfi measure type. Its first seven
 * parameters match the RisoPvPn compensation container entry for entry. Two more follow:
 * pvModuleMinRiso as RisoPvAlarmResist and pvModuleSeriesCount as RisoPvSeriesCellCount. All nine
 * values are floats kept in constructor argument order, and the event and measure type tuples
 * carry the value 0.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer
{
    public class StartRisoPvCompensationWithGfiEventContainer : EventContainer
    {
        /// <summary>
        /// The series count is taken as a float like the other values, so a caller passing an
        /// integer count has it converted implicitly.
        /// </summary>
        public StartRisoPvCompensationWithGfiEventContainer(float voltage, float voltageRange, float timeMin, float timeMax, float diffSampleToSampleRatio, 
            float voltagePlusAvg, float voltageMinusAvg,float pvModuleMinRiso,float pvModuleSeriesCount)
            : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.StartMeasure, 0),
            new Tuple<IdValueMeasureTypeEnum, object>(IdValueMeasureTypeEnum.RisoPvPnWithGfi, 0),
            new List<Tuple<IdValueEventParameterEnum, object>>()
            {
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoZVoltage, voltage),
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoZVoltageRange, voltageRange),
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoPvPnVoltageMeasurementTimeMin, timeMin),
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoPvPnVoltageMeasurementTimeMax, timeMax),
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoPvPnVoltageDiffSampleToSampleRatio, diffSampleToSampleRatio),
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoPvPnMinusVoltageAvg, voltagePlusAvg),
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoPvPnPlusVoltageAvg, voltageMinusAvg),
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoPvAlarmResist, pvModuleMinRiso),
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RisoPvSeriesCellCount, pvModuleSeriesCount),
            })
        {
        }
    }
}
