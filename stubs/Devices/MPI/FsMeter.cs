// Stand-in for an MPI-520 / MPI-525 installation meter on its serial line, FS protocol: a request
// is a length byte (counting the command letters and the payload), the letters, the payload
// (little-endian) and the CRC-16 (0x1021, start 0, low byte first). Answers are fixed in length per
// command and end in the same CRC, except the one-byte ACK of orders that set something. The meter
// keeps numbered calibration slots of up to three floats and a small file system (full paths such
// as "SYSTEM/SERIAL"); a file is read in one 138-byte record: status, size, two spare bytes, 132
// bytes of content, CRC. A request whose CRC does not fit is ignored.
using System.Text;

namespace Stubs.Devices.MPI
{
    public sealed class FsMeter : SerialDevice
    {
        private const byte s_Ack = 0x06, s_Nak = 0x15;
        private const byte s_FileNotFound = 3;
        private string m_OpenFile;
        private List<byte> m_OpenContent;
        private int m_NextChunk;

        public FsMeter(string identity, ushort slots)
        {
            Identity = identity;
            for (ushort i = 0; i < slots; i++)
            {
                Slots[i] = new float[] { float.NaN, float.NaN, float.NaN };
            }
        }

        /// <summary> Name and firmware version the meter reports, e.g. "MPI-520 1.05". </summary>
        public string Identity { get; }

        /// <summary> Calibration slots by index: coefficients A, B, C. </summary>
        public Dictionary<ushort, float[]> Slots { get; } = new Dictionary<ushort, float[]>();

        public Dictionary<string, byte[]> Files { get; } = new Dictionary<string, byte[]>();

        public byte Knob { get; set; } = 0x53;

        /// <summary> Raw battery reading, answered once the battery channel (route 39) is steered. </summary>
        public double BatteryBits { get; set; } = 700;

        public byte LastRoute { get; private set; }

        public DateTime Clock { get; private set; }

        protected override int Handle(byte[] received)
        {
            var length = received[0] + 3;
            if (received.Length < length)
            {
                return 0;
            }
            if (MpiCrc.Ends(MpiCrc.Ccitt, received, 0, length - 2))
            {
                var letters = Math.Min(2, (int)received[0]);
                Answer(Encoding.ASCII.GetString(received, 1, letters), new BinaryReader(new MemoryStream(received, 1 + letters, received[0] - letters)));
            }
            return length;
        }

        private void Answer(string command, BinaryReader payload)
        {
            switch (command)
            {
                case "V":
                    Reply(Encoding.ASCII.GetBytes(Identity.PadRight(16, '\0')));
                    break;
                case "KG":
                    ReadFile(Encoding.ASCII.GetString(payload.ReadBytes(100)).TrimEnd('\0'));
                    break;
                case "KP":
                    WriteFile((char)payload.ReadByte(), payload.ReadByte(), payload.ReadUInt16(), payload);
                    break;
                case "KR":
                    var index = payload.ReadUInt16();
                    var found = Slots.TryGetValue(index, out var slot);
                    Reply(Record(w =>
                    {
                        w.Write(found ? index : ushort.MaxValue);
                        w.Write((ushort)(found ? 3 : 0));
                        foreach (var value in slot ?? new float[3])
                        {
                            w.Write(value);
                        }
                    }));
                    break;
                case "KW":
                    index = payload.ReadUInt16();
                    var count = payload.ReadUInt16();
                    if (Slots.ContainsKey(index))
                    {
                        Slots[index] = Enumerable.Range(0, 3).Select(i => i < count ? payload.ReadSingle() : float.NaN).ToArray();
                    }
                    Send(Slots.ContainsKey(index) ? s_Ack : s_Nak);
                    break;
                case "KS":
                    Reply(Knob);
                    break;
                case "Kt":
                    var day = payload.ReadByte();
                    var month = payload.ReadByte();
                    Clock = new DateTime(2000 + payload.ReadUInt16(), month, day, payload.ReadByte(), payload.ReadByte(), 0);
                    Send(s_Ack);
                    break;
                case "Kg":
                    LastRoute = payload.ReadByte();
                    Send(s_Ack);
                    break;
                case "KB":
                    Reply(BitConverter.GetBytes(LastRoute == 39 ? BatteryBits : 0));
                    break;
            }
        }

        private void ReadFile(string path)
        {
            var found = Files.TryGetValue(path, out var content);
            Reply(Record(w =>
            {
                w.Write(found ? (byte)0 : s_FileNotFound);
                w.Write((byte)(found ? content.Length : 0));
                w.Write((ushort)0);
                w.Write((content ?? new byte[0]).Concat(new byte[132]).Take(132).ToArray());
            }));
        }

        /// <summary> 'S' opens the file named by the data, 'T' appends chunk after chunk, 'A' stores it. </summary>
        private void WriteFile(char order, byte size, ushort sector, BinaryReader payload)
        {
            var data = payload.ReadBytes(size);
            var status = (byte)0;
            switch (order)
            {
                case 'S':
                    m_OpenFile = Encoding.ASCII.GetString(data);
                    m_OpenContent = new List<byte>();
                    m_NextChunk = 0;
                    break;
                case 'T' when m_OpenFile != null && sector == m_NextChunk:
                    m_OpenContent.AddRange(data);
                    m_NextChunk++;
                    break;
                case 'A' when m_OpenFile != null:
                    Files[m_OpenFile] = m_OpenContent.ToArray();
                    m_OpenFile = null;
                    break;
                default:
                    status = 1;
                    break;
            }
            Reply(status);
        }

        private static byte[] Record(Action<BinaryWriter> write)
        {
            var stream = new MemoryStream();
            write(new BinaryWriter(stream));
            return stream.ToArray();
        }

        /// <summary> How many of the next answers go out with a broken CRC, as on a noisy line. </summary>
        public int CorruptAnswers { get; set; }

        private void Reply(params byte[] content)
        {
            var answer = MpiCrc.Append(MpiCrc.Ccitt, content);
            if (CorruptAnswers > 0)
            {
                CorruptAnswers--;
                answer[answer.Length - 1] ^= 0xFF;
            }
            Send(answer);
        }
    }
}
