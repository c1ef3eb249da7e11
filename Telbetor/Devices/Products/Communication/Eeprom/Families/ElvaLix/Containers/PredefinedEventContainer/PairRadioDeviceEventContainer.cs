/*
 * Builds a PairRadioDevice event with value 0 and two string parameters, PairingDeviceTransmitter
 * then PairingDeviceReciever. This list matches the connect and disconnect containers, so only the
 * event id tells them apart.
 */
using Telbetor.Devices.ElvaLix.Containers;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class PairRadioDeviceEventContainer : EventContainer
{
  public PairRadioDeviceEventContainer(string transmitter, string reciever)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.PairRadioDevice, 0), null, new List<Tuple<IdValueEventParameterEnum, object>>()
    {
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.PairingDeviceTransmitter, transmitter),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.PairingDeviceReciever, reciever)
    })
  {
  }
}
