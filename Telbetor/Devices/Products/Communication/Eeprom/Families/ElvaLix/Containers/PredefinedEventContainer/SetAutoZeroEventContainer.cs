/*
 * Builds a SetAutoZero event with value 0 and three float parameters, AutoZeroRx,
 * AutoZeroRcontMinus and AutoZeroRcontPlus, in the same order as the constructor arguments.
 */
using Telbetor.Devices.ElvaLix.Containers;
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class SetAutoZeroEventContainer : EventContainer
{
  /// <summary>
  /// The three floats are stored as given, with no range or NaN check here. Because all three have
  /// the same type, swapped arguments still compile.
  /// </summary>
  public SetAutoZeroEventContainer(
    float autoZeroRx,
    float autoZeroRcontMinus,
    float autoZeroRcontPlus)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.SetAutoZero, 0), null, new List<Tuple<IdValueEventParameterEnum, object>>()
    {
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.AutoZeroRx, autoZeroRx),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.AutoZeroRcontMinus, autoZeroRcontMinus),
      new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.AutoZeroRcontPlus, autoZeroRcontPlus)
    })
  {
  }
}
