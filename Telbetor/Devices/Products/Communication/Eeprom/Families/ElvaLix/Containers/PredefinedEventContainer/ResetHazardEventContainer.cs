/*
 * Builds a parameterless event under the ResetIsoHazard id with value 0, and passes null for both
 * remaining base arguments.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class ResetHazardEventContainer : EventContainer
{
  public ResetHazardEventContainer()
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.ResetIsoHazard, 0), null, null)
  {
  }
}
