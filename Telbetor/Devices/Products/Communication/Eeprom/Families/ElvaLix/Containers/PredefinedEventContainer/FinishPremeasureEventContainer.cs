/*
 * Builds a parameterless event under the IsoFinishPremeasure id with value 0, and passes null for
 * both remaining base arguments.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class FinishPremeasureEventContainer : EventContainer
{
  public FinishPremeasureEventContainer()
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.IsoFinishPremeasure, 0), null, null)
  {
  }
}
