/*
 * Mirrors a serial port control block as a packed, sequential 28-byte struct and wraps each field
 * in a property. Enum properties cast to and from the stored int or byte without checking ranges.
 * The flags packed into m_BitFields appear as bool or two-bit enum properties. Getters mask and
 * shift the integer, and setters rewrite the same bits through BitVector32 sections chained upward
 * from bit 0, so each setter changes only its own bits. Because this is a struct, setters act on a
 * copy unless they are called on a variable.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Runtime.InteropServices;
using Telbetor.IO.SerialCommunication.Advanced;

namespace Telbetor.IO.SerialCommunication
{
    /// <summary>
    /// Field sizes add up to 28 bytes: three ints (12), three shorts (6), eight bytes (8) and a
    /// trailing short (2). Pack = 1 removes padding, so the field order fixes every byte offset,
    /// and reordering, adding or resizing a field changes the layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 28)]
    public struct DeviceControlBlock
    {
        /// <summary>
        /// Nothing in this struct fills this in; a default instance holds 0.
        /// </summary>
        private int m_DCBlength;
        private int m_BaudRate;
        private int m_BitFields;
        /// <summary>
        /// m_Reserved and m_Reserved1 have no properties; they only hold the offsets of the fields
        /// after them.
        /// </summary>
        private short m_Reserved;
        private short m_XOnLim;
        private short m_XOffLim;
        private byte m_ByteSize;
        private byte m_Parity;
        private byte m_StopBits;
        private byte m_XOnChar;
        private byte m_XOffChar;
        private byte m_ErrorChar;
        private byte m_EofChar;
        private byte m_EvtChar;
        private short m_Reserved1;

        public int DCBlength
        {
            get
            {
                return m_DCBlength;
            }

            set
            {
                m_DCBlength = value;
            }
        }

        /// <summary>
        /// Stored as a plain int; the cast does not check that the value is a defined Baudrate
        /// member.
        /// </summary>
        public Telbetor.IO.SerialCommunication.Advanced.Baudrate BaudRate
        {
            get
            {
                return (Telbetor.IO.SerialCommunication.Advanced.Baudrate)m_BaudRate;
            }

            set
            {
                m_BaudRate = (int)value;
            }
        }

        /// <summary>
        /// Raw access to all the flag bits; assigning it replaces every flag property at once.
        /// </summary>
        public int BitFields
        {
            get
            {
                return m_BitFields;
            }

            set
            {
                m_BitFields = value;
            }
        }

        public short XOnLim
        {
            get
            {
                return m_XOnLim;
            }

            set
            {
                m_XOnLim = value;
            }
        }

        public short XOffLim
        {
            get
            {
                return m_XOffLim;
            }

            set
            {
                m_XOffLim = value;
            }
        }

        public byte ByteSize
        {
            get
            {
                return m_ByteSize;
            }

            set
            {
                m_ByteSize = value;
            }
        }

        public Telbetor.IO.SerialCommunication.Advanced.Parity Parity
        {
            get
            {
                return (Telbetor.IO.SerialCommunication.Advanced.Parity)m_Parity;
            }

            // Parity and StopBits are stored in one byte each, so the setter keeps only the low 8
            // bits of the enum's int value.
            set
            {
                m_Parity = (byte)((int)value);
            }
        }

        public Telbetor.IO.SerialCommunication.Advanced.StopBits StopBits
        {
            get
            {
                return (Telbetor.IO.SerialCommunication.Advanced.StopBits)m_StopBits;
            }

            set
            {
                m_StopBits = (byte)((int)value);
            }
        }

        public byte XOnCharacter
        {
            get
            {
                return m_XOnChar;
            }

            set
            {
                m_XOnChar = value;
            }
        }

        public byte XOffCharacter
        {
            get
            {
                return m_XOffChar;
            }

            set
            {
                m_XOffChar = value;
            }
        }

        public byte ErrorCharacter
        {
            get
            {
                return m_ErrorChar;
            }

            set
            {
                m_ErrorChar = value;
            }
        }

        public byte EofCharacter
        {
            get
            {
                return m_EofChar;
            }

            set
            {
                m_EofChar = value;
            }
        }

        public byte EventCharacter
        {
            get
            {
                return m_EvtChar;
            }

            set
            {
                m_EvtChar = value;
            }
        }

        #region Bit2Bool operations

        public bool Binary
        {
            get
            {
                // Flag bit 0 (mask 0x0001). Every bool getter tests one mask like this.
                return Convert.ToBoolean(m_BitFields & 0x0001);
            }

            set
            {
                // A section with maximum value 1 is one bit wide and sits at bit 0.
                // Convert.ToInt32 turns true into 1 and false into 0.
                var l_BitVectorMask1 = BitVector32.CreateSection(0x0001);

                var l_BitVectorHelper = new BitVector32(m_BitFields);
                l_BitVectorHelper[l_BitVectorMask1] = Convert.ToInt32(value);
                m_BitFields = l_BitVectorHelper.Data;
            }
        }

        public bool ParityChecking
        {
            get
            {
                return Convert.ToBoolean(m_BitFields & 0x0002);
            }

            set
            {
                // Chained after a one-bit section, this section lands on bit 1, which matches the
                // getter's 0x0002 mask.
                var l_BitVectorMask1 = BitVector32.CreateSection(0x0001, BitVector32.CreateSection(0x0001));

                var l_BitVectorHelper = new BitVector32(m_BitFields);
                l_BitVectorHelper[l_BitVectorMask1] = Convert.ToInt32(value);
                m_BitFields = l_BitVectorHelper.Data;
            }
        }

        public bool OutXCtsFlow
        {
            get
            {
                return Convert.ToBoolean(m_BitFields & 0x0004);
            }

            set
            {
                // CreateSection(0x0002) needs 2 bits (bits 0-1), so the chained one-bit section
                // sits at bit 2, mask 0x0004.
                var l_BitVectorMask1 = BitVector32.CreateSection(0x0001, BitVector32.CreateSection(0x0002));

                var l_BitVectorHelper = new BitVector32(m_BitFields);
                l_BitVectorHelper[l_BitVectorMask1] = Convert.ToInt32(value);
                m_BitFields = l_BitVectorHelper.Data;
            }
        }

        public bool OutXDsrFlow
        {
            get
            {
                return Convert.ToBoolean(m_BitFields & 0x0008);
            }

            set
            {
                // A section for maximum 4 needs 3 bits (bits 0-2), so this flag lands on bit 3,
                // mask 0x0008.
                var l_BitVectorMask1 = BitVector32.CreateSection(0x0001, BitVector32.CreateSection(0x0004));

                var l_BitVectorHelper = new BitVector32(m_BitFields);
                l_BitVectorHelper[l_BitVectorMask1] = Convert.ToInt32(value);
                m_BitFields = l_BitVectorHelper.Data;
            }
        }

        public Telbetor.IO.SerialCommunication.Advanced.DtrControl DtrControl
        {
            get
            {
                // Bits 4-5: masking with 0x0030 and shifting right by 4 gives 0-3. For example,
                // m_BitFields 0x0021 gives 2.
                return (Telbetor.IO.SerialCommunication.Advanced.DtrControl)((m_BitFields & 0x0030) >> 4);
            }

            set
            {
                // A section for maximum 8 spans bits 0-3, so the chained section covers bits 4-5.
                // With maximum 2 it is still two bits wide, so values up to 3 fit.
                var l_BitVectorMask1 = BitVector32.CreateSection(0x0002, BitVector32.CreateSection(0x0008));

                var l_BitVectorHelper = new BitVector32(m_BitFields);
                l_BitVectorHelper[l_BitVectorMask1] = Convert.ToInt32(value,
                    CultureInfo.CurrentCulture);
                m_BitFields = l_BitVectorHelper.Data;
            }
        }

        public bool DsrSensitivity
        {
            get
            {
                return Convert.ToBoolean(m_BitFields & 0x0040);
            }

            set
            {
                // 0x0020 needs 6 bits, so this flag is bit 6, mask 0x0040.
                var l_BitVectorMask1 = BitVector32.CreateSection(0x0001, BitVector32.CreateSection(0x0020));

                var l_BitVectorHelper = new BitVector32(m_BitFields);
                l_BitVectorHelper[l_BitVectorMask1] = Convert.ToInt32(value);
                m_BitFields = l_BitVectorHelper.Data;
            }
        }

        public bool TXContinueOnXoff
        {
            get
            {
                return Convert.ToBoolean(m_BitFields & 0x0080);
            }

            set
            {
                // 0x0040 needs 7 bits, putting this flag on bit 7, mask 0x0080.
                var l_BitVectorMask1 = BitVector32.CreateSection(0x0001, BitVector32.CreateSection(0x0040));

                var l_BitVectorHelper = new BitVector32(m_BitFields);
                l_BitVectorHelper[l_BitVectorMask1] = Convert.ToInt32(value);
                m_BitFields = l_BitVectorHelper.Data;
            }
        }

        public bool OutX
        {
            get
            {
                return Convert.ToBoolean(m_BitFields & 0x0100);
            }

            set
            {
                // 0x0080 needs 8 bits, putting this flag on bit 8, mask 0x0100.
                var l_BitVectorMask1 = BitVector32.CreateSection(0x0001, BitVector32.CreateSection(0x0080));

                var l_BitVectorHelper = new BitVector32(m_BitFields);
                l_BitVectorHelper[l_BitVectorMask1] = Convert.ToInt32(value);
                m_BitFields = l_BitVectorHelper.Data;
            }
        }

        public bool InX
        {
            get
            {
                return Convert.ToBoolean(m_BitFields & 0x0200);
            }

            set
            {
                // 0x0100 needs 9 bits, putting this flag on bit 9, mask 0x0200.
                var l_BitVectorMask1 = BitVector32.CreateSection(0x0001, BitVector32.CreateSection(0x0100));

                var l_BitVectorHelper = new BitVector32(m_BitFields);
                l_BitVectorHelper[l_BitVectorMask1] = Convert.ToInt32(value);
                m_BitFields = l_BitVectorHelper.Data;
            }
        }

        public bool ErrorChar
        {
            get
            {
                // This flag lives in m_BitFields and is separate from ErrorCharacter, which holds
                // the byte value in m_ErrorChar.
                return Convert.ToBoolean(m_BitFields & 0x0400);
            }

            set
            {
                // 0x0200 needs 10 bits, putting this flag on bit 10, mask 0x0400.
                var l_BitVectorMask1 = BitVector32.CreateSection(0x0001, BitVector32.CreateSection(0x0200));

                var l_BitVectorHelper = new BitVector32(m_BitFields);
                l_BitVectorHelper[l_BitVectorMask1] = Convert.ToInt32(value);
                m_BitFields = l_BitVectorHelper.Data;
            }
        }

        public bool DiscardNull
        {
            get
            {
                return Convert.ToBoolean(m_BitFields & 0x0800);
            }

            set
            {
                // 0x0400 needs 11 bits, putting this flag on bit 11, mask 0x0800.
                var l_BitVectorMask1 = BitVector32.CreateSection(0x0001, BitVector32.CreateSection(0x0400));

                var l_BitVectorHelper = new BitVector32(m_BitFields);
                l_BitVectorHelper[l_BitVectorMask1] = Convert.ToInt32(value);
                m_BitFields = l_BitVectorHelper.Data;
            }
        }

        public Telbetor.IO.SerialCommunication.Advanced.RtsControl RtsControl
        {
            get
            {
                // Bits 12-13: mask 0x3000, then shift by 12. For example, 0x2000 gives 2.
                return (Telbetor.IO.SerialCommunication.Advanced.RtsControl)((m_BitFields & 0x3000) >> 12);
            }

            set
            {
                // 0x0800 spans bits 0-11, so the 2-bit section for maximum 3 covers bits 12-13.
                var l_BitVectorMask1 = BitVector32.CreateSection(0x0003, BitVector32.CreateSection(0x0800));

                var l_BitVectorHelper = new BitVector32(m_BitFields);
                l_BitVectorHelper[l_BitVectorMask1] = Convert.ToInt32(value,
                    CultureInfo.CurrentCulture);
                m_BitFields = l_BitVectorHelper.Data;
            }
        }

        public bool AbortOnError
        {
            get
            {
                return Convert.ToBoolean(m_BitFields & 0x4000);
            }

            set
            {
                // 0x2000 spans 14 bits, so this flag is bit 14, mask 0x4000. No property here
                // touches bits 15-31.
                var l_BitVectorMask1 = BitVector32.CreateSection(0x0001, BitVector32.CreateSection(0x2000));

                var l_BitVectorHelper = new BitVector32(m_BitFields);
                l_BitVectorHelper[l_BitVectorMask1] = Convert.ToInt32(value);
                m_BitFields = l_BitVectorHelper.Data;
            }
        }

        #endregion
    }
}
