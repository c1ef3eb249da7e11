/*
 * Fills the inherited DeviceParameterMemoryLocation table, at construction, with parameter names
 * and the register address each one is given. All other behaviour comes from the generic
 * MPI540SerialController base, closed here over MPI530SerialPortCommunication and
 * ModBUSDeviceFrameBuilder. The class declares no members other than its constructor. C# runs the
 * base constructor before this body, so every Add call works on whatever the base has already set
 * up, and all entries are present once construction returns. Most names come in _A/_B pairs that
 * share one address, and the addresses run without a gap from 0x0000 to 0x00A8.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.ModBUS;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MPI.MPI535
{
    /// <summary>
    /// Реализует интерфейс последовательного контроллера прибора <see cref="Telbetor.Devices.Products.Major.MPI.MPI535.MPI535"/>.
    /// </summary>
    /// <include file='../../Documentation/DeviceComponentDocumentation.xml' path='Documentation/Device[@Name="DeviceComponent"]/DeviceComponents/*'/>
    [ComponentDataStoragePlace("MPI535SerialController")]
    [ComponentDescription("CID_MPI535SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AnyTime)]
	public class MPI535SerialController : Communication.ModBUS.Families.MPI540.MPI540SerialController<Communication.ModBUS.Families.MPI530.MPI530SerialPortCommunication<ModBUSDeviceFrameBuilder>, ModBUSDeviceFrameBuilder>
	{
		/// <summary>
		/// Создает новый экземпляр типа <see cref="MPI535SerialController"/>.
		/// </summary>
		public MPI535SerialController()
        {
            // Таблица соответствия имен параметров адресам регистров.
            DeviceParameterMemoryLocation.Add("PRE_U_AC_LN_R0_A", 0x0000);
            // The _B name is given the same address as the _A name above it (both 0x0000), and
            // most of the table follows this pairing. Moving one half of a pair to a new address
            // without the other makes the two names resolve to different registers.
            DeviceParameterMemoryLocation.Add("PRE_U_AC_LN_R0_B", 0x0000);
            // The R0 and R1 suffixes step the address by one, so the four PRE_U_AC_LN names cover
            // two consecutive addresses: the R0 pair at 0x0000 and the R1 pair at 0x0001.
            DeviceParameterMemoryLocation.Add("PRE_U_AC_LN_R1_A", 0x0001);
            DeviceParameterMemoryLocation.Add("PRE_U_AC_LN_R1_B", 0x0001);
            // Each LN, LPE and NPE group takes the next two addresses. The three AC groups
            // therefore fill 0x0000 through 0x0005, with LPE starting at 0x0002 and NPE at 0x0004.
            DeviceParameterMemoryLocation.Add("PRE_U_AC_LPE_R0_A", 0x0002);
            DeviceParameterMemoryLocation.Add("PRE_U_AC_LPE_R0_B", 0x0002);
            DeviceParameterMemoryLocation.Add("PRE_U_AC_LPE_R1_A", 0x0003);
            DeviceParameterMemoryLocation.Add("PRE_U_AC_LPE_R1_B", 0x0003);
            DeviceParameterMemoryLocation.Add("PRE_U_AC_NPE_R0_A", 0x0004);
            DeviceParameterMemoryLocation.Add("PRE_U_AC_NPE_R0_B", 0x0004);
            DeviceParameterMemoryLocation.Add("PRE_U_AC_NPE_R1_A", 0x0005);
            DeviceParameterMemoryLocation.Add("PRE_U_AC_NPE_R1_B", 0x0005);
            // The DC groups repeat the AC layout six addresses higher. For example, PRE_U_DC_LN_R0
            // is at 0x0000 + 6 = 0x0006, and the run ends with PRE_U_DC_NPE_R1 at 0x000B (11).
            DeviceParameterMemoryLocation.Add("PRE_U_DC_LN_R0_A", 0x0006);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_LN_R0_B", 0x0006);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_LN_R1_A", 0x0007);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_LN_R1_B", 0x0007);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_LPE_R0_A", 0x0008);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_LPE_R0_B", 0x0008);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_LPE_R1_A", 0x0009);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_LPE_R1_B", 0x0009);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_NPE_R0_A", 0x000A);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_NPE_R0_B", 0x000A);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_NPE_R1_A", 0x000B);
            DeviceParameterMemoryLocation.Add("PRE_U_DC_NPE_R1_B", 0x000B);
            DeviceParameterMemoryLocation.Add("RBEEP_U_FORWARD_R0_A", 0x000C);
            DeviceParameterMemoryLocation.Add("RBEEP_U_FORWARD_R0_B", 0x000C);
            DeviceParameterMemoryLocation.Add("RBEEP_U_FORWARD_R1_A", 0x000D);
            DeviceParameterMemoryLocation.Add("RBEEP_U_FORWARD_R1_B", 0x000D);
            DeviceParameterMemoryLocation.Add("RBEEP_I_FORWARD_R0_A", 0x000E);
            DeviceParameterMemoryLocation.Add("RBEEP_I_FORWARD_R0_B", 0x000E);
            DeviceParameterMemoryLocation.Add("RBEEP_R_FORWARD_R0_A", 0x000F);
            DeviceParameterMemoryLocation.Add("RBEEP_R_FORWARD_R0_B", 0x000F);
            // The RCONT FORWARD names repeat the four-address RBEEP layout at 0x0010 to 0x0013.
            // The REVERSED names that follow take the next four, 0x0014 to 0x0017 (20 to 23).
            DeviceParameterMemoryLocation.Add("RCONT_U_FORWARD_R0_A", 0x0010);
            DeviceParameterMemoryLocation.Add("RCONT_U_FORWARD_R0_B", 0x0010);
            DeviceParameterMemoryLocation.Add("RCONT_U_FORWARD_R1_A", 0x0011);
            DeviceParameterMemoryLocation.Add("RCONT_U_FORWARD_R1_B", 0x0011);
            DeviceParameterMemoryLocation.Add("RCONT_I_FORWARD_R0_A", 0x0012);
            DeviceParameterMemoryLocation.Add("RCONT_I_FORWARD_R0_B", 0x0012);
            DeviceParameterMemoryLocation.Add("RCONT_R_FORWARD_R0_A", 0x0013);
            DeviceParameterMemoryLocation.Add("RCONT_R_FORWARD_R0_B", 0x0013);
            // The REVERSED set starts at 0x0014, which is 0x0010 + 4, so each RCONT direction
            // occupies exactly four addresses.
            DeviceParameterMemoryLocation.Add("RCONT_U_REVERSED_R0_A", 0x0014);
            DeviceParameterMemoryLocation.Add("RCONT_U_REVERSED_R0_B", 0x0014);
            DeviceParameterMemoryLocation.Add("RCONT_U_REVERSED_R1_A", 0x0015);
            DeviceParameterMemoryLocation.Add("RCONT_U_REVERSED_R1_B", 0x0015);
            DeviceParameterMemoryLocation.Add("RCONT_I_REVERSED_R0_A", 0x0016);
            DeviceParameterMemoryLocation.Add("RCONT_I_REVERSED_R0_B", 0x0016);
            DeviceParameterMemoryLocation.Add("RCONT_R_REVERSED_R0_A", 0x0017);
            DeviceParameterMemoryLocation.Add("RCONT_R_REVERSED_R0_B", 0x0017);
            // The RCD_GEN pairs R0 through R5 sit at 0x0018 + n. For example, R3 is at 0x0018 + 3
            // = 0x001B (27), and R_S3 follows the last pair at 0x001E.
            DeviceParameterMemoryLocation.Add("RCD_GEN_R0_A", 0x0018);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R0_B", 0x0018);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R1_A", 0x0019);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R1_B", 0x0019);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R2_A", 0x001A);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R2_B", 0x001A);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R3_A", 0x001B);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R3_B", 0x001B);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R4_A", 0x001C);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R4_B", 0x001C);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R5_A", 0x001D);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R5_B", 0x001D);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R_S3_A", 0x001E);
            DeviceParameterMemoryLocation.Add("RCD_GEN_R_S3_B", 0x001E);
            // The IMAX names carry no _A/_B suffix, so each takes an address of its own. Index n
            // sits at 0x001F + n, so R3 resolves to 0x0022 (34) and R5 ends the run at 0x0024.
            DeviceParameterMemoryLocation.Add("RCD_GEN_IMAX_R0", 0x001F);
            DeviceParameterMemoryLocation.Add("RCD_GEN_IMAX_R1", 0x0020);
            DeviceParameterMemoryLocation.Add("RCD_GEN_IMAX_R2", 0x0021);
            DeviceParameterMemoryLocation.Add("RCD_GEN_IMAX_R3", 0x0022);
            DeviceParameterMemoryLocation.Add("RCD_GEN_IMAX_R4", 0x0023);
            DeviceParameterMemoryLocation.Add("RCD_GEN_IMAX_R5", 0x0024);
            // The RCD_RE pairs R0 through R5 continue directly after IMAX at 0x0025 + n, ending
            // with R5 at 0x002A (42).
            DeviceParameterMemoryLocation.Add("RCD_RE_R0_A", 0x0025);
            DeviceParameterMemoryLocation.Add("RCD_RE_R0_B", 0x0025);
            DeviceParameterMemoryLocation.Add("RCD_RE_R1_A", 0x0026);
            DeviceParameterMemoryLocation.Add("RCD_RE_R1_B", 0x0026);
            DeviceParameterMemoryLocation.Add("RCD_RE_R2_A", 0x0027);
            DeviceParameterMemoryLocation.Add("RCD_RE_R2_B", 0x0027);
            DeviceParameterMemoryLocation.Add("RCD_RE_R3_A", 0x0028);
            DeviceParameterMemoryLocation.Add("RCD_RE_R3_B", 0x0028);
            DeviceParameterMemoryLocation.Add("RCD_RE_R4_A", 0x0029);
            DeviceParameterMemoryLocation.Add("RCD_RE_R4_B", 0x0029);
            DeviceParameterMemoryLocation.Add("RCD_RE_R5_A", 0x002A);
            DeviceParameterMemoryLocation.Add("RCD_RE_R5_B", 0x002A);
            // Three LOOP_U pairs for LPE, LN and NPE close this stretch at 0x002B to 0x002D. The
            // next two addresses, 0x002E and 0x002F, are used by the four single names that
            // follow.
            DeviceParameterMemoryLocation.Add("LOOP_U_LPE_R0_A", 0x002B);
            DeviceParameterMemoryLocation.Add("LOOP_U_LPE_R0_B", 0x002B);
            DeviceParameterMemoryLocation.Add("LOOP_U_LN_R0_A", 0x002C);
            DeviceParameterMemoryLocation.Add("LOOP_U_LN_R0_B", 0x002C);
            DeviceParameterMemoryLocation.Add("LOOP_U_NPE_R0_A", 0x002D);
            DeviceParameterMemoryLocation.Add("LOOP_U_NPE_R0_B", 0x002D);
            DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_1450HZ_GENERAL", 0x002E);
            DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_1740HZ_GENERAL", 0x002F);
            DeviceParameterMemoryLocation.Add("NOT_USED_01", 0x002E);
            DeviceParameterMemoryLocation.Add("CAL_VERSION", 0x002F);
            // LOOP_UP is a pair at 0x0030. After it, LPE and NPE each list the suffixes 20, 200
            // and 2000 at consecutive addresses: LPE at 0x0031 to 0x0033, and NPE at 0x0034 to
            // 0x0036.
            DeviceParameterMemoryLocation.Add("LOOP_UP_A", 0x0030);
            DeviceParameterMemoryLocation.Add("LOOP_UP_B", 0x0030);
            DeviceParameterMemoryLocation.Add("LOOP_LPE_A15LO_20_A", 0x0031);
            DeviceParameterMemoryLocation.Add("LOOP_LPE_A15LO_20_B", 0x0031);
            DeviceParameterMemoryLocation.Add("LOOP_LPE_A15LO_200_A", 0x0032);
            DeviceParameterMemoryLocation.Add("LOOP_LPE_A15LO_200_B", 0x0032);
            DeviceParameterMemoryLocation.Add("LOOP_LPE_A15LO_2000_A", 0x0033);
            DeviceParameterMemoryLocation.Add("LOOP_LPE_A15LO_2000_B", 0x0033);
            DeviceParameterMemoryLocation.Add("LOOP_NPE_A15LO_20_A", 0x0034);
            DeviceParameterMemoryLocation.Add("LOOP_NPE_A15LO_20_B", 0x0034);
            DeviceParameterMemoryLocation.Add("LOOP_NPE_A15LO_200_A", 0x0035);
            DeviceParameterMemoryLocation.Add("LOOP_NPE_A15LO_200_B", 0x0035);
            DeviceParameterMemoryLocation.Add("LOOP_NPE_A15LO_2000_A", 0x0036);
            DeviceParameterMemoryLocation.Add("LOOP_NPE_A15LO_2000_B", 0x0036);
            // From here up to 0x003F, every name is single and takes its own address. LOOP_RZW
            // through LOOP_R_WIRE_20m fill 0x0037 to 0x003F (55 to 63).
            DeviceParameterMemoryLocation.Add("LOOP_RZW", 0x0037);
            DeviceParameterMemoryLocation.Add("LOOP_U_KEY", 0x0038);
            DeviceParameterMemoryLocation.Add("LOOP_R_INPUT_OFFSET", 0x0039);
            // The six LOOP_R_WIRE names occupy 0x003A through 0x003F in the order listed, one
            // address each.
            DeviceParameterMemoryLocation.Add("LOOP_R_WIRE_WS_01", 0x003A);
            DeviceParameterMemoryLocation.Add("LOOP_R_WIRE_WS_02", 0x003B);
            DeviceParameterMemoryLocation.Add("LOOP_R_WIRE_1_2m", 0x003C);
            DeviceParameterMemoryLocation.Add("LOOP_R_WIRE_5m", 0x003D);
            DeviceParameterMemoryLocation.Add("LOOP_R_WIRE_10m", 0x003E);
            DeviceParameterMemoryLocation.Add("LOOP_R_WIRE_20m", 0x003F);
            // The RE_U entries form a grid of four blocks (SE 50HZ, SES 50HZ, SE 60HZ, SES 60HZ).
            // Each block has six suffixes in a fixed order: 50V_50V, 50V_5V, 20V_20V, 20V_2V,
            // 2V_2V and 2V_0_2V. The address is 0x0040 + 6 × block + suffix index. For example,
            // SES 60HZ 20V_2V gives 0x40 + 18 + 3 = 0x0055, which matches its entry below.
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_50V_50V_A", 0x0040);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_50V_50V_B", 0x0040);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_50V_5V_A", 0x0041);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_50V_5V_B", 0x0041);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_20V_20V_A", 0x0042);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_20V_20V_B", 0x0042);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_20V_2V_A", 0x0043);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_20V_2V_B", 0x0043);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_2V_2V_A", 0x0044);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_2V_2V_B", 0x0044);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_2V_0_2V_A", 0x0045);
            DeviceParameterMemoryLocation.Add("RE_U_SE_50HZ_2V_0_2V_B", 0x0045);
            // The SES 50HZ block starts at 0x0046, six addresses after SE 50HZ, and keeps the same
            // suffix order.
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_50V_50V_A", 0x0046);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_50V_50V_B", 0x0046);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_50V_5V_A", 0x0047);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_50V_5V_B", 0x0047);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_20V_20V_A", 0x0048);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_20V_20V_B", 0x0048);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_20V_2V_A", 0x0049);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_20V_2V_B", 0x0049);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_2V_2V_A", 0x004A);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_2V_2V_B", 0x004A);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_2V_0_2V_A", 0x004B);
            DeviceParameterMemoryLocation.Add("RE_U_SES_50HZ_2V_0_2V_B", 0x004B);
            // The 60HZ blocks follow the 50HZ ones, with SE starting at 0x004C and SES at 0x0052.
            // The grid ends at 0x0057 (87).
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_50V_50V_A", 0x004C);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_50V_50V_B", 0x004C);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_50V_5V_A", 0x004D);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_50V_5V_B", 0x004D);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_20V_20V_A", 0x004E);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_20V_20V_B", 0x004E);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_20V_2V_A", 0x004F);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_20V_2V_B", 0x004F);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_2V_2V_A", 0x0050);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_2V_2V_B", 0x0050);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_2V_0_2V_A", 0x0051);
            DeviceParameterMemoryLocation.Add("RE_U_SE_60HZ_2V_0_2V_B", 0x0051);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_50V_50V_A", 0x0052);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_50V_50V_B", 0x0052);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_50V_5V_A", 0x0053);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_50V_5V_B", 0x0053);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_20V_20V_A", 0x0054);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_20V_20V_B", 0x0054);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_20V_2V_A", 0x0055);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_20V_2V_B", 0x0055);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_2V_2V_A", 0x0056);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_2V_2V_B", 0x0056);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_2V_0_2V_A", 0x0057);
            DeviceParameterMemoryLocation.Add("RE_U_SES_60HZ_2V_0_2V_B", 0x0057);
            // For each frequency, RE_I lists two T suffixes and then eight C suffixes, so each
            // frequency takes ten addresses. The 50HZ names use 0x0058 to 0x0061.
            DeviceParameterMemoryLocation.Add("RE_I_T_50HZ_30MA_30MA_A", 0x0058);
            DeviceParameterMemoryLocation.Add("RE_I_T_50HZ_30MA_30MA_B", 0x0058);
            DeviceParameterMemoryLocation.Add("RE_I_T_50HZ_3MA_3MA_A", 0x0059);
            DeviceParameterMemoryLocation.Add("RE_I_T_50HZ_3MA_3MA_B", 0x0059);
            // The eight C suffixes step down in a fixed order from 3000MA_3000MA to 3MA_0_3MA.
            // Each one gets the next address, from 0x005A to 0x0061.
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3000MA_3000MA_A", 0x005A);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3000MA_3000MA_B", 0x005A);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3000MA_300MA_A", 0x005B);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3000MA_300MA_B", 0x005B);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_300MA_300MA_A", 0x005C);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_300MA_300MA_B", 0x005C);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_300MA_30MA_A", 0x005D);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_300MA_30MA_B", 0x005D);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_30MA_30MA_A", 0x005E);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_30MA_30MA_B", 0x005E);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_30MA_3MA_A", 0x005F);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_30MA_3MA_B", 0x005F);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3MA_3MA_A", 0x0060);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3MA_3MA_B", 0x0060);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3MA_0_3MA_A", 0x0061);
            DeviceParameterMemoryLocation.Add("RE_I_C_50HZ_3MA_0_3MA_B", 0x0061);
            // The 60HZ names mirror the 50HZ layout ten addresses higher. For example,
            // RE_I_C_60HZ_30MA_3MA is at 0x005F + 10 = 0x0069.
            DeviceParameterMemoryLocation.Add("RE_I_T_60HZ_30MA_30MA_A", 0x0062);
            DeviceParameterMemoryLocation.Add("RE_I_T_60HZ_30MA_30MA_B", 0x0062);
            DeviceParameterMemoryLocation.Add("RE_I_T_60HZ_3MA_3MA_A", 0x0063);
            DeviceParameterMemoryLocation.Add("RE_I_T_60HZ_3MA_3MA_B", 0x0063);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3000MA_3000MA_A", 0x0064);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3000MA_3000MA_B", 0x0064);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3000MA_300MA_A", 0x0065);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3000MA_300MA_B", 0x0065);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_300MA_300MA_A", 0x0066);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_300MA_300MA_B", 0x0066);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_300MA_30MA_A", 0x0067);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_300MA_30MA_B", 0x0067);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_30MA_30MA_A", 0x0068);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_30MA_30MA_B", 0x0068);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_30MA_3MA_A", 0x0069);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_30MA_3MA_B", 0x0069);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3MA_3MA_A", 0x006A);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3MA_3MA_B", 0x006A);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3MA_0_3MA_A", 0x006B);
            DeviceParameterMemoryLocation.Add("RE_I_C_60HZ_3MA_0_3MA_B", 0x006B);
            // From 0x006C to 0x0079, each name is single, covering fourteen addresses. The order
            // is the level names, then the integrator names, then AUTOZERO_RE_25V.
            DeviceParameterMemoryLocation.Add("RE_U_VOLTAGE_LEVEL_50_20V", 0x006C);
            DeviceParameterMemoryLocation.Add("RE_U_VOLTAGE_LEVEL_20_2V", 0x006D);
            DeviceParameterMemoryLocation.Add("RE_I_CURRENT_LEVEL_30MA_3MA", 0x006E);
            DeviceParameterMemoryLocation.Add("RE_CLAMPS_I_CURRENT_LEVEL_3000MA_300MA", 0x006F);
            DeviceParameterMemoryLocation.Add("RE_CLAMPS_I_CURRENT_LEVEL_300MA_30MA", 0x0070);
            DeviceParameterMemoryLocation.Add("RE_CLAMPS_I_CURRENT_LEVEL_30MA_3MA", 0x0071);
            DeviceParameterMemoryLocation.Add("RE_U_INTEGRATOR_LEVEL_50V", 0x0072);
            DeviceParameterMemoryLocation.Add("RE_U_INTEGRATOR_LEVEL_20V", 0x0073);
            DeviceParameterMemoryLocation.Add("RE_U_INTEGRATOR_LEVEL_2V", 0x0074);
            DeviceParameterMemoryLocation.Add("RE_I_INTEGRATOR_LEVEL_3000MA", 0x0075);
            DeviceParameterMemoryLocation.Add("RE_I_INTEGRATOR_LEVEL_300MA", 0x0076);
            DeviceParameterMemoryLocation.Add("RE_I_INTEGRATOR_LEVEL_30MA", 0x0077);
            // RE_I_INTEGRATOR_LEVEL_ZERO follows the three current integrator names at 0x0078.
            // AUTOZERO_RE_25V then ends the single-name run at 0x0079.
            DeviceParameterMemoryLocation.Add("RE_I_INTEGRATOR_LEVEL_ZERO", 0x0078);
            DeviceParameterMemoryLocation.Add("AUTOZERO_RE_25V", 0x0079);
            // For each frequency, LOOP_A15FAST_U lists NPE and then LPE, each with the suffixes
            // 50V, 20V and 2V, so each frequency takes six addresses. For example, LPE 60HZ 2V
            // resolves to 0x007A + 6 + 3 + 2 = 0x0085.
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_50HZ_50V_A", 0x007A);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_50HZ_50V_B", 0x007A);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_50HZ_20V_A", 0x007B);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_50HZ_20V_B", 0x007B);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_50HZ_2V_A", 0x007C);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_50HZ_2V_B", 0x007C);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_50HZ_50V_A", 0x007D);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_50HZ_50V_B", 0x007D);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_50HZ_20V_A", 0x007E);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_50HZ_20V_B", 0x007E);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_50HZ_2V_A", 0x007F);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_50HZ_2V_B", 0x007F);
            // The 60HZ names repeat the 50HZ order six addresses higher, at 0x0080 to 0x0085.
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_60HZ_50V_A", 0x0080);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_60HZ_50V_B", 0x0080);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_60HZ_20V_A", 0x0081);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_60HZ_20V_B", 0x0081);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_60HZ_2V_A", 0x0082);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_NPE_60HZ_2V_B", 0x0082);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_60HZ_50V_A", 0x0083);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_60HZ_50V_B", 0x0083);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_60HZ_20V_A", 0x0084);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_60HZ_20V_B", 0x0084);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_60HZ_2V_A", 0x0085);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_U_LPE_60HZ_2V_B", 0x0085);
            // LOOP_A15FAST_I_PE has a single pair per frequency: 50HZ at 0x0086 and 60HZ at
            // 0x0087.
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_I_PE_50HZ_30MA_A", 0x0086);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_I_PE_50HZ_30MA_B", 0x0086);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_I_PE_60HZ_30MA_A", 0x0087);
            DeviceParameterMemoryLocation.Add("LOOP_A15FAST_I_PE_60HZ_30MA_B", 0x0087);
            // THUMB_TACK is a lone pair at 0x0088, between the LOOP_A15FAST names and the RISO
            // names.
            DeviceParameterMemoryLocation.Add("THUMB_TACK_A", 0x0088);
            DeviceParameterMemoryLocation.Add("THUMB_TACK_B", 0x0088);
            // The RISO_UHV pairs with index n sit at 0x0089 + n for n from 0 to 4. The RISO_I
            // pairs below then sit at 0x008E + n for n from 0 to 3.
            DeviceParameterMemoryLocation.Add("RISO_UHV_0_A", 0x0089);
            DeviceParameterMemoryLocation.Add("RISO_UHV_0_B", 0x0089);
            DeviceParameterMemoryLocation.Add("RISO_UHV_1_A", 0x008A);
            DeviceParameterMemoryLocation.Add("RISO_UHV_1_B", 0x008A);
            DeviceParameterMemoryLocation.Add("RISO_UHV_2_A", 0x008B);
            DeviceParameterMemoryLocation.Add("RISO_UHV_2_B", 0x008B);
            DeviceParameterMemoryLocation.Add("RISO_UHV_3_A", 0x008C);
            DeviceParameterMemoryLocation.Add("RISO_UHV_3_B", 0x008C);
            DeviceParameterMemoryLocation.Add("RISO_UHV_4_A", 0x008D);
            DeviceParameterMemoryLocation.Add("RISO_UHV_4_B", 0x008D);
            DeviceParameterMemoryLocation.Add("RISO_I_0_A", 0x008E);
            DeviceParameterMemoryLocation.Add("RISO_I_0_B", 0x008E);
            DeviceParameterMemoryLocation.Add("RISO_I_1_A", 0x008F);
            DeviceParameterMemoryLocation.Add("RISO_I_1_B", 0x008F);
            DeviceParameterMemoryLocation.Add("RISO_I_2_A", 0x0090);
            DeviceParameterMemoryLocation.Add("RISO_I_2_B", 0x0090);
            DeviceParameterMemoryLocation.Add("RISO_I_3_A", 0x0091);
            DeviceParameterMemoryLocation.Add("RISO_I_3_B", 0x0091);
            // The RISO_DAC names have only an _A form with no _B partner. Index n is at 0x0092 +
            // n, so index 4 ends at 0x0096.
            DeviceParameterMemoryLocation.Add("RISO_DAC_0_A", 0x0092);
            DeviceParameterMemoryLocation.Add("RISO_DAC_1_A", 0x0093);
            DeviceParameterMemoryLocation.Add("RISO_DAC_2_A", 0x0094);
            DeviceParameterMemoryLocation.Add("RISO_DAC_3_A", 0x0095);
            DeviceParameterMemoryLocation.Add("RISO_DAC_4_A", 0x0096);
            // The five IRMS_HARD pairs, from 10A down to 3MA, take 0x0097 through 0x009B in the
            // order listed.
            DeviceParameterMemoryLocation.Add("IRMS_HARD_10A_A", 0x0097);
            DeviceParameterMemoryLocation.Add("IRMS_HARD_10A_B", 0x0097);
            DeviceParameterMemoryLocation.Add("IRMS_HARD_3A_A", 0x0098);
            DeviceParameterMemoryLocation.Add("IRMS_HARD_3A_B", 0x0098);
            DeviceParameterMemoryLocation.Add("IRMS_HARD_300MA_A", 0x0099);
            DeviceParameterMemoryLocation.Add("IRMS_HARD_300MA_B", 0x0099);
            DeviceParameterMemoryLocation.Add("IRMS_HARD_30MA_A", 0x009A);
            DeviceParameterMemoryLocation.Add("IRMS_HARD_30MA_B", 0x009A);
            DeviceParameterMemoryLocation.Add("IRMS_HARD_3MA_A", 0x009B);
            DeviceParameterMemoryLocation.Add("IRMS_HARD_3MA_B", 0x009B);
            // The 125HZ and 150HZ offsets each have a GENERAL and a 2XCLAMPS name, while 725HZ and
            // 870HZ have only GENERAL, giving 0x009C to 0x00A1. The other RECTIFIER_OFFSET names
            // are at 0x002E and 0x002F, so a search for this family has to cover both places.
            DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_125HZ_GENERAL", 0x009C);
            DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_125HZ_2XCLAMPS", 0x009D);
            DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_150HZ_GENERAL", 0x009E);
            DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_150HZ_2XCLAMPS", 0x009F);
            DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_725HZ_GENERAL", 0x00A0);
            DeviceParameterMemoryLocation.Add("RECTIFIER_OFFSET_870HZ_GENERAL", 0x00A1);
            // The five RISO_R_CORRECTION names are single entries at 0x00A2 through 0x00A6. This
            // places part of the RISO family here, apart from the main run at 0x0089 to 0x0096.
            DeviceParameterMemoryLocation.Add("RISO_R_CORRECTION_50V", 0x00A2);
            DeviceParameterMemoryLocation.Add("RISO_R_CORRECTION_100V", 0x00A3);
            DeviceParameterMemoryLocation.Add("RISO_R_CORRECTION_250V", 0x00A4);
            DeviceParameterMemoryLocation.Add("RISO_R_CORRECTION_500V", 0x00A5);
            DeviceParameterMemoryLocation.Add("RISO_R_CORRECTION_1000V", 0x00A6);
            // AUTOZERO_RE_50V is at 0x00A7, far from its counterpart AUTOZERO_RE_25V at 0x0079.
            DeviceParameterMemoryLocation.Add("AUTOZERO_RE_50V", 0x00A7);
            // This is the highest address in the table, 0x00A8 (168). Together the entries use
            // every address from 0x0000 to 0x00A8, which is 169 registers, so the next unused
            // address is 0x00A9.
            DeviceParameterMemoryLocation.Add("LOOP_R_INPUT_RCDFAST_OFFSET", 0x00A8);
        }
	}
}
