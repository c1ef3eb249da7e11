/*
 * Builds the MIC-RS2 measuring board controller by adding its calibration coefficient addresses to
 * the inherited DeviceParameterMemoryLocation table in the constructor, and exposes the shared
 * list of MIC-RS meter device names. The class attributes set its storage place, description
 * resource and open access time for the component framework.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX;
using Telbetor.SF;
using System.Collections.Generic;
using System.Linq;


namespace Telbetor.Devices.Products.Major.MIC.MICRSX.MICRS2.MeasBoard
{
    /// <summary>
    /// The storage key comes from nameof(MICRS2SerialController), a type name different from this
    /// class, so renaming that type changes the stored key.
    /// </summary>
    [ComponentDataStoragePlace(nameof(MICRS2SerialController))]
    [ComponentDescription(nameof(Properties.Resources.CID_MICRS2SerialController))]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AfterActivate)]
    public class MICRS2MeasBoardSerialController : MICRSXMeasBoardPatternSerialController
    {
        public MICRS2MeasBoardSerialController()
        {
            // Entries are _A/_B pairs 4 apart, starting at 0x10. The run has gaps at 0x20 to 0x27
            // and at 0x58 to 0x5F, where the index sequence also skips (there is no CURR_7).
            DeviceParameterMemoryLocation.Add("A_VOLT_2_DC", 0x10);
            DeviceParameterMemoryLocation.Add("B_VOLT_2_DC", 0x14);
            DeviceParameterMemoryLocation.Add("A_VOLT_3_DC", 0x18);
            DeviceParameterMemoryLocation.Add("B_VOLT_3_DC", 0x1C);
            DeviceParameterMemoryLocation.Add("A_CURR_1_DC", 0x28);
            DeviceParameterMemoryLocation.Add("B_CURR_1_DC", 0x2C);
            DeviceParameterMemoryLocation.Add("A_CURR_2_DC", 0x30);
            DeviceParameterMemoryLocation.Add("B_CURR_2_DC", 0x34);
            DeviceParameterMemoryLocation.Add("A_CURR_3_DC", 0x38);
            DeviceParameterMemoryLocation.Add("B_CURR_3_DC", 0x3C);
            DeviceParameterMemoryLocation.Add("A_CURR_4_DC", 0x40);
            DeviceParameterMemoryLocation.Add("B_CURR_4_DC", 0x44);
            DeviceParameterMemoryLocation.Add("A_CURR_5_DC", 0x48);
            DeviceParameterMemoryLocation.Add("B_CURR_5_DC", 0x4C);
            DeviceParameterMemoryLocation.Add("A_CURR_6_DC", 0x50);
            DeviceParameterMemoryLocation.Add("B_CURR_6_DC", 0x54);
            DeviceParameterMemoryLocation.Add("A_CURR_8_DC", 0x60);
            DeviceParameterMemoryLocation.Add("B_CURR_8_DC", 0x64);
            DeviceParameterMemoryLocation.Add("A_RCONT", 0x68);
            DeviceParameterMemoryLocation.Add("B_RCONT", 0x6C);
            // The keys A_BAT and B_BAT at 0x70 and 0x74 are the same names the charger board
            // controller returns as its battery coefficient keys.
            DeviceParameterMemoryLocation.Add("A_BAT", 0x70);
            DeviceParameterMemoryLocation.Add("B_BAT", 0x74);
            DeviceParameterMemoryLocation.Add("A_CHARGING", 0x78);
            DeviceParameterMemoryLocation.Add("B_CHARGING", 0x7C);
            DeviceParameterMemoryLocation.Add("A_DAC_2", 0x80);
            DeviceParameterMemoryLocation.Add("B_DAC_2", 0x84);
            DeviceParameterMemoryLocation.Add("A_DAC_3", 0x88);
            DeviceParameterMemoryLocation.Add("B_DAC_3", 0x8C);
        }
        public List<string> MeterDeviceNames
        {
            // ToList builds a new list on every get, so callers can change the result without
            // affecting MICRSXConsts, but each read allocates a new list.
            get { return MICRSXConsts.MicRsXMeterDeviceNames.ToList(); }
        }
    }
}
