/*
 * Builds an Autoiso2511SetIsoPositiveRelays event whose value is the caller's relay state flag
 * byte, passed through unchanged, with no parameter list.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class Autoiso2511SetIsoPositiveRelaysEventContainer : EventContainer
{
  public Autoiso2511SetIsoPositiveRelaysEventContainer(byte relayStateFlag)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.Autoiso2511SetIsoPositiveRelays, relayStateFlag), null, null)
  {
  }
}
