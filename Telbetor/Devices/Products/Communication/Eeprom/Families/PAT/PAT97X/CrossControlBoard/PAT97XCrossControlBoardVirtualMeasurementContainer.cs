/*
 * Measurement source for the cross-control board in virtual mode: a container built from no bytes
 * that SetEvent leaves unchanged.
 */
using System;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard;

public class PAT97XCrossControlBoardVirtualMeasurementContainer
{
    public MeasurementsContainer MeasurementsContainer { get; private set; } = new MeasurementsContainer(Array.Empty<byte>());

    public void SetEvent(EventContainer eventContainer)
    {
    }
}
