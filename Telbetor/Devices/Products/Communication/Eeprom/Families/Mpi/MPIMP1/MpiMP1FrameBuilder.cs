/*
 * Wraps command payloads for MPI-MP1 devices in a framed packet and builds several device
 * commands. Each Create method fills a payload whose first byte is the command code and passes it
 * to ResultFrameCreator. ResultFrameCreator adds a six-byte header, leaves two spare bytes after
 * the payload and hands the buffer to StandardCrcHelper.AppendCrc. It also stores the command code
 * and both addresses in settable properties, so these always describe the most recently built
 * frame.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506;
using Telbetor.Security;
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1
{
    public class MPIMP1FrameBuilder : MPI506FrameBuilder
    {
        /// <summary>
        /// Virtual so a derived builder can use other node addresses; both values feed the header
        /// and the transaction properties.
        /// </summary>
        protected virtual byte IBProtocolNodeOwnAddress { get { return 0x01; } }
        protected virtual byte IBProtocolReceiverAddress { get { return 0x02; } }


        #region PUBLIC PROPERTIES

        /// <summary>
        /// The position values match ResultFrameCreator's layout: signature in bytes 0-1, total
        /// length in 2-3, sender at 4, receiver at 5, and payload from 6.
        /// </summary>
        public byte IBProtocolDataOverhead { get { return 8; } }
        public ushort IBProtocolSignature { get { return 0xCDAB; } }
        public ushort IBProtocolMaxFrameLength { get { return 384; } }
        public byte IBProtocolFirstReadHeaderLength { get { return 4; } }
        public byte IBProtocolUserDataPosition { get { return 6; } }
        public byte IBProtocolSenderAddressPosition { get { return 4; } }
        public byte IBProtocolReceiverAddressPosition { get { return 5; } }

        #endregion

        #region UNIT PROPERTIES

        public byte OrderType { get; set; }
        public byte IBProtocolTransactionReceiverAddress { get; set; }
        public byte IBProtocolTransactionSenderAddress { get; set; }

        #endregion

        #region TRANSMIT FRAMES

        public override byte[] ResultFrameCreator(byte[] frame)
        {
            // Example: a 3-byte payload gives an 11-byte buffer. The signature 0xCDAB is written
            // low byte first as 0xAB, 0xCD and the length as 0x0B, 0x00; the last two bytes are
            // still zero when AppendCrc receives the buffer.
            byte[] resultFrame = new byte[frame.Length + IBProtocolDataOverhead];

            // An empty payload throws here, before anything is written.
            OrderType = frame[0];
            IBProtocolTransactionReceiverAddress = IBProtocolReceiverAddress;
            IBProtocolTransactionSenderAddress = IBProtocolNodeOwnAddress;

            resultFrame[0] = (byte)(IBProtocolSignature & 255);
            resultFrame[1] = (byte)((IBProtocolSignature >> 8) & 255);
            resultFrame[2] = (byte)(resultFrame.Length & 255);
            resultFrame[3] = (byte)((resultFrame.Length >> 8) & 255);
            resultFrame[4] = IBProtocolNodeOwnAddress;
            resultFrame[5] = IBProtocolReceiverAddress;
            Array.Copy(frame, 0, resultFrame, IBProtocolUserDataPosition, frame.Length);

            return StandardCrcHelper.AppendCrc(resultFrame);
        }

        /// <summary>
        /// The day count is sent low byte first, so 300 days becomes 0x2C, 0x01.
        /// </summary>
        public byte[] CreateSetLastCalibrationTimeFrame(UInt16 daysFrom2000)
        {
            var frame = new Byte[3];
            frame[0] = ((byte)0x6C);
            frame[1] = ((byte)(daysFrom2000 & 0xff));
            frame[2] = ((byte)((daysFrom2000 >> 8) & 0xff));
            return ResultFrameCreator(frame);
        }

        /// <summary>
        /// Offset and size are both sent as 16-bit little-endian values after the command byte.
        /// </summary>
        public byte[] CreateGetSetupFrame(UInt16 offset, UInt16 size)
        {
            var frame = new byte[5];
            frame[0] = (byte)0x55;
            frame[1] = (byte)(offset);
            frame[2] = (byte)(offset >> 8);
            frame[3] = (byte)size;
            frame[4] = (byte)(size >> 8);
            return ResultFrameCreator(frame);
        }

        internal byte[] CreateGetIntResultsFrame(byte index, byte LfHf)
        {
            var frame = new Byte[3];
            frame[0] = (byte)0x49;
            frame[1] = index;
            frame[2] = LfHf;

            return ResultFrameCreator(frame);
        }

        public byte[] CreateSetAddressMacFrame(MacAddressInterfaceEnum typeInterface, String macAddress)
        {
            // After CheckMacAddress, the string is read at offsets 0, 3, 6, 9, 12 and 15. It must
            // therefore hold six two-digit hex octets, each followed by one separator, 17
            // characters in all. A shorter string throws in Substring, and a non-hex pair throws
            // in Convert.ToByte.
            CheckMacAddress(ref macAddress);

            var frame = new Byte[8];
            frame[0] = (byte)0x4D;
            frame[1] = MacAddressInterfaceDecoder(typeInterface);
            frame[2] = Convert.ToByte(macAddress.Substring(0, 2), 16);
            frame[3] = Convert.ToByte(macAddress.Substring(3, 2), 16);
            frame[4] = Convert.ToByte(macAddress.Substring(6, 2), 16);
            frame[5] = Convert.ToByte(macAddress.Substring(9, 2), 16);
            frame[6] = Convert.ToByte(macAddress.Substring(12, 2), 16);
            frame[7] = Convert.ToByte(macAddress.Substring(15, 2), 16);

            return ResultFrameCreator(frame);
        }

        /// <summary>
        /// Maps LAN to 0, WiFi to 1 and USB to 2; Bluetooth and any other value throw
        /// NotImplementedException before a frame is built.
        /// </summary>
        byte MacAddressInterfaceDecoder(MacAddressInterfaceEnum typeInterface)
        {
            switch (typeInterface)
            {
                case MacAddressInterfaceEnum.LAN:
                    return 0x00;
                case MacAddressInterfaceEnum.Bluetooth:
                    throw new NotImplementedException();
                case MacAddressInterfaceEnum.WiFi:
                    return 0x01;
                case MacAddressInterfaceEnum.USB:
                    return 0x02;
                default:
                    throw new NotImplementedException();
            }
        }


        /// <summary>
        /// Virtual so a derived builder can send a different reset payload.
        /// </summary>
        public virtual byte[] CreateResetSetupSettingsFrame()
        {
            var frame = new Byte[2];
            frame[0] = (byte)0x4B;
            frame[1] = (byte)0x37;

            return ResultFrameCreator(frame);
        }

        public byte[] CreateGetAdaptersFrame()
        {
            var frame = new Byte[1];
            frame[0] = (byte)0x73;

            return ResultFrameCreator(frame);
        }

        /// <summary>
        /// The voltage byte is sent unchanged after the two command bytes.
        /// </summary>
        public byte[] CreateSetSpdGeneratorFrame(byte voltage)
        {
            var frame = new Byte[3];
            frame[0] = (byte)0x47;
            frame[1] = (byte)0x69;
            frame[2] = voltage;

            return ResultFrameCreator(frame);
        }


        #endregion
    }
}
