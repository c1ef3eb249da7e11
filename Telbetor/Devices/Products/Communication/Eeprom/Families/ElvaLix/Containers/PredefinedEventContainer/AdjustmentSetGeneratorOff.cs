/*
 * Builds an ADJ_MODE_OFF event whose value is the GENERATOR_NONE type, looked up in
 * IdGeneratorTypeEventDecoder and cast to byte, with no parameters.
 */
using Telbetor.Devices.ElvaLix.Containers;

using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class AdjustmentSetGeneratorOff : EventContainer
{
    public AdjustmentSetGeneratorOff() : 
        base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.ADJ_MODE_OFF, (byte)IdGeneratorTypeEventDecoder.KeyValuePairs[IdGeneratorTypeEventEnum.GENERATOR_NONE]),
        null,
        null)
    {

    }
}
