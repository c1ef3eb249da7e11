/*
 * Builds the table from parameter names to offsets that the MIC2510 and MIC2505 controllers share.
 * Subclass constructors run after this one and then add their own names. Entries use 4-byte slots
 * in A/B pairs, covering offsets 16 to 124 here.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2510;

namespace Telbetor.Devices.Products.Major.MIC.MIC2510;

/// <summary>
/// Базовый класс для контроллера MIC2510 и его производной
/// </summary>
public class MIC2510PatternSerialController : MIC2510SerialController<MIC2510SerialPortCommunication<MIC2510FrameBuilder>,
    MIC2510FrameBuilder>
{
    /// <summary>
    /// Это контроллер MIC2510 и его производных.
    /// </summary>
    public MIC2510PatternSerialController()
    {
        // Offsets 0 to 12 are left free here. MIC2510SerialController puts its VOLT_0 and VOLT_1
        // pairs there, while MIC2505SerialController leaves them unset.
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
        // Insertion order is not offset order: the battery and charger pairs at 96 to 108 are
        // added before WHEEL at 88/92, so reading the entries in insertion order does not give
        // ascending offsets.
        DeviceParameterMemoryLocation.Add("CAL_BAT_A", 96);
        DeviceParameterMemoryLocation.Add("CAL_BAT_B", 100);
        DeviceParameterMemoryLocation.Add("CAL_CHARG_A", 104);
        DeviceParameterMemoryLocation.Add("CAL_CHARG_B", 108);
        DeviceParameterMemoryLocation.Add("WHEEL_A", 88);
        DeviceParameterMemoryLocation.Add("WHEEL_B", 92);
        // TEMP and CHARG_I continue at 112 to 124, and MIC2510SerialController carries on from
        // 128.
        DeviceParameterMemoryLocation.Add("TEMP_A", 112);
        DeviceParameterMemoryLocation.Add("TEMP_B", 116);
        DeviceParameterMemoryLocation.Add("CHARG_I_A", 120);
        DeviceParameterMemoryLocation.Add("CHARG_I_B", 124);
    }
}
