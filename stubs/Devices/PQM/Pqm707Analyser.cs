// Stand-in for a PQM-707 power quality analyser on its serial line (921600 baud, 8E1), speaking the
// PQM7xx protocol. A request is |length lo|length hi|command|0x41|payload|CRC hi|CRC lo|: the length
// counts the whole frame, the CRC (Modbus CRC-16: reflected 0xA001, start 0xFFFF) covers the bytes
// before it and travels high byte first. The answer has the same form with ACK 0x06 (NAK 0x15 when
// refused) in place of 0x41. Commands: 0x01 identification (23 characters: name 0-7, software version
// 8-16, serial number 17-22), 0x02 PIN (3 digits), 0x20 live values (flags L1 1, L2 2, L3 4, N-PE 8,
// total 16; answered in the order total (24 floats), L1, L2, L3, N-PE (30 floats each)), 0x21
// harmonics (phase; table flags U, I, angle U, angle I, angle UI, P, Q, interharmonics U; byte 2 bit
// 0 interharmonics I, bits 1.. the count code 0 = 50, 1 = 65, 2 = 40; the tables answered in that
// order, an interharmonic table holding one value more), 0x30/0x31 read/write one configuration point
// (a frame of the analyser's configuration revision; a written frame of another length is refused).
using System.Text;

namespace Stubs.Devices.PQM
{
    public sealed class Pqm707Analyser : SerialDevice
    {
        public const byte Ack = 0x06, NAck = 0x15;

        /// <summary> Length of a configuration point frame per configuration revision. </summary>
        public static readonly Dictionary<int, int> PointLengths = new Dictionary<int, int>
        {
            [1] = 1223, [2] = 1278, [3] = 1520, [5] = 1746, [6] = 1986, [7] = 2000, [8] = 2012, [9] = 2022
        };

        public Pqm707Analyser(int revision = 9)
        {
            Revision = revision;
            for (byte point = 1; point <= 4; point++)
            {
                Points[point] = PointFrame(revision, point, "POINT " + point, 230, 0, 3, new byte[] { 2, 2, 2, 2 }, true, 50);
            }
        }

        public int Revision { get; }

        public string Identity { get; set; } = "PQM-707 v1.14.002AB1234";

        public string Pin { get; set; } = "000";

        /// <summary> Configuration point frames 1 to 4 (index 0 unused). </summary>
        public byte[][] Points { get; } = new byte[5][];

        /// <summary> How many of the next answers go out with a broken CRC (a disturbed line). </summary>
        public int CorruptAnswers { get; set; }

        /// <summary> Live value number field of a block: 0 the total, 1-3 L1-L3, 4 N-PE. </summary>
        public static float Reading(int block, int field) => 1000 * block + field + 0.5f;

        /// <summary> Harmonic table value: phase 0-3, table in request order, order from 0. </summary>
        public static float Harmonic(int phase, int table, int order) => 10000 * phase + 100 * table + order + 0.25f;

        /// <summary>
        /// A configuration point frame as the analyser keeps it: from revision 3 a leading revision
        /// byte; point number; name (32 bytes, from revision 5 256 bytes); voltage (float); frequency,
        /// mains and the four clamp codes; the N-PE voltage in bit 1 of byte 180 (181 in revision 3,
        /// 407 from revision 5); the harmonic count as an int at 187 (revision 3) or 413 (from 5).
        /// The other bytes hold settings this stand-in does not use (a filler pattern).
        /// </summary>
        public static byte[] PointFrame(int revision, byte point, string name, float voltage, byte frequency, byte mains, byte[] clamps, bool nPe, int harmonics)
        {
            var frame = Enumerable.Range(0, PointLengths[revision]).Select(i => (byte)(i * 7 + 1)).ToArray();
            var at = revision >= 3 ? 1 : 0;
            frame[0] = (byte)revision;
            frame[at] = point;
            var nameBytes = new byte[revision >= 5 ? 256 : 32];
            Encoding.ASCII.GetBytes(name).CopyTo(nameBytes, 0);
            nameBytes.CopyTo(frame, at + 1);
            at += 1 + nameBytes.Length;
            BitConverter.GetBytes(voltage).CopyTo(frame, at);
            frame[at + 4] = frequency;
            frame[at + 5] = mains;
            clamps.CopyTo(frame, at + 6);
            var nPeAt = revision < 3 ? 180 : revision == 3 ? 181 : 407;
            frame[nPeAt] = (byte)(nPe ? frame[nPeAt] | 2 : frame[nPeAt] & ~2);
            if (revision >= 3)
            {
                BitConverter.GetBytes(harmonics).CopyTo(frame, revision == 3 ? 187 : 413);
            }
            return frame;
        }

        protected override int Handle(byte[] r)
        {
            if (r.Length < 2)
            {
                return 0;
            }
            var length = r[0] | r[1] << 8;
            if (length < 6 || length > 4096)
            {
                return 1;
            }
            if (r.Length < length)
            {
                return 0;
            }
            if (r[3] != 0x41 || Crc(r, length - 2) != (r[length - 2] << 8 | r[length - 1]))
            {
                return length;
            }
            var payload = r.Skip(4).Take(length - 6).ToArray();
            var answer = Answer(r[2], payload);
            if (answer == null)
            {
                Reply(r[2], NAck, new byte[0]);
            }
            else
            {
                Reply(r[2], Ack, answer);
            }
            return length;
        }

        private byte[] Answer(byte command, byte[] payload)
        {
            switch (command)
            {
                case 0x01:
                    return Encoding.ASCII.GetBytes(Identity);
                case 0x02:
                    return Encoding.ASCII.GetString(payload) == Pin ? new byte[0] : null;
                case 0x20:
                    var blocks = new[] { 0x10, 1, 2, 4, 8 }.Select((flag, block) => (flag, block)).Where(x => (payload[0] & x.flag) != 0);
                    return blocks.SelectMany(x => Enumerable.Range(0, x.block == 0 ? 24 : 30).SelectMany(f => BitConverter.GetBytes(Reading(x.block, f)))).ToArray();
                case 0x21:
                    var count = new[] { 50, 65, 40 }[payload[2] >> 1];
                    var tables = Enumerable.Range(0, 9).Where(t => t < 8 ? (payload[1] >> t & 1) != 0 : (payload[2] & 1) != 0);
                    return tables.SelectMany(t => Enumerable.Range(0, t < 7 ? count : count + 1).SelectMany(o => BitConverter.GetBytes(Harmonic(payload[0], t, o)))).ToArray();
                case 0x30:
                    return payload[0] >= 1 && payload[0] <= 4 ? Points[payload[0]] : null;
                case 0x31:
                    var point = payload[Revision >= 3 ? 1 : 0];
                    if (point < 1 || point > 4 || payload.Length != Points[point].Length)
                    {
                        return null;
                    }
                    Points[point] = payload;
                    return new byte[0];
                default:
                    return null;
            }
        }

        private void Reply(byte command, byte signal, byte[] payload)
        {
            var frame = new byte[6 + payload.Length];
            frame[0] = (byte)frame.Length;
            frame[1] = (byte)(frame.Length >> 8);
            frame[2] = command;
            frame[3] = signal;
            payload.CopyTo(frame, 4);
            var crc = Crc(frame, frame.Length - 2);
            if (CorruptAnswers > 0)
            {
                CorruptAnswers--;
                crc ^= 0x5555;
            }
            frame[frame.Length - 2] = (byte)(crc >> 8);
            frame[frame.Length - 1] = (byte)crc;
            Send(frame);
        }

        /// <summary> Modbus CRC-16 of the first count bytes. </summary>
        public static int Crc(byte[] data, int count) => MPI.MpiCrc.Modbus(data, 0, count);
    }
}
