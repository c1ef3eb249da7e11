namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01
{
    /// <summary>
    /// The low bits of Register are relay flags; the upper 16 bits form Mask.
    /// </summary>
    public class FT01FlashTestBoardSoftwareRegisterFlags
    {
        public FT01FlashTestBoardSoftwareRegisterFlags(uint register)
        {
            Register = register;
        }

        public bool RelayOutput
        {
            get => Convert.ToBoolean(Register & 0b00000001);
            // The clear masks are 8 or 10 bits wide, so clearing a flag also zeroes all higher
            // bits, including Mask.
            set => Register = value ? Register | 0b00000001 : Register & 0b11111110;
        }

        public bool RelayMeasUInductor
        {
            get => Convert.ToBoolean(Register & 0b00000010);
            set => Register = value ? Register | 0b00000010 : Register & 0b11111101;
        }

        public bool RelayMeasUCopper
        {
            get => Convert.ToBoolean(Register & 0b00000100);
            set => Register = value ? Register | 0b00000100 : Register & 0b11111011;
        }

        public bool RelayMeasI
        {
            get => Convert.ToBoolean(Register & 0b00001000);
            set => Register = value ? Register | 0b00001000 : Register & 0b11110111;
        }

        public bool RelayAdaptationCc
        {
            get => Convert.ToBoolean(Register & 0b00010000);
            set => Register = value ? Register | 0b00010000 : Register & 0b11101111;
        }

        public bool RelayAdaptationW
        {
            get => Convert.ToBoolean(Register & 0b00100000);
            set => Register = value ? Register | 0b00100000 : Register & 0b11011111;
        }

        public bool RelayCcs
        {
            get => Convert.ToBoolean(Register & 0b01000000);
            set => Register = value ? Register | 0b01000000 : Register & 0b10111111;
        }

        public bool RelayInterface
        {
            get => Convert.ToBoolean(Register & 0b10000000);
            set => Register = value ? Register | 0b10000000 : Register & 0b01111111;
        }

        public bool ReservedBit13
        {
            get => Convert.ToBoolean(Register & 0b100000000);
            set => Register = value ? Register | 0b100000000 : Register & 0b011111111;
        }

        public bool ReservedBit14
        {
            get => Convert.ToBoolean(Register & 0b1000000000);
            set => Register = value ? Register | 0b1000000000 : Register & 0b0111111111;
        }

        public uint Register { get; set; }

        public ushort Mask
        {
            get => (ushort)(Register >> 16);
            // Mask is ORed in, so bits already set are never cleared by assigning a new value.
            set => Register = (uint)(value << 16) | Register;
        }
    }
}
