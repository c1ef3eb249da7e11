/*
 * Wraps the AdjustmentSetIoOff event id with the caller's state id byte as the event value, and
 * passes null for both remaining base arguments.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class AdjustmentSetIoOff : EventContainer
{
  public AdjustmentSetIoOff(byte idState)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.AdjustmentSetIoOff, idState), null, null)
  {
  }
}
