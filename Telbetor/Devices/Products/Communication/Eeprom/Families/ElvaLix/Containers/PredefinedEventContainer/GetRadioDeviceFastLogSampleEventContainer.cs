/*
 * Builds a RadioDeviceFastLogSample event with value 0 and two parameters. The transmitter string
 * goes under PairingDeviceTransmitter and the address under RadioDeviceFastLogAdress. The address
 * is boxed as a ushort, so it stays within 0 to 65535.
 */
using Telbetor.Devices.ElvaLix.Containers;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class GetRadioDeviceFastLogSampleEventContainer : EventContainer
{
  public GetRadioDeviceFastLogSampleEventContainer(string transmitter, ushort adress)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.RadioDeviceFastLogSample, 0), null, new List<Tuple<IdValueEventParameterEnum, object>>()
    {
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.PairingDeviceTransmitter, transmitter),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RadioDeviceFastLogAdress, adress)
    })
  {
  }
}
