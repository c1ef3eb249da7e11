/*
 * Builds a parameterless ResetFlags1 event with value 0, and passes null for both remaining base
 * arguments.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class ResetFlags1EventContainer : EventContainer
{
  public ResetFlags1EventContainer()
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.ResetFlags1, 0), null, null)
  {
  }
}
