/*
 * Builds a RadioDeviceSampleRange event with value 0 and three parameters in fixed order:
 * transmitter, range start and range end.
 */
using Telbetor.Devices.ElvaLix.Containers;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class GetSamplesRangeRadioDeviceEventContainer : EventContainer
{
  /// <summary>
  /// Both dates arrive and are stored as strings, unparsed. Neither their format nor whether start
  /// comes before end is checked here.
  /// </summary>
  public GetSamplesRangeRadioDeviceEventContainer(
    string transmitter,
    string startDate,
    string endDate)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.RadioDeviceSampleRange, 0), null, new List<Tuple<IdValueEventParameterEnum, object>>()
    {
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.PairingDeviceTransmitter, transmitter),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RadioDeviceSampleRangeDateStart, startDate),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.RadioDeviceSampleRangeDateEnd, endDate)
    })
  {
  }
}
