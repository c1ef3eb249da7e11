/*
 * Defines the MIC-RS3 charger/USB board on the same charger-USB board pattern as the RS2 board,
 * differing only in serial controller type, storage key, system id and firmware file.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Major.MIC.MICRSX.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.MIC.MICRSX.MICRS3.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX.MeasBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX.ChargerUsb;
namespace Telbetor.Devices.Products.Major.MIC.MICRS3.ChargerUsbBoard
{
    [ComponentDataStoragePlace("MICRS3CU")]
    public class MICRS3ChargerUsbBoard : MICRSXChargerUsbBoardPattern<MICRS3ChargerUsbBoardSerialController>
    {
        public override int DeviceSystemId => 0x93;
        /// <summary>
        /// Uses the same name resource as the RS2 board, so the two differ in system id and
        /// firmware file, not in name.
        /// </summary>
        public override string Name => Resources.MICRSX;

        public override string FirmwareFileName => "MIC-RS3_CU_Firmware.ehex";
    }
}
