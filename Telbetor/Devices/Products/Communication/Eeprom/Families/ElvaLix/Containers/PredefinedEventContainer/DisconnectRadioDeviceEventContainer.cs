/*
 * Builds a DisconnectRadioDevice event with value 0 and the same two-entry parameter list as the
 * connect and pair containers. PairingDeviceTransmitter comes first, then PairingDeviceReciever,
 * and each holds the caller's string as given.
 */
using Telbetor.Devices.ElvaLix.Containers;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class DisconnectRadioDeviceEventContainer : EventContainer
{
  public DisconnectRadioDeviceEventContainer(string transmitter, string reciever)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.DisconnectRadioDevice, 0), null, new List<Tuple<IdValueEventParameterEnum, object>>()
    {
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.PairingDeviceTransmitter, transmitter),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.PairingDeviceReciever, reciever)
    })
  {
  }
}
