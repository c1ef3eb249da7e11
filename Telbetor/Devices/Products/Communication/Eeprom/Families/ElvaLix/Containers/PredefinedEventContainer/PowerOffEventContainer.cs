/*
 * Builds a PowerOff event whose value is null rather than the 0 used by the other parameterless
 * containers here. No parameters follow.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class PowerOffEventContainer : EventContainer
{
  public PowerOffEventContainer()
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.PowerOff, null), null, null)
  {
  }
}
