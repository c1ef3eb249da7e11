/*
 * Maps MPI502-family calibration coefficient names to device memory addresses for the shared
 * serial controller. The constructor fills DeviceParameterMemoryLocation, and both the MPI502 and
 * MZC304 controllers derive from this class with empty bodies, so they share this exact table.
 * Addresses cluster by key prefix, and most coefficients come as _A/_B pairs four bytes apart.
 */
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Interfaces;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MPI.MPI502
{
    public class MPI502PatternSerialController :
        MPI502SerialController<MPI502SerialPortCommunication<MPI502FrameBuilder>, MPI502FrameBuilder>
    {
        /// <summary>
        /// Each instance builds the table in its constructor. Entries are listed by measurement
        /// group, not by address, so check neighbouring addresses, not neighbouring lines, before
        /// adding one.
        /// </summary>
        public MPI502PatternSerialController()
        {
            #region Parameters

            // Keys prefixed COEF_PRE sit in 0x180–0x1BC; 0x1A0–0x1A4 and 0x1B0–0x1B4 are not
            // assigned in this table.
            DeviceParameterMemoryLocation.Add("COEF_PRE_AC_500_U_LN_A", 0x180);
            DeviceParameterMemoryLocation.Add("COEF_PRE_AC_500_U_LN_B", 0x184);
            DeviceParameterMemoryLocation.Add("COEF_PRE_AC_12_U_LN_A", 0x1A8);
            DeviceParameterMemoryLocation.Add("COEF_PRE_AC_12_U_LN_B", 0x1AC);
            DeviceParameterMemoryLocation.Add("COEF_PRE_DC_500_U_LN_A", 0x1B8);
            DeviceParameterMemoryLocation.Add("COEF_PRE_DC_500_U_LN_B", 0x1BC);
            DeviceParameterMemoryLocation.Add("COEF_PRE_AC_500_U_LPE_A", 0x188);
            DeviceParameterMemoryLocation.Add("COEF_PRE_AC_500_U_LPE_B", 0x18C);
            // The RCD voltage pairs are placed among the premeasurement lines but live in the RCD
            // block at 0x318–0x324.
            DeviceParameterMemoryLocation.Add("COEF_RCD_U_LPE_A", 0x318);
            DeviceParameterMemoryLocation.Add("COEF_RCD_U_LPE_B", 0x31C);
            DeviceParameterMemoryLocation.Add("COEF_PRE_AC_500_U_NPE_A", 0x190);
            DeviceParameterMemoryLocation.Add("COEF_PRE_AC_500_U_NPE_B", 0x194);
            DeviceParameterMemoryLocation.Add("COEF_RCD_U_NPE_A", 0x320);
            DeviceParameterMemoryLocation.Add("COEF_RCD_U_NPE_B", 0x324);
            DeviceParameterMemoryLocation.Add("COEF_PREMEAS_U_AC_THUMB_TACK_A", 0x198);
            DeviceParameterMemoryLocation.Add("COEF_PREMEAS_U_AC_THUMB_TACK_B", 0x19C);
            // Rzw has no COEF prefix but sits inside the loop block, between the big-Z offset at
            // 0x244 and the TZW constant at 0x24C.
            DeviceParameterMemoryLocation.Add("Rzw", 0x248);
            // Wire coefficients run upward from 0x250 in the order 1.2 m, 5 m, 10 m, 20 m, then
            // WS_01, WS_04 and WS_07 up to 0x268; the 5 m entry is written last among the lengths.
            DeviceParameterMemoryLocation.Add("COEF_LOOP_R_WIRE_1_2m", 0x250);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_R_WIRE_10m", 0x258);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_R_WIRE_20m", 0x25C);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_R_WIRE_5m", 0x254);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_R_WIRE_WS_01", 0x260);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_R_WIRE_WS_04", 0x264);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_R_WIRE_WS_07", 0x268);
            DeviceParameterMemoryLocation.Add("COEF_RCD_TA_A", 0x328);
            DeviceParameterMemoryLocation.Add("COEF_RCD_TA_B", 0x32C);
            DeviceParameterMemoryLocation.Add("COEF_RCD_LEAK_RESIST", 0x358);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_BIG_Z_MUL", 0x240);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_BIG_Z_OFFSET", 0x244);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_CONST_TZW", 0x24C);
            // Loop voltages fill 0x200–0x21C as A/B pairs, with LN, LPE, NPE and UP each taking
            // eight bytes, e.g. LPE_A at 0x208 and LPE_B at 0x20C.
            DeviceParameterMemoryLocation.Add("COEF_LOOP_U_LN_A", 0x200);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_U_LN_B", 0x204);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_U_LPE_A", 0x208);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_U_LPE_B", 0x20C);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_U_NPE_A", 0x210);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_U_NPE_B", 0x214);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_UP_A", 0x218);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_UP_B", 0x21C);
            // The RCD block spans 0x300–0x358, with 0x308–0x314 not assigned here. The Re pairs
            // step down in resistance as addresses rise, from 5000 at 0x330 to 100 at 0x350.
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R0_A", 0x300);
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R0_B", 0x304);
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_5000_A", 0x330);
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_5000_B", 0x334);
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_1660_A", 0x338);
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_1660_B", 0x33C);
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_500_A", 0x340);
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_500_B", 0x344);
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_166_A", 0x348);
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_166_B", 0x34C);
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_100_A", 0x350);
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_100_B", 0x354);
            // The 15 mA pairs interleave by resistance: LPE 20R at 0x220, LPE 2000R at 0x228, NPE
            // 20R at 0x230 and NPE 2000R at 0x238.
            DeviceParameterMemoryLocation.Add("COEF_LOOP_15mA_U_LPE_20R_A", 0x220);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_15mA_U_LPE_20R_B", 0x224);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_15mA_U_NPE_20R_A", 0x230);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_15mA_U_NPE_20R_B", 0x234);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_15mA_U_LPE_2000R_A", 0x228);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_15mA_U_LPE_2000R_B", 0x22C);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_15mA_U_NPE_2000R_A", 0x238);
            DeviceParameterMemoryLocation.Add("COEF_LOOP_15mA_U_NPE_2000R_B", 0x23C);
            // Six battery points sit at four-byte steps from EMPTY at 0x388, so 100 lands at 0x388
            // + 5 × 4 = 0x39C; the accumulator points repeat the layout from 0x3A0 to 0x3B4.
            DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_EMPTY", 0x388);
            DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_000", 0x38C);
            DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_025", 0x390);
            DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_050", 0x394);
            DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_075", 0x398);
            DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_100", 0x39C);
            DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_EMPTY", 0x3A0);
            DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_000", 0x3A4);
            DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_025", 0x3A8);
            DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_050", 0x3AC);
            DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_075", 0x3B0);
            DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_100", 0x3B4);
            // Both UGS amplifier gain names map to 0x2F0, so the two names resolve to the same
            // cell.
            DeviceParameterMemoryLocation.Add("COEF_CONST_UGS_AMP_GAIN_FS10SM16A", 0x2F0);
            DeviceParameterMemoryLocation.Add("COEF_CONST_UGS_AMP_GAIN_FQA11N90C", 0x2F0);
            // The two R91 drop values at 0x2D8/0x2DC are single entries, not A/B pairs.
            DeviceParameterMemoryLocation.Add("COEF_RBEEP_R91_DROP_V", 0x2D8);
            DeviceParameterMemoryLocation.Add("COEF_RCONT_R91_DROP_V", 0x2DC);
            // The battery A/B pair at 0x380/0x384 comes just before the battery points at 0x388.
            DeviceParameterMemoryLocation.Add("COEF_BATTERY_A", 0x380);
            DeviceParameterMemoryLocation.Add("COEF_BATTERY_B", 0x384);
            DeviceParameterMemoryLocation.Add("COEF_RBEEP_UGS_A", 0x2E0);
            DeviceParameterMemoryLocation.Add("COEF_RBEEP_UGS_B", 0x2E4);
            DeviceParameterMemoryLocation.Add("COEF_RCONT_UGS_A", 0x2E8);
            DeviceParameterMemoryLocation.Add("COEF_RCONT_UGS_B", 0x2EC);
            DeviceParameterMemoryLocation.Add("COEF_RBEEP_U_A", 0x290);
            DeviceParameterMemoryLocation.Add("COEF_RBEEP_U_B", 0x294);
            DeviceParameterMemoryLocation.Add("COEF_RBEEP_I_A", 0x298);
            DeviceParameterMemoryLocation.Add("COEF_RBEEP_I_B", 0x29C);
            DeviceParameterMemoryLocation.Add("COEF_RBEEP_R_A", 0x2A0);
            DeviceParameterMemoryLocation.Add("COEF_RBEEP_R_B", 0x2A4);
            // Continuity addresses are forward U 0x2A8, forward I 0x2B0, backward R 0x2B8,
            // backward U 0x2C0 and forward R 0x2D0; 0x2C8–0x2CC are not assigned here.
            DeviceParameterMemoryLocation.Add("COEF_RCONT_FORWARD_U_A", 0x2A8);
            DeviceParameterMemoryLocation.Add("COEF_RCONT_FORWARD_U_B", 0x2AC);
            DeviceParameterMemoryLocation.Add("COEF_RCONT_FORWARD_I_A", 0x2B0);
            DeviceParameterMemoryLocation.Add("COEF_RCONT_FORWARD_I_B", 0x2B4);
            DeviceParameterMemoryLocation.Add("COEF_RCONT_BACKWARD_U_A", 0x2C0);
            DeviceParameterMemoryLocation.Add("COEF_RCONT_BACKWARD_U_B", 0x2C4);
            DeviceParameterMemoryLocation.Add("COEF_RCONT_FORWARD_R_A", 0x2D0);
            DeviceParameterMemoryLocation.Add("COEF_RCONT_FORWARD_R_B", 0x2D4);
            DeviceParameterMemoryLocation.Add("COEF_RCONT_BACKWARD_R_A", 0x2B8);
            DeviceParameterMemoryLocation.Add("COEF_RCONT_BACKWARD_R_B", 0x2BC);
            // The default indicator at 0x108 lies apart from every coefficient block, below 0x180.
            DeviceParameterMemoryLocation.Add("COEF_DEFAULT_INDICATOR", 0x108);

            #endregion
        }
    }
}
