/*
 * Builds a parameterless ResetErrors event with value 0, and passes null for both remaining base
 * arguments.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class ResetErrorsEventContainer : EventContainer
{
  public ResetErrorsEventContainer()
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.ResetErrors, 0), null, null)
  {
  }
}
