/*
 * Builds an EvseSetCp event whose value is the CP options byte, passed through unchanged, with no
 * parameter list.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class EvseSetCpContainer : EventContainer
{
  public EvseSetCpContainer(byte cpOptions)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.EvseSetCp, cpOptions), null, null)
  {
  }
}
