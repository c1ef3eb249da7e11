/*
 * Sends AdjustmentSetPwm with a fixed event value of 0. The PWM float travels as the single
 * AdjustmentSetPwmValue entry in the parameter list.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class AdjustmentSetPwm : EventContainer
{
  public AdjustmentSetPwm(float pwmValue)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.AdjustmentSetPwm, 0), null, new List<Tuple<IdValueEventParameterEnum, object>>()
    {
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.AdjustmentSetPwmValue, pwmValue)
    })
  {
  }
}
