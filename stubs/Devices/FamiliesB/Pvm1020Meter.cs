// Stand-in for the PVM-1020/PVM-1021 photovoltaic installation meters (115200 8E1, also over
// Bluetooth), EEPROM order protocol of OrderMeter with numbers kept least significant byte first.
// Own orders: 0x58 channel switches the measuring channel and 0x4B 0x02 resets the settings (ACK,
// CRC); 0x41 range measures the raw average (float, CRC), 0x42 range the scaled average and RMS
// (two floats, CRC); 0x63 reads the ten service counters (32-bit each, CRC); 0x65 reads the critical
// errors (IGBT and relay K5 damage bytes, a spare word, CRC); 0x4B 0x01 resets the diagnostic
// timers and 0x4B 0x03 clears the critical errors (bare ACK).
namespace Stubs.Devices.FamiliesB
{
    public sealed class Pvm1020Meter : OrderMeter
    {
        public Pvm1020Meter(string identification)
            : base(identification, 0x8000)
        {
        }

        protected override bool BigEndian => false;

        public byte Channel { get; private set; }

        /// <summary>
        /// Average and RMS by range code.
        /// </summary>
        public Dictionary<byte, (float Avg, float Rms)> Readings { get; } = new Dictionary<byte, (float, float)>();

        public uint[] Counters { get; } = new uint[10];

        public byte IgbtDamage { get; set; }

        public byte RelayK5Damage { get; set; }

        public int DiagnosticResets { get; private set; }

        public int SettingsResets { get; private set; }

        protected override byte[] Answer(byte[] order)
        {
            switch (order[0])
            {
                case 0x58:
                    Channel = order[1];
                    return Sealed(Ack);
                case 0x41:
                    return Sealed(Bytes(Readings[order[1]].Avg));
                case 0x42:
                    return Sealed(Bytes(Readings[order[1]].Avg).Concat(Bytes(Readings[order[1]].Rms)).ToArray());
                case 0x63:
                    return Sealed(Counters.SelectMany(c => Bytes((int)c)).ToArray());
                case 0x65:
                    return Sealed(IgbtDamage, RelayK5Damage, 0, 0);
                case 0x4B when order[1] == 0x02:
                    SettingsResets++;
                    return Sealed(Ack);
                case 0x4B when order[1] == 0x01:
                    DiagnosticResets++;
                    return new[] { Ack };
                case 0x4B when order[1] == 0x03:
                    IgbtDamage = RelayK5Damage = 0;
                    return new[] { Ack };
                default:
                    return base.Answer(order);
            }
        }
    }
}
