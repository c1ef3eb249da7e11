/*
 * Binds the MRU200 serial controller to one concrete communication class and frame builder, and
 * fills the inherited DeviceParameterMemoryLocation table with parameter names and the memory
 * location each name resolves to. All of the work happens in the parameterless constructor. base()
 * runs first, then 322 Add calls run in a fixed order. Most names come in _A/_B pairs that share
 * one location, and a few other names also share locations, so these 322 names map onto only 174
 * distinct values. Those values cover every location from 0x0000 through 0x00AD with no gap. They
 * fall into blocks whose addresses can be worked out from each name's group, frequency, NORM/EXT
 * and R suffixes.
 */
namespace Telbetor.Devices.Products.Major.MRU.MRU200
{
	using Telbetor.ComponentModel;
	using Telbetor.Devices.Products.Communication.FS.Families.MRU200;
	using Telbetor.SF;

	/// <summary>
	/// The three attributes give the class a storage-place string, a description string and the
	/// Long open-access-time value. The two strings are literals, so renaming the class or its
	/// namespace leaves them unchanged, and any stored data keyed by them still matches.
	/// </summary>
	[ComponentDataStoragePlace(@"MRU200SerialController")]
	[ComponentDescription(@"CID_MRU200SerialController")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Long)]
	public class MRU200SerialController : MRU200SerialController<MRU200SerialPortCommunication<MRU200FrameBuilder>, MRU200FrameBuilder>
	{

		/// <summary>
		/// C# runs base() before this body, so DeviceParameterMemoryLocation has to be usable once
		/// the base constructor returns, because every line below calls Add on it with no check.
		/// The Add calls run again on each construction. Their order does not follow address order:
		/// the list opens at 0x0077 and places the resistivity block (0x0096 and up) before the IAC
		/// block (0x003C and up). Nothing here depends on listing order, so a maintainer should
		/// read each address from its own entry and not infer it from the entry's position.
		/// </summary>
		public MRU200SerialController()
			: base()
		{
            #region СПРАВОЧНАЯ ТАБЛИЦА ВНУТРЕННИХ ПАРАМЕТРОВ
            // Like most names in this table, this one has an _A and a _B form that are registered
            // with the same location, here 0x0077. Changing the number on only one of the pair
            // makes the two names point to different places, so pairs should be edited together.
            DeviceParameterMemoryLocation.Add(@"COEF_IACGENERATOR_UDIV_A"                                  , 0x0077);
            DeviceParameterMemoryLocation.Add(@"COEF_IACGENERATOR_UDIV_B"                                  , 0x0077);
            // 0x0076 sits directly below the 0x0077 used by the pair above. It also fills the slot
            // between COEF_IMPACT_R2 (0x0075) and COEF_AUTOZERO_RE2P (0x0078). Without these first
            // two pairs, the location space from 0x0000 to 0x00AD would have two holes.
            DeviceParameterMemoryLocation.Add(@"COEF_BATTERY_R0_A"                                         , 0x0076);
            DeviceParameterMemoryLocation.Add(@"COEF_BATTERY_R0_B"                                         , 0x0076);
            // The COEF_U_SE block spans 0x0000 to 0x001D as three groups of ten: 16HZ from 0x0000,
            // 50HZ from 0x000A and 60HZ from 0x0014. Within a group, NORM R0 to R4 take offsets 0
            // to 4 and EXT R0 to R4 take offsets 5 to 9. So location = group base + (EXT ? 5 : 0)
            // + range. For this entry: 0x000A + 0 + 0 = 0x000A.
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_NORM_R0_A"                                  , 0x000A);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_NORM_R0_B"                                  , 0x000A);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_NORM_R0_A"                                  , 0x0014);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_NORM_R0_B"                                  , 0x0014);
            // The 16HZ group starts the whole location space. COEF_U_SE_16HZ_NORM_R0 at 0x0000 is
            // the lowest value in the table, even though it is listed after its 50HZ and 60HZ
            // siblings.
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_NORM_R0_A"                                  , 0x0000);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_NORM_R0_B"                                  , 0x0000);
            // The range number adds one per step. For example, R1 in the 50HZ group is 0x000A + 1
            // = 0x000B, and R1 in the 60HZ group is 0x0014 + 1 = 0x0015. Every range from R0 to R4
            // follows the same three-line pattern of 50HZ, 60HZ, 16HZ.
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_NORM_R1_A"                                  , 0x000B);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_NORM_R1_B"                                  , 0x000B);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_NORM_R1_A"                                  , 0x0015);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_NORM_R1_B"                                  , 0x0015);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_NORM_R1_A"                                  , 0x0001);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_NORM_R1_B"                                  , 0x0001);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_NORM_R2_A"                                  , 0x000C);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_NORM_R2_B"                                  , 0x000C);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_NORM_R2_A"                                  , 0x0016);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_NORM_R2_B"                                  , 0x0016);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_NORM_R2_A"                                  , 0x0002);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_NORM_R2_B"                                  , 0x0002);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_NORM_R3_A"                                  , 0x000D);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_NORM_R3_B"                                  , 0x000D);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_NORM_R3_A"                                  , 0x0017);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_NORM_R3_B"                                  , 0x0017);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_NORM_R3_A"                                  , 0x0003);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_NORM_R3_B"                                  , 0x0003);
            // R4 is the last NORM range, at offset 4 in each group: 0x000E, 0x0018 and 0x0004. The
            // next slot in each group (offset 5) belongs to EXT R0.
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_NORM_R4_A"                                  , 0x000E);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_NORM_R4_B"                                  , 0x000E);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_NORM_R4_A"                                  , 0x0018);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_NORM_R4_B"                                  , 0x0018);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_NORM_R4_A"                                  , 0x0004);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_NORM_R4_B"                                  , 0x0004);
            // EXT entries start five above the NORM entries of the same group. For example, 50HZ
            // EXT R0 = 0x000A + 5 + 0 = 0x000F, and 16HZ EXT R0 = 0x0000 + 5 = 0x0005.
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_EXT_R0_A"                                   , 0x000F);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_EXT_R0_B"                                   , 0x000F);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_EXT_R0_A"                                   , 0x0019);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_EXT_R0_B"                                   , 0x0019);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_EXT_R0_A"                                   , 0x0005);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_EXT_R0_B"                                   , 0x0005);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_EXT_R1_A"                                   , 0x0010);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_EXT_R1_B"                                   , 0x0010);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_EXT_R1_A"                                   , 0x001A);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_EXT_R1_B"                                   , 0x001A);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_EXT_R1_A"                                   , 0x0006);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_EXT_R1_B"                                   , 0x0006);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_EXT_R2_A"                                   , 0x0011);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_EXT_R2_B"                                   , 0x0011);
            // Worked check of the formula: 60HZ EXT R2 = 0x0014 + 5 + 2 = 0x001B, which is the
            // number on this line.
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_EXT_R2_A"                                   , 0x001B);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_EXT_R2_B"                                   , 0x001B);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_EXT_R2_A"                                   , 0x0007);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_EXT_R2_B"                                   , 0x0007);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_EXT_R3_A"                                   , 0x0012);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_EXT_R3_B"                                   , 0x0012);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_EXT_R3_A"                                   , 0x001C);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_EXT_R3_B"                                   , 0x001C);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_EXT_R3_A"                                   , 0x0008);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_EXT_R3_B"                                   , 0x0008);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_EXT_R4_A"                                   , 0x0013);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_50HZ_EXT_R4_B"                                   , 0x0013);
            // 60HZ EXT R4 = 0x0014 + 5 + 4 = 0x001D, the highest address in the COEF_U_SE block.
            // The COEF_U_SES block continues at 0x001E with no gap.
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_EXT_R4_A"                                   , 0x001D);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_60HZ_EXT_R4_B"                                   , 0x001D);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_EXT_R4_A"                                   , 0x0009);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SE_16HZ_EXT_R4_B"                                   , 0x0009);
            // COEF_U_SES uses the same ten-per-group layout as COEF_U_SE, shifted up by 0x001E.
            // Its group bases are 0x001E for 16HZ, 0x0028 for 50HZ and 0x0032 for 60HZ. This entry
            // is 0x0028 + 0 + 0 = 0x0028.
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_NORM_R0_A"                                 , 0x0028);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_NORM_R0_B"                                 , 0x0028);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_NORM_R0_A"                                 , 0x0032);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_NORM_R0_B"                                 , 0x0032);
            // 16HZ NORM R0 at 0x001E is the lowest address of this block, and it lies right after
            // COEF_U_SE's 0x001D.
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_NORM_R0_A"                                 , 0x001E);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_NORM_R0_B"                                 , 0x001E);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_NORM_R1_A"                                 , 0x0029);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_NORM_R1_B"                                 , 0x0029);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_NORM_R1_A"                                 , 0x0033);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_NORM_R1_B"                                 , 0x0033);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_NORM_R1_A"                                 , 0x001F);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_NORM_R1_B"                                 , 0x001F);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_NORM_R2_A"                                 , 0x002A);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_NORM_R2_B"                                 , 0x002A);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_NORM_R2_A"                                 , 0x0034);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_NORM_R2_B"                                 , 0x0034);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_NORM_R2_A"                                 , 0x0020);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_NORM_R2_B"                                 , 0x0020);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_NORM_R3_A"                                 , 0x002B);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_NORM_R3_B"                                 , 0x002B);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_NORM_R3_A"                                 , 0x0035);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_NORM_R3_B"                                 , 0x0035);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_NORM_R3_A"                                 , 0x0021);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_NORM_R3_B"                                 , 0x0021);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_NORM_R4_A"                                 , 0x002C);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_NORM_R4_B"                                 , 0x002C);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_NORM_R4_A"                                 , 0x0036);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_NORM_R4_B"                                 , 0x0036);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_NORM_R4_A"                                 , 0x0022);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_NORM_R4_B"                                 , 0x0022);
            // The EXT half again starts five above NORM. For example, 50HZ EXT R0 = 0x0028 + 5 =
            // 0x002D.
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_EXT_R0_A"                                  , 0x002D);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_EXT_R0_B"                                  , 0x002D);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_EXT_R0_A"                                  , 0x0037);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_EXT_R0_B"                                  , 0x0037);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_EXT_R0_A"                                  , 0x0023);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_EXT_R0_B"                                  , 0x0023);
            // Worked check: 50HZ EXT R1 = 0x0028 + 5 + 1 = 0x002E.
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_EXT_R1_A"                                  , 0x002E);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_EXT_R1_B"                                  , 0x002E);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_EXT_R1_A"                                  , 0x0038);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_EXT_R1_B"                                  , 0x0038);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_EXT_R1_A"                                  , 0x0024);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_EXT_R1_B"                                  , 0x0024);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_EXT_R2_A"                                  , 0x002F);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_EXT_R2_B"                                  , 0x002F);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_EXT_R2_A"                                  , 0x0039);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_EXT_R2_B"                                  , 0x0039);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_EXT_R2_A"                                  , 0x0025);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_EXT_R2_B"                                  , 0x0025);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_EXT_R3_A"                                  , 0x0030);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_EXT_R3_B"                                  , 0x0030);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_EXT_R3_A"                                  , 0x003A);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_EXT_R3_B"                                  , 0x003A);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_EXT_R3_A"                                  , 0x0026);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_EXT_R3_B"                                  , 0x0026);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_EXT_R4_A"                                  , 0x0031);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_50HZ_EXT_R4_B"                                  , 0x0031);
            // 60HZ EXT R4 = 0x0032 + 5 + 4 = 0x003B closes this block. The next block by address
            // is COEF_IAC at 0x003C, but that block is listed later, after the resistivity
            // entries.
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_EXT_R4_A"                                  , 0x003B);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_60HZ_EXT_R4_B"                                  , 0x003B);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_EXT_R4_A"                                  , 0x0027);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_16HZ_EXT_R4_B"                                  , 0x0027);
            // The resistivity block has only ranges R0 to R3. That makes NORM and EXT four entries
            // each and each frequency group eight wide, with bases 0x0096 for 16HZ, 0x009E for
            // 50HZ and 0x00A6 for 60HZ. So location = group base + (EXT ? 4 : 0) + range. This
            // entry is 0x009E + 0 + 0 = 0x009E. The five-wide pattern of the U_SE blocks does not
            // apply here.
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_50HZ_NORM_R0_A"                     , 0x009E);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_50HZ_NORM_R0_B"                     , 0x009E);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_60HZ_NORM_R0_A"                     , 0x00A6);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_60HZ_NORM_R0_B"                     , 0x00A6);
            // 0x0096 is the lowest resistivity address. It follows TURN_OFF_BATTERY_LEVEL at
            // 0x0095 directly, although that entry is the last one listed.
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_16HZ_NORM_R0_A"                     , 0x0096);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_16HZ_NORM_R0_B"                     , 0x0096);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_50HZ_NORM_R1_A"                     , 0x009F);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_50HZ_NORM_R1_B"                     , 0x009F);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_60HZ_NORM_R1_A"                     , 0x00A7);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_60HZ_NORM_R1_B"                     , 0x00A7);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_16HZ_NORM_R1_A"                     , 0x0097);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_16HZ_NORM_R1_B"                     , 0x0097);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_50HZ_NORM_R2_A"                     , 0x00A0);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_50HZ_NORM_R2_B"                     , 0x00A0);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_60HZ_NORM_R2_A"                     , 0x00A8);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_60HZ_NORM_R2_B"                     , 0x00A8);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_16HZ_NORM_R2_A"                     , 0x0098);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_16HZ_NORM_R2_B"                     , 0x0098);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_50HZ_NORM_R3_A"                     , 0x00A1);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_50HZ_NORM_R3_B"                     , 0x00A1);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_60HZ_NORM_R3_A"                     , 0x00A9);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_60HZ_NORM_R3_B"                     , 0x00A9);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_16HZ_NORM_R3_A"                     , 0x0099);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_16HZ_NORM_R3_B"                     , 0x0099);
            // Here EXT adds four, not five, because there is no R4. For example, 50HZ EXT R0 =
            // 0x009E + 4 = 0x00A2, and 16HZ EXT R0 = 0x0096 + 4 = 0x009A.
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_50HZ_EXT_R0_A"                      , 0x00A2);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_50HZ_EXT_R0_B"                      , 0x00A2);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_60HZ_EXT_R0_A"                      , 0x00AA);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_60HZ_EXT_R0_B"                      , 0x00AA);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_16HZ_EXT_R0_A"                      , 0x009A);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_16HZ_EXT_R0_B"                      , 0x009A);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_50HZ_EXT_R1_A"                      , 0x00A3);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_50HZ_EXT_R1_B"                      , 0x00A3);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_60HZ_EXT_R1_A"                      , 0x00AB);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_60HZ_EXT_R1_B"                      , 0x00AB);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_16HZ_EXT_R1_A"                      , 0x009B);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_16HZ_EXT_R1_B"                      , 0x009B);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_50HZ_EXT_R2_A"                      , 0x00A4);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_50HZ_EXT_R2_B"                      , 0x00A4);
            // Worked check: 60HZ EXT R2 = 0x00A6 + 4 + 2 = 0x00AC.
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_60HZ_EXT_R2_A"                      , 0x00AC);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_60HZ_EXT_R2_B"                      , 0x00AC);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_16HZ_EXT_R2_A"                      , 0x009C);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_16HZ_EXT_R2_B"                      , 0x009C);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_50HZ_EXT_R3_A"                      , 0x00A5);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_50HZ_EXT_R3_B"                      , 0x00A5);
            // 60HZ EXT R3 = 0x00A6 + 4 + 3 = 0x00AD is the highest location anywhere in the table.
            // The first value not already used is 0x00AE.
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_60HZ_EXT_R3_A"                      , 0x00AD);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_60HZ_EXT_R3_B"                      , 0x00AD);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_16HZ_EXT_R3_A"                      , 0x009D);
            DeviceParameterMemoryLocation.Add(@"COEF_U_SES_RESISTIVITY_16HZ_EXT_R3_B"                      , 0x009D);
            // The COEF_IAC block starts its ranges at R2, so the range offset is range - 2. NORM
            // and EXT are three entries each, and groups are six wide, with bases 0x003C for 16HZ,
            // 0x0042 for 50HZ and 0x0048 for 60HZ. This entry is 0x0042 + 0 + (2 - 2) = 0x0042.
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_50HZ_NORM_R2_A"                                   , 0x0042);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_50HZ_NORM_R2_B"                                   , 0x0042);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_60HZ_NORM_R2_A"                                   , 0x0048);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_60HZ_NORM_R2_B"                                   , 0x0048);
            // 16HZ NORM R2 at 0x003C continues directly from COEF_U_SES's last address, 0x003B.
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_16HZ_NORM_R2_A"                                   , 0x003C);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_16HZ_NORM_R2_B"                                   , 0x003C);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_50HZ_NORM_R3_A"                                   , 0x0043);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_50HZ_NORM_R3_B"                                   , 0x0043);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_60HZ_NORM_R3_A"                                   , 0x0049);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_60HZ_NORM_R3_B"                                   , 0x0049);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_16HZ_NORM_R3_A"                                   , 0x003D);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_16HZ_NORM_R3_B"                                   , 0x003D);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_50HZ_NORM_R4_A"                                   , 0x0044);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_50HZ_NORM_R4_B"                                   , 0x0044);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_60HZ_NORM_R4_A"                                   , 0x004A);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_60HZ_NORM_R4_B"                                   , 0x004A);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_16HZ_NORM_R4_A"                                   , 0x003E);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_16HZ_NORM_R4_B"                                   , 0x003E);
            // EXT adds three in this block. For example, 50HZ EXT R2 = 0x0042 + 3 + 0 = 0x0045.
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_50HZ_EXT_R2_A"                                    , 0x0045);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_50HZ_EXT_R2_B"                                    , 0x0045);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_60HZ_EXT_R2_A"                                    , 0x004B);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_60HZ_EXT_R2_B"                                    , 0x004B);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_16HZ_EXT_R2_A"                                    , 0x003F);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_16HZ_EXT_R2_B"                                    , 0x003F);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_50HZ_EXT_R3_A"                                    , 0x0046);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_50HZ_EXT_R3_B"                                    , 0x0046);
            // Worked check: 60HZ EXT R3 = 0x0048 + 3 + (3 - 2) = 0x004C.
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_60HZ_EXT_R3_A"                                    , 0x004C);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_60HZ_EXT_R3_B"                                    , 0x004C);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_16HZ_EXT_R3_A"                                    , 0x0040);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_16HZ_EXT_R3_B"                                    , 0x0040);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_50HZ_EXT_R4_A"                                    , 0x0047);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_50HZ_EXT_R4_B"                                    , 0x0047);
            // 60HZ EXT R4 = 0x0048 + 3 + 2 = 0x004D ends the block. The clamps block starts at
            // 0x004E.
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_60HZ_EXT_R4_A"                                    , 0x004D);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_60HZ_EXT_R4_B"                                    , 0x004D);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_16HZ_EXT_R4_A"                                    , 0x0041);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_16HZ_EXT_R4_B"                                    , 0x0041);
            // The clamps block covers R3 to R6, so the offset is range - 3. NORM and EXT are four
            // entries each, and groups are eight wide, with bases 0x004E for 16HZ, 0x0056 for 50HZ
            // and 0x005E for 60HZ. This entry is 0x0056 + 0 + 0 = 0x0056.
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_50HZ_NORM_R3_A"                            , 0x0056);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_50HZ_NORM_R3_B"                            , 0x0056);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_60HZ_NORM_R3_A"                            , 0x005E);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_60HZ_NORM_R3_B"                            , 0x005E);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_16HZ_NORM_R3_A"                            , 0x004E);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_16HZ_NORM_R3_B"                            , 0x004E);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_50HZ_NORM_R4_A"                            , 0x0057);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_50HZ_NORM_R4_B"                            , 0x0057);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_60HZ_NORM_R4_A"                            , 0x005F);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_60HZ_NORM_R4_B"                            , 0x005F);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_16HZ_NORM_R4_A"                            , 0x004F);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_16HZ_NORM_R4_B"                            , 0x004F);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_50HZ_NORM_R5_A"                            , 0x0058);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_50HZ_NORM_R5_B"                            , 0x0058);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_60HZ_NORM_R5_A"                            , 0x0060);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_60HZ_NORM_R5_B"                            , 0x0060);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_16HZ_NORM_R5_A"                            , 0x0050);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_16HZ_NORM_R5_B"                            , 0x0050);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_50HZ_NORM_R6_A"                            , 0x0059);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_50HZ_NORM_R6_B"                            , 0x0059);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_60HZ_NORM_R6_A"                            , 0x0061);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_60HZ_NORM_R6_B"                            , 0x0061);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_16HZ_NORM_R6_A"                            , 0x0051);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_16HZ_NORM_R6_B"                            , 0x0051);
            // EXT adds four in this block. For example, 50HZ EXT R3 = 0x0056 + 4 + 0 = 0x005A.
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_50HZ_EXT_R3_A"                             , 0x005A);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_50HZ_EXT_R3_B"                             , 0x005A);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_60HZ_EXT_R3_A"                             , 0x0062);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_60HZ_EXT_R3_B"                             , 0x0062);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_16HZ_EXT_R3_A"                             , 0x0052);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_16HZ_EXT_R3_B"                             , 0x0052);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_50HZ_EXT_R4_A"                             , 0x005B);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_50HZ_EXT_R4_B"                             , 0x005B);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_60HZ_EXT_R4_A"                             , 0x0063);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_60HZ_EXT_R4_B"                             , 0x0063);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_16HZ_EXT_R4_A"                             , 0x0053);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_16HZ_EXT_R4_B"                             , 0x0053);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_50HZ_EXT_R5_A"                             , 0x005C);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_50HZ_EXT_R5_B"                             , 0x005C);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_60HZ_EXT_R5_A"                             , 0x0064);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_60HZ_EXT_R5_B"                             , 0x0064);
            // Worked check: 16HZ EXT R5 = 0x004E + 4 + (5 - 3) = 0x0054.
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_16HZ_EXT_R5_A"                             , 0x0054);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_16HZ_EXT_R5_B"                             , 0x0054);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_50HZ_EXT_R6_A"                             , 0x005D);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_50HZ_EXT_R6_B"                             , 0x005D);
            // 60HZ EXT R6 = 0x005E + 4 + 3 = 0x0065, the top of the clamps block. The
            // COEF_IRMS_HARD run starts at 0x0066.
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_60HZ_EXT_R6_A"                             , 0x0065);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_60HZ_EXT_R6_B"                             , 0x0065);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_16HZ_EXT_R6_A"                             , 0x0055);
            DeviceParameterMemoryLocation.Add(@"COEF_IAC_CLAMPS_16HZ_EXT_R6_B"                             , 0x0055);
            // From here on, names have no frequency or NORM/EXT part, so the address is just a
            // base plus the range. COEF_IRMS_HARD is 0x0066 + range for R0 to R6, ending at
            // 0x006C.
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_HARD_R0_A"                                       , 0x0066);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_HARD_R0_B"                                       , 0x0066);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_HARD_R1_A"                                       , 0x0067);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_HARD_R1_B"                                       , 0x0067);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_HARD_R2_A"                                       , 0x0068);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_HARD_R2_B"                                       , 0x0068);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_HARD_R3_A"                                       , 0x0069);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_HARD_R3_B"                                       , 0x0069);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_HARD_R4_A"                                       , 0x006A);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_HARD_R4_B"                                       , 0x006A);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_HARD_R5_A"                                       , 0x006B);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_HARD_R5_B"                                       , 0x006B);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_HARD_R6_A"                                       , 0x006C);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_HARD_R6_B"                                       , 0x006C);
            // COEF_IRMS_FLEX continues at 0x006D + range for R0 to R3, ending at 0x0070.
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_FLEX_R0_A"                                       , 0x006D);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_FLEX_R0_B"                                       , 0x006D);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_FLEX_R1_A"                                       , 0x006E);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_FLEX_R1_B"                                       , 0x006E);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_FLEX_R2_A"                                       , 0x006F);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_FLEX_R2_B"                                       , 0x006F);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_FLEX_R3_A"                                       , 0x0070);
            DeviceParameterMemoryLocation.Add(@"COEF_IRMS_FLEX_R3_B"                                       , 0x0070);
            // COEF_URMS_SE_PRE takes 0x0071 + range for R0 and R1.
            DeviceParameterMemoryLocation.Add(@"COEF_URMS_SE_PRE_R0_A"                                     , 0x0071);
            DeviceParameterMemoryLocation.Add(@"COEF_URMS_SE_PRE_R0_B"                                     , 0x0071);
            DeviceParameterMemoryLocation.Add(@"COEF_URMS_SE_PRE_R1_A"                                     , 0x0072);
            DeviceParameterMemoryLocation.Add(@"COEF_URMS_SE_PRE_R1_B"                                     , 0x0072);
            // COEF_IMPACT takes 0x0073 + range for R0 to R2, ending at 0x0075. The next two
            // addresses, 0x0076 and 0x0077, are the pairs registered at the top of the list.
            DeviceParameterMemoryLocation.Add(@"COEF_IMPACT_R0_A"                                          , 0x0073);
            DeviceParameterMemoryLocation.Add(@"COEF_IMPACT_R0_B"                                          , 0x0073);
            DeviceParameterMemoryLocation.Add(@"COEF_IMPACT_R1_A"                                          , 0x0074);
            DeviceParameterMemoryLocation.Add(@"COEF_IMPACT_R1_B"                                          , 0x0074);
            DeviceParameterMemoryLocation.Add(@"COEF_IMPACT_R2_A"                                          , 0x0075);
            DeviceParameterMemoryLocation.Add(@"COEF_IMPACT_R2_B"                                          , 0x0075);
            // The autozero names have no _A/_B pair, and each base name takes one address from
            // 0x0078 to 0x007B.
            DeviceParameterMemoryLocation.Add(@"COEF_AUTOZERO_RE2P"                                        , 0x0078);
            DeviceParameterMemoryLocation.Add(@"COEF_AUTOZERO_RE3P"                                        , 0x0079);
            DeviceParameterMemoryLocation.Add(@"COEF_AUTOZERO_RE3PCLAMPS"                                  , 0x007A);
            // This _GEOHM name and the one on the next line reuse 0x0079 and 0x007A from
            // COEF_AUTOZERO_RE3P and COEF_AUTOZERO_RE3PCLAMPS. Each of those two locations
            // therefore answers to two different names, in addition to the usual pairing.
            DeviceParameterMemoryLocation.Add(@"COEF_AUTOZERO_RE3P_GEOHM"                                  , 0x0079);
            DeviceParameterMemoryLocation.Add(@"COEF_AUTOZERO_RE3PCLAMPS_GEOHM"                            , 0x007A);
            DeviceParameterMemoryLocation.Add(@"COEF_AUTOZERO_RE4P"                                        , 0x007B);
            // This is a three-name group: _A, _B and _C all map to 0x007C. Anything that edits the
            // group needs to change all three lines, not just two as with the other pairs.
            DeviceParameterMemoryLocation.Add(@"COEF_BATTERY_TEMP_A"                                       , 0x007C);
            DeviceParameterMemoryLocation.Add(@"COEF_BATTERY_TEMP_B"                                       , 0x007C);
            DeviceParameterMemoryLocation.Add(@"COEF_BATTERY_TEMP_C"                                       , 0x007C);
            // COEF_BATTERY_CONST_n sits at 0x0088 + n for n from 0 to 9, which is ten single
            // entries ending at 0x0091. These are listed before COEF_ACCU_CONST, but their
            // addresses are higher.
            DeviceParameterMemoryLocation.Add(@"COEF_BATTERY_CONST_0"                                      , 0x0088);
            DeviceParameterMemoryLocation.Add(@"COEF_BATTERY_CONST_1"                                      , 0x0089);
            DeviceParameterMemoryLocation.Add(@"COEF_BATTERY_CONST_2"                                      , 0x008A);
            DeviceParameterMemoryLocation.Add(@"COEF_BATTERY_CONST_3"                                      , 0x008B);
            DeviceParameterMemoryLocation.Add(@"COEF_BATTERY_CONST_4"                                      , 0x008C);
            DeviceParameterMemoryLocation.Add(@"COEF_BATTERY_CONST_5"                                      , 0x008D);
            DeviceParameterMemoryLocation.Add(@"COEF_BATTERY_CONST_6"                                      , 0x008E);
            DeviceParameterMemoryLocation.Add(@"COEF_BATTERY_CONST_7"                                      , 0x008F);
            DeviceParameterMemoryLocation.Add(@"COEF_BATTERY_CONST_8"                                      , 0x0090);
            DeviceParameterMemoryLocation.Add(@"COEF_BATTERY_CONST_9"                                      , 0x0091);
            // COEF_ACCU_CONST_n sits at 0x007D + n for n from 0 to 8, which is nine entries ending
            // at 0x0085. This run begins right after BATTERY_TEMP's 0x007C.
            DeviceParameterMemoryLocation.Add(@"COEF_ACCU_CONST_0"                                         , 0x007D);
            DeviceParameterMemoryLocation.Add(@"COEF_ACCU_CONST_1"                                         , 0x007E);
            DeviceParameterMemoryLocation.Add(@"COEF_ACCU_CONST_2"                                         , 0x007F);
            DeviceParameterMemoryLocation.Add(@"COEF_ACCU_CONST_3"                                         , 0x0080);
            DeviceParameterMemoryLocation.Add(@"COEF_ACCU_CONST_4"                                         , 0x0081);
            DeviceParameterMemoryLocation.Add(@"COEF_ACCU_CONST_5"                                         , 0x0082);
            DeviceParameterMemoryLocation.Add(@"COEF_ACCU_CONST_6"                                         , 0x0083);
            DeviceParameterMemoryLocation.Add(@"COEF_ACCU_CONST_7"                                         , 0x0084);
            DeviceParameterMemoryLocation.Add(@"COEF_ACCU_CONST_8"                                         , 0x0085);
            // 0x0086 and 0x0087 fill the space between COEF_ACCU_CONST_8 (0x0085) and
            // COEF_BATTERY_CONST_0 (0x0088).
            DeviceParameterMemoryLocation.Add(@"ACCU_VOLTAGE_LOBAT_LEVEL"                                  , 0x0086);
            DeviceParameterMemoryLocation.Add(@"ACCU_VOLTAGE_BATTERY_DEAD_LEVEL"                           , 0x0087);
            // These two levels take 0x0092 and 0x0093, directly after COEF_BATTERY_CONST_9 at
            // 0x0091.
            DeviceParameterMemoryLocation.Add(@"ACCU_DISCHARGE_VOLTAGE_LOBAT_LEVEL"                        , 0x0092);
            DeviceParameterMemoryLocation.Add(@"ACCU_DISCHARGE_VOLTAGE_BATTERY_DEAD_LEVEL"                 , 0x0093);
            // 0x0094 follows the two levels above.
            DeviceParameterMemoryLocation.Add(@"BATTERY_HIGH_CURRENT_DEAD_LEVEL"                           , 0x0094);
            // At 0x0095, this final Add closes the single-name run. The resistivity block starts
            // at 0x0096, so the whole space from 0x0000 to 0x00AD stays gap-free.
            DeviceParameterMemoryLocation.Add(@"TURN_OFF_BATTERY_LEVEL"                                    , 0x0095);
            #endregion
		}
	}
}
