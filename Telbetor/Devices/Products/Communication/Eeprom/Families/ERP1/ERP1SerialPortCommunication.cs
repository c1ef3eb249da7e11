/*
 * Moves EEPROM data to and from ERP1 devices over the serial port, two bytes per write frame and
 * four per read frame. Both transfers pad the range up to that step. When the padding alone would
 * pass EepromSize, they move the start down so the padded range still fits. A write ends with a
 * RAM-to-flash frame, and the battery reading is taken from SerialPort's input buffer.
 */
using System;
using System.IO;
using Telbetor.Devices.Base;
using Telbetor.Devices.Eeprom;
using Telbetor.Security;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ERP1
{
    /// <summary>
    /// Класс для организации передачи посылок серийного порта семейства ERP1.
    /// </summary>
    public class ERP1SerialPortCommunication<TFrameBuilder>
        : EepromDeviceSerialPortCommunication<TFrameBuilder> where TFrameBuilder : ERP1FrameBuilder, new()
    {
        internal static readonly ushort s_EEPROMSize = 0xFF03;

        public override UInt32 EepromSize
        {
            get
            {
                return ERP1SerialPortCommunication<TFrameBuilder>.s_EEPROMSize;
            }
        }

        public override ushort SerialNumberAddress
        {
            get
            {
                return 0x3;
            }
        }

        public override MemoryValueRepresentation MemoryValueRepresentation
        {
            get
            {
                return MemoryValueRepresentation.LsbToMsb;
            }
        }

        protected override int ObtaintDeviceNameReceiveLength
        {
            get
            {
                return 15;
            }
        }

        #region implemented abstract members of EepromDeviceSerialPortCommunication
        /// <summary>
        /// Length is rounded up to even, so 5 becomes 6. With EepromSize 0xFF03, address 0xFEFE and
        /// length 5, the padded range would end at 0xFF04, so startOffset becomes 1 and writing
        /// starts at 0xFEFD.
        /// </summary>
        public override void WriteEeprom(ushort address, byte[] data, ushort length)
        {
            UInt32 maxAddress = EepromSize;
            ushort startOffset = 0;
            ushort residualLength = (ushort)((length % 2 == 0) ? length : (2 * (length / 2 + 1)));
            if ((address + length <= maxAddress) && (address + residualLength > maxAddress))
            {
                startOffset = (ushort)(residualLength-length);
                address -= startOffset;
            }

            if (address + residualLength <= maxAddress)
            {
                byte[] commonData;
                byte[] subData = new byte[2];
                ushort offset = 0;

                // An odd length first reads the padded range back and lays data over it, at index
                // 1 when shifted, so the extra byte is rewritten with its current value. An even
                // length sends data as given.
                if (length % 2 > 0)
                {
                    commonData = ReadEeprom(address, residualLength);

                    if(startOffset>0)
                    {
                        Array.Copy(data, 0, commonData, 1, data.Length);
                    }
                    else
                    {
                        Array.Copy(data, 0, commonData, 0, data.Length);
                    }
                }
                else
                {
                    commonData = data;
                }

                while (offset < residualLength)
                {
                    Array.Copy(commonData, offset, subData, 0, 2);
                    CommunicateWithoutCrcConfirmation(FrameBuilder.CreatWriteRamFrame((ushort)(address + offset),
                        subData), 2);
                    offset += 2;
                }
              
            }
            else
            {
                throw new ArgumentOutOfRangeException("address");
            }
            // This frame is sent after every in-range call, even when length is 0 and no write
            // frame went out. An out-of-range address throws before reaching it.
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreatSetCoefRamToFlash(), 2);
                        

        }

        /// <summary>
        /// Two extra bytes are placed at the front of the buffer and dropped by the final copy, and
        /// the total is rounded up to a multiple of four. For example, length 5 becomes 7 and is
        /// padded to 8, so two frames are sent, at address and at address+4.
        /// </summary>
        public override byte[] ReadEeprom(ushort address, uint length)
        {
            UInt32 maxAddress = EepromSize;
            UInt32 baseLength = length;
            length += 2;
            ushort offset = 0;
            ushort startOffset=0;
            UInt32 residualLength = (length % 4 == 0) ? length : (4 * (length / 4 + 1));
            byte[] commonData = new byte[length];
            byte[] receivedData = new byte[baseLength];

            // With EepromSize 0xFF03, address 0xFF00 and length 1 give length 3 and padding 4,
            // which would end at 0xFF04. So startOffset is 1 and the single frame reads from
            // 0xFEFF. Reply bytes 1 to 3 fill commonData, and commonData[2] is returned.
            if ((address + length <= maxAddress) && (address + residualLength > maxAddress))
            {
                startOffset = (ushort)(residualLength - length);
                address -= startOffset;
            }

            if (address + residualLength <= maxAddress)
            {
                for (; offset < residualLength; offset += 4)
                {
                    CommunicateWithCrcConfirmation(FrameBuilder.CreateReadEepromFrame((ushort)(address + offset)), 6);
                    if (startOffset > 0)
                    {
                        // The first shifted chunk skips startOffset leading bytes, and later
                        // chunks land startOffset earlier, so the last chunk ends exactly at
                        // commonData.Length.
                        if (offset == 0)
                        {
                            Array.Copy(SerialPort.GetInputBuffer(), startOffset, commonData, 0, 4 - startOffset);
                        }
                        else
                        {
                            Array.Copy(SerialPort.GetInputBuffer(), 0, commonData, offset - startOffset, 4);
                        }
                    }
                    else
                    {
                        Array.Copy(SerialPort.GetInputBuffer(), 0, commonData, offset + startOffset, Math.Min(length - offset, 4));
                    }
                }
            }
            else
            {
                throw new ArgumentOutOfRangeException("address");
            }

            Array.Copy(commonData, 2, receivedData, 0, baseLength);
            return (receivedData);

        }
        #endregion


        //Чтение напряжения батареи питания
        internal void MeasureBattery(out float MiliVoltage)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreatReadBatteryVoltage(), 4);
            MiliVoltage = ReceiveUshort();
        }

        //Выбор входного входа
        internal void SetClampsChannel(byte Clamps, byte Multiplicity, byte Multiplier1, byte Multiplier2)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreatSetClampsChannelFrame(Clamps, Multiplicity,
                Multiplier1, Multiplier2), 3);
        }

        /// <summary>
        /// Reads bytes 1 and 2 of the input buffer as a little-endian word, skipping byte 0; a
        /// buffer starting xx, 0x10, 0x0E gives 0x0E10, which is 3600.
        /// </summary>
        private ushort ReceiveUshort()
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            BinaryReader reader = new BinaryReader(stream);
            writer.Write(SerialPort.GetInputBuffer(), 0, 5);
            stream.Position = 1;
            return (reader.ReadUInt16());
        }
    }
}
