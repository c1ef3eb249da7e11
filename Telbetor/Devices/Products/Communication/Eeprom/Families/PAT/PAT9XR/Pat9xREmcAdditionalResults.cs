/*
 * Plain settable holder for two voltage readings and one temperature reading.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR;


public class Pat9xREmcAdditionalResults
{
    public float AcuVoltage { get; set; }
    
    public float SupplyVoltage { get; set; }

    public float AcuTemperature { get; set; }

}
