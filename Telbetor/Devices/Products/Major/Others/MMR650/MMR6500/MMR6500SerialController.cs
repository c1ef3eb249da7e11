/*
 * Extends the MMR650 family serial controller with the additional parameter addresses the MMR6500
 * needs. The base constructor runs first and adds 60 names at 512 to 748, then this constructor
 * appends 56 more at 752 to 972, so the map holds 116 names covering 512 up to 975 with no gaps.
 * Every address steps by 4 from the previous one, and each name has an A and a B entry.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Others.MMR650.MMR6500;

[ComponentDataStoragePlace("MMR6500SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AfterDeviceRecognized)]
[ComponentDescription("CID_MMR6500SerialController")]
public class MMR6500SerialController : MMR650PatternSerialController
{
    /// <summary>
    /// None of the names added here repeats a name from the base constructor, and the addresses
    /// start exactly one step after the base's last entry at 748.
    /// </summary>
    public MMR6500SerialController()
    {
        #region Dodanie parametrów

        #region MMR650 parametry

        #region Podstawowe

        // Forward R_5 to R_8 pairs take 752 to 780; for example R_7_FRW_A is the fifth entry of
        // this block, so 752 + 4 × 4 = 768.
        DeviceParameterMemoryLocation.Add("R_5_FRW_A", (ushort)752);
        DeviceParameterMemoryLocation.Add("R_5_FRW_B", (ushort)756);
        DeviceParameterMemoryLocation.Add("R_6_FRW_A", (ushort)760);
        DeviceParameterMemoryLocation.Add("R_6_FRW_B", (ushort)764);
        DeviceParameterMemoryLocation.Add("R_7_FRW_A", (ushort)768);
        DeviceParameterMemoryLocation.Add("R_7_FRW_B", (ushort)772);
        DeviceParameterMemoryLocation.Add("R_8_FRW_A", (ushort)776);
        DeviceParameterMemoryLocation.Add("R_8_FRW_B", (ushort)780);

        // Reverse entries mirror the forward block directly after it, starting at 784 = 780 + 4.
        DeviceParameterMemoryLocation.Add("R_5_REV_A", (ushort)784);
        DeviceParameterMemoryLocation.Add("R_5_REV_B", (ushort)788);
        DeviceParameterMemoryLocation.Add("R_6_REV_A", (ushort)792);
        DeviceParameterMemoryLocation.Add("R_6_REV_B", (ushort)796);
        DeviceParameterMemoryLocation.Add("R_7_REV_A", (ushort)800);
        DeviceParameterMemoryLocation.Add("R_7_REV_B", (ushort)804);
        DeviceParameterMemoryLocation.Add("R_8_REV_A", (ushort)808);
        DeviceParameterMemoryLocation.Add("R_8_REV_B", (ushort)812);
        // PGA_GAIN_2 through PGA_GAIN_128 double at each step, giving seven pairs from 816 to 868;
        // they continue the base class's PGA_GAIN_0_125 to PGA_GAIN_1 series.
        DeviceParameterMemoryLocation.Add("PGA_GAIN_2_A", (ushort)816);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_2_B", (ushort)820);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_4_A", (ushort)824);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_4_B", (ushort)828);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_8_A", (ushort)832);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_8_B", (ushort)836);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_16_A", (ushort)840);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_16_B", (ushort)844);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_32_A", (ushort)848);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_32_B", (ushort)852);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_64_A", (ushort)856);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_64_B", (ushort)860);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_128_A", (ushort)864);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_128_B", (ushort)868);
        // CLAMP, CURRENT and VOLTAGE pairs fill 872 to 940 in the same 4-step layout.
        DeviceParameterMemoryLocation.Add("CLAMP_FRW_A", (ushort)872);
        DeviceParameterMemoryLocation.Add("CLAMP_FRW_B", (ushort)876);
        DeviceParameterMemoryLocation.Add("CLAMP_REV_A", (ushort)880);
        DeviceParameterMemoryLocation.Add("CLAMP_REV_B", (ushort)884);
        DeviceParameterMemoryLocation.Add("CURRENT_FRW_Ix1REF_Ux8_A", (ushort)888);
        DeviceParameterMemoryLocation.Add("CURRENT_FRW_Ix1REF_Ux8_B", (ushort)892);
        DeviceParameterMemoryLocation.Add("CURRENT_REV_Ix1REF_Ux8_A", (ushort)896);
        DeviceParameterMemoryLocation.Add("CURRENT_REV_Ix1REF_Ux8_B", (ushort)900);
        // Five voltage gain pairs, from Ux0_125 to Ux64, run 904 to 940.
        DeviceParameterMemoryLocation.Add("VOLTAGE_Ix1REF_Ux0_125_A", (ushort)904);
        DeviceParameterMemoryLocation.Add("VOLTAGE_Ix1REF_Ux0_125_B", (ushort)908);
        DeviceParameterMemoryLocation.Add("VOLTAGE_Ix1REF_Ux0_25_A", (ushort)912);
        DeviceParameterMemoryLocation.Add("VOLTAGE_Ix1REF_Ux0_25_B", (ushort)916);
        DeviceParameterMemoryLocation.Add("VOLTAGE_Ix1REF_Ux0_5_A", (ushort)920);
        DeviceParameterMemoryLocation.Add("VOLTAGE_Ix1REF_Ux0_5_B", (ushort)924);
        DeviceParameterMemoryLocation.Add("VOLTAGE_Ix1REF_Ux4_A", (ushort)928);
        DeviceParameterMemoryLocation.Add("VOLTAGE_Ix1REF_Ux4_B", (ushort)932);
        DeviceParameterMemoryLocation.Add("VOLTAGE_Ix1REF_Ux64_A", (ushort)936);
        DeviceParameterMemoryLocation.Add("VOLTAGE_Ix1REF_Ux64_B", (ushort)940);

        // R_4_x8 and R_4_x128 pairs are separate from the base's plain R_4 entries at 544 and 648,
        // and take 944 to 972 with the reverse pairs last.
        DeviceParameterMemoryLocation.Add("R_4_x8_FRW_A", (ushort)944);
        DeviceParameterMemoryLocation.Add("R_4_x8_FRW_B", (ushort)948);
        DeviceParameterMemoryLocation.Add("R_4_x128_FRW_A", (ushort)952);
        DeviceParameterMemoryLocation.Add("R_4_x128_FRW_B", (ushort)956);

        DeviceParameterMemoryLocation.Add("R_4_x8_REV_A", (ushort)960);
        DeviceParameterMemoryLocation.Add("R_4_x8_REV_B", (ushort)964);
        DeviceParameterMemoryLocation.Add("R_4_x128_REV_A", (ushort)968);
        DeviceParameterMemoryLocation.Add("R_4_x128_REV_B", (ushort)972);

        #endregion

        #endregion

        #endregion
    }
}
