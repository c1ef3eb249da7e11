using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511;
using Telbetor.Devices.ElvaLix.Containers;
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.ChargerUsbBoard;

/// <summary>
/// Class <c>MPI51XChargerUsbBoardSerialController</c>
/// Contains all methods relative to serial controller.
/// </summary>
/// <para>
/// Realization of a serial controller.
/// </para>
/// <typeparam name="TSerialPortCommunication">
/// Communication type.
/// </typeparam>
/// <typeparam name="TFrameBuilder">
/// Type of frame builder.
/// </typeparam>
public abstract class MPI51XChargerUsbBoardSerialController<TSerialPortCommunication, TFrameBuilder> :
    MIC2511ChargerUsbBoardSerialController<TSerialPortCommunication, TFrameBuilder>, IDebugService, IControllerTestability, IVirtualableModule
    where TFrameBuilder : MPI51XChargerUsbBoardFrameBuilder, new()
    where TSerialPortCommunication : MPI51XChargerUsbBoardSerialPortCommunication<TFrameBuilder>, new()
{
    /// <summary>
    /// Holds the fixed values served instead of device replies while VirtualModule is set; one
    /// instance lives for the controller's lifetime.
    /// </summary>
    private readonly MPI51XChargerUsbBoardVirtualMeasurementContainer _virtualMeasurementContainer = new();

    /// <inheritdoc />
    public bool VirtualModule { get; set; }

    /// <summary>
    /// Timeout on read.
    /// </summary>
    public override uint ReadTotalTimeout => MIC2511CommunicationTimeouts.MIC2511ChargerUsbBoardCommunicationTimeout;

    /// <summary>
    /// Set global event to the device.
    /// </summary>
    /// <param name="eventContainer">
    /// Container with configuration.
    /// </param>
    public override void SetEvent(EventContainer eventContainer)
    {
        // With VirtualModule set, the event goes to the virtual container and nothing is sent over
        // the serial link.
        this.VirtualModuleExecutor(() => base.SerialCommunication.SetEvent(eventContainer), () => _virtualMeasurementContainer.SetEvent(eventContainer));
    }

    /// <inheritdoc />
    public override MeasurementsContainer GetMeasurmentsContainer()
    {
        // The virtual path returns the same container instance each call, so results added by a
        // caller stay visible on later calls.
        return this.VirtualModuleExecutor(() => base.GetMeasurmentsContainer(), _virtualMeasurementContainer.MeasurementsContainer);
    }
}
