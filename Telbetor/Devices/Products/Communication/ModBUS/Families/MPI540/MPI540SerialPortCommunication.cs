/*
 * Reads the device name as ASCII text from eight registers starting at address 111 of the given
 * slave. It returns an empty string when the read yields nothing or does not yield exactly 16
 * bytes.
 */
using System.Text;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540;

/// <summary>
/// Serial communication with MPI540.
/// </summary>
/// <typeparam name="TFrameBuilder">Type of the frame builder.</typeparam>
public class MPI540SerialPortCommunication<TFrameBuilder> : ModBUSDeviceSerialPortCommunication<TFrameBuilder>
    where TFrameBuilder : ModBUSDeviceFrameBuilder, new()
{
    public override String ObtainDeviceName(Byte slaveAddress)
    {
        String result = String.Empty;

        Byte[] deviceName = ReadRegisters(slaveAddress, 111, 8);

        if (deviceName == null)
        {
            return String.Empty;
        }

        // Eight 16-bit registers give 16 bytes. Any other length, such as a 14-byte reply, yields
        // an empty name.
        if (deviceName.Length == 16)
        {
            result = Encoding.ASCII.GetString(deviceName, 0, 16);
        }
        else
        {
            return String.Empty;
        }

        return result;
    }
}
