/*
 * Offsets of A and B coefficient pairs for the VOLT, CURR, RCONT, RX, ISC, ICLAMP, BAT and DAC
 * ranges, plus a fixed LASTCALIBRATION entry.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Enums
{
    public enum Coefficients
    {
        A_VOLT_0,
        /// <summary>
        /// Each member is 4 above the one before it, so A_VOLT_1 is 8, A_CURR_0 is 32 and B_DAC_1
        /// is 116; inserting a pair moves every later offset by 8.
        /// </summary>
        B_VOLT_0 = A_VOLT_0 + 4,
        A_VOLT_1 = B_VOLT_0 + 4,
        B_VOLT_1 = A_VOLT_1 + 4,
        A_VOLT_2 = B_VOLT_1 + 4,
        B_VOLT_2 = A_VOLT_2 + 4,
        A_VOLT_3 = B_VOLT_2 + 4,
        B_VOLT_3 = A_VOLT_3 + 4,
        A_CURR_0 = B_VOLT_3 + 4,
        B_CURR_0 = A_CURR_0 + 4,
        A_CURR_1 = B_CURR_0 + 4,
        B_CURR_1 = A_CURR_1 + 4,
        A_CURR_2 = B_CURR_1 + 4,
        B_CURR_2 = A_CURR_2 + 4,
        A_CURR_3 = B_CURR_2 + 4,
        B_CURR_3 = A_CURR_3 + 4,
        A_RCONT = B_CURR_3 + 4,
        B_RCONT = A_RCONT + 4,
        A_RX = B_RCONT + 4,
        B_RX = A_RX + 4,
        A_ISC = B_RX + 4,
        B_ISC = A_ISC + 4,
        A_ICLAMP = B_ISC + 4,
        B_ICLAMP = A_ICLAMP + 4,
        A_BAT = B_ICLAMP + 4,
        B_BAT = A_BAT + 4,
        A_DAC_0 = B_BAT + 4,
        B_DAC_0 = A_DAC_0 + 4,
        A_DAC_1 = B_DAC_0 + 4,
        B_DAC_1 = A_DAC_1 + 4,
        /// <summary>
        /// Fixed at 0x7E, which is 126, rather than following the 4-step chain; that chain would
        /// put the next entry at 120, so 120 to 125 have no name.
        /// </summary>
        LASTCALIBRATION = 0x7e
    }
}
