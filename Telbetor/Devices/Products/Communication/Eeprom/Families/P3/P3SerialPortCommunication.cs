using System.Collections.ObjectModel;
using Telbetor.Devices.Eeprom;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.P3
{
    /// <summary>
    /// Reprezentuje klasę do komunikacji z urządzeniami P3 EEPROM poprzez port szeregowy
    /// </summary>
    /// <typeparam name="TFrameBuilder">The type of the frame builder.</typeparam>
    public class P3SerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : P3FrameBuilder, new()
    {
        #region Protected properties

        /// <summary>
        /// Gets the serial number address.
        /// </summary>
        public override ushort SerialNumberAddress
        {
            // The serial number is stored at memory address 0x80.
            get { return 0x80; }
        }

        /// <summary>
        /// Gets the size of the EEPROM.
        /// </summary>
        /// <value>The size of the EEPROM.</value>
        public override uint EepromSize
        {
            get { return s_EEPROMSize; }
        }

        /// <summary>
        /// Gets a value indicating how many bytes readed from memory will be collapsed to
        /// one value (normal measurement).
        /// </summary>
        /// <value>The memory value representation.</value>
        public override MemoryValueRepresentation MemoryValueRepresentation
        {
            // Two bytes read from memory form one value.
            get { return MemoryValueRepresentation.LsbToMsb; }
        }
        /// <summary>
        /// Gets the length of the obtainDeviceName answer for special controllers.
        /// </summary>
        /// <value>The length of the obtainDeviceName receive.</value>
        protected override int ObtaintDeviceNameReceiveLength
        {
            // An ObtainDeviceName reply from a P3 device is expected to be 25 bytes long.
            get { return 25; }
        }

        #endregion

        public override Collection<CrcInfo> InitCrcInfo()
        {
            // Only one CRC entry is defined for this family.
            return new Collection<CrcInfo>
                       {
                           new CrcInfo(256, 1021, 1022)
                       };
        }

        /// <summary>
        /// Rozmiar pamięci P3.
        /// </summary>
        internal static readonly ushort s_EEPROMSize = 32768;
    }
}
