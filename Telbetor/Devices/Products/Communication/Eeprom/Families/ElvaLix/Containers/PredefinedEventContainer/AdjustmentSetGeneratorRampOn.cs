/*
 * Builds an ADJ_MODE_ON event whose value is the GENERATOR_RAMP type, looked up in
 * IdGeneratorTypeEventDecoder and cast to byte, with no parameters.
 */
using Telbetor.Devices.ElvaLix.Containers;

using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class AdjustmentSetGeneratorRampOn : EventContainer
{
    public AdjustmentSetGeneratorRampOn() :
        base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.ADJ_MODE_ON, (byte)IdGeneratorTypeEventDecoder.KeyValuePairs[IdGeneratorTypeEventEnum.GENERATOR_RAMP]),
        null,
        null)
    {

    }
}
