using Telbetor.Devices.ElvaLix.Containers;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

/// <summary>
/// Sets the blink pattern of the red, green and blue LEDs while measuring. Each colour has a
/// repetition count, an off time and an on time.
/// </summary>
public class SetLedMeasureEventContainer : EventContainer
{
  /// <summary>
  /// The constructor arguments list all repetitions first and then the off/on pairs, and the
  /// parameter list follows that same order. All nine values are floats, and none is checked, so a
  /// zero or negative time is passed on unchanged.
  /// </summary>
  public SetLedMeasureEventContainer(
    float ledRedRepetition,
    float ledGreenRepetition,
    float ledBlueRepetition,
    float ledRedTimeOff,
    float ledRedTimeOn,
    float ledGreenTimeOff,
    float ledGreenTimeOn,
    float ledBlueTimeOff,
    float ledBlueTimeOn)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.LedMeasure, (object) 0), (Tuple<IdValueMeasureTypeEnum, object>) null, new List<Tuple<IdValueEventParameterEnum, object>>()
    {
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.LedRedRepetition, (object) ledRedRepetition),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.LedGreenRepetition, (object) ledGreenRepetition),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.LedBlueRepetition, (object) ledBlueRepetition),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.LedRedTimeOff, (object) ledRedTimeOff),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.LedRedTimeOn, (object) ledRedTimeOn),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.LedGreenTimeOff, (object) ledGreenTimeOff),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.LedGreenTimeOn, (object) ledGreenTimeOn),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.LedBlueTimeOff, (object) ledBlueTimeOff),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.LedBlueTimeOn, (object) ledBlueTimeOn)
    })
  {
  }
}
