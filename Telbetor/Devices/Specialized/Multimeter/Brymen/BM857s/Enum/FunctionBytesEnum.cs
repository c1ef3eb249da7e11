/*
 * Function codes stored as 16-bit ushort values.
 */
namespace Telbetor.Devices.Specialized.Multimeter.Brymen.BM857s.Enum
{
    public enum FunctionBytesEnum : ushort
    {
        AcV = 0x5,
        DcV = 0x6,
        AcDcV = 0x7,
        Cx = 0x8,
        Dx = 0x14,
        DegreesC = 0x20,
        DegreesF = 0x40,
        Ohm = 0x80,
        /// <summary>
        /// Holds Ohm's bit 0x80 plus 0x100.
        /// </summary>
        Continous = 0x180, 
        /// <summary>
        /// AcA, DcA and AcDcA share bit 0x200 and differ in their low bits 1, 2 and 3.
        /// </summary>
        AcA = 0x201,  
        DcA = 0x202, 
        AcDcA =0x203, 
        Hz = 0x400,
        DutyPercent = 0x800,
        dB = 0x2000

    }
}
