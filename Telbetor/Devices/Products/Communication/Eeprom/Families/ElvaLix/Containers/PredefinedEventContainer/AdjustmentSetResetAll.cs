/*
 * Builds a parameterless AdjustmentSetResetAll event. Its value 0 is boxed as an int, not a byte,
 * and both remaining base arguments are null.
 */
using Telbetor.Devices.ElvaLix.Containers;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class AdjustmentSetResetAll : EventContainer
{
  public AdjustmentSetResetAll()
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.AdjustmentSetResetAll, 0), null, null)
  {
  }
}
