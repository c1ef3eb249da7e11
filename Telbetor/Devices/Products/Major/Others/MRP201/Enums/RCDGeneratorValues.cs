/*
 * Implicit numbering restarts twice. R0 entries take 0 to 5 and R1 entries take 10 to 15, while
 * the R1 bias entries, declared last, fill 6 to 9. All sixteen values are therefore distinct.
 */
namespace Telbetor.Devices.Products.Major.Others.MRP201.Enums;
public enum RCDGeneratorValues
{
    RCD_GEN_R0_NO_DC_First,
    RCD_GEN_R0_NO_DC_Second,
    RCD_GEN_R0_DC_POS_First,
    RCD_GEN_R0_DC_POS_Second,
    RCD_GEN_R0_DC_NEG_First,
    RCD_GEN_R0_DC_NEG_Second,
    RCD_GEN_R1_NO_DC_First = 10,
    RCD_GEN_R1_NO_DC_Second,
    RCD_GEN_R1_DC_POS_First,
    RCD_GEN_R1_DC_POS_Second,
    RCD_GEN_R1_DC_NEG_First,
    RCD_GEN_R1_DC_NEG_Second,
    RCD_GEN_R1_BIAS_DC_POS_First = 6,
    RCD_GEN_R1_BIAS_DC_POS_Second,
    RCD_GEN_R1_BIAS_DC_NEG_First,
    RCD_GEN_R1_BIAS_DC_NEG_Second
}
