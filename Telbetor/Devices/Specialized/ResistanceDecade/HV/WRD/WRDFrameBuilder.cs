/*
 * Builds the request frames for the WRD serial decade: a one-byte command code followed by
 * parameters, with a CRC appended by StandardCrcHelper. Identification and read-back use two zero
 * parameter bytes, while the set command carries the resistance as a 4-byte float.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.HV.WRD
{
    using Telbetor.Devices.Communication;
    using System.IO;


    public class WRDFrameBuilder : DeviceCommunicationFrameBuilder
    {
        internal byte[] CreateIdentificationFrame()
        {
            byte[] request =
            {
            /* Command No. */                 0x3F,
            /* Parameters */                  0x00, 0x00,
            };

            return Security.StandardCrcHelper.AppendCrc(request);
        }

        internal byte[] CreateGetResistanceFrame()
        {
            byte[] request =
            {
            /* Command No. */                   0x77,
            /* Parameters */                    0x00, 0x00,
            };

            return Security.StandardCrcHelper.AppendCrc(request);
        }

        internal byte[] CreateSetResistanceFrame(float resistance)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter binaryWriter = new BinaryWriter(stream);
            BinaryReader binaryReader = new BinaryReader(stream);

            binaryWriter.Write((byte)0x72);
            // The float is written little-endian, so the stream holds 5 bytes and the 7-byte
            // request keeps its last two bytes zero before AppendCrc runs.
            binaryWriter.Write(resistance);
            stream.Position = 0;

            byte[] request = new byte[stream.Length + 2];
            for (int i = 0; i < stream.Length; i++)
            {
                request[i] = binaryReader.ReadByte();
            }

            request = Security.StandardCrcHelper.AppendCrc(request);
            return request;
        }

    }
}
