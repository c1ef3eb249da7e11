/*
 * Builds the byte frames sent to an FS device, one method per command, each returning whatever
 * Security.StandardCrcHelper.AppendCrc makes of the assembled array. A frame is a count byte, a
 * one- to three-character ASCII command code, a payload with multi-byte values low byte first, and
 * two zero bytes. In most frames the count covers the code and payload but not itself or the
 * trailing zeros. Fixed frames are array literals, path frames copy ASCII bytes into a presized
 * array, and the rest push fields through a BinaryWriter and read them back with a BinaryReader on
 * the same MemoryStream. The methods use no shared state, so any call order works.
 */
using System;
using System.IO;
using System.Text;

namespace Telbetor.Devices.Products.Communication.FS
{
    public class FSDeviceFrameBuilder : Devices.Communication.DeviceCommunicationFrameBuilder
    {

        /// <summary>
        /// The frame is four bytes before AppendCrc: the count byte, 'V' and two zeros left from
        /// allocation.
        /// </summary>
        internal byte[] CreateIdentificationFrame()
        {
            var frame = new byte[4];

            // The count is derived from the array size, 4 - 3 = 1, which is the single command
            // byte. If the array is resized, the count follows it.
            frame[0] = (byte)(frame.Length - 3);
            frame[1] = (byte)'V';

            return Security.StandardCrcHelper.AppendCrc(frame);
        }

        /// <summary>
        /// For a path of n characters the layout is the count, 'K', 'Y', n ASCII bytes, a zero
        /// terminator and two zeros, so the array is n + 6 long. "AB" gives 8 bytes with a count of
        /// 5. A null path throws at the Length read.
        /// </summary>
        internal byte[] CreateSetCurrentDirectoryFrame(string directoryPath)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            // Sizing by character count matches the byte count because Encoding.ASCII emits
            // exactly one byte per character and replaces non-ASCII ones with '?'.
            var frame = new byte[directoryPath.Length + 6];

            // The count covers 'K', 'Y', the path and the terminator. The byte cast keeps only the
            // low 8 bits, so the value matches only for paths of at most 252 characters.
            frame[0] = (byte)(3 + directoryPath.Length);
            frame[1] = (byte)'K';
            frame[2] = (byte)'Y';

            writer.Write(Encoding.ASCII.GetBytes(directoryPath));

            // The writer and reader share one MemoryStream, so it must be rewound before reading.
            // Otherwise ReadByte starts at the end and throws EndOfStreamException.
            sendData.Position = 0;
            for (int i = 0; i < sendData.Length; i++)
            {
                frame[3 + i] = reader.ReadByte();
            }
            // This is the terminator after the path. The last two elements stay zero from
            // allocation.
            frame[3 + sendData.Length] = 0;

            return Security.StandardCrcHelper.AppendCrc(frame);
        }

        /// <summary>
        /// Same layout and copy steps as the set-directory frame, under code 'K','G'.
        /// </summary>
        internal byte[] CreateReadFileFrame(string filePath)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            var frame = new byte[filePath.Length + 6];

            frame[0] = (byte)(3 + filePath.Length);
            frame[1] = (byte)'K';
            frame[2] = (byte)'G';

            writer.Write(Encoding.ASCII.GetBytes(filePath));

            sendData.Position = 0;
            for (int i = 0; i < sendData.Length; i++)
            {
                frame[3 + i] = reader.ReadByte();
            }
            frame[3 + sendData.Length] = 0;

            return Security.StandardCrcHelper.AppendCrc(frame);
        }

        /// <summary>
        /// Same path layout again, under code 'K','M'.
        /// </summary>
        internal byte[] CreateDeleteFileFrame(string filePath)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            var frame = new byte[filePath.Length + 6];

            frame[0] = (byte)(3 + filePath.Length);
            frame[1] = (byte)'K';
            frame[2] = (byte)'M';

            writer.Write(Encoding.ASCII.GetBytes(filePath));

            sendData.Position = 0;
            for (int i = 0; i < sendData.Length; i++)
            {
                frame[3 + i] = reader.ReadByte();
            }
            frame[3 + sendData.Length] = 0;

            return Security.StandardCrcHelper.AppendCrc(frame);
        }

        /// <summary>
        /// The third code byte is the caller's subcommand. 'S' and 'T' carry the sector and the
        /// data, and 'A' carries only the sector. Any other value throws
        /// ArgumentOutOfRangeException before any frame is returned.
        /// </summary>
        internal byte[] CreateWriteFileFrame(byte[] data, ushort sector, byte command)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            // The count is 'K', 'P', the subcommand, the length byte and two sector bytes (6) plus
            // data.Length, so 10 data bytes give 16. Both byte casts keep only the low 8 bits.
            writer.Write((byte)(6 + data.Length));
            writer.Write((byte)'K');
            writer.Write((byte)'P');
            writer.Write(command);
            writer.Write((byte)data.Length);
            switch (command)
            {
                case (byte)'S':
                    // BinaryWriter writes the ushort sector little-endian, so 0x0102 goes out as
                    // 02 01.
                    writer.Write(sector);
                    writer.Write(data);
                    break;
                case (byte)'T':
                    writer.Write(sector);
                    writer.Write(data);
                    break;
                case (byte)'A':
                    writer.Write(sector);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // These are the trailing zeros. Rewinding next makes ReadBytes return the whole stream
            // instead of an empty array.
            writer.Write((ushort)0);
            sendData.Position = 0;

            return Security.StandardCrcHelper.AppendCrc(reader.ReadBytes((int)sendData.Length));
        }

        /// <summary>
        /// The index is split by hand into low then high byte, matching BinaryWriter's order, so
        /// 0x0203 gives 03 02. The count 4 covers 'K', 'R' and these two bytes.
        /// </summary>
        internal byte[] CreateLoadCofficientFrame(ushort index)
        {
            var frame = new byte[]
            {
                (byte)4,
                (byte)'K',
                (byte)'R',
                (byte)(index & 0x00ff),
                (byte)(index >> 8),
                (byte)0,
                (byte)0
            };

            return Security.StandardCrcHelper.AppendCrc(frame);
        }

        /// <summary>
        /// Count 18 is 'K','W' (2), plus index and numberOfParams (2 each), plus three 4-byte IEEE
        /// single floats (12), all little-endian.
        /// </summary>
        internal byte[] CreateSaveCofficientFrame(ushort index, ushort numberOfParams, float coeffA, float coeffB, float coeffC)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            writer.Write((byte)18);
            writer.Write((byte)'K');
            writer.Write((byte)'W');
            writer.Write(index);
            writer.Write(numberOfParams);
            writer.Write(coeffA);
            writer.Write(coeffB);
            writer.Write(coeffC);
            writer.Write((ushort)0);

            sendData.Position = 0;

            return Security.StandardCrcHelper.AppendCrc(reader.ReadBytes((int)sendData.Length));
        }

        /// <summary>
        /// Empty payload: count 2 for 'K','S', then the two zeros.
        /// </summary>
        internal byte[] CreateGetKnobPositionFrame()
        {
            var frame = new byte[]
{
                (byte)(2),
                (byte)'K',
                (byte)'S',
                (byte)(0),
                (byte)(0)
};

            return Security.StandardCrcHelper.AppendCrc(frame);
        }

        /// <summary>
        /// Count 16 is 'K','N', plus signalType and shunt (1 each), plus amplitude, offset and
        /// count (4 each). Only the low 8 bits of signalType are sent.
        /// </summary>
        internal byte[] CreateRcdGeneratorCalibrationFrame(SignalType signalType, byte shunt, uint amplitude, uint offset, uint count)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            writer.Write((byte)16);
            writer.Write((byte)'K');
            writer.Write((byte)'N');
            writer.Write((byte)signalType);
            writer.Write(shunt);
            writer.Write(amplitude);
            writer.Write(offset);
            writer.Write(count);
            writer.Write((ushort)0);
            sendData.Position = 0;

            return Security.StandardCrcHelper.AppendCrc(reader.ReadBytes((int)sendData.Length));
        }

        /// <summary>
        /// Count 8 is 'K','U', plus shunt, the 4-byte float current and range. The payload order is
        /// shunt, current, range, which differs from the parameter order.
        /// </summary>
        internal byte[] CreateRcdReFrame(byte shunt, byte range, float current)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            writer.Write((byte)8);
            writer.Write((byte)'K');
            writer.Write((byte)'U');
            writer.Write(shunt);
            writer.Write(current);
            writer.Write(range);
            writer.Write((ushort)0);
            sendData.Position = 0;

            return Security.StandardCrcHelper.AppendCrc(reader.ReadBytes((int)sendData.Length));
        }

        /// <summary>
        /// The code is lowercase 'a' then 'A' rather than a 'K' prefix. Like other empty frames it
        /// has count 2 and two zeros.
        /// </summary>
        internal byte[] CreateCheckTempLoopFrame()
        {
            var frame = new byte[]
            {
                (byte)(2),
                (byte)'a',
                (byte)'A',
                (byte)(0),
                (byte)(0),
            };

            return Security.StandardCrcHelper.AppendCrc(frame);
        }

        /// <summary>
        /// Count 11 is 'K','r', plus lnroute, range and shunt, plus the 4-byte current, plus
        /// cycleCount and intCycleCount.
        /// </summary>
        internal byte[] CreateRpeLoopFrame(byte lnroute, byte range, byte shunt, uint current, byte cycleCount, byte intCycleCount)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            writer.Write((byte)11);
            writer.Write((byte)'K');
            writer.Write((byte)'r');
            writer.Write(lnroute);
            writer.Write(range);
            writer.Write(shunt);
            writer.Write(current);
            writer.Write(cycleCount);
            writer.Write(intCycleCount);
            writer.Write((ushort)0);
            sendData.Position = 0;

            return Security.StandardCrcHelper.AppendCrc(reader.ReadBytes((int)sendData.Length));
        }

        /// <summary>
        /// Count 5 is 'K','d', plus the 2-byte dacValue and the range byte.
        /// </summary>
        internal byte[] CreateDacRisoFrame(ushort dacValue, byte range)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            writer.Write((byte)5);
            writer.Write((byte)'K');
            writer.Write((byte)'d');
            writer.Write(dacValue);
            writer.Write(range);
            writer.Write((ushort)0);
            sendData.Position = 0;

            return Security.StandardCrcHelper.AppendCrc(reader.ReadBytes((int)sendData.Length));
        }

        /// <summary>
        /// Same layout as CreateDacRisoFrame, differing only in the code letter 's'.
        /// </summary>
        internal byte[] CreateUHVRisoFrame(ushort dacValue, byte range)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            writer.Write((byte)5);
            writer.Write((byte)'K');
            writer.Write((byte)'s');
            writer.Write(dacValue);
            writer.Write(range);
            writer.Write((ushort)0);
            sendData.Position = 0;

            return Security.StandardCrcHelper.AppendCrc(reader.ReadBytes((int)sendData.Length));
        }

        /// <summary>
        /// Count 3 is 'K','i' plus the range byte.
        /// </summary>
        internal byte[] CreateRisoCurrentFrame(byte range)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            writer.Write((byte)3);
            writer.Write((byte)'K');
            writer.Write((byte)'i');
            writer.Write(range);
            writer.Write((ushort)0);
            sendData.Position = 0;

            return Security.StandardCrcHelper.AppendCrc(reader.ReadBytes((int)sendData.Length));
        }

        /// <summary>
        /// Same one-byte payload as CreateRisoCurrentFrame, under code 'K','h'.
        /// </summary>
        internal byte[] CreateCurrentClampsFrame(byte range)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            writer.Write((byte)3);
            writer.Write((byte)'K');
            writer.Write((byte)'h');
            writer.Write(range);
            writer.Write((ushort)0);
            sendData.Position = 0;

            return Security.StandardCrcHelper.AppendCrc(reader.ReadBytes((int)sendData.Length));
        }

        /// <summary>
        /// Count 8 is 'K','t', plus day and month, the 2-byte year (low byte first), and hours and
        /// minutes. No field is range-checked before sending.
        /// </summary>
        internal byte[] CreateSetRtcFrame(byte day, byte month, ushort year, byte hours, byte minutes)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            writer.Write((byte)8);
            writer.Write((byte)'K');
            writer.Write((byte)'t');
            writer.Write(day);
            writer.Write(month);
            writer.Write(year);
            writer.Write(hours);
            writer.Write(minutes);
            writer.Write((ushort)0);
            sendData.Position = 0;

            return Security.StandardCrcHelper.AppendCrc(reader.ReadBytes((int)sendData.Length));
        }

        /// <summary>
        /// The code is three characters, '1','a','b', with no 'K' prefix. Count 5 is the three code
        /// bytes plus the 2-byte current.
        /// </summary>
        internal byte[] CreateSteeringAutoIsoFrame(ushort current)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            writer.Write((byte)5);
            writer.Write((byte)'1');
            writer.Write((byte)'a');
            writer.Write((byte)'b');
            writer.Write(current);
            writer.Write((ushort)0);
            sendData.Position = 0;

            return Security.StandardCrcHelper.AppendCrc(reader.ReadBytes((int)sendData.Length));
        }

        /// <summary>
        /// Count 24 is 'K','q', plus signalType, plus two 8-byte doubles, plus correction, plus the
        /// 4-byte periods. Amplitude and multiplier go out as 64-bit IEEE values, unlike the 32-bit
        /// floats of the coefficient frame.
        /// </summary>
        internal byte[] CreateRcdGeneratorTestFrame(SignalType signalType, double amplitude, double multiplier, byte correction ,uint periods)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            writer.Write((byte)24);
            writer.Write((byte)'K');
            writer.Write((byte)'q');
            writer.Write((byte)signalType);
            writer.Write(amplitude);
            writer.Write(multiplier);
            writer.Write(correction);
            writer.Write(periods);
            writer.Write((ushort)0);
            sendData.Position = 0;

            return Security.StandardCrcHelper.AppendCrc(reader.ReadBytes((int)sendData.Length));
        }

        /// <summary>
        /// Count 5 is 'K','g' plus routeID, rangesID and range, in that order.
        /// </summary>
        internal byte[] CreateSterringMeasureChannelFrame(byte routeID, byte rangesID, byte range)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            writer.Write((byte)5);
            writer.Write((byte)'K');
            writer.Write((byte)'g');
            writer.Write(routeID);
            writer.Write(rangesID);
            writer.Write(range);
            writer.Write((ushort)0);
            sendData.Position = 0;

            return Security.StandardCrcHelper.AppendCrc(reader.ReadBytes((int)sendData.Length));
        }

        /// <summary>
        /// The code is three characters, 'K','3','z', followed by mode, for a count of 4.
        /// </summary>
        internal byte[] CreateSterringGeneratorReFrame(byte mode)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            writer.Write((byte)4);
            writer.Write((byte)'K');
            writer.Write((byte)'3');
            writer.Write((byte)'z');
            writer.Write(mode);
            writer.Write((ushort)0);
            sendData.Position = 0;

            return Security.StandardCrcHelper.AppendCrc(reader.ReadBytes((int)sendData.Length));
        }

        /// <summary>
        /// Count 9 is 'K','A', plus the 2-byte samplesNum, the 4-byte samplesInterval and the count
        /// byte.
        /// </summary>
        internal byte[] CreateMeasureADS7822Frame(ushort samplesNum, uint samplesInterval, byte count)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            writer.Write((byte)9);
            writer.Write((byte)'K');
            writer.Write((byte)'A');
            writer.Write(samplesNum);
            writer.Write(samplesInterval);
            writer.Write(count);
            writer.Write((ushort)0);
            sendData.Position = 0;

            return Security.StandardCrcHelper.AppendCrc(reader.ReadBytes((int)sendData.Length));
        }

        /// <summary>
        /// This frame is built through the stream, but the bytes equal an array literal: 2, 'K',
        /// 'B', 0, 0.
        /// </summary>
        internal byte[] CreateMeasureBatteryFrame()
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            writer.Write((byte)2);
            writer.Write((byte)'K');
            writer.Write((byte)'B');
            writer.Write((ushort)0);
            sendData.Position = 0;

            return Security.StandardCrcHelper.AppendCrc(reader.ReadBytes((int)sendData.Length));
        }

        /// <summary>
        /// Count 6 is 'K','p', plus LNRoute and generate, plus the 2-byte delayms.
        /// </summary>
        internal byte[] CreateMeasureVoltageLoopFrame(byte LNRoute, byte generate, ushort delayms)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            writer.Write((byte)6);
            writer.Write((byte)'K');
            writer.Write((byte)'p');
            writer.Write(LNRoute);
            writer.Write(generate);
            writer.Write(delayms);
            writer.Write((ushort)0);
            sendData.Position = 0;

            return Security.StandardCrcHelper.AppendCrc(reader.ReadBytes((int)sendData.Length));
        }

        /// <summary>
        /// Count 3 is 'K','X' plus the setting byte.
        /// </summary>
        internal byte[] CreateMeasureRBeepRContResistanceFrame(byte setting)
        {
            var sendData = new MemoryStream();
            var writer = new BinaryWriter(sendData);
            var reader = new BinaryReader(sendData);

            writer.Write((byte)3);
            writer.Write((byte)'K');
            writer.Write((byte)'X');
            writer.Write(setting);
            writer.Write((ushort)0);
            sendData.Position = 0;

            return Security.StandardCrcHelper.AppendCrc(reader.ReadBytes((int)sendData.Length));
        }

        /// <summary>
        /// Empty payload: count 2 for 'K','E', then the two zeros.
        /// </summary>
        internal byte[] CreateClearMeterDataFlashFrame()
        {
            var frame = new byte[]
            {
                (byte)(2),
                (byte)'K',
                (byte)'E',
                (byte)(0),
                (byte)(0)
            };

            return Security.StandardCrcHelper.AppendCrc(frame);
        }

        /// <summary>
        /// Each char is cast to byte, keeping only its low 8 bits, so characters above U+00FF are
        /// not sent intact. The count 4 covers 'K', 'F' and the two characters.
        /// </summary>
        internal byte[] CreateFormatPartitionFrame(char diskName, char partition)
        {
            var frame = new byte[]
{
                (byte)(4),
                (byte)'K',
                (byte)'F',
                (byte)(diskName),
                (byte)(partition),
                (byte)(0),
                (byte)(0)
};

            return Security.StandardCrcHelper.AppendCrc(frame);
        }

    }

}
