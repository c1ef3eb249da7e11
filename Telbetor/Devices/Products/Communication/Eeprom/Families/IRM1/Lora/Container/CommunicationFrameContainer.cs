/*
 * Builds and parses a byte frame laid out as length, request/response byte, frame type, payload
 * and a two-byte CRC, where the length byte counts the whole frame including itself and the CRC.
 * The payload constructor sets Length and the other properties before calling CreateFrame, which
 * sizes and fills the array from them. The byte-array and hex-string constructors go through
 * DecodeFrame, which reports failure by leaving Result false rather than by throwing.
 */
using System;
using System.IO;
using Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.LoRa.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.LoRa.Container
{
    public class CommunicationFrameContainer
    {
        private const int MinFrameLength = 5;

        public int CrcSize => 2;

        public CommunicationFrameContainer(RequestResponseType requestResponse, byte frameType, byte[]? payload)
        {
            // długość = długość danych + typ ramki + stan żądania/odpowiedzi + długość pakietu + 2 bajty CRC
            Length = (byte)(3 + (payload?.Length ?? 0) + 0x02);
            RequestResponse = requestResponse;
            FrameType = frameType;
            Payload = payload;

            FullFrame = CreateFrame();

            // CRC (unsigned short)
            Crc = (ushort)((FullFrame[Length - 1] << 8) | FullFrame[Length - 2]);
            Result = true;
        }

        public Byte Length { get; private set; }
        public RequestResponseType RequestResponse { get; private set; }

        /// <summary>
        /// Typ ramki
        /// </summary>
        public Byte FrameType { get; private set; }
        public Byte[]? Payload { get; private set; }
        public UInt16 Crc { get; private set; }
        public Byte[]? FullFrame { get; private set; }
        /// <summary>
        /// Uppercase hex of the whole frame with no separators. FullFrame stays null when
        /// DecodeFrame returns early.
        /// </summary>
        public string Packet => BitConverter.ToString(FullFrame).Replace("-", "");
        public Boolean Result { get; private set; }

        public CommunicationFrameContainer(Byte[] frame)
        {
            DecodeFrame(frame);
        }

        public CommunicationFrameContainer(string frame)
        {
            DecodeFrame(IRM1Converter.HexToByteArray(frame));
        }


        private Byte[] CreateFrame()
        {
            var frame = new byte[Length];

            // stworzenie ramki
            // długość
            frame[0] = Length;

            // request/response
            frame[1] = (byte)RequestResponse;

            // typ ramki
            frame[2] = FrameType;

            // payload
            if (Payload is not null)
                Array.Copy(Payload, 0, frame, 3, Payload.Length);

            return StandardCrcHelper.AppendCrc(frame);
        }

        private void DecodeFrame(Byte[] frame)
        {
            // A frame of exactly five bytes, which has no payload, is accepted.
            if (frame.Length < MinFrameLength)
            {
                Result = false;
                return;
            }

            var stream = new MemoryStream();
            var bin = new BinaryReader(stream);
            var writer = new BinaryWriter(stream);

            writer.Write(frame);
            stream.Position = 0;

            Length = bin.ReadByte();
            if (frame.Length != Length)
            {
                Result = false;
                return;
            }

            RequestResponse = (RequestResponseType)bin.ReadByte();
            FrameType = bin.ReadByte();

            // Payload is everything between the three header bytes and the two CRC bytes, so a
            // five-byte frame yields an empty array.
            Payload = bin.ReadBytes(Length - MinFrameLength);
            FullFrame = frame;
            Crc = (ushort)((FullFrame[Length - 1] << 8) | FullFrame[Length - 2]);

            // The CRC is computed over every byte except the last two and compared with the stored
            // little-endian value, so Result is true only when they match.
            Result = StandardCrcHelper.ComputeCrc(frame, Length - CrcSize) == Crc;
        }
    }
}
