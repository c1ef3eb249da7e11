/*
 * Sets the HV generator to one HVUISO level per call.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX;

public interface IHV
{
    void SetHVGenerator(HVUISO voltage);
}
