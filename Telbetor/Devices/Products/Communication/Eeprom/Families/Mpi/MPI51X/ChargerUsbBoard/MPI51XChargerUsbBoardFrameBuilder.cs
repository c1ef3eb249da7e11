using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.ChargerUsbBoard;

/// <summary>
/// Class <c>MPI51XChargerUsbBoardFrameBuilder</c>
/// Contains all methods relative to send controller requests.
/// </summary>
public class MPI51XChargerUsbBoardFrameBuilder : MIC2511ChargerUsbBoardFrameBuilder
{
    /// <summary>
    /// Create a frame builder.
    /// </summary>
    public MPI51XChargerUsbBoardFrameBuilder()
    {
    }

    /// <summary>
    /// Own address.
    /// </summary>
    protected override byte IBProtocolNodeOwnAddress => 1;

    /// <summary>
    /// Address of target.
    /// </summary>
    protected override byte IBProtocolReceiverAddress => 2;
}
