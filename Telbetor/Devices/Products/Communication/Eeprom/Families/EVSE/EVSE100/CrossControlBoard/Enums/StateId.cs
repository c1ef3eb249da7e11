/*
 * Numbered implicitly from 0 in declaration order, so inserting a member shifts every later value.
 * Each mains line has red, green and yellow entries, while input and output LEDs have one entry
 * per line.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;

public enum StateId
{
    IS_LED_MAINS_L1,
    IS_LED_MAINS_L2,
    IS_LED_MAINS_L3,
    IS_LED_MAINS_N,
    IS_LED_MAINS_F_L1,
    IS_LED_MAINS_F_L2,
    IS_LED_MAINS_F_L3,
    IS_LED_MAINS_F_N,
    IS_LED_OUT_L1,
    IS_LED_OUT_L2,
    IS_LED_OUT_L3,
    IS_LED_OUT_N,
    IS_VLOC,
    IS_VL1OC,
    IS_VL2OC,
    IS_VL3OC,
    IS_FAULT,
    PCA_LED_RESET,
    PCA_RELAY_RESET,
    MUX_SWB_A,
    MUX_SWB_B,
    LED_MAINS_L1_R,
    LED_MAINS_L1_G,
    LED_MAINS_L1_Y,
    LED_MAINS_L2_R,
    LED_MAINS_L2_G,
    LED_MAINS_L2_Y,
    LED_MAINS_L3_R,
    LED_MAINS_L3_G,
    LED_MAINS_L3_Y,
    LED_MAINS_N_R,
    LED_MAINS_N_G,
    LED_MAINS_N_Y,

    LED_IN_L1,
    LED_IN_L2,
    LED_IN_L3,
    LED_IN_N,
    LED_OUT_L1,
    LED_OUT_L2,
    LED_OUT_L3,
    LED_OUT_N
}
