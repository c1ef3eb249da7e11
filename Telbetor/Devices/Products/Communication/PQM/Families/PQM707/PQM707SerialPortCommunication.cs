/*
 * Fetches the PQM707's connected-accessory report and sets this family's coefficient array size,
 * write delay and attempt count. GetConnectedAccessories sends the frame builder's accessory
 * request and checks the confirmation. It then copies the reply into a stream and parses a slice
 * of it into Accessories.
 */
using System;
using System.IO;
using Telbetor.Devices.Newest.Abstract;
using Telbetor.Devices.Products.Communication.PQM.Containers;
using Telbetor.Devices.Products.Communication.PQM.Families.PQM707.Enums;

namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM707
{
    public class PQM707SerialPortCommunication<TFrameBuilder> : PQMDeviceSerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : PQM707FrameBuilder, new()
    {
        public override int CoefficientArraySize => 162;

        protected override TimeSpan TimeWriteDelay => new TimeSpan(0, 0, 0, 0, 200);

        protected override int CommunicationAttempts => 5;

        public Accessories GetConnectedAccessories()
        {
            var memoryStream = new MemoryStream();
            var reader = new BinaryReader(memoryStream);
            var writer = new BinaryWriter(memoryStream);

            // The expected reply length is set before the exchange.
            NumberOfBytesToRead = 28;
            var frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateGetConnectedAccessories());
            CheckComfirmation(frame);
            // Writing leaves the shared stream at its end, so the position is moved back before
            // the reader uses it.
            writer.Write(frame);
            // The 4 leading bytes are skipped, and BytesRead - 6 bytes are handed to Accessories.
            memoryStream.Position = 4;


            // With BytesRead of 28, the 22 bytes at offsets 4 to 25 are passed.
            return new Accessories(reader.ReadBytes(BytesRead - 6));
        }
    }
}
