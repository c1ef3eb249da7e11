/*
 * Contract to set the DacU output to a ushort code or to switch it off.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard
{
    public interface IDacU
    {
        void SetDacU(ushort dacValue);
        void SetDacUOff();
    }
}
