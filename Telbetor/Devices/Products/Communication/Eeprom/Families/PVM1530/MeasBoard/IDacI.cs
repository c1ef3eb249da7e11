/*
 * Contract to set the DacI output to a ushort code or to switch it off.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard;

public interface IDacI
{
    void SetDacI(ushort dacValue);
    void SetDacIOff();
}
