namespace Telbetor.Devices.Eeprom
{
    /// <summary>
    /// Класс описывает информацию о блоке для CRC
    /// </summary>
    public class CrcInfo
    {
        /// <summary>
        /// The block covers StartAddress through EndAddress inclusive. Its checksum is stored at
        /// Address.
        /// </summary>
        public CrcInfo(ushort startAddress, ushort endAddress, ushort address)
        {
            StartAddress = startAddress;
            EndAddress = endAddress;
            Address = address;
        }

        /// <summary>
        /// Конструктор по умолчанию, для сериализации
        /// </summary>
        private CrcInfo()
        {
            // All three addresses are zero until the serializer assigns the properties.
            EndAddress = StartAddress = Address = 0;
        }

        public ushort StartAddress { get; set; }

        public ushort EndAddress { get; set; }

        public ushort Address { get; set; }
    }
}
