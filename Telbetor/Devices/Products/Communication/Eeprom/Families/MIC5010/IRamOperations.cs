/*
 * A single call that reloads coefficients into RAM.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010;

public interface IRamOperations
{
    void ReloadCoefficientsInRAM();
}
