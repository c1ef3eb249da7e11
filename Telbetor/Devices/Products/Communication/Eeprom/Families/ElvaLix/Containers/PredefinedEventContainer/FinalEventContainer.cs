/*
 * Builds a Final event with value 0, boxed as an int, and passes null for both remaining base
 * arguments.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class FinalEventContainer : EventContainer
{
  public FinalEventContainer()
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.Final, 0), null, null)
  {
  }
}
