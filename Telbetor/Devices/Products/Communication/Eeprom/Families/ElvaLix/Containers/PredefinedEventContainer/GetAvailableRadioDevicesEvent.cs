/*
 * Builds a GetAvailableRadioDevices event with value 0 and a one-entry parameter list that holds
 * the transmitter string under PairingDeviceTransmitter. The receiver parameter used by the
 * pairing containers is absent here.
 */
using Telbetor.Devices.ElvaLix.Containers;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class GetAvailableRadioDevicesEvent : EventContainer
{
  public GetAvailableRadioDevicesEvent(string transmitter)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.GetAvailableRadioDevices, 0), null, new List<Tuple<IdValueEventParameterEnum, object>>()
    {
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.PairingDeviceTransmitter, transmitter)
    })
  {
  }
}
