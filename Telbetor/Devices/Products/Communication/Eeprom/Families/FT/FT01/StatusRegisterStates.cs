/*
 * Reads and writes single flags of a 32-bit FT01 state register held in Register. Each getter
 * tests one bit, and each flag setter rewrites Register with only that bit changed. Mask returns
 * or replaces the whole upper half at once. FT01FlashTestBoardStateRegisters builds a new instance
 * from its own register on each read of StatusRegisterStates and takes Register back on
 * assignment.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01
{
    /// <summary>
    /// Views the 32-bit state register. Bits 0-5 are board states, bits 16-17 are battery flags,
    /// and bit 28 is calibration.
    /// </summary>
    public class StatusRegisterStates
    {
        public StatusRegisterStates(uint register)
        {
            // Stored unmodified. Bits 6-15, 18-27 and 29-31 have no property here, but the flag
            // setters keep them as they are.
            Register = register;
        }

        public bool MeBoardUi12v
        {
            // A nonzero AND result converts to true, so only bit 0 decides this flag.
            get => Convert.ToBoolean(Register & 0b00000000000000000000000000000001);
            // The complemented masks clear only the one bit and keep all others.
            set => Register = value ? Register | 0b00000000000000000000000000000001 : Register & ~0b00000000000000000000000000000001u;
        }

        public bool MeBoardUiSl
        {
            get => Convert.ToBoolean(Register & 0b00000000000000000000000000000010);
            set => Register = value ? Register | 0b00000000000000000000000000000010 : Register & ~0b00000000000000000000000000000010u;
        }

        public bool MeBoardRelayStates
        {
            get => Convert.ToBoolean(Register & 0b00000000000000000000000000000100);
            set => Register = value ? Register | 0b00000000000000000000000000000100 : Register & ~0b00000000000000000000000000000100u;
        }

        public bool MeBoardOtherHardware
        {
            get => Convert.ToBoolean(Register & 0b00000000000000000000000000001000);
            set => Register = value ? Register | 0b00000000000000000000000000001000 : Register & ~0b00000000000000000000000000001000u;
        }

        public bool MeBoardOptoStates
        {
            get => Convert.ToBoolean(Register & 0b00000000000000000000000000010000);
            set => Register = value ? Register | 0b00000000000000000000000000010000 : Register & ~0b00000000000000000000000000010000u;
        }

        public bool MeBoardMultiChannelGenerator
        {
            get => Convert.ToBoolean(Register & 0b00000000000000000000000000100000);
            set => Register = value ? Register | 0b00000000000000000000000000100000 : Register & ~0b00000000000000000000000000100000u;
        }

        /// <summary>
        /// Bits 16 and up fall within Mask, so assigning Mask can switch these flags on.
        /// </summary>
        public bool BattOff
        {
            // Bit 16 is also bit 0 of Mask, so with only BattOff set in the upper half, Mask reads
            // 0x0001.
            get => Convert.ToBoolean(Register & 0b00000000000000010000000000000000);
            set => Register = value ? Register | 0b00000000000000010000000000000000 : Register & ~0b00000000000000010000000000000000u;
        }

        public bool BattChargingErrors
        {
            get => Convert.ToBoolean(Register & 0b00000000000000100000000000000000);
            set => Register = value ? Register | 0b00000000000000100000000000000000 : Register & ~0b00000000000000100000000000000000u;
        }

        public bool BattcCalibration
        {
            // Bit 28 is bit 12 of Mask, so with only calibration set in the upper half, Mask reads
            // 0x1000.
            get => Convert.ToBoolean(Register & 0b00010000000000000000000000000000);
            set => Register = value ? Register | 0b00010000000000000000000000000000 : Register & ~0b00010000000000000000000000000000u;
        }

        public uint Register { get; set; }

        public ushort Mask
        {
            get => (ushort)(Register >> 16);
            // Only bits 16-31 are replaced. For example, Register 0x0003003F with Mask 0 becomes
            // 0x0000003F, which clears both battery flags and keeps all six board flags.
            set => Register = (uint)(value << 16) | (Register & 0x0000FFFFu);
        }
    }
}
