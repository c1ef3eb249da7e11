/*
 * Builds an AdjustmentSetRelayOff event with the relay id byte as its value, passing null for the
 * second and third base arguments.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class AdjustmentSetRelayOff : EventContainer
{
  public AdjustmentSetRelayOff(byte idRelay)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.AdjustmentSetRelayOff, idRelay), null, null)
  {
  }
}
