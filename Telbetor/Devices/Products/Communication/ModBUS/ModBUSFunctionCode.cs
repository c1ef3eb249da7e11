/*
 * Modbus function codes: the register read and write codes 3, 4, 6 and 16, plus PqTrough at 48.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS
{
    public enum ModBusFunctionCode : int
    {
        ReadHoldingRegisters = 3,
        ReadInputRegister = 4,
        WriteSingleRegister = 6,
        WriteMultipleRegisters = 16,
        PqTrough = 48
    }
}
