/*
 * Builds a SetIclampAutoZero event with value 0 and a single AutoZeroIclamp float parameter that
 * holds the caller's value unchanged. ResetIclampAutoZeroEventContainer sends the matching reset
 * without any parameter.
 */
using Telbetor.Devices.ElvaLix.Containers;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class SetIclampAutoZeroEventContainer : EventContainer
{
  public SetIclampAutoZeroEventContainer(float autoZeroIclamp)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.SetIclampAutoZero, 0), null, new List<Tuple<IdValueEventParameterEnum, object>>()
    {
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.AutoZeroIclamp, autoZeroIclamp)
    })
  {
  }
}
