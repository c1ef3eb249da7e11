/*
 * Builds the request frames for the device's serial protocol. Each frame is a byte array: a length
 * byte, then ASCII command letters and arguments, then two trailing bytes left zero. Fixed-size
 * frames start from CreateEmptyFrame, while the page-write and memory-write frames are written
 * through a BinaryWriter and copied into an array two bytes longer. Every builder ends in
 * CreateFinalFrame, which fills in the CRC and puts the module address from ModuleAddress in
 * front.
 */
using System.Diagnostics.CodeAnalysis;
using Telbetor.Devices.CrossDevice.Containers;
using Telbetor.Devices.CrossDevice.Enums;
using Telbetor.Devices.Communication;
using Telbetor.Security;

namespace Telbetor.Devices.CrossDevice
{
    public class CrossFrameBuilder : DeviceCommunicationFrameBuilder
    {
        /// <summary>
        /// The base getter throws, so every builder that ends in the instance CreateFinalFrame
        /// fails unless a subclass overrides this address.
        /// </summary>
        public virtual ModulesAdresses ModuleAddress => throw new NotSupportedException();

        /// <summary>
        /// Flash is addressed in half pages, so valid half-page indexes run from 0 to
        /// FlashPageCount * 2 - 1, which is 0 to 223 with the defaults.
        /// </summary>
        [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
        public virtual ushort FlashPageCount => 112;
        public virtual ushort FlashPageSize => 128;
        /// <summary>
        /// Limits the EEPROM half-page index to below EepromPageCount * 2, which is 8 by default.
        /// </summary>
        public virtual ushort EepromPageCount => 4;

        public virtual byte[] CreateFlashPageSendFrame(ushort halfPageIndex, byte[] halfPageContent)
        {
            // The half-page payload must be exactly FlashPageSize bytes. The exception message
            // carries the content length even when the index is what is out of range.
            if (halfPageContent.Length != FlashPageSize || halfPageIndex >= FlashPageCount * 2)
                throw new ArgumentOutOfRangeException(halfPageContent.Length.ToString());

            var memoryStream = new MemoryStream();
            var bw = new BinaryWriter(memoryStream);
            var br = new BinaryReader(memoryStream);
            // The length byte 3 + FlashPageSize is 131 by default. The written bytes total 132,
            // and with the two CRC bytes the frame totals 134, so this is the total minus 3, the
            // same rule as CreateEmptyFrame.
            bw.Write((byte)(3 + FlashPageSize));
            bw.Write((byte)'m');
            bw.Write((byte)'f');
            // Narrowing to byte loses nothing with the defaults, because the check above keeps the
            // index below 224.
            bw.Write((byte)halfPageIndex);
            bw.Write(halfPageContent);
            memoryStream.Position = 0;
            // The two extra zero bytes at the end are reserved for the CRC that CreateFinalFrame
            // writes.
            var answerFrame = new byte[memoryStream.Length + 2];
            for (var i = 0; i < memoryStream.Length; i++)
            {
                answerFrame[i] = br.ReadByte();
            }

            return CreateFinalFrame(answerFrame);
        }

        public static byte[] CreateFinalFrame(byte[] frame, ModulesAdresses moduleAddress)
        {
            // The result is one byte longer than the input, to hold the address. The copy below
            // fits only if AppendCrc returns an array the same length as its input, so input
            // frames must already reserve their last two bytes for the CRC. For example,
            // [1,'V',0,0] becomes [address,1,'V',crc,crc].
            var finalFrame = new byte[frame.Length + 1];
            frame = StandardCrcHelper.AppendCrc(frame);
            Array.Copy(frame, 0, finalFrame, 1, frame.Length);
            finalFrame[0] = (byte)moduleAddress;
            return finalFrame;
        }

        internal byte[] CreateIdentificationFrame()
        {
            var frame = CreateEmptyFrame(4);
            frame[1] = (byte)'V';
            return CreateFinalFrame(frame);
        }

        internal byte[] CreateClearAllFrame()
        {
            var frame = CreateEmptyFrame(4);
            frame[1] = (byte)'C';
            return CreateFinalFrame(frame);
        }

        internal byte[] CreateSetGroupStatesFrame(List<PortStates> portStates)
        {
            // After the count, each port takes three bytes: address, port number, and 0 or 1. For
            // two ports the array is 11 bytes with length byte 8: [8,'S',2,a0,n0,s0,a1,n1,s1,0,0].
            var frame = CreateEmptyFrame((byte)(5 + 3 * portStates.Count));
            frame[1] = (byte)'S';
            frame[2] = (byte)portStates.Count;
            for (var i = 0; i < portStates.Count; i++)
            {
                frame[3 + 3 * i] = portStates[i].ResultParametersPort.Address;
                frame[4 + 3 * i] = portStates[i].ResultParametersPort.NumberOfPort;
                frame[5 + 3 * i] = portStates[i].State ? (byte)1 : (byte)0;
            }
            return CreateFinalFrame(frame);
        }

        internal byte[] CreateGetGroupStatesFrame(List<ResultParametersPort> portsCollection)
        {
            // Each port takes two bytes. One port gives [4,'G',1,address,number,0,0].
            var frame = CreateEmptyFrame((byte)(5 + 2 * portsCollection.Count));
            frame[1] = (byte)'G';
            frame[2] = (byte)portsCollection.Count;
            for (var i = 0; i < portsCollection.Count; i++)
            {
                frame[3 + 2 * i] = portsCollection[i].Address;
                frame[4 + 2 * i] = portsCollection[i].NumberOfPort;
            }
            return CreateFinalFrame(frame);
        }

        internal byte[] CreateGetSerialNumberFrame()
        {
            var frame = CreateEmptyFrame(6);
            frame[1] = (byte)'m';
            frame[2] = (byte)'s';
            frame[3] = (byte)'g';
            return CreateFinalFrame(frame);
        }

        internal byte[] CreateSetSerialNumberFrame(string serialNumber)
        {
            var frame = CreateEmptyFrame(12);
            frame[1] = (byte)'m';
            frame[2] = (byte)'s';
            frame[3] = (byte)'s';
            // Only the first six characters are sent, each cut down to its low byte. A string
            // shorter than six characters throws IndexOutOfRangeException.
            for (var i = 0; i < 6; i++)
            {
                frame[4 + i] = (byte)serialNumber[i];
            }
            return CreateFinalFrame(frame);
        }

        internal byte[] CreateGetValuesFromMemoryFrame(byte range)
        {
            var frame = CreateEmptyFrame(7);
            frame[1] = (byte)'m';
            frame[2] = (byte)'c';
            frame[3] = (byte)'g';
            frame[4] = range;
            return CreateFinalFrame(frame);
        }

        internal byte[] CreateSetValuesToMemoryFrame(byte range, double value1, double value2)
        {
            var memoryStream = new MemoryStream();
            var bw = new BinaryWriter(memoryStream);
            var br = new BinaryReader(memoryStream);
            // The array is 15 bytes: the length byte, three letters, range, two 4-byte floats and
            // two CRC bytes. 15 minus 3 gives the length byte 12.
            bw.Write((byte)12);
            bw.Write((byte)'m');
            bw.Write((byte)'c');
            bw.Write((byte)'s');
            bw.Write(range);
            // Both doubles are narrowed to single precision, and BinaryWriter writes them
            // little-endian.
            bw.Write((float)value1);
            bw.Write((float)value2);
            memoryStream.Position = 0;
            var answerFrame = new byte[memoryStream.Length + 2];
            for (var i = 0; i < memoryStream.Length; i++)
            {
                answerFrame[i] = br.ReadByte();
            }
            return CreateFinalFrame(answerFrame);
        }

        internal byte[] CreateGetWorkTimeFrame()
        {
            var frame = CreateEmptyFrame(4);
            frame[1] = (byte)'t';
            return CreateFinalFrame(frame);
        }

        internal byte[] CreateHalfEepromPageSendFrame(byte halfPageIndex, byte[] halfPageContent)
        {
            // Unlike the flash variant, the payload size here is fixed at 128 bytes rather than
            // taken from FlashPageSize.
            if (halfPageContent.Length != 128 || halfPageIndex >= EepromPageCount * 2)
                throw new ArgumentOutOfRangeException(halfPageContent.Length.ToString());
            var memoryStream = new MemoryStream();
            var bw = new BinaryWriter(memoryStream);
            var br = new BinaryReader(memoryStream);
            // 132 is the 135-byte total minus 3.
            bw.Write((byte)132);
            bw.Write((byte)'m');
            bw.Write((byte)'e');
            bw.Write((byte)'s');
            bw.Write(halfPageIndex);
            bw.Write(halfPageContent);
            memoryStream.Position = 0;
            var answerFrame = new byte[memoryStream.Length + 2];
            for (var i = 0; i < memoryStream.Length; i++)
            {
                answerFrame[i] = br.ReadByte();
            }
            return CreateFinalFrame(answerFrame);
        }

        internal byte[] CreateHalfEepromPageReadFrame(byte halfPageIndex)
        {
            if (halfPageIndex >= EepromPageCount * 2)
                throw new ArgumentOutOfRangeException(halfPageIndex.ToString());
            var frame = CreateEmptyFrame(7);
            frame[1] = (byte)'m';
            frame[2] = (byte)'e';
            frame[3] = (byte)'g';
            frame[4] = halfPageIndex;
            return CreateFinalFrame(frame);
        }

        internal byte[] CreateChangeBootUserModeFrame(BootUserMode bootUserMode)
        {
            var frame = CreateEmptyFrame(5);
            frame[1] = (byte)'B';
            frame[2] = (byte)bootUserMode;
            return CreateFinalFrame(frame);
        }

        internal byte[] CreateCalculateCrcMakeBackupCopyFrame()
        {
            var frame = CreateEmptyFrame(5);
            frame[1] = (byte)'m';
            frame[2] = (byte)'i';
            return CreateFinalFrame(frame);
        }

        protected byte[] CreateEmptyFrame(byte length)
        {
            var frame = new byte[length];
            // The length byte is the array length minus 3. With the two trailing CRC bytes
            // reserved, it counts the command and argument bytes after itself: a 4-byte frame
            // gives 1, which counts the single command letter.
            frame[0] = (byte)(frame.Length - 3);
            return frame;
        }

        protected virtual byte[] CreateFinalFrame(byte[] frame)
        {
            // Finishes every builder above with the overridable ModuleAddress.
            return CreateFinalFrame(frame, ModuleAddress);
        }
    }
}
