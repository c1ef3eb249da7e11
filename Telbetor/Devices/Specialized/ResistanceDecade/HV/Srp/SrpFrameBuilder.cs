/*
 * Builds the fixed-size feature-report frames sent to the Srp HID decade. Three 8-byte command
 * frames differ only in command code and 32-bit payload, and a 5-byte prepare frame carries a
 * constant key.
 */
using Telbetor.Devices.Communication;
using Telbetor.Devices.Specialized.ResistanceDecade.HV.Srp.Enums;
using System.IO;

namespace Telbetor.Devices.Specialized.ResistanceDecade.HV.Srp
{
    public class SrpFrameBuilder : DeviceCommunicationFrameBuilder
    {
        internal byte[] CreateUnsetResistanceFrame()
        {
            return CreateCommandFrame(ReportId.CommandToExecute, Command.UnsetValue, 0);
        }

        internal byte[] CreateSetResistanceFrame(uint resistance)
        {
            return CreateCommandFrame(ReportId.CommandToExecute, Command.SetValue, resistance);
        }

        internal byte[] CreateResetMemoryOffsetFrame()
        {
            return CreateCommandFrame(ReportId.CommandToExecute, Command.ResetMemoryOffset, 0);
        }

        internal byte[] CreatePrepareDeviceFrame()
        {
            const int bufferLength = 5;
            const uint key = 3735943886; // 0xDEADFACE

            byte[] frame = new byte[bufferLength];

            MemoryStream stream = new MemoryStream(frame);
            BinaryWriter binaryWriter = new BinaryWriter(stream);
            // The leading byte 5 matches the feature report number that InitializeDevice reads
            // before sending this frame; the key follows as four little-endian bytes, filling the
            // 5-byte array exactly.
            binaryWriter.Write((byte)5);
            binaryWriter.Write(key);

            return frame;
        }

        private byte[] CreateCommandFrame(ReportId reportId, Command commandCode, uint data)
        {
            const int bufferSize = 8;

            byte[] requestFrame = new byte[bufferSize];
            byte[] dataBuffer = new byte[4];

            MemoryStream dataMemoryBuffer = new MemoryStream(dataBuffer);
            BinaryWriter dataBinaryWriter = new BinaryWriter(dataMemoryBuffer);
            // BinaryWriter writes the uint little-endian, so a data value of 5 lands as 05 00 00
            // 00 in frame bytes 3 to 6, while bytes 2 and 7 stay zero.
            dataBinaryWriter.Write(data);

            requestFrame[0] = (byte)reportId;
            requestFrame[1] = (byte)commandCode;
            requestFrame[2] = 0;
            requestFrame[3] = dataBuffer[0];
            requestFrame[4] = dataBuffer[1];
            requestFrame[5] = dataBuffer[2];
            requestFrame[6] = dataBuffer[3];
            requestFrame[7] = 0;

            return requestFrame;
        }
    }
}
