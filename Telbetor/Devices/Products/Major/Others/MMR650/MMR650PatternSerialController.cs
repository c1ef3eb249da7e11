/*
 * Sets up the EEPROM parameter map shared by every MMR650 family serial controller. The abstract
 * class closes the generic MMR650SerialController over the MMR650 serial communication and frame
 * builder types, and its constructor fills DeviceParameterMemoryLocation with 60 names at
 * addresses 512 to 748. Derived controllers rely on C# running this constructor before their own,
 * so they can append further names; the MMR6500 and MMR6700 controllers continue at 752.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650;

namespace Telbetor.Devices.Products.Major.Others.MMR650;

/// <summary>
/// Fixes the communication and frame builder type arguments, so derived controllers need no type
/// arguments of their own.
/// </summary>
public abstract class MMR650PatternSerialController : MMR650SerialController<MMR650SerialPortCommunication<MMR650FrameBuilder>, MMR650FrameBuilder>
{
    /// <summary>
    /// Every name has an A and a B entry, and each address is 4 above the one before, so the k-th
    /// entry counting from zero sits at 512 + 4k.
    /// </summary>
    public MMR650PatternSerialController()
    {
        #region Dodanie parametrów

        #region MMR650 parametry

        // Forward R_0 to R_4 pairs take 512 to 548; for instance R_2_FRW_A is entry 4, at 512 + 16
        // = 528.
        DeviceParameterMemoryLocation.Add("R_0_FRW_A", (ushort)512);
        DeviceParameterMemoryLocation.Add("R_0_FRW_B", (ushort)516);
        DeviceParameterMemoryLocation.Add("R_1_FRW_A", (ushort)520);
        DeviceParameterMemoryLocation.Add("R_1_FRW_B", (ushort)524);
        DeviceParameterMemoryLocation.Add("R_2_FRW_A", (ushort)528);
        DeviceParameterMemoryLocation.Add("R_2_FRW_B", (ushort)532);
        DeviceParameterMemoryLocation.Add("R_3_FRW_A", (ushort)536);
        DeviceParameterMemoryLocation.Add("R_3_FRW_B", (ushort)540);
        DeviceParameterMemoryLocation.Add("R_4_FRW_A", (ushort)544);
        DeviceParameterMemoryLocation.Add("R_4_FRW_B", (ushort)548);
        // PGA_I0 to PGA_I3 pairs follow at 552 to 580.
        DeviceParameterMemoryLocation.Add("PGA_I0_FRW_A", (ushort)552);
        DeviceParameterMemoryLocation.Add("PGA_I0_FRW_B", (ushort)556);
        DeviceParameterMemoryLocation.Add("PGA_I1_FRW_A", (ushort)560);
        DeviceParameterMemoryLocation.Add("PGA_I1_FRW_B", (ushort)564);
        DeviceParameterMemoryLocation.Add("PGA_I2_FRW_A", (ushort)568);
        DeviceParameterMemoryLocation.Add("PGA_I2_FRW_B", (ushort)572);
        DeviceParameterMemoryLocation.Add("PGA_I3_FRW_A", (ushort)576);
        DeviceParameterMemoryLocation.Add("PGA_I3_FRW_B", (ushort)580);
        // The fractional and unity PGA gain pairs end the forward block at 612; higher gains are
        // added by the MMR6500 and MMR6700 controllers starting at 816.
        DeviceParameterMemoryLocation.Add("PGA_GAIN_0_125_FRW_A", (ushort)584);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_0_125_FRW_B", (ushort)588);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_0_25_FRW_A", (ushort)592);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_0_25_FRW_B", (ushort)596);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_0_5_FRW_A", (ushort)600);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_0_5_FRW_B", (ushort)604);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_1_FRW_A", (ushort)608);
        DeviceParameterMemoryLocation.Add("PGA_GAIN_1_FRW_B", (ushort)612);

        // Reverse R_0 to R_4 pairs repeat the forward resistor layout right after it, from 616 to
        // 652.
        DeviceParameterMemoryLocation.Add("R_0_REV_A", (ushort)616);
        DeviceParameterMemoryLocation.Add("R_0_REV_B", (ushort)620);
        DeviceParameterMemoryLocation.Add("R_1_REV_A", (ushort)624);
        DeviceParameterMemoryLocation.Add("R_1_REV_B", (ushort)628);
        DeviceParameterMemoryLocation.Add("R_2_REV_A", (ushort)632);
        DeviceParameterMemoryLocation.Add("R_2_REV_B", (ushort)636);
        DeviceParameterMemoryLocation.Add("R_3_REV_A", (ushort)640);
        DeviceParameterMemoryLocation.Add("R_3_REV_B", (ushort)644);
        DeviceParameterMemoryLocation.Add("R_4_REV_A", (ushort)648);
        DeviceParameterMemoryLocation.Add("R_4_REV_B", (ushort)652);

        // ZAP, U_U2_U1 and U_I2_I1 groups fill 656 to 732, the two U groups with four indexed
        // pairs each.
        DeviceParameterMemoryLocation.Add("ZAP_1_A", (ushort)656);
        DeviceParameterMemoryLocation.Add("ZAP_1_B", (ushort)660);
        DeviceParameterMemoryLocation.Add("ZAP_2_A", (ushort)664);
        DeviceParameterMemoryLocation.Add("ZAP_2_B", (ushort)668);
        DeviceParameterMemoryLocation.Add("U_U2_U1_0_A", (ushort)672);
        DeviceParameterMemoryLocation.Add("U_U2_U1_0_B", (ushort)676);
        DeviceParameterMemoryLocation.Add("U_U2_U1_1_A", (ushort)680);
        DeviceParameterMemoryLocation.Add("U_U2_U1_1_B", (ushort)684);
        DeviceParameterMemoryLocation.Add("U_U2_U1_2_A", (ushort)688);
        DeviceParameterMemoryLocation.Add("U_U2_U1_2_B", (ushort)692);
        DeviceParameterMemoryLocation.Add("U_U2_U1_3_A", (ushort)696);
        DeviceParameterMemoryLocation.Add("U_U2_U1_3_B", (ushort)700);
        DeviceParameterMemoryLocation.Add("U_I2_I1_0_A", (ushort)704);
        DeviceParameterMemoryLocation.Add("U_I2_I1_0_B", (ushort)708);
        DeviceParameterMemoryLocation.Add("U_I2_I1_1_A", (ushort)712);
        DeviceParameterMemoryLocation.Add("U_I2_I1_1_B", (ushort)716);
        DeviceParameterMemoryLocation.Add("U_I2_I1_2_A", (ushort)720);
        DeviceParameterMemoryLocation.Add("U_I2_I1_2_B", (ushort)724);
        DeviceParameterMemoryLocation.Add("U_I2_I1_3_A", (ushort)728);
        DeviceParameterMemoryLocation.Add("U_I2_I1_3_B", (ushort)732);
        // The ADC10 pairs close the base map at 748; one step on, 752, is where the MMR6500 and
        // MMR6700 controllers begin.
        DeviceParameterMemoryLocation.Add("ADC10_VBAT_A", (ushort)736);
        DeviceParameterMemoryLocation.Add("ADC10_VBAT_B", (ushort)740);
        DeviceParameterMemoryLocation.Add("ADC10_DIODE_A", (ushort)744);
        DeviceParameterMemoryLocation.Add("ADC10_DIODE_B", (ushort)748);

        #endregion

        #endregion
    }
}
