/*
 * Builds a ConnectDevices event with value 0 and two string parameters, transmitter first and then
 * receiver, in that list order. The strings are stored as given; null or empty values are not
 * checked here.
 */
using Telbetor.Devices.ElvaLix.Containers;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class ConnectDevicesEventContainer : EventContainer
{
  public ConnectDevicesEventContainer(string transmitter, string reciever)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.ConnectDevices, 0), null, new List<Tuple<IdValueEventParameterEnum, object>>()
    {
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.PairingDeviceTransmitter, transmitter),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.PairingDeviceReciever, reciever)
    })
  {
  }
}
