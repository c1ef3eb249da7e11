/*
 * Builds a SetComparatorThreshold event with value 0. The threshold float travels as the single
 * parameter, whose id has the same SetComparatorThreshold name as the event id.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class SetComparatorThreshold : EventContainer
{
  public SetComparatorThreshold(float thresholdValue)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.SetComparatorThreshold, 0), null, new List<Tuple<IdValueEventParameterEnum, object>>()
    {
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.SetComparatorThreshold, thresholdValue)
    })
  {
  }
}
