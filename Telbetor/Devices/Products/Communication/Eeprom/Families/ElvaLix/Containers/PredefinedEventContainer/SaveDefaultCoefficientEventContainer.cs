/*
 * Builds a parameterless event whose id is ResetSetCoefficient, with value 0 and null for both
 * remaining base arguments.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class SaveDefaultCoefficientEventContainer : EventContainer
{
  public SaveDefaultCoefficientEventContainer()
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.ResetSetCoefficient, 0), null, null)
  {
  }
}
