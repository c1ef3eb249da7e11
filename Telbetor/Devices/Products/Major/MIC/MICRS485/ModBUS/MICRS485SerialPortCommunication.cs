using System.Text;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MICRS485
{
    public class MICRS485SerialPortCommunication<TFrameBuilder> : ModBUSDeviceSerialPortCommunication<TFrameBuilder> where TFrameBuilder : ModBUSDeviceFrameBuilder, new()
    {
        /// <summary>
        /// The meter name fills the eight registers from MeterName up to MeterHardwareVersion;
        /// unused characters are sent as zero bytes.
        /// </summary>
        public override string ObtainDeviceName(byte slaveAddress)
        {
            byte[] rawName = ReadRegisters(slaveAddress, (ushort)MICRSRegisters.MeterName,
                (ushort)(MICRSRegisters.MeterHardwareVersion - MICRSRegisters.MeterName));

            return Encoding.ASCII.GetString(rawName).TrimEnd('\0');
        }
    }
}
