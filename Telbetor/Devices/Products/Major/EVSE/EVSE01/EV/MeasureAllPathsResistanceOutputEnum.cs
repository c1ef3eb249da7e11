/*
 * Names thirty outputs, three for each relay R1 to R10, numbered implicitly from 0. Each relay's
 * first entry therefore sits at three times its relay number minus three, so R2_PE_N is 3.
 */
namespace Telbetor.Devices.Products.Major.EVSE.EVSE01.EV;
public enum MeasureAllPathsResistanceOutputEnum
{
    R1_PE_N,
    R1_X_PE,
    R1_N_L,
    R2_PE_N,
    R2_X_PE,
    R2_L1_L,
    R3_N_N,
    R3_PE_PE,
    R3_L1_L,
    R4_N_N,
    R4_PE_PE,
    R4_L2_L,
    R5_N_N,
    R5_PE_PE,
    R5_L3_L,
    R6_L1_N,
    R6_X_PE,
    R6_L2_L,
    R7_L1_N,
    R7_X_PE,
    R7_L3_L,
    R8_L2_N,
    R8_X_PE,
    R8_L3_L,
    R9_PE_N,
    R9_X_PE,
    R9_L2_L,
    R10_PE_N,
    R10_X_PE,
    R10_L3_L
}
