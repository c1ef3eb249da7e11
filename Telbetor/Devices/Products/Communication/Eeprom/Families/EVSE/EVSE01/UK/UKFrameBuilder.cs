/*
 * Builds three command frames: an identification frame passed through the inherited
 * ResultFrameCreator, a save-memory frame carrying a data block with its block address, and a
 * fixed three-byte reference-resistance measurement frame. The last two get their CRC bytes
 * appended by StandardCrcHelper.
 */
using System;
using Telbetor.Devices.Eeprom;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE01.UK
{
    public class UKFrameBuilder : EepromDeviceFrameBuilder
    {
        public override byte[] CreateIdentificationFrame()
        {
            return ResultFrameCreator(new byte[] { 0x76 });
        }

        public byte[] CreateSaveMemoryFrame(byte[] memory, byte blockAddress)
        {
            // The frame is the 4-byte header plus the data, then the two CRC bytes. Byte 2 is
            // left zero.
            byte[] frame = new byte[memory.Length + 6];
            frame[0] = 0x61;
            frame[1] = blockAddress;
            // The length field is a single byte, so only memory blocks of up to 255 bytes have
            // their true length stored here.
            frame[3] = (byte) memory.Length;
            Array.Copy(memory, 0,frame, 4, memory.Length);
            return StandardCrcHelper.AppendCrc(frame);
        }


        public byte[] CreateMeasureRefResistance()
        {
            return StandardCrcHelper.AppendCrc(new byte[] { 0x6D, 0x00, 0x00  });
        }
    }
}
