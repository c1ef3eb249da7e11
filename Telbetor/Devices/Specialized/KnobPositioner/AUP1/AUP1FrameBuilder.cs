/*
 * Builds the byte frames for the AUP1 knob positioner. Each frame starts with a length byte equal
 * to the total size minus three, then a one-letter command and any float arguments. It ends with
 * two zeroed slots that are handed to StandardCrcHelper.AppendCrc.
 */
using System.IO;
using Telbetor.Devices.Communication;
using Telbetor.Security;

namespace Telbetor.Devices.Specialized.KnobPositioner.AUP1
{
    public class AUP1FrameBuilder : DeviceCommunicationFrameBuilder
    {
        internal byte[] CreateIdentificationFrame()
        {
            // Four bytes: the length byte, the command byte and two trailing zeros for the CRC, so
            // 4 - 3 = 1 counts only the command byte.
            var frame = new byte[4];
            frame[0] = (byte)(frame.Length-3);
            frame[1] = ((byte)'V');
            frame = StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        
        internal byte[] CreateResetAngleFrame()
        {
            var frame = new byte[4];
            frame[0] = (byte)(frame.Length - 3);
            frame[1] = ((byte)'R');
            frame = StandardCrcHelper.AppendCrc(frame);
            return frame;
        }

        internal byte[] CreateSetAngleFrame(float angle, float minAngle, float maxAngle)
        {
            var memoryStream = new MemoryStream();
            var memoryWritingStream = new BinaryWriter(memoryStream);
            var memoryReadingStream = new BinaryReader(memoryStream);
            memoryWritingStream.Write((byte)13);
            memoryWritingStream.Write((byte) 'S');
            memoryWritingStream.Write(angle);
            memoryWritingStream.Write(minAngle);
            memoryWritingStream.Write(maxAngle);
            
            memoryStream.Position = 0;
            // The payload is 1 + 1 + 3 × 4 = 14 bytes, since BinaryWriter writes each float as
            // four little-endian bytes. The array is therefore 16 bytes, and the hard-coded 13
            // equals 16 - 3, the same rule the other frames follow.
            var framePreCrc = new byte[memoryStream.Length + 2];
            
            for (var i=0; i<memoryStream.Length; i++)
            {
                framePreCrc[i] = memoryReadingStream.ReadByte();
            }

            framePreCrc = StandardCrcHelper.AppendCrc(framePreCrc);
            return framePreCrc;
        }
    }
}
