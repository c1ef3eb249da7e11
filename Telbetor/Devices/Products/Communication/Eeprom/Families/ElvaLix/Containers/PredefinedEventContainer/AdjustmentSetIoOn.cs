/*
 * This has the same shape as the IoOff container but uses the AdjustmentSetIoOn id. The state id
 * byte is the event value, and no parameters follow.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class AdjustmentSetIoOn : EventContainer
{
  public AdjustmentSetIoOn(byte idState)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.AdjustmentSetIoOn, idState), null, null)
  {
  }
}
