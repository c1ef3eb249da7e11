/*
 * Sets the clock from an int year plus byte fields for month through second.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX;

public interface ISetRtc
{
    void SetRtc(int year, byte month, byte Day, byte hour, byte minute, byte second);
}
