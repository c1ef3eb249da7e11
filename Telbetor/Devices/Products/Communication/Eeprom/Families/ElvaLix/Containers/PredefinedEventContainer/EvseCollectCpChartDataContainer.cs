/*
 * Builds a parameterless event under the EvseCollectCpChart id with value 0, boxed as an int. Both
 * other base arguments are null.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class EvseCollectCpChartDataContainer : EventContainer
{
  public EvseCollectCpChartDataContainer()
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.EvseCollectCpChart, 0), null, null)
  {
  }
}
