// Stand-in for a MIC-RS2 insulation meter on its USB serial line: two boards on one line.
// - The measuring board speaks Modbus (slave 5) until register 0x0226 is written 0x0080, then the
//   legacy Eeprom protocol of the MIC-2501 (Mic2501Meter) with its boot loader: 'e' erases the
//   program and answers 0x07, 'l' block(lo, hi) page data[16] writes 16 bytes at (block*16+page)*16,
//   'Z' crc(lo, hi) checks the program (CRC of the boot loader over the whole area) and restarts it:
//   the board then identifies itself with the "MIC-RS2 ..." text found in the new program.
// - The charger/USB board frames begin with its module address 18: |18|n|order|args|CRC lo|CRC hi|,
//   n counting order and args, the CRC covering n..args. 'B' mode switches its boot loader on (0) or
//   restarts the meter into the user program (1, 2), which also ends the legacy mode; in the boot
//   loader 'V' answers |18|15|15 characters of identification|CRC| and 'm' 'f' index data[128]
//   writes half page index and answers |18|1|ACK|CRC|. Register 0x0226 written 0x0020 starts the boot
//   loader as well.
using System.Text;

namespace Stubs.Devices.MIC
{
    public sealed class Micrs2Meter : Mic2501Meter
    {
        public const byte Module = 18, BootAck = 0x07;
        public const int ProgramSize = 0x11000, ChargerProgramSize = 0x7000;
        private bool m_Erased;

        public Micrs2Meter(string identity = "MIC-RS2 0.9.5B1", string serial = "AB1234")
            : base(identity, serial)
        {
            Lengths['e'] = 3;
            Lengths['l'] = 22;
            Lengths['Z'] = 5;
        }

        public bool LegacyMode { get; private set; }
        public bool ChargerInBootLoader { get; private set; }
        public string ChargerIdentity { get; set; } = "MIC-RSx 1.01";
        public byte[] Program { get; } = new byte[ProgramSize];
        public byte[] ChargerProgram { get; } = new byte[ChargerProgramSize];
        public int PagesWritten { get; private set; }

        protected override int Handle(byte[] received)
        {
            if (received[0] == 0x05)
            {
                return Modbus(received);
            }
            if (received[0] != Module)
            {
                return base.Handle(received);
            }
            if (received.Length < 2 || received.Length < received[1] + 4)
            {
                return 0;
            }
            var length = received[1] + 4;
            if (Crc(received, 1, length - 3) != (received[length - 2] | received[length - 1] << 8))
            {
                return length;
            }
            var order = received[2];
            if (order == 'B')
            {
                ChargerInBootLoader = received[3] == 0;
                LegacyMode &= ChargerInBootLoader;
            }
            else if (ChargerInBootLoader && order == 'V')
            {
                Send(new[] { Module }.Concat(Seal(new byte[] { 15 }.Concat(Encoding.ASCII.GetBytes(ChargerIdentity.PadRight(15, '\0'))).ToArray())).ToArray());
            }
            else if (ChargerInBootLoader && order == 'm' && received[3] == 'f')
            {
                Array.Copy(received, 5, ChargerProgram, received[4] * 128, 128);
                Send(new[] { Module }.Concat(Seal(new byte[] { 1, Ack })).ToArray());
            }
            return length;
        }

        private int Modbus(byte[] received)
        {
            if (received.Length < 8)
            {
                return 0;
            }
            if (MPI.MpiCrc.Ends(MPI.MpiCrc.Modbus, received, 0, 6) && received[1] == 6 && (received[2] << 8 | received[3]) == 0x0226)
            {
                var value = received[4] << 8 | received[5];
                LegacyMode |= value == 0x80;
                ChargerInBootLoader |= value == 0x20;
            }
            return 8;
        }

        protected override byte[] Execute(byte[] request)
        {
            if (!LegacyMode)
            {
                return null;
            }
            switch ((char)request[0])
            {
                case 'e':
                    m_Erased = true;
                    Array.Clear(Program, 0, Program.Length);
                    return new[] { BootAck };
                case 'l':
                    if (!m_Erased)
                    {
                        return new[] { NAck };
                    }
                    Array.Copy(request, 4, Program, ((request[1] | request[2] << 8) * 16 + request[3]) * 16, 16);
                    PagesWritten++;
                    return new[] { Ack };
                case 'Z':
                    if (!m_Erased || ProgramCrc() != (request[1] | request[2] << 8))
                    {
                        return new[] { NAck };
                    }
                    m_Erased = false;
                    var text = Encoding.ASCII.GetString(Program);
                    var start = text.IndexOf("MIC-RS2 ", StringComparison.Ordinal);
                    if (start >= 0)
                    {
                        Identity = text.Substring(start, 16).Split('\0')[0];
                    }
                    return new[] { Ack };
                default:
                    return base.Execute(request);
            }
        }

        /// <summary> Checksum the boot loader keeps over the program area. </summary>
        public ushort ProgramCrc()
        {
            ushort crc = 0;
            foreach (var b in Program)
            {
                crc = (ushort)(crc >> 8 | crc << 8);
                crc ^= b;
                crc ^= (ushort)((crc & 0xFF) >> 4);
                crc ^= (ushort)(crc << 12);
                crc ^= (ushort)((crc & 0xFF) << 5);
            }
            return crc;
        }
    }
}
