/*
 * Pairs each named device parameter with a one-byte hexadecimal value for an MPI520 serial
 * controller, by filling an inherited collection inside the constructor. The class adds no
 * behavior of its own. It closes the generic controller base over a serial port communication type
 * and a frame builder. The base constructor runs before this table is filled, and the table is
 * filled once per controller instance. Each name appears once, but values repeat: sibling names
 * ending in _A, _B and sometimes _C share one value, and the values climb without gaps from 0x00
 * to 0x85.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.FS.Families.MPI520;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MPI.MPI520
{
    /// <summary>
    /// The three attributes carry a description key, a storage place name and the LongTime open
    /// access setting. Nothing in this class reads them, so any effect comes from whatever code
    /// inspects the type.
    /// </summary>
    [ComponentDescription("CID_MPI520SerialController")]
    [ComponentDataStoragePlace("MPI520SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.LongTime)]
    public class MPI520SerialController: MPI520SerialController<MPI520SerialPortCommunication<MPI520FrameBuilder>, MPI520FrameBuilder>
    {
        /// <summary>
        /// The constructor only fills the inherited table. Each Add pairs a parameter name with a
        /// hexadecimal value, and the calls run in ascending value order, which makes a gap or a
        /// repeated value easy to spot when an entry is inserted. The next unused value after this
        /// table is 0x86.
        /// </summary>
        public MPI520SerialController()
        {
            // The _A and _B halves of a coefficient are registered at the same value, so a lookup
            // by either name gives 0x00 here. Pairs keep this pattern through the table, and the
            // value, not the suffix, separates one coefficient from the next.
            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_LN_R0_A", 0x00);
            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_LN_R0_B", 0x00);

            // Range indices step the value by one: COEF_PRE_U_AC_LN_R0 sits at 0x00 and R1 at
            // 0x01, and the next group, LPE, starts at 0x02.
            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_LN_R1_A", 0x01);
            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_LN_R1_B", 0x01);

            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_LPE_R0_A", 0x02);
            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_LPE_R0_B", 0x02);

            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_LPE_R1_A", 0x03);
            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_LPE_R1_B", 0x03);

            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_NPE_R0_A", 0x04);
            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_NPE_R0_B", 0x04);

            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_NPE_R1_A", 0x05);
            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_NPE_R1_B", 0x05);

            // The PRE groups run in the order LN, LPE, NPE, each with R0 and R1, first for AC
            // (0x00 to 0x05) and then for DC (0x06 to 0x0B). A DC name therefore lands six above
            // its AC twin; for example, COEF_PRE_U_DC_LPE_R1 is 0x09 against 0x03 for AC.
            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_LN_R0_A", 0x06);
            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_LN_R0_B", 0x06);

            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_LN_R1_A", 0x07);
            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_LN_R1_B", 0x07);

            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_LPE_R0_A", 0x08);
            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_LPE_R0_B", 0x08);

            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_LPE_R1_A", 0x09);
            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_LPE_R1_B", 0x09);

            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_NPE_R0_A", 0x0A);
            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_NPE_R0_B", 0x0A);

            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_NPE_R1_A", 0x0B);
            this.DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_NPE_R1_B", 0x0B);

            this.DeviceParameterMemoryLocation.Add("COEF_RBEEP_U_FORWARD_R0_A", 0x0C);
            this.DeviceParameterMemoryLocation.Add("COEF_RBEEP_U_FORWARD_R0_B", 0x0C);

            this.DeviceParameterMemoryLocation.Add("COEF_RBEEP_U_FORWARD_R1_A", 0x0D);
            this.DeviceParameterMemoryLocation.Add("COEF_RBEEP_U_FORWARD_R1_B", 0x0D);

            this.DeviceParameterMemoryLocation.Add("COEF_RBEEP_I_FORWARD_R0_A", 0x0E);
            this.DeviceParameterMemoryLocation.Add("COEF_RBEEP_I_FORWARD_R0_B", 0x0E);

            this.DeviceParameterMemoryLocation.Add("COEF_RBEEP_R_FORWARD_R0_A", 0x0F);
            this.DeviceParameterMemoryLocation.Add("COEF_RBEEP_R_FORWARD_R0_B", 0x0F);

            // RCONT repeats the U, U, I, R layout twice, FORWARD at 0x10 to 0x13 and REVERSED at
            // 0x14 to 0x17. Each REVERSED name sits four above its FORWARD counterpart, as with
            // COEF_RCONT_I_REVERSED_R0 at 0x16 versus 0x12.
            this.DeviceParameterMemoryLocation.Add("COEF_RCONT_U_FORWARD_R0_A", 0x10);
            this.DeviceParameterMemoryLocation.Add("COEF_RCONT_U_FORWARD_R0_B", 0x10);

            this.DeviceParameterMemoryLocation.Add("COEF_RCONT_U_FORWARD_R1_A", 0x11);
            this.DeviceParameterMemoryLocation.Add("COEF_RCONT_U_FORWARD_R1_B", 0x11);

            this.DeviceParameterMemoryLocation.Add("COEF_RCONT_I_FORWARD_R0_A", 0x12);
            this.DeviceParameterMemoryLocation.Add("COEF_RCONT_I_FORWARD_R0_B", 0x12);

            this.DeviceParameterMemoryLocation.Add("COEF_RCONT_R_FORWARD_R0_A", 0x13);
            this.DeviceParameterMemoryLocation.Add("COEF_RCONT_R_FORWARD_R0_B", 0x13);

            this.DeviceParameterMemoryLocation.Add("COEF_RCONT_U_REVERSED_R0_A", 0x14);
            this.DeviceParameterMemoryLocation.Add("COEF_RCONT_U_REVERSED_R0_B", 0x14);

            this.DeviceParameterMemoryLocation.Add("COEF_RCONT_U_REVERSED_R1_A", 0x15);
            this.DeviceParameterMemoryLocation.Add("COEF_RCONT_U_REVERSED_R1_B", 0x15);

            this.DeviceParameterMemoryLocation.Add("COEF_RCONT_I_REVERSED_R0_A", 0x16);
            this.DeviceParameterMemoryLocation.Add("COEF_RCONT_I_REVERSED_R0_B", 0x16);

            this.DeviceParameterMemoryLocation.Add("COEF_RCONT_R_REVERSED_R0_A", 0x17);
            this.DeviceParameterMemoryLocation.Add("COEF_RCONT_R_REVERSED_R0_B", 0x17);

            // The RE voltage block has four ranges per frequency and mode, laid out as 50HZ NORM
            // (0x18 to 0x1B), 50HZ EXT (0x1C to 0x1F), 60HZ NORM (0x20 to 0x23) and 60HZ EXT (0x24
            // to 0x27). A 60HZ name is eight above its 50HZ twin, so COEF_RE_U_60HZ_NORM_R2 at
            // 0x22 matches 0x1A for 50HZ.
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_NORM_R0_A", 0x18);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_NORM_R0_B", 0x18);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_NORM_R1_A", 0x19);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_NORM_R1_B", 0x19);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_NORM_R2_A", 0x1A);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_NORM_R2_B", 0x1A);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_NORM_R3_A", 0x1B);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_NORM_R3_B", 0x1B);

            // EXT ranges carry a third member, _C, on the same value as _A and _B. So
            // COEF_RE_U_50HZ_EXT_R2_A, _B and _C all resolve to 0x1E, and a lookup keyed by value
            // will find three names for that slot.
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_EXT_R0_A", 0x1C);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_EXT_R0_B", 0x1C);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_EXT_R0_C", 0x1C);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_EXT_R1_A", 0x1D);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_EXT_R1_B", 0x1D);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_EXT_R1_C", 0x1D);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_EXT_R2_A", 0x1E);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_EXT_R2_B", 0x1E);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_EXT_R2_C", 0x1E);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_EXT_R3_A", 0x1F);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_EXT_R3_B", 0x1F);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_EXT_R3_C", 0x1F);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_NORM_R0_A", 0x20);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_NORM_R0_B", 0x20);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_NORM_R1_A", 0x21);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_NORM_R1_B", 0x21);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_NORM_R2_A", 0x22);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_NORM_R2_B", 0x22);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_NORM_R3_A", 0x23);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_NORM_R3_B", 0x23);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_EXT_R0_A", 0x24);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_EXT_R0_B", 0x24);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_EXT_R0_C", 0x24);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_EXT_R1_A", 0x25);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_EXT_R1_B", 0x25);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_EXT_R1_C", 0x25);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_EXT_R2_A", 0x26);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_EXT_R2_B", 0x26);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_EXT_R2_C", 0x26);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_EXT_R3_A", 0x27);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_EXT_R3_B", 0x27);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_EXT_R3_C", 0x27);

            // Current RE coefficients exist only in NORM form, four ranges per frequency: 50HZ at
            // 0x28 to 0x2B and 60HZ at 0x2C to 0x2F. Here the 60HZ twin is four above its 50HZ
            // name, not eight as in the voltage block.
            this.DeviceParameterMemoryLocation.Add("COEF_RE_I_50HZ_NORM_R0_A", 0x28);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_I_50HZ_NORM_R0_B", 0x28);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_I_50HZ_NORM_R1_A", 0x29);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_I_50HZ_NORM_R1_B", 0x29);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_I_50HZ_NORM_R2_A", 0x2A);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_I_50HZ_NORM_R2_B", 0x2A);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_I_50HZ_NORM_R3_A", 0x2B);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_I_50HZ_NORM_R3_B", 0x2B);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_I_60HZ_NORM_R0_A", 0x2C);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_I_60HZ_NORM_R0_B", 0x2C);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_I_60HZ_NORM_R1_A", 0x2D);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_I_60HZ_NORM_R1_B", 0x2D);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_I_60HZ_NORM_R2_A", 0x2E);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_I_60HZ_NORM_R2_B", 0x2E);

            this.DeviceParameterMemoryLocation.Add("COEF_RE_I_60HZ_NORM_R3_A", 0x2F);
            this.DeviceParameterMemoryLocation.Add("COEF_RE_I_60HZ_NORM_R3_B", 0x2F);

            // COEF_THUMB_TACK stands alone as a pair at 0x30, between the RE and RCD blocks.
            this.DeviceParameterMemoryLocation.Add("COEF_THUMB_TACK_A", 0x30);
            this.DeviceParameterMemoryLocation.Add("COEF_THUMB_TACK_B", 0x30);

            // RCD_GEN has six ranges, R0 to R5, at 0x31 to 0x36, each as an _A/_B pair.
            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R0_A", 0x31);
            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R0_B", 0x31);

            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R1_A", 0x32);
            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R1_B", 0x32);

            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R2_A", 0x33);
            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R2_B", 0x33);

            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R3_A", 0x34);
            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R3_B", 0x34);

            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R4_A", 0x35);
            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R4_B", 0x35);

            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R5_A", 0x36);
            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R5_B", 0x36);

            // The IMAX entries have no _A/_B suffix, so each value has one name. R0 to R5 run from
            // 0x37 to 0x3C, so IMAX Rn sits at 0x37 + n, six past the matching RCD_GEN Rn.
            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_IMAX_R0", 0x37);

            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_IMAX_R1", 0x38);

            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_IMAX_R2", 0x39);

            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_IMAX_R3", 0x3A);

            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_IMAX_R4", 0x3B);

            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_IMAX_R5", 0x3C);

            // RCD_RE uses the same six-range count at 0x3D to 0x42, so Rn lands at 0x3D + n and
            // COEF_RCD_RE_R5 reaches 0x42.
            this.DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R0_A", 0x3D);
            this.DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R0_B", 0x3D);

            this.DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R1_A", 0x3E);
            this.DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R1_B", 0x3E);

            this.DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R2_A", 0x3F);
            this.DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R2_B", 0x3F);

            this.DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R3_A", 0x40);
            this.DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R3_B", 0x40);

            this.DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R4_A", 0x41);
            this.DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R4_B", 0x41);

            this.DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R5_A", 0x42);
            this.DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R5_B", 0x42);

            this.DeviceParameterMemoryLocation.Add("COEF_RISO_UHV_0_A", 0x43);
            this.DeviceParameterMemoryLocation.Add("COEF_RISO_UHV_0_B", 0x43);

            this.DeviceParameterMemoryLocation.Add("COEF_RISO_UHV_1_A", 0x44);
            this.DeviceParameterMemoryLocation.Add("COEF_RISO_UHV_1_B", 0x44);

            this.DeviceParameterMemoryLocation.Add("COEF_RISO_UHV_2_A", 0x45);
            this.DeviceParameterMemoryLocation.Add("COEF_RISO_UHV_2_B", 0x45);

            this.DeviceParameterMemoryLocation.Add("COEF_RISO_UHV_3_A", 0x46);
            this.DeviceParameterMemoryLocation.Add("COEF_RISO_UHV_3_B", 0x46);

            this.DeviceParameterMemoryLocation.Add("COEF_RISO_UHV_4_A", 0x47);
            this.DeviceParameterMemoryLocation.Add("COEF_RISO_UHV_4_B", 0x47);

            this.DeviceParameterMemoryLocation.Add("COEF_RISO_I_0_A", 0x48);
            this.DeviceParameterMemoryLocation.Add("COEF_RISO_I_0_B", 0x48);

            this.DeviceParameterMemoryLocation.Add("COEF_RISO_I_1_A", 0x49);
            this.DeviceParameterMemoryLocation.Add("COEF_RISO_I_1_B", 0x49);

            this.DeviceParameterMemoryLocation.Add("COEF_RISO_I_2_A", 0x4A);
            this.DeviceParameterMemoryLocation.Add("COEF_RISO_I_2_B", 0x4A);

            this.DeviceParameterMemoryLocation.Add("COEF_RISO_I_3_A", 0x4B);
            this.DeviceParameterMemoryLocation.Add("COEF_RISO_I_3_B", 0x4B);

            // The five DAC values, 0 to 4 at 0x4C to 0x50, match the UHV count and are single
            // names without pair suffixes.
            this.DeviceParameterMemoryLocation.Add("COEF_RISO_DAC_0", 0x4C);

            this.DeviceParameterMemoryLocation.Add("COEF_RISO_DAC_1", 0x4D);

            this.DeviceParameterMemoryLocation.Add("COEF_RISO_DAC_2", 0x4E);

            this.DeviceParameterMemoryLocation.Add("COEF_RISO_DAC_3", 0x4F);

            this.DeviceParameterMemoryLocation.Add("COEF_RISO_DAC_4", 0x50);

            // LOOP voltage pairs take 0x51 to 0x53 in the order LPE, LN, NPE. The PRE block uses
            // LN, LPE, NPE instead, so the offset of a group within its block is not shared across
            // blocks.
            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_U_LPE_R0_A", 0x51);
            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_U_LPE_R0_B", 0x51);

            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_U_LN_R0_A", 0x52);
            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_U_LN_R0_B", 0x52);

            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_U_NPE_R0_A", 0x53);
            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_U_NPE_R0_B", 0x53);

            // COEF_LOOP_UP is a pair at 0x54. It is followed by three A15LO pairs at 0x55, 0x56
            // and 0x57, whose suffixes 20, 200 and 2000 are only part of the name and do not feed
            // into the value.
            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_UP_A", 0x54);
            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_UP_B", 0x54);

            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_A15LO_20_A", 0x55);
            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_A15LO_20_B", 0x55);

            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_A15LO_200_A", 0x56);
            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_A15LO_200_B", 0x56);

            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_A15LO_2000_A", 0x57);
            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_A15LO_2000_B", 0x57);

            // From 0x58 to 0x60 the LOOP entries are single names: RZW, U_KEY, two WS wire
            // entries, four wire entries with lengths in the name, and TEMP, making nine values
            // with one name each.
            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_RZW", 0x58);

            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_U_KEY", 0x59);

            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_R_WIRE_WS_01", 0x5A);

            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_R_WIRE_WS_02", 0x5B);

            // The length-named keys are stored exactly as written, lowercase m and the underscore
            // in 1_2m included, so any lookup string has to match that spelling.
            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_R_WIRE_1_2m", 0x5C);

            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_R_WIRE_5m", 0x5D);

            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_R_WIRE_10m", 0x5E);

            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_R_WIRE_20m", 0x5F);

            this.DeviceParameterMemoryLocation.Add("COEF_LOOP_TEMP", 0x60);

            // IRMS_HARD repeats the six-range pair pattern of RCD_GEN, R0 to R5 at 0x61 to 0x66.
            this.DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R0_A", 0x61);
            this.DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R0_B", 0x61);

            this.DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R1_A", 0x62);
            this.DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R1_B", 0x62);

            this.DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R2_A", 0x63);
            this.DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R2_B", 0x63);

            this.DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R3_A", 0x64);
            this.DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R3_B", 0x64);

            this.DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R4_A", 0x65);
            this.DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R4_B", 0x65);

            this.DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R5_A", 0x66);
            this.DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R5_B", 0x66);

            // The next three values mix groups: a battery pair at 0x67, an RCD_GEN S3 pair at
            // 0x68, and a battery temperature triple at 0x69. The S3 pair sits apart from the
            // other RCD_GEN entries at 0x31 to 0x3C.
            this.DeviceParameterMemoryLocation.Add("COEF_BATTERY_R0_A", 0x67);
            this.DeviceParameterMemoryLocation.Add("COEF_BATTERY_R0_B", 0x67);

            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_S3_A", 0x68);
            this.DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_S3_B", 0x68);

            // COEF_BATTERY_TEMP is the only triple outside the RE voltage EXT ranges, so three
            // names resolve to 0x69.
            this.DeviceParameterMemoryLocation.Add("COEF_BATTERY_TEMP_A", 0x69);
            this.DeviceParameterMemoryLocation.Add("COEF_BATTERY_TEMP_B", 0x69);
            this.DeviceParameterMemoryLocation.Add("COEF_BATTERY_TEMP_C", 0x69);

            // ACCU_CONST 0 to 8 take nine single values, 0x6A to 0x72, so COEF_ACCU_CONST_n sits
            // at 0x6A + n. The two ACCU voltage levels follow at 0x73 and 0x74, before the battery
            // constants.
            this.DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_0", 0x6A);

            this.DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_1", 0x6B);

            this.DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_2", 0x6C);

            this.DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_3", 0x6D);

            this.DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_4", 0x6E);

            this.DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_5", 0x6F);

            this.DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_6", 0x70);

            this.DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_7", 0x71);

            this.DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_8", 0x72);

            this.DeviceParameterMemoryLocation.Add("ACCU_VOLTAGE_LOBAT_LEVEL", 0x73);

            this.DeviceParameterMemoryLocation.Add("ACCU_VOLTAGE_BATTERY_DEAD_LEVEL", 0x74);

            // BATTERY_CONST has ten entries, 0 to 9 at 0x75 to 0x7E, one more than ACCU_CONST, so
            // COEF_BATTERY_CONST_9 is 0x7E.
            this.DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_0", 0x75);

            this.DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_1", 0x76);

            this.DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_2", 0x77);

            this.DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_3", 0x78);

            this.DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_4", 0x79);

            this.DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_5", 0x7A);

            this.DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_6", 0x7B);

            this.DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_7", 0x7C);

            this.DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_8", 0x7D);

            this.DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_9", 0x7E);

            // TURN_OFF_BATTERY_LEVEL at 0x7F and the two discharge levels at 0x80 and 0x81 lack
            // the COEF_ prefix, like the ACCU voltage levels at 0x73 and 0x74, so selecting
            // entries by that prefix would leave these five out.
            this.DeviceParameterMemoryLocation.Add("TURN_OFF_BATTERY_LEVEL", 0x7F);

            this.DeviceParameterMemoryLocation.Add("ACCU_DISCHARGE_VOLTAGE_LOBAT_LEVEL", 0x80);

            this.DeviceParameterMemoryLocation.Add("ACCU_DISCHARGE_VOLTAGE_BATTERY_DEAD_LEVEL", 0x81);

            // COEF_AUTOZERO_RE is a single name at 0x82, between the battery levels and the
            // display entries.
            this.DeviceParameterMemoryLocation.Add("COEF_AUTOZERO_RE", 0x82);

            // Three display contrast levels close the table at 0x83, 0x84 and 0x85. 0x85 is the
            // highest value registered, 133 in decimal, so the table spans 134 values starting
            // from 0x00.
            this.DeviceParameterMemoryLocation.Add("COEF_DISPLAY_CONTRAST_LEVEL_1", 0x83);

            this.DeviceParameterMemoryLocation.Add("COEF_DISPLAY_CONTRAST_LEVEL_2", 0x84);

            this.DeviceParameterMemoryLocation.Add("COEF_DISPLAY_CONTRAST_LEVEL_3", 0x85);
        }
    }
}
