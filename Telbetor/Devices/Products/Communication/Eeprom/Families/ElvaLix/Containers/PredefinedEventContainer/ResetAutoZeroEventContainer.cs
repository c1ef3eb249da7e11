/*
 * Builds a parameterless ResetAutoZero event with value 0, and passes null for both remaining base
 * arguments.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class ResetAutoZeroEventContainer : EventContainer
{
  public ResetAutoZeroEventContainer()
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.ResetAutoZero, 0), null, null)
  {
  }
}
