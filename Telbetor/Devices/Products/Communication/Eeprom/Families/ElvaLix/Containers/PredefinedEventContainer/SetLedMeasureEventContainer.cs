/*
 * Builds a LedMeasure event with value 0 and nine float parameters. Together they give a
 * repetition value and an off and on time for each of the red, green and blue LEDs.
 */
using Telbetor.Devices.ElvaLix.Containers;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class SetLedMeasureEventContainer : EventContainer
{
  /// <summary>
  /// Argument order matches list order. The three repetitions come first (red, green, blue), then
  /// each colour's off time before its on time. All nine are floats, so swapped arguments compile
  /// without error; callers must keep this exact order.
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
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.LedMeasure, 0), null, new List<Tuple<IdValueEventParameterEnum, object>>()
    {
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.LedRedRepetition, ledRedRepetition),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.LedGreenRepetition, ledGreenRepetition),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.LedBlueRepetition, ledBlueRepetition),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.LedRedTimeOff, ledRedTimeOff),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.LedRedTimeOn, ledRedTimeOn),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.LedGreenTimeOff, ledGreenTimeOff),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.LedGreenTimeOn, ledGreenTimeOn),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.LedBlueTimeOff, ledBlueTimeOff),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.LedBlueTimeOn, ledBlueTimeOn)
    })
  {
  }
}
