/*
 * Defines the MIC-RS2 charger/USB board product on the shared MICRSX charger-USB board pattern,
 * with the RS2 serial controller plugged in. It supplies only its system id, display name and
 * firmware file.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Major.MIC.MICRSX.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX.MeasBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX.ChargerUsb;
namespace Telbetor.Devices.Products.Major.MIC.MICRS2.ChargerUsbBoard
{
    [ComponentDataStoragePlace("MICRS2CU")]
    public class MICRS2ChargerUsbBoard : MICRSXChargerUsbBoardPattern<MICRS2ChargerUsbBoardSerialController>
    {
        public override int DeviceSystemId => 0x92;
        public override string Name => Resources.MICRSX;

        public override string FirmwareFileName => "MIC-RS2_CU_Firmware.ehex";
    }
}
