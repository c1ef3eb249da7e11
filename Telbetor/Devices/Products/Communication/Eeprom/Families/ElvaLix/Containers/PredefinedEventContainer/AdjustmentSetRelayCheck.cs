/*
 * Builds an AdjustmentSetRelayCheck event whose value is the relay id byte. The second and third
 * base arguments are null, so no parameters are attached.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class AdjustmentSetRelayCheck : EventContainer
{
  public AdjustmentSetRelayCheck(byte idRelay)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.AdjustmentSetRelayCheck, idRelay), null, null)
  {
  }
}
