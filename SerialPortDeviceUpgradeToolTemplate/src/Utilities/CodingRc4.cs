/*
 * Produces an RC4 keystream. The constructor uses the key to shuffle a 256-entry permutation
 * table, and each Output call steps two indices through that table to return the next byte.
 */
namespace SerialPortDeviceUpgradeToolTemplate.Utilities
{
    public class CodingRc4
    {
        private int m_Index1;
        private int m_Index2;
        private byte[] m_ArrayS = new byte[256];

        /// <summary>
        /// An empty key makes i % key.Length throw DivideByZeroException. Only the first 256 key
        /// bytes are ever read.
        /// </summary>
        public CodingRc4(byte[] key)
        {
            int x, i;

            for (i = 0; i < m_ArrayS.Length; i++)
                m_ArrayS[i] = (byte)i;

            for (x = i = 0; i < m_ArrayS.Length; i++)
            {
                x = (x + key[i % key.Length] + m_ArrayS[i]) & 0xFF;
                Swap(i, x);
            }
            m_Index1 = 0;
            m_Index2 = 0;
        }

        /// <summary>
        /// Each call swaps table entries, so repeated calls return successive stream bytes in the
        /// range 0 to 255. The indices wrap, for example 255 + 1 becomes 0.
        /// </summary>
        public int Output()
        {
            m_Index1 = (m_Index1 + 1) & 0xFF;
            m_Index2 = (m_Index2 + m_ArrayS[m_Index1]) & 0xFF;
            Swap(m_Index1, m_Index2);
            return m_ArrayS[(m_ArrayS[m_Index1] + m_ArrayS[m_Index2]) & 0xFF];
        }


        private void Swap(int x, int y)
        {
            byte save = m_ArrayS[x];
            m_ArrayS[x] = m_ArrayS[y];
            m_ArrayS[y] = save;
        }
    }                     
}
