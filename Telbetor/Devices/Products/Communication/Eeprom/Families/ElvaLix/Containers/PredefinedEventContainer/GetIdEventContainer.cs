/*
 * Builds a GetWirelessDeviceId event with value 0 and a single PairingDeviceReciever parameter
 * that carries the receiver string. Unlike the pairing containers, it adds no transmitter entry.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class GetIdEventContainer : EventContainer
{
  public GetIdEventContainer(string reciever)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.GetWirelessDeviceId, 0), null, new List<Tuple<IdValueEventParameterEnum, object>>()
    {
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.PairingDeviceReciever, reciever)
    })
  {
  }
}
