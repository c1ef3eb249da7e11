/*
 * Builds a parameterless ResetIclampAutoZero event with value 0, and passes null for both
 * remaining base arguments.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class ResetIclampAutoZeroEventContainer : EventContainer
{
  public ResetIclampAutoZeroEventContainer()
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.ResetIclampAutoZero, 0), null, null)
  {
  }
}
