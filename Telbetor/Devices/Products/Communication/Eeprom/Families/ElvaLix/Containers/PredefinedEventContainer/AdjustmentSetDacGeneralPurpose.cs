/*
 * Builds an ADJ_SET_DAC event whose value is the general-purpose DAC type, looked up in
 * IdDacTypeEventDecoder and cast to byte, with the given float attached as the single DAC_VALUE
 * parameter.
 */
using Telbetor.Devices.ElvaLix.Containers;

using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class AdjustmentSetDacGeneralPurpose : EventContainer
{
    public AdjustmentSetDacGeneralPurpose(float dacValue) :
        base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.ADJ_SET_DAC, (byte)IdDacTypeEventDecoder.KeyValuePairs[IdDacTypeEventEnum.DAC_GENERAL_PURPOSE]),
        null,
        new List<Tuple<IdValueEventParameterEnum, object>>()
        {
            new Tuple<IdValueEventParameterEnum, object>(IdValueEventParameterEnum.DAC_VALUE, dacValue),
        })
    {

    }
}
