/*
 * Carries three float readings: AcuVoltage, SupplyVoltage and AcuTemperature.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Emc;

public class Pat86EmcAdditionalResults
{
    public float AcuVoltage { get; set; }

    public float SupplyVoltage { get; set; }

    public float AcuTemperature { get; set; }
}
