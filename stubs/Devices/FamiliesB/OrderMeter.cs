// Base of the FamiliesB meters on the EEPROM order protocol (MRU, MZC, PVM-1020 families): a
// request is an order byte, its arguments and a CRC-16 (0x1021, start 0, low byte first); the
// meter finds where a request ends by the place its CRC fits. Common orders: 'V' identification
// text, 'o' address(lo, hi) reads a memory word, 'z' address(lo, hi) byte byte writes it (ACK
// 0x06); the families add their own orders. Answers carry the same CRC unless the order expects a
// bare confirmation byte.
using Stubs.Devices.Devices;

namespace Stubs.Devices.FamiliesB
{
    public abstract class OrderMeter : SerialDevice
    {
        public const byte Ack = 0x06;
        public const byte NAck = 0x15;

        protected OrderMeter(string identification, int memorySize)
        {
            Identification = identification;
            Memory = new byte[memorySize];
        }

        /// <summary>
        /// What the meter answers to 'V' (padded by the caller to the length its family sends).
        /// </summary>
        public string Identification { get; set; }

        public byte[] Memory { get; }

        /// <summary>
        /// Numbers in memory and in answers are sent most significant byte first.
        /// </summary>
        protected abstract bool BigEndian { get; }

        /// <summary>
        /// Contents (order and arguments, without CRC) of every request taken, in order.
        /// </summary>
        public List<byte[]> Orders { get; } = new List<byte[]>();

        protected override int Handle(byte[] received)
        {
            for (var length = 1; length + 2 <= received.Length; length++)
            {
                if (Crc16.Check(received, 0, length))
                {
                    var order = received.Take(length).ToArray();
                    lock (Orders)
                    {
                        Orders.Add(order);
                    }
                    var answer = Refused(() => Answer(order), Sealed(NAck));
                    if (answer != null)
                    {
                        Send(answer);
                    }
                    return length + 2;
                }
            }
            return received.Length > 600 ? received.Length : 0;
        }

        /// <summary>
        /// The answer to one request (order and arguments), or null when the meter sends none.
        /// </summary>
        protected virtual byte[] Answer(byte[] order)
        {
            var address = order.Length >= 3 ? order[1] | order[2] << 8 : 0;
            switch ((char)order[0])
            {
                case 'V':
                    return Sealed(Identification.Select(c => (byte)c).ToArray());
                case 'o':
                    return Sealed(Memory[address], Memory[address + 1]);
                case 'z':
                    Memory[address] = order[3];
                    Memory[address + 1] = order[4];
                    return Sealed(Ack);
                default:
                    return Sealed(NAck);
            }
        }

        /// <summary>
        /// The answer, or the refusal when the meter has no reading for what was asked.
        /// </summary>
        public static byte[] Refused(Func<byte[]> answer, byte[] refusal)
        {
            try
            {
                return answer();
            }
            catch (KeyNotFoundException)
            {
                return refusal;
            }
        }

        public static byte[] Sealed(params byte[] content) => Crc16.Seal(new List<byte>(content), 0);

        /// <summary>
        /// The value's bytes in the meter's order.
        /// </summary>
        public byte[] Bytes(float value) => Ordered(BitConverter.GetBytes(value));

        public byte[] Bytes(int value) => Ordered(BitConverter.GetBytes(value));

        public byte[] Bytes(ushort value) => Ordered(BitConverter.GetBytes(value));

        public float Single(int address) => BitConverter.ToSingle(Ordered(Memory.Skip(address).Take(4).ToArray()), 0);

        public ushort Word(int address) => BitConverter.ToUInt16(Ordered(Memory.Skip(address).Take(2).ToArray()), 0);

        public void Put(int address, byte[] bytes) => bytes.CopyTo(Memory, address);

        /// <summary>
        /// The CRC the program must store for memory[start..end] (inclusive).
        /// </summary>
        public ushort MemoryCrc(int start, int end) => Crc16.Compute(Memory, start, end - start + 1);

        private byte[] Ordered(byte[] bytes) => BigEndian ? bytes.Reverse().ToArray() : bytes;
    }
}
