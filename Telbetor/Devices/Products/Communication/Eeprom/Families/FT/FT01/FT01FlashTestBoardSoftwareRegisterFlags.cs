/*
 * Wraps a 32-bit FT01 register value and exposes bits 0-9 as individual boolean relay and reserved
 * flags, and bits 16-31 as a 16-bit Mask. Every property reads or rewrites the one Register value,
 * so flag setters and the Mask setter all act on the same word.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01
{
    /// <summary>
    /// The low bits of Register are relay flags; the upper 16 bits form Mask.
    /// </summary>
    public class FT01FlashTestBoardSoftwareRegisterFlags
    {
        /// <summary>
        /// The value is stored as given, with no masking. Bits 10-15 have no property here, and
        /// every setter leaves them unchanged.
        /// </summary>
        public FT01FlashTestBoardSoftwareRegisterFlags(uint register)
        {
            Register = register;
        }

        public bool RelayOutput
        {
            // Any nonzero AND result converts to true, so only this bit decides the value,
            // whatever the other bits hold.
            get => Convert.ToBoolean(Register & 0b00000001);
            // Setting true ORs the bit in, and setting false ANDs with its complement. For
            // example, Register 0x85 set to false becomes 0x84.
            set => Register = value ? Register | 0b00000001 : Register & ~0b00000001u;
        }

        public bool RelayMeasUInductor
        {
            get => Convert.ToBoolean(Register & 0b00000010);
            set => Register = value ? Register | 0b00000010 : Register & ~0b00000010u;
        }

        public bool RelayMeasUCopper
        {
            get => Convert.ToBoolean(Register & 0b00000100);
            set => Register = value ? Register | 0b00000100 : Register & ~0b00000100u;
        }

        public bool RelayMeasI
        {
            get => Convert.ToBoolean(Register & 0b00001000);
            set => Register = value ? Register | 0b00001000 : Register & ~0b00001000u;
        }

        public bool RelayAdaptationCc
        {
            get => Convert.ToBoolean(Register & 0b00010000);
            set => Register = value ? Register | 0b00010000 : Register & ~0b00010000u;
        }

        public bool RelayAdaptationW
        {
            get => Convert.ToBoolean(Register & 0b00100000);
            set => Register = value ? Register | 0b00100000 : Register & ~0b00100000u;
        }

        public bool RelayCcs
        {
            get => Convert.ToBoolean(Register & 0b01000000);
            set => Register = value ? Register | 0b01000000 : Register & ~0b01000000u;
        }

        public bool RelayInterface
        {
            get => Convert.ToBoolean(Register & 0b10000000);
            set => Register = value ? Register | 0b10000000 : Register & ~0b10000000u;
        }

        public bool ReservedBit13
        {
            get => Convert.ToBoolean(Register & 0b100000000);
            set => Register = value ? Register | 0b100000000 : Register & ~0b100000000u;
        }

        public bool ReservedBit14
        {
            get => Convert.ToBoolean(Register & 0b1000000000);
            set => Register = value ? Register | 0b1000000000 : Register & ~0b1000000000u;
        }

        public uint Register { get; set; }

        public ushort Mask
        {
            get => (ushort)(Register >> 16);
            // The shifted ushort fills bits 16-31 while the low half keeps the relay flags. For
            // example, Register 0x00000085 with Mask 0x1234 becomes 0x12340085.
            set => Register = (uint)(value << 16) | (Register & 0xFFFF);
        }
    }
}
