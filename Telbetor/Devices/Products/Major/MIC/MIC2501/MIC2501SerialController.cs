/*
 * Builds the MIC2501 controller's table that maps parameter names to byte offsets in device
 * memory, filled once in the constructor. Names come in A_/B_ pairs on consecutive 4-byte slots,
 * from offset 0 up to 124, so the last slot ends at byte 128.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MIC2501;

[ComponentDataStoragePlace(nameof(MIC2501SerialController))]
[ComponentDescription("CID_MIC2501SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Short)]
public class MIC2501SerialController : MIC2501SerialController<MIC2501SerialPortCommunication<MIC2501FrameBuilder>,
    MIC2501FrameBuilder>
{
    /// <summary>
    /// Entries are added in ascending offset order, and a new entry needs its own name and a free
    /// 4-byte slot.
    /// </summary>
    public MIC2501SerialController()
    {
        DeviceParameterMemoryLocation.Add("A_VOLT_0_DC", 0);
        DeviceParameterMemoryLocation.Add("B_VOLT_0_DC", 4);
        DeviceParameterMemoryLocation.Add("A_VOLT_1_DC", 8);
        DeviceParameterMemoryLocation.Add("B_VOLT_1_DC", 12);
        DeviceParameterMemoryLocation.Add("A_VOLT_2_DC", 16);
        DeviceParameterMemoryLocation.Add("B_VOLT_2_DC", 20);
        DeviceParameterMemoryLocation.Add("A_VOLT_3_DC", 24);
        DeviceParameterMemoryLocation.Add("B_VOLT_3_DC", 28);
        DeviceParameterMemoryLocation.Add("A_CURR_0_DC", 32);
        DeviceParameterMemoryLocation.Add("B_CURR_0_DC", 36);
        DeviceParameterMemoryLocation.Add("A_CURR_1_DC", 40);
        DeviceParameterMemoryLocation.Add("B_CURR_1_DC", 44);
        DeviceParameterMemoryLocation.Add("A_CURR_2_DC", 48);
        DeviceParameterMemoryLocation.Add("B_CURR_2_DC", 52);
        DeviceParameterMemoryLocation.Add("A_CURR_3_DC", 56);
        DeviceParameterMemoryLocation.Add("B_CURR_3_DC", 60);
        DeviceParameterMemoryLocation.Add("A_CURR_4_DC", 64);
        DeviceParameterMemoryLocation.Add("B_CURR_4_DC", 68);
        DeviceParameterMemoryLocation.Add("A_CURR_5_DC", 72);
        DeviceParameterMemoryLocation.Add("B_CURR_5_DC", 76);
        DeviceParameterMemoryLocation.Add("A_CURR_6_DC", 80);
        DeviceParameterMemoryLocation.Add("B_CURR_6_DC", 84);
        // Offsets 88 and 92 are skipped: the list jumps from CURR_6 at 84 to CURR_8 at 96, and
        // there is no CURR_7 entry.
        DeviceParameterMemoryLocation.Add("A_CURR_8_DC", 96);
        DeviceParameterMemoryLocation.Add("B_CURR_8_DC", 100);
        // From here the offsets continue every 4 bytes without gaps: RCONT at 104/108, BAT at
        // 112/116 and CHARGING at 120/124.
        DeviceParameterMemoryLocation.Add("A_RCONT", 104);
        DeviceParameterMemoryLocation.Add("B_RCONT", 108);
        DeviceParameterMemoryLocation.Add("A_BAT", 112);
        DeviceParameterMemoryLocation.Add("B_BAT", 116);
        DeviceParameterMemoryLocation.Add("A_CHARGING", 120);
        DeviceParameterMemoryLocation.Add("B_CHARGING", 124);
    }
}
