/*
 * Creates a StopMeasure event container for one radio device. The measure type argument is null,
 * and the transmitter name is the only parameter, under RadioDeviceName1.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer
{
    public class StopRadioDeviceEventContainer : EventContainer
    {
        public StopRadioDeviceEventContainer(string transmitter)
            : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.StopMeasure, 0),
            null, new List<Tuple<IdValueEventParameterEnum, object>>()
            {
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RadioDeviceName1, transmitter)
            })
        {

        }
    }
}
