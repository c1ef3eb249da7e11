namespace Telbetor.Devices.Products.Communication.PQM
{
    /// <summary>
    /// Карта выходного буфера
    /// </summary>
    public class PQMMap
    {
        /// <summary>
        /// Fixed-size byte buffer; its length is truncated to ushort in Size.
        /// </summary>
        public PQMMap(uint size)
        {
            m_Cells = new byte[(int)size];
        }

        private PQMMap()
        {

        }

        /// <summary>
        /// Длина выходного буфера
        /// </summary>
        public ushort Size
        {
            get { return (ushort)m_Cells.Length; }
        }

        /// <summary>
        /// Индексатор для доступа к ячейкам памяти
        /// </summary>
        public byte this[int index]
        {
            get { return m_Cells[index]; }
            set { m_Cells[index] = value; }
        }

        /// <summary>
        /// Преобразование типов
        /// </summary>
        public static implicit operator byte[](PQMMap pqmMap)
        {
            // Returns the internal array itself, so writes through the result change the map.
            return pqmMap.m_Cells;
        }

        /// <summary>
        /// Преобразование типов
        /// </summary>
        public byte[] ToByteArray()
        {
            return m_Cells;
        }


        private byte[] m_Cells;
    }
}
