/*
 * Reads the device name for a given slave by fetching 8 registers starting at 111 and decoding
 * them as ASCII; a null reply, or a reply that is not exactly 16 bytes long, yields an empty
 * string.
 */
using System.Text;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530
{
    public class MPI530SerialPortCommunication<TFrameBuilder> : ModBUSDeviceSerialPortCommunication<TFrameBuilder> where TFrameBuilder : ModBUSDeviceFrameBuilder, new()
    {
        public override string ObtainDeviceName(byte slaveAddress)
        {
            string deviceName = string.Empty;

            byte[] rawName = ReadRegisters(slaveAddress, 111, 8);

            if (rawName == null)
            {
                return string.Empty;
            }
            else
            {
                if (rawName.Length == 16)
                {
                    // Encoding.ASCII turns any byte above 127 into '?' and keeps zero bytes as
                    // '\0' characters, so padding stays in the returned string.
                    deviceName = Encoding.ASCII.GetString(rawName, 0, 16);
                }
                else
                {
                    return string.Empty;
                }

                return deviceName;
            }
        }
    }
}
