/*
 * Supplies the measurement container for the charger USB board in virtual mode.
 */
using System;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98.ChargerUsbBoard;

public class PAT98ChargerUsbBoardVirtualMeasurementContainer
{
    public MeasurementsContainer MeasurementsContainer { get; private set; } = new MeasurementsContainer(Array.Empty<byte>());

    /// <summary>
    /// Presets model revision 100, state 1 and relay state 0 in an otherwise empty container.
    /// SetEvent leaves them unchanged, so every virtual read sees these values.
    /// </summary>
    public PAT98ChargerUsbBoardVirtualMeasurementContainer()
    {
        MeasurementsContainer.ContainerResults.Add(IdValueEnum.ModelRevisionResult, (sbyte)100);
        MeasurementsContainer.ContainerResults.Add(IdValueEnum.StateId, (byte)1);
        MeasurementsContainer.ContainerResults.Add(IdValueEnum.RelayState, (byte)0);
    }

    public void SetEvent(EventContainer eventContainer)
    {
    }
}
