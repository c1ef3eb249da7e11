// Stand-in for a board on the cross protocol (the TesterPx tester and the other cross boards:
// decades, relay crosses). A request is the module address, a length byte (the payload count),
// the payload and the CRC of length and payload; the board answers in the same layout under its
// own address and ignores requests for other modules. Orders: 'V' identification, 'C' all ports
// off, 'S' count (address, port, state)... switch ports, 'G' count (address, port)... port states
// (one byte each), "msg" / "mss" serial number, "mcg" / "mcs" range and two coefficients (floats),
// 't' work time in ms, "mes" / "meg" index a 128-byte half page of its EEPROM, 'A' selector the
// voltage it measures there (not scaled and scaled, two floats; this board has no scale of its own,
// so both are the voltage it holds). Orders that change nothing else are confirmed by a status
// frame (one byte: 0x06 ACK); while the board is in a fault state every order gets that fault's
// status code.
using System.Text;

namespace Stubs.Devices.Devices
{
    public sealed class CrossBoard : SerialDevice
    {
        public const byte Ack = 0x06;

        private readonly byte m_Address;
        private readonly string m_Identification;
        private readonly Dictionary<byte, float[]> m_Coefficients = new Dictionary<byte, float[]>();

        public CrossBoard(byte address, string identification)
        {
            m_Address = address;
            m_Identification = identification;
        }

        /// <summary>
        /// Ports switched on, as (address, port).
        /// </summary>
        public HashSet<(byte, byte)> PortsOn { get; } = new HashSet<(byte, byte)>();

        public string SerialNumber { get; set; } = "000000";

        public uint WorkTimeMs { get; set; }

        public byte[] Eeprom { get; } = new byte[1024];

        /// <summary>
        /// Voltage measured by selector (the mask or temperature byte of 'A').
        /// </summary>
        public Dictionary<byte, float> Voltages { get; } = new Dictionary<byte, float>();

        /// <summary>
        /// Status code the board answers every order with while it has this fault (0x07 I2C,
        /// 0x08 ADC, 0x09 1-Wire, 0x0A memory CRC, 0x0B stabilisation, 0x0C program, 0x0D supply,
        /// 0x21 NAck), or null when it works.
        /// </summary>
        public byte? Fault { get; set; }

        protected override int Handle(byte[] received)
        {
            if (received.Length < 2 || received.Length < received[1] + 4)
            {
                return 0;
            }
            var used = received[1] + 4;
            if (received[0] != m_Address || !Crc16.Check(received, 1, received[1] + 1))
            {
                return used;
            }

            var order = Encoding.ASCII.GetString(received, 2, Math.Min(3, (int)received[1]));
            if (Fault.HasValue)
            {
                Answer(Fault.Value);
            }
            else if (order[0] == 'V')
            {
                Answer(Encoding.ASCII.GetBytes(m_Identification));
            }
            else if (order[0] == 'C')
            {
                PortsOn.Clear();
                Answer(Ack);
            }
            else if (order[0] == 'S')
            {
                for (var i = 0; i < received[3]; i++)
                {
                    var port = (received[4 + 3 * i], received[5 + 3 * i]);
                    if (received[6 + 3 * i] != 0) PortsOn.Add(port); else PortsOn.Remove(port);
                }
                Answer(Ack);
            }
            else if (order[0] == 'G')
            {
                Answer(Enumerable.Range(0, received[3])
                    .Select(i => PortsOn.Contains((received[4 + 2 * i], received[5 + 2 * i])) ? (byte)1 : (byte)0).ToArray());
            }
            else if (order == "msg")
            {
                Answer(Encoding.ASCII.GetBytes(SerialNumber));
            }
            else if (order == "mss")
            {
                SerialNumber = Encoding.ASCII.GetString(received, 5, 6);
                Answer(Ack);
            }
            else if (order == "mcg")
            {
                var values = m_Coefficients.TryGetValue(received[5], out var stored) ? stored : new[] { float.NaN, float.NaN };
                Answer(BitConverter.GetBytes(values[0]).Concat(BitConverter.GetBytes(values[1])).ToArray());
            }
            else if (order == "mcs")
            {
                m_Coefficients[received[5]] = new[] { BitConverter.ToSingle(received, 6), BitConverter.ToSingle(received, 10) };
                Answer(Ack);
            }
            else if (order == "mes")
            {
                Array.Copy(received, 6, Eeprom, received[5] * 128, 128);
                Answer(Ack);
            }
            else if (order == "meg")
            {
                Answer(Eeprom.Skip(received[5] * 128).Take(128).ToArray());
            }
            else if (order[0] == 'A')
            {
                var volts = BitConverter.GetBytes(Voltages.TryGetValue(received[3], out var held) ? held : 0);
                Answer(volts.Concat(volts).ToArray());
            }
            else if (order[0] == 't')
            {
                Answer(BitConverter.GetBytes(WorkTimeMs));
            }
            else
            {
                Answer(0x21);
            }
            return used;
        }

        private void Answer(params byte[] payload)
        {
            var frame = new List<byte> { m_Address, (byte)payload.Length };
            frame.AddRange(payload);
            Send(Crc16.Seal(frame, 1));
        }
    }
}
