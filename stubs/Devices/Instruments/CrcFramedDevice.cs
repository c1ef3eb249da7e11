// Base of the stand-ins for the maker's small serial instruments (ADN-1 decade, ASS signal
// towers): request [n][command][n-1 data bytes][CRC-16 low, high], answer [data][CRC-16 low,
// high]; CRC-16/XMODEM (polynomial 0x1021, start 0, MSB first) over everything before it. A
// request with a wrong CRC gets no answer.
namespace Stubs.Devices.Instruments
{
    public abstract class CrcFramedDevice : SerialDevice
    {
        public const byte Ack = 6;

        public static ushort Crc(byte[] data, int count) => Devices.Crc16.Compute(data, 0, count);

        /// <summary> The answer's data to a command with its data bytes, or null for none. </summary>
        protected abstract byte[] Answer(char command, byte[] data);

        protected override int Handle(byte[] received)
        {
            var length = received[0] + 3;
            if (received.Length < length)
            {
                return 0;
            }
            if (Crc(received, length - 2) == BitConverter.ToUInt16(received, length - 2))
            {
                var answer = Answer((char)received[1], received.Skip(2).Take(length - 4).ToArray());
                if (answer != null)
                {
                    var crc = Crc(answer, answer.Length);
                    Send(answer.Concat(new[] { (byte)crc, (byte)(crc >> 8) }).ToArray());
                }
            }
            return length;
        }
    }

    /// <summary>
    /// The ADN-1 low-voltage resistance decade: 'V' name, 'R' set resistance (float R, float Imax,
    /// float max error, settings) answers the R it set (its step) and the Imax, 'C' clears, 'S'/'P'
    /// select a resistor -> ACK.
    /// </summary>
    public class Adn1Decade : CrcFramedDevice
    {
        public double Step { get; set; } = 0.01;

        /// <summary> What is on the terminals now (NaN: nothing connected). </summary>
        public double Resistance { get; private set; } = double.NaN;

        protected override byte[] Answer(char command, byte[] data)
        {
            switch (command)
            {
                case 'V':
                    return System.Text.Encoding.ASCII.GetBytes("ADN-1 v1.08");
                case 'R':
                    Resistance = Math.Round(BitConverter.ToSingle(data, 0) / Step) * Step;
                    return BitConverter.GetBytes((float)Resistance).Concat(data.Skip(4).Take(4)).ToArray();
                case 'C':
                    Resistance = double.NaN;
                    return new[] { Ack };
                default:
                    return new[] { Ack };
            }
        }
    }

    /// <summary>
    /// The ASS-1/ASS-2 signal tower: 'V' name (13 characters), 'L' lamp (colour, on ms, off ms),
    /// 'S' sound (count, then duration ms and frequency Hz each), 'C' all off, 'I' self test, 'B'
    /// (ASS-2) the button: "1" pressed or "0". Each setting answers ACK.
    /// </summary>
    public class SignalTowerStandIn : CrcFramedDevice
    {
        private readonly string m_Name;

        public SignalTowerStandIn(string name) => m_Name = name.PadRight(13);

        /// <summary> Lit lamp: colour number, on and off time (ms); null when dark. </summary>
        public int[] Lamp { get; private set; }

        /// <summary> Tones played: (duration ms, frequency Hz). </summary>
        public List<int[]> Tones { get; } = new List<int[]>();

        public bool ButtonPressed { get; set; }

        protected override byte[] Answer(char command, byte[] data)
        {
            switch (command)
            {
                case 'V':
                    return System.Text.Encoding.ASCII.GetBytes(m_Name);
                case 'L':
                    Lamp = new int[] { data[0], BitConverter.ToUInt16(data, 1), BitConverter.ToUInt16(data, 3) };
                    return new[] { Ack };
                case 'S':
                    Tones.AddRange(Enumerable.Range(0, data[0]).Select(i => new int[] { BitConverter.ToUInt16(data, 1 + 4 * i), BitConverter.ToUInt16(data, 3 + 4 * i) }));
                    return new[] { Ack };
                case 'C':
                    Lamp = null;
                    Tones.Clear();
                    return new[] { Ack };
                case 'B':
                    return new[] { (byte)(ButtonPressed ? '1' : '0') };
                default:
                    return new[] { Ack };
            }
        }
    }

    /// <summary>
    /// The AUP-1 knob positioner: 'V' name (13 characters), 'R' turns back to 0 degrees, 'S'
    /// (float angle, float min, float max) turns to the angle when it is within min..max and
    /// answers ACK, otherwise stays and answers NAK (21).
    /// </summary>
    public class KnobPositionerAup1 : CrcFramedDevice
    {
        public const byte Nak = 21;

        public float Angle { get; private set; } = float.NaN;

        protected override byte[] Answer(char command, byte[] data)
        {
            switch (command)
            {
                case 'V':
                    return System.Text.Encoding.ASCII.GetBytes("AUP-1 v1.00  ");
                case 'R':
                    Angle = 0;
                    return new[] { Ack };
                case 'S':
                    var angle = BitConverter.ToSingle(data, 0);
                    if (angle < BitConverter.ToSingle(data, 4) || angle > BitConverter.ToSingle(data, 8))
                    {
                        return new[] { Nak };
                    }
                    Angle = angle;
                    return new[] { Ack };
                default:
                    return new[] { Nak };
            }
        }
    }

    /// <summary>
    /// The SEM-1 soil electrode simulator: a board of relays putting resistors between the
    /// electrodes. 'V' name (13 characters), 'K' (relay, 1 on / 0 off), 'Q' opens all -> ACK.
    /// </summary>
    public class SoilElectrodeSimulatorSem1 : CrcFramedDevice
    {
        public bool[] Relays { get; } = new bool[16];

        protected override byte[] Answer(char command, byte[] data)
        {
            switch (command)
            {
                case 'V':
                    return System.Text.Encoding.ASCII.GetBytes("SEM-1 v1.00  ");
                case 'K':
                    Relays[data[0]] = data[1] == 1;
                    return new[] { Ack };
                case 'Q':
                    Array.Clear(Relays, 0, Relays.Length);
                    return new[] { Ack };
                default:
                    return new[] { (byte)21 };
            }
        }
    }
}
