/*
 * Returns the PCB version as a raw byte.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX;
public interface IObtainPCBVersion
{
    byte GetVersionPCB();
}
