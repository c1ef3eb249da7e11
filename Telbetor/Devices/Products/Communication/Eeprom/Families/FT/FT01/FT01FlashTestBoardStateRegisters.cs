/*
 * Wraps a 32-bit FT01 status register and exposes it as status flags, as working-mode fields, or
 * as its upper 16-bit mask. The views are built from a copy of Register on each get, so changes
 * made to a view reach Register only when the view is assigned back through its setter.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01
{

    /// <summary>
    /// Class for control of states of FT01 device. 
    /// </summary>
    public class FT01FlashTestBoardStateRegisters
    {
        public FT01FlashTestBoardStateRegisters(uint register)
        {
            Register = register;
        }

        public StatusRegisterStates StatusRegisterStates
        {
            get => new StatusRegisterStates(Register);
            set => Register = value.Register;
        }

        public StatusRegisterWorkingMode StatusRegisterWorkingMode
        {
            get => new StatusRegisterWorkingMode(Register);
            set => Register = value.Register;
        }

        public uint Register { get; set; }

        public ushort Mask
        {
            // Mask is bits 16 to 31: Register 0x0012ABCD gives 0x0012, and setting it to 5 makes
            // the register 0x0005ABCD while keeping the low half.
            get => (ushort)(Register >> 16);
            set => Register = (uint)(value << 16) | (Register & 0x0000FFFFu);
        }
    }
}
