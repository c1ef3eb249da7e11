/*
 * Creates an UnpairRadioDevice event container with a null measure type and two string parameters:
 * the transmitter name as RadioDeviceName1 and the receiver name as RadioDeviceName2, in that
 * order. The event tuple value is 0.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer
{
    public class UnpairRadioDeviceEventContainer : EventContainer
    {
        public UnpairRadioDeviceEventContainer(string transmitter, string reciever)
            : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.UnpairRadioDevice, 0),
            null, new List<Tuple<IdValueEventParameterEnum, object>>()
            {
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RadioDeviceName1, transmitter),
                new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RadioDeviceName2, reciever)
            })
        {

        }
    }
}
