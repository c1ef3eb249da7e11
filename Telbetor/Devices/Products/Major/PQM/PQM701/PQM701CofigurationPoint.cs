/*
 * Decodes a 988-byte configuration-point frame into editable properties, then encodes them back
 * over that same frame. SetAllValues keeps a copy of the whole frame in m_ActualFrame and reads
 * the header fields plus the option byte at offset 179. ChangeFrame starts from that copy,
 * overwrites only those fields and returns the result, so every other byte passes through
 * unchanged. SetAllValues must run before ChangeFrame, since ChangeFrame has no other source for
 * the base frame.
 */
using System;
using System.IO;
using System.Text;

namespace Telbetor.Devices.Products.Major.PQM.PQM701 {
    public class PQM701CofigurationPoint {

        /// <summary>
        /// Full 988-byte frame from the last SetAllValues or ChangeFrame; ChangeFrame replaces it
        /// with its own output.
        /// </summary>
        private byte[] m_ActualFrame;

        /// <summary>
        /// Option byte kept from offset 179; bit 1 carries VoltageInN_Pe, and bit 4 is cleared both
        /// when it is read and when it is written.
        /// </summary>
        private byte m_OptionByteAdd;

        public byte NumberCalibrationPoint {
            get;
            set;
        }

        public string Name {
            get;
            set;
        }

        public float Un {
            get;
            set;
        }

        public byte Fn {
            get;
            set;
        }

        public byte MainsType {
            get;
            set;
        }

        public byte ClampsTypeI1 {
            get;
            set;
        }

        public byte ClampsTypeI2 {
            get;
            set;
        }

        public byte ClampsTypeI3 {
            get;
            set;
        }

        public byte ClampsTypeIN {
            get;
            set;
        }

        public bool SynchroWithI1 {
            get;
            set;
        }

        public bool VoltageInN_Pe {
            get;
            set;
        }
        
        public void SetAllValues(byte[] frame)
        {
            var ms = new MemoryStream();
            var mr = new BinaryReader(ms);
            var mw = new BinaryWriter(ms);
            // Only the first 988 bytes are taken; a shorter frame makes Write throw.
            mw.Write(frame, 0, 988);
            ms.Position = 0;
            m_ActualFrame = mr.ReadBytes(988);
            ms.Position = 0;
            // Header layout, little-endian: byte 0 point number, bytes 1–32 name, 33–36 Un, 37 Fn,
            // 38 MainsType, 39–42 the four clamp types.
            NumberCalibrationPoint = mr.ReadByte();
            Name = Encoding.ASCII.GetString(mr.ReadBytes(32));
            Un = mr.ReadSingle();
            Fn = mr.ReadByte();
            MainsType = mr.ReadByte();
            ClampsTypeI1 = mr.ReadByte();
            ClampsTypeI2 = mr.ReadByte();
            ClampsTypeI3 = mr.ReadByte();
            ClampsTypeIN = mr.ReadByte();
            // MainsType 4 or 5 with clamps only on I1 and I3 is shown as 6 or 7; ChangeFrame
            // subtracts 2 again.
            if (MainsType == 4 || MainsType == 5)  
                if (ClampsTypeI1 > 0 && ClampsTypeI3 > 0 && ClampsTypeI2 == 0 && ClampsTypeIN == 0)
                    MainsType += 2;
            ms.Position = 179;
            m_OptionByteAdd = mr.ReadByte();
            m_OptionByteAdd &= (239); //сбрасываем n5
            // Tests bit 1 (mask 0x02): a stored byte of 0x12 becomes 0x02 after the bit-4 clear,
            // so VoltageInN_Pe is true.
            if (((m_OptionByteAdd >> 1) & 0x01) > 0) {
                VoltageInN_Pe = true;
            }
            else {
                VoltageInN_Pe = false;
            }
        }

        public byte[] ChangeFrame() {
            var ms = new MemoryStream();
            var mr = new BinaryReader(ms);
            var mw = new BinaryWriter(ms);
            //записываем значения из поля обзора и структуры, которых нет в поле обзора
            mw.Write(m_ActualFrame, 0, 988);//читаем конфигурации исходного кадра 
            ms.Position = 0;
            mw.Write(NumberCalibrationPoint);
            // The name is cut to 32 characters so it cannot overwrite Un at offset 33; shorter
            // names are zero-padded up to that offset.
            if (Name.Length > 32)
                Name = Name.Substring(0, 32);
            // Chars are written as ASCII, one byte each, so the name never passes offset 33.
            mw.Write(Encoding.ASCII.GetBytes(Name));
            while (ms.Position < 33) {
                mw.Write((Byte)0);
            }
            mw.Write(Un);
            mw.Write(Fn);
            // Reverses the mapping in SetAllValues: 6 is written as 4 and 7 as 5, with the I2 and
            // IN clamp bytes forced to zero.
            if (MainsType > 5) {
                mw.Write((Byte)(MainsType - 2));
                mw.Write(ClampsTypeI1);
                mw.Write((Byte)0);
                mw.Write(ClampsTypeI3);
                mw.Write((Byte)0);
            }
            else {
                mw.Write(MainsType);
                mw.Write(ClampsTypeI1);
                mw.Write(ClampsTypeI2);
                mw.Write(ClampsTypeI3);
                mw.Write(ClampsTypeIN);
            }
            // Only bit 1 follows VoltageInN_Pe; the other bits keep their values from the frame
            // that was read.
            if (VoltageInN_Pe)
                m_OptionByteAdd |= (2);
            else
                m_OptionByteAdd &= 253;
            m_OptionByteAdd &= (239);//сбрасываем n5
            ms.Position = 179;
            mw.Write(m_OptionByteAdd);
            ms.Position = 0;
            // Reads the whole stream back from offset 0, so the returned frame is again exactly
            // 988 bytes.
            m_ActualFrame = mr.ReadBytes(988);
            return m_ActualFrame;
        }
    }
}
