/*
 * Supplies fixed measurement results for a charger board that is not present: it builds a
 * measurements container from an empty frame, then seeds full battery, no overcurrent and
 * not-calibrated values.
 */
using Telbetor.Devices.ElvaLix.Containers;
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.ChargerUsbBoard;

public class MPI51XChargerUsbBoardVirtualMeasurementContainer
{
    public MeasurementsContainer MeasurementsContainer { get; private set; } = new MeasurementsContainer(Array.Empty<byte>());
    public MPI51XChargerUsbBoardVirtualMeasurementContainer()
    {
        MeasurementsContainer.ContainerResults.Add(IdValueEnum.BatteryPercentage, (sbyte)100);
        MeasurementsContainer.ContainerResults.Add(IdValueEnum.OvercurrentAfterStabilization, (byte)0);
        MeasurementsContainer.ContainerResults.Add(IdValueEnum.Calibrated, (byte)0);
    }

    /// <summary>
    /// Accepts events without acting on them, so the seeded results never change.
    /// </summary>
    public void SetEvent(EventContainer eventContainer)
    {

    }
}
