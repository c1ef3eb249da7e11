/*
 * Builds an event carrying ADJ_SET_RESOURCES_TEST with the caller's test number as its value and
 * no parameters.
 */
using Telbetor.Devices.ElvaLix.Containers;

using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class AdjustmentFactoryTest : EventContainer
{
    public AdjustmentFactoryTest(byte testNumber) :
        base(new Tuple<IdValueEventEnum, object>(IdValueEventEnum.ADJ_SET_RESOURCES_TEST, testNumber), null, null)
    {

    }
}
