/*
 * Builds an EvseFuseLedsIndication event whose value is the LED flags byte, passed through
 * unchanged, with null second and third base arguments.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class SetLedFuseFaultContainer : EventContainer
{
  public SetLedFuseFaultContainer(byte ledFlags)
    : base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.EvseFuseLedsIndication, ledFlags), null, null)
  {
  }
}
