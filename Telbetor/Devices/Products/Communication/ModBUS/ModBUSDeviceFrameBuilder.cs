/*
 * Builds a ModBUS frame from slave address, function code and payload, with two trailing bytes
 * left zero, and returns the CRC helper's result for that buffer.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS;

public class ModBUSDeviceFrameBuilder : Telbetor.Devices.Communication.DeviceCommunicationFrameBuilder
{
    internal byte[] CreateCommunicationFrame(byte slaveAddress, ModBusFunctionCode functionCode, byte[] package)
    {
        var buffer = new byte[4 + package.Length];

        buffer[0] = slaveAddress;
        buffer[1] = (byte)functionCode;
        package.CopyTo(buffer, 2);
        return PQM.PQMStandardCrcHelper.AppendCrcMsb(buffer);
    }
}
