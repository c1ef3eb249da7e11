/*
 * Builds a BuzzerOff event with value 0, boxed as an int, and passes null for the other two base
 * arguments.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class BuzzerOffEventContainer : EventContainer
{
  public BuzzerOffEventContainer()
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.BuzzerOff, 0), null, null)
  {
  }
}
