/*
 * Builds a BuzzerOn event. Its value is not the enum itself but the entry found for the chosen
 * sound in IdBuzzerSoundEventDecoder.KeyValuePairs, cast to byte.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class BuzzerOnEventContainer : EventContainer
{
  public BuzzerOnEventContainer(IdBuzzerSoundEventEnum sound)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.BuzzerOn, (byte) IdBuzzerSoundEventDecoder.KeyValuePairs[sound]), null, null)
  {
  }
}
