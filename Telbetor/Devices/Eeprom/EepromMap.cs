namespace Telbetor.Devices.Eeprom
{
    /// <summary>
    /// Local image of a device EEPROM, as many bytes as the memory holds.
    /// </summary>
    public class EepromMap
    {
        private readonly byte[] m_Memory;

        public EepromMap(uint size)
        {
            m_Memory = new byte[size];
        }

        public uint Size => (uint)m_Memory.Length;

        /// <summary>
        /// The image itself, not a copy, so writes through the array change the map.
        /// </summary>
        public static explicit operator byte[](EepromMap eepromMap) => eepromMap.m_Memory;
    }
}
