/*
 * Holds file content with a byte-typed size from 0 to 255. One constructor derives the size from
 * an array, and the other allocates a zero-filled array that SetFileContent can replace.
 */
using System;

namespace Telbetor.Devices.Products.Communication.FS
{
    public class ReadFileResult
    {
        byte[] m_FileContent;

        public ReadFileResult(byte[] data)
        {
            m_FileContent = data;
            // Convert.ToByte throws OverflowException for arrays longer than 255 bytes.
            DataSize = Convert.ToByte(data.Length);
        }

        public ReadFileResult(byte dataSize)
        {
            DataSize = dataSize;
            m_FileContent = new byte[dataSize];
        }
        private ReadFileResult() { }

        public byte DataSize { get; set; }

        public void SetFileContent(byte[] data)
        {
            m_FileContent = data;
        }

        public byte[] GetFileContent()
        {
            return m_FileContent;
        }



    }
}
