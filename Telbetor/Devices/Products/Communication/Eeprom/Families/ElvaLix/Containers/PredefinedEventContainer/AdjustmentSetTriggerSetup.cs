/*
 * Builds an AdjustmentSetTriggerSetup event. The trigger setup byte is the event value, and
 * measureTimeMin is attached as a single MeasConfTimeMin parameter. Neither value is checked here.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class AdjustmentSetTriggerSetup : EventContainer
{
  public AdjustmentSetTriggerSetup(byte triggerSetup, float measureTimeMin)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.AdjustmentSetTriggerSetup, triggerSetup), null, new List<Tuple<IdValueEventParameterEnum, object>>()
    {
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.MeasConfTimeMin, measureTimeMin)
    })
  {
  }
}
