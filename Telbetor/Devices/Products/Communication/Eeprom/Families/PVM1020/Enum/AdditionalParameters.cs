/*
 * Fixed codes for PVM1020 data: addresses of PCB version, config and CRC entries, critical error
 * kinds and service counter slots.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Enum
{
    public enum AdditionalParameters
    {
        /// <summary>
        /// Values step by 2 from 0x884, with a version and then a config entry for each PCB and CRC
        /// directly after PCB03_CONFIG at 0x890.
        /// </summary>
        PCB01_VERSION = 0x884,
        PCB01_CONFIG = 0x886,
        PCB02_VERSION = 0x888,
        PCB02_CONFIG = 0x88a,
        PCB03_VERSION = 0x88c,
        PCB03_CONFIG = 0x88e,
        CRC = 0x890
    }

    public enum CriticalErrors
    {
        /// <summary>
        /// NO_DAMAGE is 0, so a zero code means no critical error.
        /// </summary>
        NO_DAMAGE,
        DAMEGE_DURING_PREMEASURE,
        DAMEGE_DURING_OVERRANGE,
        DAMAGE_DURING_MEASURE
    }

    public enum ServiceCountersDescriptions
    {
        /// <summary>
        /// Zero-based: NumberOfPowersUp is 0 and NumberOfLoRaConnection is 9.
        /// </summary>
        NumberOfPowersUp,
        NumberOfRisoPvMeasurements,
        NumberOfIscMeasurements,
        NumberOfAutoMeasurements,
        NumberOfRcontMeasurements,
        NumberOfDiodeFwdMeasurements,
        NumberOfDiodeRevMeasurements,
        NumberOfRisoAcMeasurements,
        NumberOfBluetoothConnection,
        NumberOfLoRaConnection
    }
}
