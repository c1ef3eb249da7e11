// Base of the FamiliesA meters that speak the EEPROM-style serial protocol: a request is a command
// byte, its arguments and a CRC-16 (polynomial 0x1021, start value 0, bits MSB first) sent low byte
// first; an answer is its content followed by the same CRC. Each meter keeps a memory image.
namespace Stubs.Devices.FamiliesA
{
    public abstract class CommandMeter : SerialDevice
    {
        protected CommandMeter(int memorySize)
        {
            Memory = new byte[memorySize];
        }

        /// <summary>
        /// The meter's memory (EEPROM image).
        /// </summary>
        public byte[] Memory { get; }

        public static ushort Crc(byte[] data, int offset, int count) => Devices.Crc16.Compute(data, offset, count);

        /// <summary>
        /// The content followed by its CRC, low byte first.
        /// </summary>
        public static byte[] WithCrc(params byte[] content)
        {
            var crc = Crc(content, 0, content.Length);
            return content.Concat(new[] { (byte)crc, (byte)(crc >> 8) }).ToArray();
        }

        public float ReadFloat(int address) => BitConverter.ToSingle(Memory, address);

        public void WriteFloat(int address, float value) => Array.Copy(BitConverter.GetBytes(value), 0, Memory, address, 4);

        /// <summary>
        /// Length of the request that starts the received bytes (CRC included), or -1 for a command
        /// the meter does not know.
        /// </summary>
        protected abstract int RequestLength(byte[] received);

        /// <summary>
        /// The answer to one CRC-checked request, or null when the meter sends none.
        /// </summary>
        protected abstract byte[] Answer(byte[] request);

        protected override int Handle(byte[] received)
        {
            var length = RequestLength(received);
            if (length < 0)
            {
                return 1;
            }
            if (received.Length < length)
            {
                return 0;
            }
            var crc = Crc(received, 0, length - 2);
            if (received[length - 2] == (byte)crc && received[length - 1] == (byte)(crc >> 8))
            {
                var answer = Answer(received.Take(length).ToArray());
                if (answer != null)
                {
                    Send(answer);
                }
            }
            return length;
        }
    }
}
