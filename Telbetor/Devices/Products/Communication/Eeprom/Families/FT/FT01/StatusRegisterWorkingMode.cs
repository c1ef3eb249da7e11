/*
 * Exposes five working-mode flags in bits 13-17 of the FT01 state register. Each getter tests one
 * bit, and each setter changes only that bit in Register. FT01FlashTestBoardStateRegisters offers
 * this view alongside StatusRegisterStates, and both are built from the same register value.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01
{
    /// <summary>
    /// Working-mode bits 13-17. Mode3 and MeBoardPsuError use the same bits as BattOff and
    /// BattChargingErrors.
    /// </summary>
    public class StatusRegisterWorkingMode
    {
        public StatusRegisterWorkingMode(uint register)
        {
            Register = register;
        }

        public bool ModeAc
        {
            get => Convert.ToBoolean(Register & 0b00000000000000000010000000000000);
            set => Register = value ? Register | 0b00000000000000000010000000000000 : Register & ~0b00000000000000000010000000000000u;
        }

        public bool Mode1
        {
            get => Convert.ToBoolean(Register & 0b00000000000000000100000000000000);
            set => Register = value ? Register | 0b00000000000000000100000000000000 : Register & ~0b00000000000000000100000000000000u;
        }

        public bool Mode2
        {
            get => Convert.ToBoolean(Register & 0b00000000000000001000000000000000);
            set => Register = value ? Register | 0b00000000000000001000000000000000 : Register & ~0b00000000000000001000000000000000u;
        }

        public bool Mode3
        {
            // Bit 16 is bit 0 of Mask, so Mode3 reads back through Mask as 0x0001. ModeAc, Mode1
            // and Mode2 sit in the low half instead.
            get => Convert.ToBoolean(Register & 0b00000000000000010000000000000000);
            set => Register = value ? Register | 0b00000000000000010000000000000000 : Register & ~0b00000000000000010000000000000000u;
        }

        public bool MeBoardPsuError
        {
            get => Convert.ToBoolean(Register & 0b00000000000000100000000000000000);
            set => Register = value ? Register | 0b00000000000000100000000000000000 : Register & ~0b00000000000000100000000000000000u;
        }

        public uint Register { get; set; }

        public ushort Mask
        {
            get => (ushort)(Register >> 16);
            // Assigning Mask rewrites Mode3 and MeBoardPsuError but leaves bits 13-15 untouched.
            set => Register = (uint)(value << 16) | (Register & 0x0000FFFFu);
        }
    }
}
