/*
 * Builds a ResetKey event whose value is the key id byte. If the argument is omitted, key id 0 is
 * sent; no parameters are attached.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class ResetKeyEventContainer : EventContainer
{
  public ResetKeyEventContainer(byte keyId = 0)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.ResetKey, keyId), null, null)
  {
  }
}
