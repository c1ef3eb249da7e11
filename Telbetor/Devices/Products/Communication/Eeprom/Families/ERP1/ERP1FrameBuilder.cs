/*
 * Builds the byte frames sent to ERP1 devices: an EEPROM read, a two-byte RAM write, a clamps
 * channel setting, a RAM-to-flash store and a battery voltage request. Each method lays out a
 * command byte, then its arguments, then trailing zero bytes. It passes the whole array to
 * StandardCrcHelper.AppendCrc before returning it.
 */
using Telbetor.Security;
using Telbetor.Devices.Eeprom;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ERP1
{
    public class ERP1FrameBuilder : EepromDeviceFrameBuilder
    {
        public override byte[] CreateReadEepromFrame(ushort address)
        {
            // The address is sent low byte first, so 0x1234 becomes 0x34, 0x12, followed by two
            // zero bytes.
            byte[] frame = new byte[]
            {
                0x4f, 
                (byte)(address & 0xFF), 
                (byte)((address>>8) & 0xFF), 
                0, 
                0  
            };

            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }



        // фрейм установки каналов зажимов
        internal byte[] CreatSetClampsChannelFrame(byte Clamps, byte Multiplicity, byte Multiplier1, byte Multiplier2)
        {
            byte[] frame = new byte[]
            {
                0x46, 
                Clamps, 
                Multiplicity,
                Multiplier1,
                Multiplier2,
                0, 
                0  
            };

            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }

        /// <summary>
        /// Only data[0] and data[1] are sent, so data needs at least two elements or an
        /// IndexOutOfRangeException is thrown. This frame starts with the same command byte as the
        /// clamps channel frame.
        /// </summary>
        internal byte[] CreatWriteRamFrame(ushort address, byte[] data)
        {
            byte[] frame = new byte[]
            {
                0x46, 
                (byte)(address & 0xFF), 
                (byte)((address >> 8) & 0xFF),
                data[0],
                data[1],
                0, 
                0  
            };

            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }

        internal byte[] CreatSetCoefRamToFlash()
        {
            byte[] frame = new byte[]
            {
                0x5A, 
                0,
                0
            };

            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreatReadBatteryVoltage()
        {
            byte[] frame = new byte[]
            {
                0x42, 
                0,
                0 
            };

            StandardCrcHelper.AppendCrc(frame);
            return frame;        
        
        }

    }
}
