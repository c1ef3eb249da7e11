/*
 * Builds an outgoing event frame. The typed event, the optional measure type and the optional
 * parameters are each mapped through their decoder table to an IdValueEnum and stored with their
 * value in ContainerResults. GetFrame encodes that table again on every read. An event missing
 * from IdValueEventDecoder, or a repeated id, makes the constructor throw.
 */
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.ElvaLix.Containers
{
    public class EventContainer : PrototypeContainer
    {
        public EventContainer(
            Tuple<IdValueEventEnum, object> idValueEvent,
            Tuple<IdValueMeasureTypeEnum, object>? idValueMeasureType = null,
            List<Tuple<IdValueEventParameterEnum, object>>? idValueParametersList = null)
        {
            ContainerResults.Add(IdValueEventDecoder.KeyValuePairs[idValueEvent.Item1], idValueEvent.Item2);

            if (idValueMeasureType != null)
            {
                ContainerResults.Add(IdValueMeasureTypeDecoder.KeyValuePairs[idValueMeasureType.Item1], idValueMeasureType.Item2);
            }

            if (idValueParametersList != null)
            {
                foreach (var pair in idValueParametersList)
                {
                    ContainerResults.Add(IdValueEventParameterDecoder.KeyValuePairs[pair.Item1], pair.Item2);
                }
            }
        }

        public byte[] GetFrame => ElvaLixContainerTools.CreatFrameContens(ContainerResults);
    }
}
