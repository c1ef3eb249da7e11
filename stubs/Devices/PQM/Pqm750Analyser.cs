// Stand-in for a PQM-750 power quality analyser on its serial line, speaking the GID/OID protocol. A
// frame is a header |0x53|0x02|sender|receiver|length lo|length hi|CRC lo|CRC hi| (CRC over its first
// six bytes) and a body of that length followed by its CRC; both CRCs are the Modbus CRC-16 (reflected
// 0xA001, start 0xFFFF), low byte first. The body is |flags (0 read, 2 write)|GID lo|GID hi| and, for a
// read, the OIDs asked for (two bytes each), for a write one OID and its data. The answer to a read
// gives each OID followed by its value: GID 0x0010 OID 1 the identification (|length|0x1C|text|, name
// 0-7, software version 8-16, serial number 17-22), GID 0x0060 the configuration (2000 voltage float,
// 2006 frequency byte, 2007 mains code byte), the live groups (GID 0x0071 and the sub-groups 0x0072 to
// 0x007A) a float computed from GID and OID. The answer to a write gives the OID and a status byte
// (0 done): GID 0x0061 OID 0xB3E8 unlocks the configuration with |0x08|0x17| and the PIN (8 bytes),
// OID 0x23E9 reloads it and locks it again; GID 0x0060 writes a configuration value while unlocked,
// the OID carrying its type (0x2000 byte, 0x7000 float) above the number.
using System.Text;
using Stubs.Devices.MPI;

namespace Stubs.Devices.PQM
{
    public sealed class Pqm750Analyser : SerialDevice
    {
        public const byte Done = 0x00, Refused = 0x05;

        public string Identity { get; set; } = "PQM-750 v2.01.005XY9876";

        public byte[] Pin { get; set; } = { 0x30, 0, 0x30, 0, 0x30, 0, 0x30, 0 };

        public bool Unlocked { get; private set; }

        public float Voltage { get; set; } = 230;

        public byte Frequency { get; set; }

        public byte Mains { get; set; } = 2;

        /// <summary> Configuration writes (OID with its type) as they arrived. </summary>
        public List<int> Written { get; } = new List<int>();

        /// <summary> The live value of an OID in a live group. </summary>
        public static float Live(int gid, int oid) => gid * 1000 + oid + 0.5f;

        protected override int Handle(byte[] r)
        {
            if (r.Length < 8)
            {
                return 0;
            }
            if (r[0] != 0x53 || !MpiCrc.Ends(MpiCrc.Modbus, r, 0, 6))
            {
                return 1;
            }
            var length = r[4] | r[5] << 8;
            if (r.Length < 8 + length + 2)
            {
                return 0;
            }
            if (!MpiCrc.Ends(MpiCrc.Modbus, r, 8, length))
            {
                return 8 + length + 2;
            }
            var body = r.Skip(8).Take(length).ToArray();
            var gid = body[1] | body[2] << 8;
            var answer = new List<byte>(body.Take(3));
            if (body[0] == 0)
            {
                for (var i = 3; i + 1 < body.Length; i += 2)
                {
                    answer.AddRange(Read(gid, body[i] | body[i + 1] << 8, body.Skip(i).Take(2)));
                }
            }
            else
            {
                answer.AddRange(body.Skip(3).Take(2));
                answer.Add(Write(gid, body[3] | body[4] << 8, body.Skip(5).ToArray()));
            }
            Reply(answer.ToArray());
            return 8 + length + 2;
        }

        private IEnumerable<byte> Read(int gid, int oid, IEnumerable<byte> oidBytes)
        {
            if (gid == 0x0010 && oid == 1)
            {
                return oidBytes.Concat(new[] { (byte)Identity.Length, (byte)0x1C }).Concat(Encoding.ASCII.GetBytes(Identity));
            }
            if (gid == 0x0060)
            {
                return oidBytes.Concat(oid == 2000 ? BitConverter.GetBytes(Voltage) : new[] { oid == 2006 ? Frequency : Mains });
            }
            return oidBytes.Concat(BitConverter.GetBytes(Live(gid, oid)));
        }

        private byte Write(int gid, int oid, byte[] data)
        {
            if (gid == 0x0061 && oid == 0xB3E8)
            {
                Unlocked = data.Skip(2).SequenceEqual(Pin);
                return Unlocked ? Done : Refused;
            }
            if (gid == 0x0061 && oid == 0x23E9)
            {
                Unlocked = false;
                return Done;
            }
            if (gid != 0x0060 || !Unlocked)
            {
                return Refused;
            }
            Written.Add(oid);
            var value = (oid & 0xF000) == 0x7000 ? BitConverter.ToSingle(data, 0) : data[0];
            switch (oid & 0x0FFF)
            {
                case 2000:
                    Voltage = value;
                    break;
                case 2006:
                    Frequency = (byte)value;
                    break;
                case 2007:
                    Mains = (byte)value;
                    break;
            }
            return Done;
        }

        private void Reply(byte[] body)
        {
            var header = MpiCrc.Append(MpiCrc.Modbus, 0x53, 0x02, 0x02, 0x0A, (byte)body.Length, (byte)(body.Length >> 8));
            Send(header.Concat(MpiCrc.Append(MpiCrc.Modbus, body)).ToArray());
        }
    }
}
