/*
 * Builds a CrossSetRelays event whose value is the socket options byte, passed through unchanged,
 * with null second and third base arguments.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class CrossSetRelaysContainer : EventContainer
{
  public CrossSetRelaysContainer(byte socketOptions)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.CrossSetRelays, socketOptions), null, null)
  {
  }
}
