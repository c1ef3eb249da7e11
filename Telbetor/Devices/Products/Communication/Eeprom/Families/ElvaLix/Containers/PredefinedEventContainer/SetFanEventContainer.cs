/*
 * Builds a Fan event whose byte value comes from SetPercent, with no parameter list.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class SetFanEventContainer : EventContainer
{
  public SetFanEventContainer(float percent)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.Fan, SetPercent(percent)), null, null)
  {
  }

  /// <summary>
  /// Clamps the value to 0..100, then the byte cast drops the fraction: 57.9 gives 57, 150 gives
  /// 100 and -5 gives 0.
  /// </summary>
  private static byte SetPercent(float percent)
  {
    return (byte) Math.Max(0.0f, Math.Min(100f, percent));
  }
}
