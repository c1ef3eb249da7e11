/*
 * Builds an EvseSetPp event whose value is the PP options byte, passed through unchanged, with no
 * parameter list.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class EvseSetPpContainer : EventContainer
{
  public EvseSetPpContainer(byte ppOptions)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.EvseSetPp, ppOptions), null, null)
  {
  }
}
