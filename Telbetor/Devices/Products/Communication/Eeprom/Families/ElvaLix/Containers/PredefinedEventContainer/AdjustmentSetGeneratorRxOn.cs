/*
 * Builds an ADJ_MODE_ON event whose value is the GENERATOR_RX type, looked up in
 * IdGeneratorTypeEventDecoder and cast to byte, with no parameters.
 */
using Telbetor.Devices.ElvaLix.Containers;

using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class AdjustmentSetGeneratorRxOn : EventContainer
{
    public AdjustmentSetGeneratorRxOn() :
        base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.ADJ_MODE_ON, (byte)IdGeneratorTypeEventDecoder.KeyValuePairs[IdGeneratorTypeEventEnum.GENERATOR_RX]),
        null,
        null)
    {

    }
}
