/*
 * Builds the MPI-525 serial controller by closing the generic MPI525 family controller over its
 * serial-port communication and frame-builder types. It adds only one thing of its own: a table
 * from calibration parameter names to coefficient indices. The constructor fills
 * DeviceParameterMemoryLocation once, so the table is complete as soon as an instance exists,
 * before any inherited method can read it. Names ending in _A and _B, and once _C, share one
 * index. Names without such a suffix take an index each, which gives 124 contiguous indices from 0
 * to 123.
 */
using Telbetor.ComponentModel;
using Telbetor.SF;
using FS = Telbetor.Devices.Products.Communication.FS;

namespace Telbetor.Devices.Products.Major.MPI.MPI525
{

	#region Public Classes

	/// <summary>
	/// Класс реализации всего тестера MPI-525 целиком
	/// </summary>
	[ComponentDataStoragePlaceAttribute("MPI525SerialController")]
	[ComponentDescriptionAttribute("CID_MPI525SerialController")]
	[DeviceControllerOpenAccessTimeAttribute(DeviceControllerOpenAccessTime.Long)]
	public class MPI525SerialController : FS.Families.MPI525.MPI525SerialController<FS.Families.MPI525.MPI525SerialPortCommunication<FS.Families.MPI525.MPI525FrameBuilder>, FS.Families.MPI525.MPI525FrameBuilder>
	{
		#region Public Constructors

		/// <summary>
		/// Entries are added in index order with no index skipped, and each group starts one past
		/// the last index of the group before it. Inserting or removing an index in the middle
		/// means renumbering every later entry, or a name would resolve to its neighbour's
		/// coefficient. Appending new names after 123 leaves every existing index unchanged.
		/// </summary>
		public MPI525SerialController()
		{
			// Paired entries describe one index that holds two values: COEF_PRE_U_AC_LN_R0_A and
			// COEF_PRE_U_AC_LN_R0_B both resolve to 0, so A and B are two values at one index, not
			// two indices. Only the R0/R1 suffix moves to the next index, so the LN, LPE and NPE
			// names take 0–1, 2–3 and 4–5.
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_LN_R0_A", 0);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_LN_R0_B", 0);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_LN_R1_A", 1);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_LN_R1_B", 1);

			DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_LPE_R0_A", 2);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_LPE_R0_B", 2);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_LPE_R1_A", 3);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_LPE_R1_B", 3);

			DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_NPE_R0_A", 4);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_NPE_R0_B", 4);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_NPE_R1_A", 5);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_NPE_R1_B", 5);

			// The DC group repeats the AC layout shifted by six, so for the same suffix the DC
			// index is the AC index plus 6; for example, COEF_PRE_U_AC_NPE_R1 is at 5 and
			// COEF_PRE_U_DC_NPE_R1 is at 11.
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_LN_R0_A", 6);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_LN_R0_B", 6);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_LN_R1_A", 7);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_LN_R1_B", 7);

			DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_LPE_R0_A", 8);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_LPE_R0_B", 8);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_LPE_R1_A", 9);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_LPE_R1_B", 9);

			DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_NPE_R0_A", 10);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_NPE_R0_B", 10);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_NPE_R1_A", 11);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_NPE_R1_B", 11);

			DeviceParameterMemoryLocation.Add("COEF_RBEEP_U_FORWARD_R0_A", 12);
			DeviceParameterMemoryLocation.Add("COEF_RBEEP_U_FORWARD_R0_B", 12);
			DeviceParameterMemoryLocation.Add("COEF_RBEEP_U_FORWARD_R1_A", 13);
			DeviceParameterMemoryLocation.Add("COEF_RBEEP_U_FORWARD_R1_B", 13);

			DeviceParameterMemoryLocation.Add("COEF_RBEEP_I_FORWARD_R0_A", 14);
			DeviceParameterMemoryLocation.Add("COEF_RBEEP_I_FORWARD_R0_B", 14);

			DeviceParameterMemoryLocation.Add("COEF_RBEEP_R_FORWARD_R0_A", 15);
			DeviceParameterMemoryLocation.Add("COEF_RBEEP_R_FORWARD_R0_B", 15);

			DeviceParameterMemoryLocation.Add("COEF_RCONT_U_FORWARD_R0_A", 16);
			DeviceParameterMemoryLocation.Add("COEF_RCONT_U_FORWARD_R0_B", 16);
			DeviceParameterMemoryLocation.Add("COEF_RCONT_U_FORWARD_R1_A", 17);
			DeviceParameterMemoryLocation.Add("COEF_RCONT_U_FORWARD_R1_B", 17);

			DeviceParameterMemoryLocation.Add("COEF_RCONT_I_FORWARD_R0_A", 18);
			DeviceParameterMemoryLocation.Add("COEF_RCONT_I_FORWARD_R0_B", 18);

			DeviceParameterMemoryLocation.Add("COEF_RCONT_R_FORWARD_R0_A", 19);
			DeviceParameterMemoryLocation.Add("COEF_RCONT_R_FORWARD_R0_B", 19);

			DeviceParameterMemoryLocation.Add("COEF_RCONT_U_REVERSED_R0_A", 20);
			DeviceParameterMemoryLocation.Add("COEF_RCONT_U_REVERSED_R0_B", 20);
			DeviceParameterMemoryLocation.Add("COEF_RCONT_U_REVERSED_R1_A", 21);
			DeviceParameterMemoryLocation.Add("COEF_RCONT_U_REVERSED_R1_B", 21);

			DeviceParameterMemoryLocation.Add("COEF_RCONT_I_REVERSED_R0_A", 22);
			DeviceParameterMemoryLocation.Add("COEF_RCONT_I_REVERSED_R0_B", 22);

			DeviceParameterMemoryLocation.Add("COEF_RCONT_R_REVERSED_R0_A", 23);
			DeviceParameterMemoryLocation.Add("COEF_RCONT_R_REVERSED_R0_B", 23);

			// Each frequency gets four indices: 50HZ U takes 24–27 and 60HZ U takes 28–31. The
			// 60HZ index for a given R suffix is the 50HZ one plus 4, e.g. R2 at 26 and at 30.
			DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_NORM_R0_A", 24);
			DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_NORM_R0_B", 24);
			DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_NORM_R1_A", 25);
			DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_NORM_R1_B", 25);
			DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_NORM_R2_A", 26);
			DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_NORM_R2_B", 26);
			DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_NORM_R3_A", 27);
			DeviceParameterMemoryLocation.Add("COEF_RE_U_50HZ_NORM_R3_B", 27);

			DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_NORM_R0_A", 28);
			DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_NORM_R0_B", 28);
			DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_NORM_R1_A", 29);
			DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_NORM_R1_B", 29);
			DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_NORM_R2_A", 30);
			DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_NORM_R2_B", 30);
			DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_NORM_R3_A", 31);
			DeviceParameterMemoryLocation.Add("COEF_RE_U_60HZ_NORM_R3_B", 31);

			DeviceParameterMemoryLocation.Add("COEF_RE_I_50HZ_NORM_R0_A", 32);
			DeviceParameterMemoryLocation.Add("COEF_RE_I_50HZ_NORM_R0_B", 32);

			DeviceParameterMemoryLocation.Add("COEF_RE_I_60HZ_NORM_R0_A", 33);
			DeviceParameterMemoryLocation.Add("COEF_RE_I_60HZ_NORM_R0_B", 33);

			// A single A/B pair sits at 34, between the RE blocks and the RCD generator blocks.
			DeviceParameterMemoryLocation.Add("COEF_THUMB_TACK_A", 34);
			DeviceParameterMemoryLocation.Add("COEF_THUMB_TACK_B", 34);

			// R0 to R5 take 35–40, so COEF_RCD_GEN_Rn_A and _B resolve to 35 + n.
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R0_A", 35);
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R0_B", 35);
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R1_A", 36);
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R1_B", 36);
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R2_A", 37);
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R2_B", 37);
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R3_A", 38);
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R3_B", 38);
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R4_A", 39);
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R4_B", 39);
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R5_A", 40);
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R5_B", 40);

			// The IMAX names have no A/B suffix and take one index each, so COEF_RCD_GEN_IMAX_Rn
			// resolves to 41 + n, e.g. R5 at 46.
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_IMAX_R0", 41);
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_IMAX_R1", 42);
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_IMAX_R2", 43);
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_IMAX_R3", 44);
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_IMAX_R4", 45);
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_IMAX_R5", 46);

			// This block has the same R0–R5 layout as the generator block, shifted to 47–52, so
			// COEF_RCD_RE_Rn maps to 47 + n.
			DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R0_A", 47);
			DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R0_B", 47);
			DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R1_A", 48);
			DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R1_B", 48);
			DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R2_A", 49);
			DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R2_B", 49);
			DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R3_A", 50);
			DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R3_B", 50);
			DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R4_A", 51);
			DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R4_B", 51);
			DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R5_A", 52);
			DeviceParameterMemoryLocation.Add("COEF_RCD_RE_R5_B", 52);

			DeviceParameterMemoryLocation.Add("COEF_RISO_UHV_0_A", 53);
			DeviceParameterMemoryLocation.Add("COEF_RISO_UHV_0_B", 53);
			DeviceParameterMemoryLocation.Add("COEF_RISO_UHV_1_A", 54);
			DeviceParameterMemoryLocation.Add("COEF_RISO_UHV_1_B", 54);

			DeviceParameterMemoryLocation.Add("COEF_RISO_I_0_A", 55);
			DeviceParameterMemoryLocation.Add("COEF_RISO_I_0_B", 55);
			DeviceParameterMemoryLocation.Add("COEF_RISO_I_1_A", 56);
			DeviceParameterMemoryLocation.Add("COEF_RISO_I_1_B", 56);
			DeviceParameterMemoryLocation.Add("COEF_RISO_I_2_A", 57);
			DeviceParameterMemoryLocation.Add("COEF_RISO_I_2_B", 57);
			DeviceParameterMemoryLocation.Add("COEF_RISO_I_3_A", 58);
			DeviceParameterMemoryLocation.Add("COEF_RISO_I_3_B", 58);
			DeviceParameterMemoryLocation.Add("COEF_RISO_I_4_A", 59);
			DeviceParameterMemoryLocation.Add("COEF_RISO_I_4_B", 59);
			DeviceParameterMemoryLocation.Add("COEF_RISO_I_5_A", 60);
			DeviceParameterMemoryLocation.Add("COEF_RISO_I_5_B", 60);
			DeviceParameterMemoryLocation.Add("COEF_RISO_I_6_A", 61);
			DeviceParameterMemoryLocation.Add("COEF_RISO_I_6_B", 61);

			// The DAC names carry no suffix and fill 62–67, one index each, so COEF_RISO_DAC_n
			// maps to 62 + n.
			DeviceParameterMemoryLocation.Add("COEF_RISO_DAC_0", 62);
			DeviceParameterMemoryLocation.Add("COEF_RISO_DAC_1", 63);
			DeviceParameterMemoryLocation.Add("COEF_RISO_DAC_2", 64);
			DeviceParameterMemoryLocation.Add("COEF_RISO_DAC_3", 65);
			DeviceParameterMemoryLocation.Add("COEF_RISO_DAC_4", 66);
			DeviceParameterMemoryLocation.Add("COEF_RISO_DAC_5", 67);

			// The order here is LPE, LN, NPE (68, 69, 70), not the LN, LPE, NPE order of the first
			// groups, so offsets copied from those groups would point at the wrong entry.
			DeviceParameterMemoryLocation.Add("COEF_LOOP_U_LPE_R0_A", 68);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_U_LPE_R0_B", 68);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_U_LN_R0_A", 69);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_U_LN_R0_B", 69);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_U_NPE_R0_A", 70);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_U_NPE_R0_B", 70);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_UP_A", 71);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_UP_B", 71);

			// There is one index per A15LO value: 20 at 72, 200 at 73 and 2000 at 74.
			DeviceParameterMemoryLocation.Add("COEF_LOOP_A15LO_20_A", 72);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_A15LO_20_B", 72);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_A15LO_200_A", 73);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_A15LO_200_B", 73);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_A15LO_2000_A", 74);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_A15LO_2000_B", 74);

			// Nine single-value names fill 75 to 83 in order, each at its own index.
			DeviceParameterMemoryLocation.Add("COEF_LOOP_RZW", 75);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_U_KEY", 76);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_R_WIRE_WS_01", 77);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_R_WIRE_WS_02", 78);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_R_WIRE_1_2m", 79);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_R_WIRE_5m", 80);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_R_WIRE_10m", 81);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_R_WIRE_20m", 82);
			DeviceParameterMemoryLocation.Add("COEF_LOOP_TEMP", 83);

			// This is another R0–R5 block, at 84–89, so COEF_IRMS_HARD_Rn maps to 84 + n.
			DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R0_A", 84);
			DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R0_B", 84);
			DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R1_A", 85);
			DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R1_B", 85);
			DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R2_A", 86);
			DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R2_B", 86);
			DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R3_A", 87);
			DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R3_B", 87);
			DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R4_A", 88);
			DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R4_B", 88);
			DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R5_A", 89);
			DeviceParameterMemoryLocation.Add("COEF_IRMS_HARD_R5_B", 89);

			// COEF_RCD_GEN_S3 at 91 sits between the battery entries, far from the other
			// COEF_RCD_GEN indices at 35–46. Names that share a prefix therefore do not always
			// form one continuous range, and only lookup by name finds them reliably.
			DeviceParameterMemoryLocation.Add("COEF_BATTERY_R0_A", 90);
			DeviceParameterMemoryLocation.Add("COEF_BATTERY_R0_B", 90);
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_S3_A", 91);
			DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_S3_B", 91);
			// This is the table's only triple: _A, _B and _C all resolve to 92, so this index
			// carries three values, and the next free index is 93.
			DeviceParameterMemoryLocation.Add("COEF_BATTERY_TEMP_A", 92);
			DeviceParameterMemoryLocation.Add("COEF_BATTERY_TEMP_B", 92);
			DeviceParameterMemoryLocation.Add("COEF_BATTERY_TEMP_C", 92);

			// Nine constants, 0 to 8, take 93–101, so COEF_ACCU_CONST_n maps to 93 + n.
			DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_0", 93);
			DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_1", 94);
			DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_2", 95);
			DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_3", 96);
			DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_4", 97);
			DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_5", 98);
			DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_6", 99);
			DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_7", 100);
			DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_8", 101);

			// The two ACCU level names take one index each, 102 and 103.
			DeviceParameterMemoryLocation.Add("ACCU_VOLTAGE_LOBAT_LEVEL", 102);
			DeviceParameterMemoryLocation.Add("ACCU_VOLTAGE_BATTERY_DEAD_LEVEL", 103);

			// Ten constants, 0 to 9, take 104–113, one more than the ACCU block, so
			// COEF_BATTERY_CONST_n maps to 104 + n.
			DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_0", 104);
			DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_1", 105);
			DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_2", 106);
			DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_3", 107);
			DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_4", 108);
			DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_5", 109);
			DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_6", 110);
			DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_7", 111);
			DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_8", 112);
			DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_9", 113);

			// Four level names fill 114–117, one index each.
			DeviceParameterMemoryLocation.Add("TURN_OFF_BATTERY_LEVEL", 114);
			DeviceParameterMemoryLocation.Add("ACCU_DISCHARGE_VOLTAGE_LOBAT_LEVEL", 115);
			DeviceParameterMemoryLocation.Add("ACCU_DISCHARGE_VOLTAGE_BATTERY_DEAD_LEVEL", 116);
			DeviceParameterMemoryLocation.Add("BATTERY_HIGH_CURRENT_DEAD_LEVEL", 117);

			// A single value sits alone at 118.
			DeviceParameterMemoryLocation.Add("COEF_AUTOZERO_RE", 118);

			// AC is at 119 and DC at 120; in each case A and B share the index, as in the PRE
			// groups above.
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_ISO_A", 119);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_AC_ISO_B", 119);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_ISO_A", 120);
			DeviceParameterMemoryLocation.Add("COEF_PRE_U_DC_ISO_B", 120);

			// Contrast levels 1 to 3 take 121–123, so level n maps to 120 + n, and 123 is the last
			// index in the table.
			DeviceParameterMemoryLocation.Add("COEF_DISPLAY_CONTRAST_LEVEL_1", 121);
			DeviceParameterMemoryLocation.Add("COEF_DISPLAY_CONTRAST_LEVEL_2", 122);
			DeviceParameterMemoryLocation.Add("COEF_DISPLAY_CONTRAST_LEVEL_3", 123);
		}

		#endregion Public Constructors
	}

	#endregion Public Classes
}
