/*
 * Byte offsets within a frame: Command at 2, length at 3, the four Function bytes at 4 to 7, Data
 * at 8.
 */
namespace Telbetor.Devices.Specialized.Multimeter.Brymen.BM857s.Enum
{
    public enum AddressBytesEnum
    {
        Command = 2, 
        DataLenght = 3,
        Function_0 = 4,
        Function_1 = 5,
        Function_2 = 6,
        Function_3 = 7,
        Data = 8
    }
}
