/*
 * Builds the MPI540 serial controller's table of named parameter slots. It does this by closing
 * the generic MPI540 controller base over the MPI530 serial-port transport, with the ModBUS frame
 * builder as the second type argument. All of the work happens in the parameterless constructor,
 * which repeatedly calls Add on the inherited DeviceParameterMemoryLocation collection with a name
 * and an integer index. Most names come in _A/_B pairs that are given the same index, so both
 * names of a pair resolve to one slot, while other names stand alone. The indices run from 0 to
 * 169 with no gaps. Every instance receives the same table, because the constructor takes no
 * input.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.ModBUS;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MPI.MPI540;

/// <summary>
/// The attribute arguments are fixed literals and one enum member, so every instance of this class
/// carries the same storage-place string, description identifier and open-access setting. Changing
/// any of them changes what this type declares, not how the constructor below fills its table.
/// </summary>
[ComponentDataStoragePlace("MPI540SerialController")]
[ComponentDescription("CID_MPI540SerialController")]
[DeviceControllerOpenAccessTimeAttribute(DeviceControllerOpenAccessTime.ClosedIfIdle)]
public class MPI540SerialController
    : MPI540SerialController<MPI530SerialPortCommunication<ModBUSDeviceFrameBuilder>, ModBUSDeviceFrameBuilder> {
    #region Constructors

    /// <summary>
    /// The base constructor has already run when this body starts, so DeviceParameterMemoryLocation
    /// is reached through the inherited member here. The body only adds entries and does nothing
    /// else. Each index below is written as a literal, so inserting an entry in the middle does not
    /// shift later indices; any renumbering has to be done by hand.
    /// </summary>
    public MPI540SerialController() {
        // Each _A/_B pair is added with one shared index. For example, PRE_U_AC_LN_R0_A and
        // PRE_U_AC_LN_R0_B both give 0, and the R1 pair gives 1. The index therefore advances by
        // one per pair, not per name, so a lookup through either name of a pair yields the same
        // slot.
        DeviceParameterMemoryLocation.Add("PRE_U_AC_LN_R0_A",0);
        DeviceParameterMemoryLocation.Add("PRE_U_AC_LN_R0_B",0);
        DeviceParameterMemoryLocation.Add("PRE_U_AC_LN_R1_A",1);
        DeviceParameterMemoryLocation.Add("PRE_U_AC_LN_R1_B",1);
        DeviceParameterMemoryLocation.Add("PRE_U_AC_LPE_R0_A",2);
        DeviceParameterMemoryLocation.Add("PRE_U_AC_LPE_R0_B",2);
        DeviceParameterMemoryLocation.Add("PRE_U_AC_LPE_R1_A",3);
        DeviceParameterMemoryLocation.Add("PRE_U_AC_LPE_R1_B",3);
        // The AC block covers the LN, LPE and NPE combinations at two R levels, giving indices 0
        // to 5 in the order LN R0, LN R1, LPE R0, LPE R1, NPE R0, NPE R1.
        DeviceParameterMemoryLocation.Add("PRE_U_AC_NPE_R0_A",4);
        DeviceParameterMemoryLocation.Add("PRE_U_AC_NPE_R0_B",4);
        DeviceParameterMemoryLocation.Add("PRE_U_AC_NPE_R1_A",5);
        DeviceParameterMemoryLocation.Add("PRE_U_AC_NPE_R1_B",5);
        // The DC block repeats the AC block's order exactly, six indices later. PRE_U_DC_LPE_R1 is
        // at 9, matching PRE_U_AC_LPE_R1 at 3 plus 6.
        DeviceParameterMemoryLocation.Add("PRE_U_DC_LN_R0_A",6);
        DeviceParameterMemoryLocation.Add("PRE_U_DC_LN_R0_B",6);
        DeviceParameterMemoryLocation.Add("PRE_U_DC_LN_R1_A",7);
        DeviceParameterMemoryLocation.Add("PRE_U_DC_LN_R1_B",7);
        DeviceParameterMemoryLocation.Add("PRE_U_DC_LPE_R0_A",8);
        DeviceParameterMemoryLocation.Add("PRE_U_DC_LPE_R0_B",8);
        DeviceParameterMemoryLocation.Add("PRE_U_DC_LPE_R1_A",9);
        DeviceParameterMemoryLocation.Add("PRE_U_DC_LPE_R1_B",9);
        DeviceParameterMemoryLocation.Add("PRE_U_DC_NPE_R0_A",10);
        DeviceParameterMemoryLocation.Add("PRE_U_DC_NPE_R0_B",10);
        DeviceParameterMemoryLocation.Add("PRE_U_DC_NPE_R1_A",11);
        DeviceParameterMemoryLocation.Add("PRE_U_DC_NPE_R1_B",11);
        DeviceParameterMemoryLocation.Add("RBEEP_U_FORWARD_R0_A",12);
        DeviceParameterMemoryLocation.Add("RBEEP_U_FORWARD_R0_B",12);
        DeviceParameterMemoryLocation.Add("RBEEP_U_FORWARD_R1_A",13);
        DeviceParameterMemoryLocation.Add("RBEEP_U_FORWARD_R1_B",13);
        DeviceParameterMemoryLocation.Add("RBEEP_I_FORWARD_R0_A",14);
        DeviceParameterMemoryLocation.Add("RBEEP_I_FORWARD_R0_B",14);
        DeviceParameterMemoryLocation.Add("RBEEP_R_FORWARD_R0_A",15);
        DeviceParameterMemoryLocation.Add("RBEEP_R_FORWARD_R0_B",15);
        // The RCONT forward entries take 16 to 19 in the order U R0, U R1, I, R. The reversed
        // entries repeat that order at 20 to 23, four higher, so RCONT_I_REVERSED is at 22 against
        // RCONT_I_FORWARD at 18.
        DeviceParameterMemoryLocation.Add("RCONT_U_FORWARD_R0_A",16);
        DeviceParameterMemoryLocation.Add("RCONT_U_FORWARD_R0_B",16);
        DeviceParameterMemoryLocation.Add("RCONT_U_FORWARD_R1_A",17);
        DeviceParameterMemoryLocation.Add("RCONT_U_FORWARD_R1_B",17);
        DeviceParameterMemoryLocation.Add("RCONT_I_FORWARD_R0_A",18);
        DeviceParameterMemoryLocation.Add("RCONT_I_FORWARD_R0_B",18);
        DeviceParameterMemoryLocation.Add("RCONT_R_FORWARD_R0_A",19);
        DeviceParameterMemoryLocation.Add("RCONT_R_FORWARD_R0_B",19);
        DeviceParameterMemoryLocation.Add("RCONT_U_REVERSED_R0_A",20);
        DeviceParameterMemoryLocation.Add("RCONT_U_REVERSED_R0_B",20);
        DeviceParameterMemoryLocation.Add("RCONT_U_REVERSED_R1_A",21);
        DeviceParameterMemoryLocation.Add("RCONT_U_REVERSED_R1_B",21);
        DeviceParameterMemoryLocation.Add("RCONT_I_REVERSED_R0_A",22);
        DeviceParameterMemoryLocation.Add("RCONT_I_REVERSED_R0_B",22);
        DeviceParameterMemoryLocation.Add("RCONT_R_REVERSED_R0_A",23);
        DeviceParameterMemoryLocation.Add("RCONT_R_REVERSED_R0_B",23);
        // The RCD_GEN R0 to R5 pairs take 24 to 29, where the index is 24 plus the R digit: R3
        // gives 27. R_S3 follows at 30 and breaks that digit rule, so it cannot be found by
        // arithmetic on its name.
        DeviceParameterMemoryLocation.Add("RCD_GEN_R0_A",24);
        DeviceParameterMemoryLocation.Add("RCD_GEN_R0_B",24);
        DeviceParameterMemoryLocation.Add("RCD_GEN_R1_A",25);
        DeviceParameterMemoryLocation.Add("RCD_GEN_R1_B",25);
        DeviceParameterMemoryLocation.Add("RCD_GEN_R2_A",26);
        DeviceParameterMemoryLocation.Add("RCD_GEN_R2_B",26);
        DeviceParameterMemoryLocation.Add("RCD_GEN_R3_A",27);
        DeviceParameterMemoryLocation.Add("RCD_GEN_R3_B",27);
        DeviceParameterMemoryLocation.Add("RCD_GEN_R4_A",28);
        DeviceParameterMemoryLocation.Add("RCD_GEN_R4_B",28);
        DeviceParameterMemoryLocation.Add("RCD_GEN_R5_A",29);
        DeviceParameterMemoryLocation.Add("RCD_GEN_R5_B",29);
        DeviceParameterMemoryLocation.Add("RCD_GEN_R_S3_A",30);
        DeviceParameterMemoryLocation.Add("RCD_GEN_R_S3_B",30);
        // The IMAX names have no _A/_B suffix, and each gets its own index from 31 to 36.
        // RCD_GEN_IMAX_R4 is 31 plus 4, which is 35, and no other name shares these slots.
        DeviceParameterMemoryLocation.Add("RCD_GEN_IMAX_R0",31);
        DeviceParameterMemoryLocation.Add("RCD_GEN_IMAX_R1",32);
        DeviceParameterMemoryLocation.Add("RCD_GEN_IMAX_R2",33);
        DeviceParameterMemoryLocation.Add("RCD_GEN_IMAX_R3",34);
        DeviceParameterMemoryLocation.Add("RCD_GEN_IMAX_R4",35);
        DeviceParameterMemoryLocation.Add("RCD_GEN_IMAX_R5",36);
        // RCD_RE repeats the R0 to R5 pair pattern at 37 to 42, where the index is 37 plus the R
        // digit: R2 gives 39.
        DeviceParameterMemoryLocation.Add("RCD_RE_R0_A",37);
        DeviceParameterMemoryLocation.Add("RCD_RE_R0_B",37);
        DeviceParameterMemoryLocation.Add("RCD_RE_R1_A",38);
        DeviceParameterMemoryLocation.Add("RCD_RE_R1_B",38);
        DeviceParameterMemoryLocation.Add("RCD_RE_R2_A",39);
        DeviceParameterMemoryLocation.Add("RCD_RE_R2_B",39);
        DeviceParameterMemoryLocation.Add("RCD_RE_R3_A",40);
        DeviceParameterMemoryLocation.Add("RCD_RE_R3_B",40);
        DeviceParameterMemoryLocation.Add("RCD_RE_R4_A",41);
        DeviceParameterMemoryLocation.Add("RCD_RE_R4_B",41);
        DeviceParameterMemoryLocation.Add("RCD_RE_R5_A",42);
        DeviceParameterMemoryLocation.Add("RCD_RE_R5_B",42);
        // The LOOP_U pairs run LPE, LN, NPE at 43 to 45. This differs from the LN, LPE, NPE order
        // of the PRE blocks above, so the position of a combination in one block does not predict
        // its position in another.
        DeviceParameterMemoryLocation.Add("LOOP_U_LPE_R0_A",43);
        DeviceParameterMemoryLocation.Add("LOOP_U_LPE_R0_B",43);
        DeviceParameterMemoryLocation.Add("LOOP_U_LN_R0_A",44);
        DeviceParameterMemoryLocation.Add("LOOP_U_LN_R0_B",44);
        DeviceParameterMemoryLocation.Add("LOOP_U_NPE_R0_A",45);
        DeviceParameterMemoryLocation.Add("LOOP_U_NPE_R0_B",45);
        // Indices 46 and 47 are each added under two unrelated names.
        // RECTIFIER_OFFSET_1450HZ_GENERAL and NOT_USED_01 both give 46, and
        // RECTIFIER_OFFSET_1740HZ_GENERAL and CAL_VERSION both give 47. Unlike the _A/_B pairs,
        // these names are not suffix variants of each other, so a slot here is reached under
        // either of two differently named parameters.
        DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_1450HZ_GENERAL",46);
        DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_1740HZ_GENERAL",47);
        DeviceParameterMemoryLocation.Add("NOT_USED_01",46);
        DeviceParameterMemoryLocation.Add("CAL_VERSION",47);
        // LOOP_UP takes 48. The A15LO pairs follow in the order LPE 20, 200, 2000 at 49 to 51,
        // then NPE 20, 200, 2000 at 52 to 54. The NPE index is the LPE index plus 3, so
        // LOOP_NPE_A15LO_200 is at 53 against 50.
        DeviceParameterMemoryLocation.Add("LOOP_UP_A",48);
        DeviceParameterMemoryLocation.Add("LOOP_UP_B",48);
        DeviceParameterMemoryLocation.Add("LOOP_LPE_A15LO_20_A",49);
        DeviceParameterMemoryLocation.Add("LOOP_LPE_A15LO_20_B",49);
        DeviceParameterMemoryLocation.Add("LOOP_LPE_A15LO_200_A",50);
        DeviceParameterMemoryLocation.Add("LOOP_LPE_A15LO_200_B",50);
        DeviceParameterMemoryLocation.Add("LOOP_LPE_A15LO_2000_A",51);
        DeviceParameterMemoryLocation.Add("LOOP_LPE_A15LO_2000_B",51);
        DeviceParameterMemoryLocation.Add("LOOP_NPE_A15LO_20_A",52);
        DeviceParameterMemoryLocation.Add("LOOP_NPE_A15LO_20_B",52);
        DeviceParameterMemoryLocation.Add("LOOP_NPE_A15LO_200_A",53);
        DeviceParameterMemoryLocation.Add("LOOP_NPE_A15LO_200_B",53);
        DeviceParameterMemoryLocation.Add("LOOP_NPE_A15LO_2000_A",54);
        DeviceParameterMemoryLocation.Add("LOOP_NPE_A15LO_2000_B",54);
        // The names from LOOP_RZW to LOOP_R_WIRE_20m are single names with one index each, running
        // 55 to 63 with no pairing. LOOP_R_INPUT_OFFSET here at 57 has a related RCDFAST entry far
        // later, at 168.
        DeviceParameterMemoryLocation.Add("LOOP_RZW",55);
        DeviceParameterMemoryLocation.Add("LOOP_U_KEY",56);
        DeviceParameterMemoryLocation.Add("LOOP_R_INPUT_OFFSET",57);
        DeviceParameterMemoryLocation.Add("LOOP_R_WIRE_WS_01",58);
        DeviceParameterMemoryLocation.Add("LOOP_R_WIRE_WS_02",59);
        DeviceParameterMemoryLocation.Add("LOOP_R_WIRE_1_2m",60);
        DeviceParameterMemoryLocation.Add("LOOP_R_WIRE_5m",61);
        DeviceParameterMemoryLocation.Add("LOOP_R_WIRE_10m",62);
        DeviceParameterMemoryLocation.Add("LOOP_R_WIRE_20m",63);
        // The RE_U entries form four six-entry blocks: SE 50HZ at 64 to 69, SES 50HZ at 70 to 75,
        // SE 60HZ at 76 to 81 and SES 60HZ at 82 to 87. The range order inside each block is
        // 50V_50V, 50V_5V, 20V_20V, 20V_2V, 2V_2V, 2V_0_2V.
        DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_50V_50V_A",64);
        DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_50V_50V_B",64);
        DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_50V_5V_A",65);
        DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_50V_5V_B",65);
        DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_20V_20V_A",66);
        DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_20V_20V_B",66);
        DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_20V_2V_A",67);
        DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_20V_2V_B",67);
        DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_2V_2V_A",68);
        DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_2V_2V_B",68);
        DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_2V_0_2V_A",69);
        DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_2V_0_2V_B",69);
        // The SES entries sit six above their SE counterparts at the same frequency.
        // RE_U_SES_50HZ_20V_20V is at 72 against RE_U_SE_50HZ_20V_20V at 66.
        DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_50V_50V_A",70);
        DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_50V_50V_B",70);
        DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_50V_5V_A",71);
        DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_50V_5V_B",71);
        DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_20V_20V_A",72);
        DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_20V_20V_B",72);
        DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_20V_2V_A",73);
        DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_20V_2V_B",73);
        DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_2V_2V_A",74);
        DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_2V_2V_B",74);
        DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_2V_0_2V_A",75);
        DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_2V_0_2V_B",75);
        // The 60HZ entries sit twelve above their 50HZ counterparts. RE_U_SE_50HZ_20V_2V is at 67
        // and RE_U_SE_60HZ_20V_2V is at 79, because 67 plus 12 is 79.
        DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_50V_50V_A",76);
        DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_50V_50V_B",76);
        DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_50V_5V_A",77);
        DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_50V_5V_B",77);
        DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_20V_20V_A",78);
        DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_20V_20V_B",78);
        DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_20V_2V_A",79);
        DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_20V_2V_B",79);
        DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_2V_2V_A",80);
        DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_2V_2V_B",80);
        DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_2V_0_2V_A",81);
        DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_2V_0_2V_B",81);
        DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_50V_50V_A",82);
        DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_50V_50V_B",82);
        DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_50V_5V_A",83);
        DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_50V_5V_B",83);
        DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_20V_20V_A",84);
        DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_20V_20V_B",84);
        DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_20V_2V_A",85);
        DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_20V_2V_B",85);
        DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_2V_2V_A",86);
        DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_2V_2V_B",86);
        DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_2V_0_2V_A",87);
        DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_2V_0_2V_B",87);
        // Each frequency gives ten RE_I pairs: two T pairs, then eight C pairs from 3000MA_3000MA
        // down to 3MA_0_3MA. The 50HZ entries take 88 to 97 and the 60HZ entries take 98 to 107,
        // so each 60HZ entry is ten higher. For example, RE_I_C_50HZ_300MA_30MA is at 93 and its
        // 60HZ counterpart is at 103.
        DeviceParameterMemoryLocation.Add("RE_I_T_50HZ_30MA_30MA_A",88);
        DeviceParameterMemoryLocation.Add("RE_I_T_50HZ_30MA_30MA_B",88);
        DeviceParameterMemoryLocation.Add("RE_I_T_50HZ_3MA_3MA_A",89);
        DeviceParameterMemoryLocation.Add("RE_I_T_50HZ_3MA_3MA_B",89);
        DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3000MA_3000MA_A",90);
        DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3000MA_3000MA_B",90);
        DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3000MA_300MA_A",91);
        DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3000MA_300MA_B",91);
        DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_300MA_300MA_A",92);
        DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_300MA_300MA_B",92);
        DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_300MA_30MA_A",93);
        DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_300MA_30MA_B",93);
        DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_30MA_30MA_A",94);
        DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_30MA_30MA_B",94);
        DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_30MA_3MA_A",95);
        DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_30MA_3MA_B",95);
        DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3MA_3MA_A",96);
        DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3MA_3MA_B",96);
        DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3MA_0_3MA_A",97);
        DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3MA_0_3MA_B",97);
        DeviceParameterMemoryLocation.Add("RE_I_T_60HZ_30MA_30MA_A",98);
        DeviceParameterMemoryLocation.Add("RE_I_T_60HZ_30MA_30MA_B",98);
        DeviceParameterMemoryLocation.Add("RE_I_T_60HZ_3MA_3MA_A",99);
        DeviceParameterMemoryLocation.Add("RE_I_T_60HZ_3MA_3MA_B",99);
        DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3000MA_3000MA_A",100);
        DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3000MA_3000MA_B",100);
        DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3000MA_300MA_A",101);
        DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3000MA_300MA_B",101);
        DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_300MA_300MA_A",102);
        DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_300MA_300MA_B",102);
        DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_300MA_30MA_A",103);
        DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_300MA_30MA_B",103);
        DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_30MA_30MA_A",104);
        DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_30MA_30MA_B",104);
        DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_30MA_3MA_A",105);
        DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_30MA_3MA_B",105);
        DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3MA_3MA_A",106);
        DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3MA_3MA_B",106);
        DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3MA_0_3MA_A",107);
        DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3MA_0_3MA_B",107);
        // From here to 120 every entry is a single name with its own index. The voltage and
        // current level entries take 108 to 113, and the integrator levels take 114 to 120, with
        // RE_I_INTEGRATOR_LEVEL_ZERO last.
        DeviceParameterMemoryLocation.Add("RE_U_VOLTAGE_LEVEL_50_20V",108);
        DeviceParameterMemoryLocation.Add("RE_U_VOLTAGE_LEVEL_20_2V",109);
        DeviceParameterMemoryLocation.Add("RE_I_CURRENT_LEVEL_30MA_3MA",110);
        DeviceParameterMemoryLocation.Add("RE_CLAMPS_I_CURRENT_LEVEL_3000MA_300MA",111);
        DeviceParameterMemoryLocation.Add("RE_CLAMPS_I_CURRENT_LEVEL_300MA_30MA",112);
        DeviceParameterMemoryLocation.Add("RE_CLAMPS_I_CURRENT_LEVEL_30MA_3MA",113);
        DeviceParameterMemoryLocation.Add("RE_U_INTEGRATOR_LEVEL_50V",114);
        DeviceParameterMemoryLocation.Add("RE_U_INTEGRATOR_LEVEL_20V",115);
        DeviceParameterMemoryLocation.Add("RE_U_INTEGRATOR_LEVEL_2V",116);
        DeviceParameterMemoryLocation.Add("RE_I_INTEGRATOR_LEVEL_3000MA",117);
        DeviceParameterMemoryLocation.Add("RE_I_INTEGRATOR_LEVEL_300MA",118);
        DeviceParameterMemoryLocation.Add("RE_I_INTEGRATOR_LEVEL_30MA",119);
        DeviceParameterMemoryLocation.Add("RE_I_INTEGRATOR_LEVEL_ZERO",120);
        // AUTOZERO_RE_25V takes 121, while the similarly named AUTOZERO_RE_50V is placed much
        // later, at 167. Related names are therefore not always adjacent.
        DeviceParameterMemoryLocation.Add("AUTOZERO_RE_25V",121);
        // The LOOP_A15FAST voltage pairs run in the order NPE 50HZ, LPE 50HZ, NPE 60HZ, LPE 60HZ,
        // each as 50V, 20V, 2V, covering 122 to 133. LPE is three above NPE, and 60HZ is six above
        // 50HZ: LOOP_A15FAST_U_LPE_60HZ_20V is at 123 plus 3 plus 6, which is 132.
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_50HZ_50V_A",122);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_50HZ_50V_B",122);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_50HZ_20V_A",123);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_50HZ_20V_B",123);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_50HZ_2V_A",124);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_50HZ_2V_B",124);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_50HZ_50V_A",125);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_50HZ_50V_B",125);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_50HZ_20V_A",126);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_50HZ_20V_B",126);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_50HZ_2V_A",127);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_50HZ_2V_B",127);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_60HZ_50V_A",128);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_60HZ_50V_B",128);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_60HZ_20V_A",129);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_60HZ_20V_B",129);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_60HZ_2V_A",130);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_60HZ_2V_B",130);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_60HZ_50V_A",131);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_60HZ_50V_B",131);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_60HZ_20V_A",132);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_60HZ_20V_B",132);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_60HZ_2V_A",133);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_60HZ_2V_B",133);
        // The PE current pairs add one index per frequency, 134 for 50HZ and 135 for 60HZ. Unlike
        // the voltage pairs just above, they have no range variants.
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_I_PE_50HZ_30MA_A",134);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_I_PE_50HZ_30MA_B",134);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_I_PE_60HZ_30MA_A",135);
        DeviceParameterMemoryLocation.Add("LOOP_A15FAST_I_PE_60HZ_30MA_B",135);
        // THUMB_TACK is a lone pair at 136, between the loop and RISO blocks.
        DeviceParameterMemoryLocation.Add("THUMB_TACK_A",136);
        DeviceParameterMemoryLocation.Add("THUMB_TACK_B",136);
        // For RISO_UHV and RISO_I, the index is the block start plus the trailing digit. UHV 0 to
        // 4 take 137 to 141 and I 0 to 3 take 142 to 145, so RISO_UHV_3 is at 140 and RISO_I_2 is
        // at 144.
        DeviceParameterMemoryLocation.Add("RISO_UHV_0_A",137);
        DeviceParameterMemoryLocation.Add("RISO_UHV_0_B",137);
        DeviceParameterMemoryLocation.Add("RISO_UHV_1_A",138);
        DeviceParameterMemoryLocation.Add("RISO_UHV_1_B",138);
        DeviceParameterMemoryLocation.Add("RISO_UHV_2_A",139);
        DeviceParameterMemoryLocation.Add("RISO_UHV_2_B",139);
        DeviceParameterMemoryLocation.Add("RISO_UHV_3_A",140);
        DeviceParameterMemoryLocation.Add("RISO_UHV_3_B",140);
        DeviceParameterMemoryLocation.Add("RISO_UHV_4_A",141);
        DeviceParameterMemoryLocation.Add("RISO_UHV_4_B",141);
        DeviceParameterMemoryLocation.Add("RISO_I_0_A",142);
        DeviceParameterMemoryLocation.Add("RISO_I_0_B",142);
        DeviceParameterMemoryLocation.Add("RISO_I_1_A",143);
        DeviceParameterMemoryLocation.Add("RISO_I_1_B",143);
        DeviceParameterMemoryLocation.Add("RISO_I_2_A",144);
        DeviceParameterMemoryLocation.Add("RISO_I_2_B",144);
        DeviceParameterMemoryLocation.Add("RISO_I_3_A",145);
        DeviceParameterMemoryLocation.Add("RISO_I_3_B",145);
        // RISO_DAC entries are added only with an _A suffix; no _B names exist, unlike the pairs
        // above. They follow the same start-plus-digit rule from 146, so RISO_DAC_4 is at 150.
        DeviceParameterMemoryLocation.Add("RISO_DAC_0_A",146);
        DeviceParameterMemoryLocation.Add("RISO_DAC_1_A",147);
        DeviceParameterMemoryLocation.Add("RISO_DAC_2_A",148);
        DeviceParameterMemoryLocation.Add("RISO_DAC_3_A",149);
        DeviceParameterMemoryLocation.Add("RISO_DAC_4_A",150);
        // The IRMS_HARD pairs take 151 to 155 in descending range order, 10A, 3A, 300MA, 30MA,
        // 3MA. This is the reverse of the ascending order the RISO corrections use further down.
        DeviceParameterMemoryLocation.Add("IRMS_HARD_10A_A",151);
        DeviceParameterMemoryLocation.Add("IRMS_HARD_10A_B",151);
        DeviceParameterMemoryLocation.Add("IRMS_HARD_3A_A",152);
        DeviceParameterMemoryLocation.Add("IRMS_HARD_3A_B",152);
        DeviceParameterMemoryLocation.Add("IRMS_HARD_300MA_A",153);
        DeviceParameterMemoryLocation.Add("IRMS_HARD_300MA_B",153);
        DeviceParameterMemoryLocation.Add("IRMS_HARD_30MA_A",154);
        DeviceParameterMemoryLocation.Add("IRMS_HARD_30MA_B",154);
        DeviceParameterMemoryLocation.Add("IRMS_HARD_3MA_A",155);
        DeviceParameterMemoryLocation.Add("IRMS_HARD_3MA_B",155);
        // The rectifier offsets here take 156 to 161. The 125HZ and 150HZ frequencies each have
        // GENERAL then 2XCLAMPS, while 725HZ and 870HZ have only GENERAL. The 1450HZ and 1740HZ
        // offsets are not in this run but at 46 and 47, where they share slots with other names.
        DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_125HZ_GENERAL",156);
        DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_125HZ_2XCLAMPS",157);
        DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_150HZ_GENERAL",158);
        DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_150HZ_2XCLAMPS",159);
        DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_725HZ_GENERAL",160);
        DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_870HZ_GENERAL",161);
        // The RISO_R_CORRECTION entries ascend by voltage, 50V to 1000V, at 162 to 166, one index
        // each.
        DeviceParameterMemoryLocation.Add("RISO_R_CORRECTION_50V",162);
        DeviceParameterMemoryLocation.Add("RISO_R_CORRECTION_100V",163);
        DeviceParameterMemoryLocation.Add("RISO_R_CORRECTION_250V",164);
        DeviceParameterMemoryLocation.Add("RISO_R_CORRECTION_500V",165);
        DeviceParameterMemoryLocation.Add("RISO_R_CORRECTION_1000V",166);
        // AUTOZERO_RE_50V at 167 and LOOP_R_INPUT_RCDFAST_OFFSET at 168 are single names placed
        // after the correction block. This is far from the related entries at 121 and 57, so a
        // search by index range would not find them near those entries.
        DeviceParameterMemoryLocation.Add("AUTOZERO_RE_50V",167);
        DeviceParameterMemoryLocation.Add("LOOP_R_INPUT_RCDFAST_OFFSET",168);
        // The ISC_CLAMPS_CURRENT_40A pair takes 169, the highest index in the table. The numbering
        // is gap-free from 0, so the table spans 170 distinct indices, and the next free index is
        // 170.
        DeviceParameterMemoryLocation.Add("ISC_CLAMPS_CURRENT_40A_A",169);
        DeviceParameterMemoryLocation.Add("ISC_CLAMPS_CURRENT_40A_B",169);

    }

    #endregion Constructors
}
