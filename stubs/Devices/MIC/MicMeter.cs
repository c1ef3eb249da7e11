// Base of the stand-ins for the MIC insulation meters that speak the Eeprom protocol on their
// serial line (MIC-2501, MIC-5001, MIC-30/10, MIC-2510/2505, MIC-2500, MIC-5010 family, MIC-2/5, the
// MIC-RS2 measuring board). A request is an order byte (two for the prefixed orders of a family, e.g.
// 'F' 'm'), its arguments and the CRC-16 (poly 0x1021, start 0, low byte first) of the bytes before
// it; its length is fixed per order. The answer is the content the order asks for followed by the
// same CRC; orders that set something answer ACK 0x06 (or NAck 0x15 when refused). The meter keeps a
// 32 KiB memory ('V' identification, 'o' read one word, 'z' write one word); each family adds its
// own orders. The object under test is an insulation of InsulationResistance megaohms between the
// test leads. A raw reading answered alone travels in the memory's byte order, a record of several
// values little-endian.
using System.Text;

namespace Stubs.Devices.MIC
{
    public abstract class MicMeter : SerialDevice
    {
        public const byte Ack = 0x06, NAck = 0x15;

        /// <summary> Request lengths (CRC included) per order byte, or per order<<8|sub-order for Prefixes. </summary>
        protected readonly Dictionary<int, int> Lengths = new Dictionary<int, int> { ['V'] = 3, ['o'] = 5, ['z'] = 7 };

        protected readonly HashSet<byte> Prefixes = new HashSet<byte>();

        /// <param name="crcBlocks">Start, end and CRC address of each calibration block.</param>
        protected MicMeter(string identity, bool bigEndian, params int[] crcBlocks)
        {
            Identity = identity;
            BigEndian = bigEndian;
            CrcBlocks = crcBlocks;
        }

        /// <summary> Identification text, e.g. "MIC-2501 1.05". </summary>
        public string Identity { get; set; }

        public byte[] Memory { get; } = new byte[0x8000];

        /// <summary> Byte order of numbers in the memory (and of the stored calibration CRC). </summary>
        public bool BigEndian { get; }

        public int[] CrcBlocks { get; }

        /// <summary> True when the CRC stored for each calibration block fits the block. </summary>
        public bool CalibrationValid => Enumerable.Range(0, CrcBlocks.Length / 3).All(i => BlockValid(CrcBlocks[3 * i], CrcBlocks[3 * i + 1], CrcBlocks[3 * i + 2]));

        private bool BlockValid(int start, int end, int address)
        {
            var stored = BigEndian ? Memory[address] << 8 | Memory[address + 1] : Memory[address] | Memory[address + 1] << 8;
            return Crc(Memory, start, end - start + 1) == stored;
        }

        public float InsulationResistance { get; set; } = 1500f;

        /// <summary> Voltage on the test leads (0: high voltage off). </summary>
        public ushort TestVoltage { get; protected set; }

        protected virtual int IdentityLength => 16;

        /// <summary> Content of the answer to a checked request, or null to stay silent. </summary>
        protected virtual byte[] Execute(byte[] request)
        {
            var address = request.Length > 3 ? request[1] | request[2] << 8 : 0;
            switch ((char)request[0])
            {
                case 'V':
                    return Encoding.ASCII.GetBytes(Identity.PadRight(IdentityLength, '\0').Substring(0, IdentityLength));
                case 'o':
                    return new[] { Memory[address], Memory[address + 1] };
                case 'z':
                    Memory[address] = request[3];
                    Memory[address + 1] = request[4];
                    return new[] { Ack };
                default:
                    return new[] { NAck };
            }
        }

        protected override int Handle(byte[] received)
        {
            var key = Prefixes.Contains(received[0]) ? (received.Length < 2 ? -1 : received[0] << 8 | received[1]) : received[0];
            if (key < 0)
            {
                return 0;
            }
            if (!Lengths.TryGetValue(key, out var length))
            {
                return 1; // not a request: skipped
            }
            if (received.Length < length)
            {
                return 0;
            }
            var request = received.Take(length).ToArray();
            if (Crc(request, 0, length - 2) == (request[length - 2] | request[length - 1] << 8))
            {
                var answer = Execute(request);
                if (answer != null)
                {
                    Send(Seal(answer));
                }
            }
            return length;
        }

        /// <summary>
        /// Stores a serial number as the program writes it: its characters taken two by two as
        /// little-endian words, each word kept in the memory's byte order.
        /// </summary>
        protected void StoreSerial(string serial, int address)
        {
            var text = Encoding.ASCII.GetBytes(serial);
            for (var i = 0; i + 1 < text.Length; i += 2)
            {
                Memory[address + i] = text[BigEndian ? i + 1 : i];
                Memory[address + i + 1] = text[BigEndian ? i : i + 1];
            }
        }

        /// <summary> Floats of a measurement record, little-endian. </summary>
        protected static byte[] Float(params float[] values) => values.SelectMany(BitConverter.GetBytes).ToArray();

        /// <summary> Floats answered alone (raw readings), in the memory's byte order. </summary>
        protected byte[] Number(params float[] values) => values.SelectMany(v => BigEndian ? BitConverter.GetBytes(v).Reverse() : BitConverter.GetBytes(v)).ToArray();

        public static ushort Crc(IList<byte> data, int offset, int count) => Devices.Crc16.Compute(data, offset, count);

        public static byte[] Seal(byte[] content)
        {
            var crc = Crc(content, 0, content.Length);
            return content.Concat(new[] { (byte)crc, (byte)(crc >> 8) }).ToArray();
        }
    }
}
