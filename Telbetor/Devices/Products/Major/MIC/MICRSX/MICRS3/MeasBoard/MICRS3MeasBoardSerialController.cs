/*
 * Registers where each calibration coefficient sits in the MIC-RS3 measurement board's memory,
 * keyed by name, so name-based reads and writes in the base controller can find the address.
 * Coefficients come in A/B pairs four bytes apart, and each pair takes eight bytes.
 */
using System.Collections.Generic;
using System.Linq;
using Telbetor.ComponentModel;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MICRSX.MICRS3.MeasBoard;

[ComponentDescription(nameof(Major.Properties.Resources.CID_MICRS3SerialController))]
[ComponentDataStoragePlace("MICRS3SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.WhenControllerOpen)]
public class MICRS3MeasBoardSerialController : MICRSXMeasBoardPatternSerialController
{
    public MICRS3MeasBoardSerialController()
    {
        #region for_MIC2501_MTP
        // Each pair's A entry sits at the lower address and its B entry four bytes above it; 0x10
        // and 0x14 form one pair.
        DeviceParameterMemoryLocation.Add("A_VOLT_2_DC", 0x0010);
        DeviceParameterMemoryLocation.Add("B_VOLT_2_DC", 0x0014);


        DeviceParameterMemoryLocation.Add("A_VOLT_3_DC", 0x0018);
        DeviceParameterMemoryLocation.Add("B_VOLT_3_DC", 0x001C);


        // The addresses jump from 0x1C to 0x28, so 0x20 to 0x27 are not mapped by name.
        DeviceParameterMemoryLocation.Add("A_CURR_1_DC", 0x0028);
        DeviceParameterMemoryLocation.Add("B_CURR_1_DC", 0x002C);


        DeviceParameterMemoryLocation.Add("A_CURR_2_DC", 0x0030);
        DeviceParameterMemoryLocation.Add("B_CURR_2_DC", 0x0034);


        DeviceParameterMemoryLocation.Add("A_CURR_3_DC", 0x0038);
        DeviceParameterMemoryLocation.Add("B_CURR_3_DC", 0x003C);

        DeviceParameterMemoryLocation.Add("A_CURR_4_DC", 0x0040);
        DeviceParameterMemoryLocation.Add("B_CURR_4_DC", 0x0044);

        DeviceParameterMemoryLocation.Add("A_CURR_5_DC", 0x0048);
        DeviceParameterMemoryLocation.Add("B_CURR_5_DC", 0x004C);


        DeviceParameterMemoryLocation.Add("A_CURR_6_DC", 0x0050);
        DeviceParameterMemoryLocation.Add("B_CURR_6_DC", 0x0054);

        // The pattern skips from CURR_6 at 0x50 to CURR_8 at 0x60, leaving 0x58 to 0x5F unmapped.
        DeviceParameterMemoryLocation.Add("A_CURR_8_DC", 0x60);
        DeviceParameterMemoryLocation.Add("B_CURR_8_DC", 0x64);
        #endregion
        #region for_MIC2501_RAM
        // From here the pairs run with no gaps, eight bytes apart, up to B_DAC_3 at 0x8C.
        DeviceParameterMemoryLocation.Add("A_RCONT", 0x68);
        DeviceParameterMemoryLocation.Add("B_RCONT", 0x6C);


        DeviceParameterMemoryLocation.Add("A_BAT", 0x70);
        DeviceParameterMemoryLocation.Add("B_BAT", 0x74);


        DeviceParameterMemoryLocation.Add("A_CHARGING", 0x78);
        DeviceParameterMemoryLocation.Add("B_CHARGING", 0x7C);

        DeviceParameterMemoryLocation.Add("A_DAC_2", 0x80);
        DeviceParameterMemoryLocation.Add("B_DAC_2", 0x84);

        DeviceParameterMemoryLocation.Add("A_DAC_3", 0x88);
        DeviceParameterMemoryLocation.Add("B_DAC_3", 0x8C);
        #endregion
    }

    /// <summary>
    ///     Список имен приборов, в память которых можно что-то записать<br />
    ///     Для этого сначала надо его перечислить здесь, затем добавить в мастер создания прибора
    /// </summary>
    public List<string> MeterDeviceNames =>
        Communication.Eeprom.Families.MICRSX.MICRSXConsts.MicRsXMeterDeviceNames.ToList();
}
