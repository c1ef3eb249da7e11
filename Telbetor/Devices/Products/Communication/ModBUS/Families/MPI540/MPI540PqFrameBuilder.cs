using Telbetor.Devices.Products.Communication.PQM.Families.PQM707;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540;

/// <summary>
/// Frames for the power-quality module of the MPI-540. The module is reached through the meter:
/// each PQ frame travels inside a Modbus frame with function PqTrough, addressed to the meter.
/// </summary>
public class MPI540PqFrameBuilder : PQM707FrameBuilder
{
    /// <summary>
    /// Modbus address of the meter, as its ModBUS controller uses it.
    /// </summary>
    private const byte s_SlaveAddress = 100;

    /// <summary>
    /// PQ command switching the PQ output buffer to the meter's output.
    /// </summary>
    private const byte s_SetOutputPqToOutputMeterId = 0x75;

    internal byte[] CreateSetOutputPqToOutputMeter(bool state)
    {
        return CreateFrame(s_SetOutputPqToOutputMeterId, new[] { (byte)(state ? 1 : 0) });
    }

    protected override byte[] CreateFrame(byte id, byte[] payLoad)
    {
        return new ModBUSDeviceFrameBuilder().CreateCommunicationFrame(s_SlaveAddress, ModBusFunctionCode.PqTrough, base.CreateFrame(id, payLoad));
    }
}
