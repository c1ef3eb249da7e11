using System;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR.ChargerUsbBoard;

/// <summary>
/// Pat charger usb board virtual measurements container.
/// </summary>
public class PAT9XRChargerUsbBoardVirtualMeasurementContainer
{
    /// <summary>
    /// Gets processing module virtual measurement result container.
    /// </summary>
    public MeasurementsContainer MeasurementsContainer { get; private set; } =
        new(Array.Empty<byte>());

    /// <summary>
    /// Creates new instance of <see cref="PAT9XRChargerUsbBoardVirtualMeasurementContainer"/> class.
    /// </summary>
    public PAT9XRChargerUsbBoardVirtualMeasurementContainer()
    {
        // Defaults: full battery, power on, no key pressed; the value types match the casts made
        // in CuHelper.
        MeasurementsContainer.ContainerResults.Add(IdValueEnum.BATT_STATE, (sbyte)100);
        MeasurementsContainer.ContainerResults.Add(IdValueEnum.HW_VIRT_KEYS1, (byte)1);
        MeasurementsContainer.ContainerResults.Add(IdValueEnum.HW_VIRT_KEYS2, (byte)0);
        MeasurementsContainer.ContainerResults.Add(IdValueEnum.POWER_DOWN_STATE_ON_OFF_MNT, (byte)1);
    }

    /// <summary>
    /// Sets new measurements event for PAT9XR charger usb board.
    /// </summary>
    /// <param name="eventContainer">Measurements event.</param>
    public void SetEvent(EventContainer eventContainer)
    {
    }
}
