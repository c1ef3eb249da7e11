/*
 * Builds an ADJ_MODE_ON event whose value is the GENERATOR_RISO type, looked up in
 * IdGeneratorTypeEventDecoder and cast to byte, with the caller's voltage attached as the only
 * VOLTAGE parameter.
 */
using Telbetor.Devices.ElvaLix.Containers;

using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class AdjustmentSetGeneratorRisoOn : EventContainer
{
    public AdjustmentSetGeneratorRisoOn(float voltage) :
        base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.ADJ_MODE_ON, (byte)IdGeneratorTypeEventDecoder.KeyValuePairs[IdGeneratorTypeEventEnum.GENERATOR_RISO]),
        null,
        new List<Tuple<IdValueEventParameterEnum, object>>() { new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.VOLTAGE, voltage) })
    {

    }
}
