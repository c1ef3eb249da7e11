/*
 * Builds a LedPcConnection event whose value is the blink flag, boxed as a bool rather than a
 * byte, with no parameters.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class SetLedPcConnectionEventContainer : EventContainer
{
  public SetLedPcConnectionEventContainer(bool bBlinkStatus)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.LedPcConnection, bBlinkStatus), null, null)
  {
  }
}
