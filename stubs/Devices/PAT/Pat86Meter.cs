// Stand-in for a PAT-86 family meter (PAT-80/85/86/9x, iPAT) on its serial line: the Eeprom protocol
// with the PAT framing. A frame is |order|length lo|length hi|payload|CRC lo|CRC hi|, the length
// counts the whole frame, the CRC (poly 0x1021, start 0) covers everything before it; the answer
// echoes the order. The meter keeps a 32 KiB memory whose block 0..509 is guarded by the CRC at 510,
// a setup block, a list of tests (40-byte test parameters with DeciPat limits), a status with the
// last measurement, and a boot loader that takes 256-byte pages and checks their CRC.
using System.Text;

namespace Stubs.Devices.PAT
{
    public class Pat86Meter : SerialDevice
    {
        public const byte Ack = 0x06, NAck = 0x15, BootAck = 0x07;
        public const int AppStart = 0x6000, AppEnd = 0x24000, PageSize = 256;
        public const byte StateIdle = 0, StateUdet = 1, StateMeasure = 5, StateNoMains = 105, StateCalibration = 200;
        public const ushort ErrorCrc = 1 << 6;
        public const uint RpeFlag200mA = 0x100, RpeFlag25A = 0x400, RpeFlagProbe = 0x01000000;
        private const uint FactorySetupFlags = 0x20000000; // Rpe autozero on
        private const ushort FactoryAutoOff = 600;
        private const int SerialAddress = 484;
        private readonly Dictionary<byte, byte[]> m_Mac = new Dictionary<byte, byte[]>();

        private byte m_State = StateIdle;
        private bool m_Measuring;
        private byte[] m_Measure = new byte[90];

        public Pat86Meter(string model = "PAT-86", string serial = "123456", string version = "305", string hwType = "2303")
        {
            Model = model;
            Version = version;
            HwType = hwType;
            Encoding.ASCII.GetBytes(serial).CopyTo(Memory, SerialAddress);
            StoreMemoryCrc();
            Tests.Add(Test(2, RpeFlag200mA | RpeFlagProbe, 100, 10, Deci(300, 0x32, 0), Deci(0, 0, 0)));
            Tests.Add(Test(2, RpeFlag25A | RpeFlagProbe, 100, 10, Deci(100, 0x32, 0), Deci(0, 0, 0)));
            Tests.Add(Test(3, 0x400 | 0x01000000, 50, 20, Deci(0, 0, 0), Deci(10, 0x35, -1)));
        }

        public string Model { get; }
        public string Serial => Encoding.ASCII.GetString(Memory, SerialAddress, 6);
        public string Version { get; }
        public string HwType { get; }
        public bool InBootLoader { get; private set; }
        public byte[] Memory { get; } = new byte[32 * 1024];
        public byte[] Flash { get; } = new byte[AppEnd - AppStart];
        public List<byte[]> Tests { get; } = new List<byte[]>();
        public uint SetupFlags { get; set; }
        public ushort AutoOffTimeout { get; set; } = 60;
        public ushort NextCalibrationDays { get; private set; }
        public ushort LastCalibrationDays { get; private set; }

        /// <summary>Resistance of the earth bond of the appliance under test, in ohms.</summary>
        public double EarthResistance { get; set; } = 0.125;

        /// <summary>Voltage on the test socket: the meter refuses to measure (state Udet).</summary>
        public bool VoltageOnConnectors { get; set; }

        /// <summary>No mains: a started measurement ends in the NoMains state.</summary>
        public bool MainsMissing { get; set; }

        /// <summary>A noisy line: every answer arrives with a corrupted CRC.</summary>
        public bool Noise { get; set; }

        /// <summary>Test parameters (40 bytes) of the last Start event.</summary>
        public byte[] StartedTest { get; private set; }

        public ushort MainError => MemoryCrc() == BitConverter.ToUInt16(Memory, 510) ? (ushort)0 : ErrorCrc;

        public ushort MemoryCrc() => Crc(Memory, 0, 510);

        public void StoreMemoryCrc() => BitConverter.GetBytes(MemoryCrc()).CopyTo(Memory, 510);

        protected override int Handle(byte[] r)
        {
            if (r.Length < 3) return 0;
            int length = r[1] | (r[2] << 8);
            if (length < 5) return 1;
            if (r.Length < length) return 0;
            if (Crc(r, 0, length - 2) != BitConverter.ToUInt16(r, length - 2)) return length; // garbled: no answer
            var p = new byte[length - 5];
            Array.Copy(r, 3, p, 0, p.Length);
            var answer = Answer((char)r[0], p);
            if (answer != null) Reply(r[0], answer);
            return length;
        }

        private byte[] Answer(char order, byte[] p)
        {
            if (InBootLoader)
            {
                switch (order)
                {
                    case 'V': return Identification();
                    case 'l' when p.Length == 2 + PageSize:
                        int page = p[0] | (p[1] << 8);
                        if ((page + 1) * PageSize > Flash.Length) return new[] { NAck };
                        Array.Copy(p, 2, Flash, page * PageSize, PageSize);
                        return new[] { Ack };
                    case 'Z':
                        if (Crc(Flash, 0, Flash.Length) != (p[0] | (p[1] << 8))) return new[] { NAck };
                        InBootLoader = false;
                        return new[] { Ack };
                    default: return new[] { NAck };
                }
            }
            switch (order)
            {
                case 'V': return Identification();
                case 'S': return Status();
                case 'C': return new[] { (byte)Tests.Count };
                case 'T': return p[0] < Tests.Count ? Tests[p[0]] : null;
                case 'E': return Event(p[0], p.Skip(1).ToArray());
                case 'o': return Memory.Skip(p[0] | (p[1] << 8)).Take(2).ToArray();
                case 'z':
                    Memory[p[0] | (p[1] << 8)] = p[2];
                    Memory[(p[0] | (p[1] << 8)) + 1] = p[3];
                    return new[] { Ack };
                case 'U': return Setup();
                case 'n': NextCalibrationDays = (ushort)(p[0] | (p[1] << 8)); return new[] { Ack };
                case 'l' when p.Length == 2: LastCalibrationDays = (ushort)(p[0] | (p[1] << 8)); return new[] { Ack };
                case 'K' when p[0] == '7' || p[0] == '2': SetupFlags = FactorySetupFlags; AutoOffTimeout = FactoryAutoOff; return new[] { Ack };
                case 'M': m_Mac[p[0]] = p.Skip(1).ToArray(); return new[] { Ack };
                case 'm': return m_Mac.TryGetValue(p[0], out var mac) ? mac : new byte[6];
                case 'e': InBootLoader = true; return new[] { BootAck };
                default: return new[] { NAck };
            }
        }

        private byte[] Identification()
        {
            var text = Serial + Version + (InBootLoader ? "B" : " ") + Model.PadRight(7).Substring(0, 7) + HwType;
            return Encoding.ASCII.GetBytes(text).Concat(BitConverter.GetBytes(NextCalibrationDays)).Concat(new byte[2]).ToArray();
        }

        private byte[] Status()
        {
            var state = VoltageOnConnectors ? StateUdet : m_State;
            if (m_Measuring)
            {
                // One poll shows the running measurement, the next its end.
                m_Measuring = false;
                m_State = MainsMissing ? StateNoMains : StateIdle;
            }
            var frame = new List<byte> { state, 6, 0, 0 };
            frame.AddRange(BitConverter.GetBytes(MainError));
            frame.AddRange(new byte[4]);
            frame.AddRange(Deci(2301, 0x13, -1)); // L-N 230.1 V
            frame.AddRange(Deci(3, 0x13, -1));    // N-PE 0.3 V
            frame.AddRange(Deci(500, 0x43, -1));  // 50.0 Hz
            frame.AddRange(m_Measure);
            return frame.ToArray();
        }

        private byte[] Event(byte ev, byte[] test)
        {
            switch (ev)
            {
                case 0: // Start
                    if (VoltageOnConnectors || test.Length != 40) return new[] { NAck };
                    StartedTest = test;
                    m_Measure = Measure(test);
                    m_State = StateMeasure;
                    m_Measuring = true;
                    return new[] { Ack };
                case 1: case 2: m_State = StateIdle; return new[] { Ack };
                case 7: m_State = StateCalibration; return new[] { Ack };
                default: return new[] { NAck };
            }
        }

        /// <summary>
        /// The measure block of an earth bond test: the resistance in mΩ, the test current its
        /// flags select and the voltage over the bond.
        /// </summary>
        private byte[] Measure(byte[] test)
        {
            var block = new byte[90];
            Array.Copy(test, 0, block, 0, 10); // type, global and type flags
            if (BitConverter.ToUInt16(test, 0) != 2) return block;
            double current = (BitConverter.ToUInt32(test, 6) & RpeFlag25A) != 0 ? 25 : 0.2;
            Deci((int)Math.Round(EarthResistance * 10000), 0x32, -1).CopyTo(block, 30);
            Deci((int)Math.Round(EarthResistance * current * 1000), 0x12, 0).CopyTo(block, 36);
            Deci((int)Math.Round(current * 1000), 0x22, 0).CopyTo(block, 42);
            return block;
        }

        private byte[] Setup()
        {
            var setup = new List<byte>();
            setup.AddRange(BitConverter.GetBytes(SetupFlags));
            setup.AddRange(BitConverter.GetBytes(AutoOffTimeout));
            setup.AddRange(new byte[6]);
            setup.AddRange(BitConverter.GetBytes(NextCalibrationDays));
            setup.AddRange(BitConverter.GetBytes(LastCalibrationDays));
            setup.AddRange(new byte[12 + 40 + 12 + 2]);
            setup.AddRange(BitConverter.GetBytes(Crc(setup.ToArray(), 0, setup.Count)));
            return setup.ToArray();
        }

        private void Reply(byte order, byte[] payload)
        {
            var frame = new byte[payload.Length + 5];
            frame[0] = order;
            frame[1] = (byte)frame.Length;
            frame[2] = (byte)(frame.Length >> 8);
            payload.CopyTo(frame, 3);
            var crc = (ushort)(Crc(frame, 0, frame.Length - 2) ^ (Noise ? 1 : 0));
            frame[frame.Length - 2] = (byte)crc;
            frame[frame.Length - 1] = (byte)(crc >> 8);
            Send(frame);
        }

        /// <summary>
        /// A DeciPat value: int mantissa, unit (high nibble) | prefix (low nibble), power of ten.
        /// Prefixes: 2 milli, 3 none, 5 mega; units: 0x10 V, 0x20 A, 0x30 Ω, 0x40 Hz.
        /// </summary>
        public static byte[] Deci(int mantissa, byte unitPrefix, int multiplier) =>
            mantissa == 0 && unitPrefix == 0 ? new byte[6]
                : BitConverter.GetBytes(mantissa).Concat(new[] { unitPrefix, (byte)(multiplier & 0x0F) }).ToArray();

        public static byte[] Test(ushort type, uint flags, ushort timeMax, ushort timeSetled, byte[] limitMax, byte[] limitMin) =>
            BitConverter.GetBytes(type).Concat(new byte[4]).Concat(BitConverter.GetBytes(flags))
                .Concat(BitConverter.GetBytes(timeMax)).Concat(new byte[2]).Concat(BitConverter.GetBytes(timeSetled))
                .Concat(limitMax).Concat(limitMin).Concat(new byte[12]).ToArray();

        public static ushort Crc(byte[] data, int offset, int count) => Devices.Crc16.Compute(data, offset, count);
    }
}
