/*
 * Adds the PQM700 measurement commands for CMRR and offset to the base PQM exchange, and sets a
 * 162-byte coefficient block and three tries per port session. Each command builds its request
 * with the PQM700 frame builder, checks the ACK byte and reads one float from the reply.
 */
using System.IO;
using Telbetor.Devices.Communication.Collections;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.PQM.Containers;
using Telbetor.Devices.Products.Communication.PQM.Enums;

namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM7XX.PQM700
{
    public class PQM700SerialPortCommunication<TFrameBuilder> : PQMDeviceSerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : PQM700FrameBuilder, new()
    {
        public override int CoefficientArraySize
        {
            // LoadCoefficients in the base then expects a reply of 162 + 6 = 168 bytes.
            get { return 162; }
        }

        protected override int CommunicationAttempts
        {
            // A reply with no bytes or a bad checksum can be retried twice within one port
            // session; the base allows a single try.
            get { return 3; }
        }

        /// <summary>
        /// Выполнить измерение КОСС
        /// </summary>
        public float MeasureCMRR(byte measureChannel)
        {
            // The reply is 10 bytes: the 4-byte header, a 4-byte float and the 2-byte checksum.
            NumberOfBytesToRead = 4 + 6;

            var frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureCMRRFrame(measureChannel));

            CheckComfirmation(frame);

            using (var ms = new MemoryStream())
            {
                var binaryReader = new BinaryReader(ms);
                var binaryWriter = new BinaryWriter(ms);

                binaryWriter.Write(frame);
                // Skips the header, so the float comes from bytes 4 to 7 and BinaryReader reads it
                // little-endian.
                ms.Position = 4;

                return binaryReader.ReadSingle();
            }
        }

        /// <summary>
        /// Выполнить измерение смещения(Offset)
        /// </summary>
        public float MeasureOffset(byte measureChannel)
        {
            // Same reply layout and parsing as MeasureCMRR; only the command in the request
            // differs.
            NumberOfBytesToRead = 4 + 6;

            var frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureOffsetFrame(measureChannel));

            CheckComfirmation(frame);

            using (var ms = new MemoryStream())
            {
                var binaryReader = new BinaryReader(ms);
                var binaryWriter = new BinaryWriter(ms);

                binaryWriter.Write(frame);
                ms.Position = 4;

                return binaryReader.ReadSingle();
            }
        }
    }
}
