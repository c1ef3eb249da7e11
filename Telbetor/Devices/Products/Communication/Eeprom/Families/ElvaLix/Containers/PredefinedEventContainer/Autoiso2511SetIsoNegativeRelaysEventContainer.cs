/*
 * Builds an Autoiso2511SetIsoNegativeRelays event whose value is the caller's relay state flag
 * byte, passed through unchanged, with no parameter list.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class Autoiso2511SetIsoNegativeRelaysEventContainer : EventContainer
{
  public Autoiso2511SetIsoNegativeRelaysEventContainer(byte relayStateFlag)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.Autoiso2511SetIsoNegativeRelays, relayStateFlag), null, null)
  {
  }
}
