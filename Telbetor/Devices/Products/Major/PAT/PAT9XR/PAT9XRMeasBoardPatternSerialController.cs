/*
 * Configures a measurement-board serial controller by filling a table that maps named device
 * parameters to numeric memory offsets. The constructor runs once per instance and adds every
 * entry in a fixed order, so the table is complete before any inherited code could consult it.
 * Most names come in _A and _B pairs whose offsets differ by 4, and consecutive entries advance by
 * 4. The class also exposes an EMC order interface, which only this class can assign.
 */
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR.MeasBoard;

namespace Telbetor.Devices.Products.Major.PAT.PAT9XR
{
	/// <summary>
	/// Abstract base that fixes both generic arguments of the inherited serial controller: the
	/// frame builder type, and a serial-port communication type built on that same frame builder.
	/// Concrete subclasses inherit the offset table filled in below.
	/// </summary>
	public abstract class PAT9XRMeasBoardPatternSerialController : PAT9XRMeasBoardSerialController<PAT9XRMeasBoardSerialPortCommunication<PAT9XRMeasBoardFrameBuilder>, PAT9XRMeasBoardFrameBuilder>
	{
		/// <summary>
		/// Populates inherited state only and takes no arguments, so each instance starts with the
		/// same parameter layout. A subclass constructor runs after this one and sees the table
		/// already filled.
		/// </summary>
		public PAT9XRMeasBoardPatternSerialController()
		{
			// Sets the inherited settings category to NotDefined rather than to a specific
			// settings type.
			ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;
			// Offsets start at 0 and advance by 4 per entry: an _A entry at offset n has its _B
			// partner at n + 4. For example, U_MAINS_LN_A is at 0, U_MAINS_LN_B is at 4 and
			// U_MAINS_LPE_A is at 8. Any new entry inside this run must avoid offsets that are
			// already listed, because every name and offset below is distinct.
			DeviceParameterMemoryLocation.Add("U_MAINS_LN_A", 0);
			DeviceParameterMemoryLocation.Add("U_MAINS_LN_B", 4);
			DeviceParameterMemoryLocation.Add("U_MAINS_LPE_A", 8);
			DeviceParameterMemoryLocation.Add("U_MAINS_LPE_B", 12);
			DeviceParameterMemoryLocation.Add("U_MAINS_NPE_A", 16);
			DeviceParameterMemoryLocation.Add("U_MAINS_NPE_B", 20);
			DeviceParameterMemoryLocation.Add("U_HV_LN_0_PREVOLTAGE_A", 24);
			DeviceParameterMemoryLocation.Add("U_HV_LN_0_PREVOLTAGE_B", 28);
			DeviceParameterMemoryLocation.Add("U_HV_LN_1_PREVOLTAGE_A", 32);
			DeviceParameterMemoryLocation.Add("U_HV_LN_1_PREVOLTAGE_B", 36);
			DeviceParameterMemoryLocation.Add("U_HV_LN_2_PREVOLTAGE_A", 40);
			DeviceParameterMemoryLocation.Add("U_HV_LN_2_PREVOLTAGE_B", 44);
			DeviceParameterMemoryLocation.Add("U_HV_LPE_2_PREVOLTAGE_A", 48);
			DeviceParameterMemoryLocation.Add("U_HV_LPE_2_PREVOLTAGE_B", 52);
			DeviceParameterMemoryLocation.Add("U_HV_NPE_2_PREVOLTAGE_A", 56);
			DeviceParameterMemoryLocation.Add("U_HV_NPE_2_PREVOLTAGE_B", 60);
			DeviceParameterMemoryLocation.Add("U_HV_3_RISO_A", 64);
			DeviceParameterMemoryLocation.Add("U_HV_3_RISO_B", 68);
			DeviceParameterMemoryLocation.Add("U_LV_T2I_CONPE_2_MAINS_A", 72);
			DeviceParameterMemoryLocation.Add("U_LV_T2I_CONPE_2_MAINS_B", 76);
			DeviceParameterMemoryLocation.Add("U_LV_T2U_PIGPE_0_RPE_A", 80);
			DeviceParameterMemoryLocation.Add("U_LV_T2U_PIGPE_0_RPE_B", 84);
			DeviceParameterMemoryLocation.Add("U_LV_T2U_PIGPE_1_RPE_A", 88);
			DeviceParameterMemoryLocation.Add("U_LV_T2U_PIGPE_1_RPE_B", 92);
			DeviceParameterMemoryLocation.Add("U_LV_IEC_PE_PIGPE_0_RPE_A", 96);
			DeviceParameterMemoryLocation.Add("U_LV_IEC_PE_PIGPE_0_RPE_B", 100);
			DeviceParameterMemoryLocation.Add("U_LV_IEC_PE_PIGPE_1_RPE_A", 104);
			DeviceParameterMemoryLocation.Add("U_LV_IEC_PE_PIGPE_1_RPE_B", 108);
			DeviceParameterMemoryLocation.Add("U_LV_T1U_T2U_0_RPE_A", 112);
			DeviceParameterMemoryLocation.Add("U_LV_T1U_T2U_0_RPE_B", 116);
			DeviceParameterMemoryLocation.Add("U_LV_T1U_T2U_1_RPE_A", 120);
			DeviceParameterMemoryLocation.Add("U_LV_T1U_T2U_1_RPE_B", 124);
			DeviceParameterMemoryLocation.Add("U_UWELD_PEAK_FAST_PLUS_A", 128);
			DeviceParameterMemoryLocation.Add("U_UWELD_PEAK_FAST_PLUS_B", 132);
			DeviceParameterMemoryLocation.Add("U_UWELD_PEAK_FAST_MINUS_A", 136);
			DeviceParameterMemoryLocation.Add("U_UWELD_PEAK_FAST_MINUS_B", 140);
			DeviceParameterMemoryLocation.Add("U_UWELD_PEAK_NORM_PLUS_A", 144);
			DeviceParameterMemoryLocation.Add("U_UWELD_PEAK_NORM_PLUS_B", 148);
			DeviceParameterMemoryLocation.Add("U_UWELD_PEAK_NORM_MINUS_A", 152);
			DeviceParameterMemoryLocation.Add("U_UWELD_PEAK_NORM_MINUS_B", 156);
			DeviceParameterMemoryLocation.Add("U_UWELD_RMS_A", 160);
			DeviceParameterMemoryLocation.Add("U_UWELD_RMS_B", 164);
			DeviceParameterMemoryLocation.Add("U_LV_T1U_T1I_2_MAINS_A", 168);
			DeviceParameterMemoryLocation.Add("U_LV_T1U_T1I_2_MAINS_B", 172);
			// The IT group continues the same 4-step pattern. It holds four index pairs (0 to 3)
			// from 176 to 204, and IClamps further down has six pairs, from 336 to 380.
			DeviceParameterMemoryLocation.Add("IT_0_A", 176);
			DeviceParameterMemoryLocation.Add("IT_0_B", 180);
			DeviceParameterMemoryLocation.Add("IT_1_A", 184);
			DeviceParameterMemoryLocation.Add("IT_1_B", 188);
			DeviceParameterMemoryLocation.Add("IT_2_A", 192);
			DeviceParameterMemoryLocation.Add("IT_2_B", 196);
			DeviceParameterMemoryLocation.Add("IT_3_A", 200);
			DeviceParameterMemoryLocation.Add("IT_3_B", 204);
			DeviceParameterMemoryLocation.Add("RPE_I_0_A", 208);
			DeviceParameterMemoryLocation.Add("RPE_I_0_B", 212);
			DeviceParameterMemoryLocation.Add("RPE_I_1_A", 216);
			DeviceParameterMemoryLocation.Add("RPE_I_1_B", 220);
			DeviceParameterMemoryLocation.Add("Riso_I_0_A", 224);
			DeviceParameterMemoryLocation.Add("Riso_I_0_B", 228);
			DeviceParameterMemoryLocation.Add("Riso_I_1_A", 232);
			DeviceParameterMemoryLocation.Add("Riso_I_1_B", 236);
			DeviceParameterMemoryLocation.Add("Riso_I_2_A", 240);
			DeviceParameterMemoryLocation.Add("Riso_I_2_B", 244);
			DeviceParameterMemoryLocation.Add("Riso_I_3_A", 248);
			DeviceParameterMemoryLocation.Add("Riso_I_3_B", 252);
			DeviceParameterMemoryLocation.Add("IDelta_0_A", 256);
			DeviceParameterMemoryLocation.Add("IDelta_0_B", 260);
			DeviceParameterMemoryLocation.Add("IDelta_1_A", 264);
			DeviceParameterMemoryLocation.Add("IDelta_1_B", 268);
			DeviceParameterMemoryLocation.Add("IPe_0_A", 272);
			DeviceParameterMemoryLocation.Add("IPe_0_B", 276);
			DeviceParameterMemoryLocation.Add("IPe_1_A", 280);
			DeviceParameterMemoryLocation.Add("IPe_1_B", 284);
			DeviceParameterMemoryLocation.Add("IN_0_A", 288);
			DeviceParameterMemoryLocation.Add("IN_0_B", 292);
			DeviceParameterMemoryLocation.Add("IN_1_A", 296);
			DeviceParameterMemoryLocation.Add("IN_1_B", 300);
			DeviceParameterMemoryLocation.Add("ISUB_0_A", 304);
			DeviceParameterMemoryLocation.Add("ISUB_0_B", 308);
			DeviceParameterMemoryLocation.Add("ISUB_1_A", 312);
			DeviceParameterMemoryLocation.Add("ISUB_1_B", 316);
			DeviceParameterMemoryLocation.Add("ISUB_2_A", 320);
			DeviceParameterMemoryLocation.Add("ISUB_2_B", 324);
			DeviceParameterMemoryLocation.Add("ISUB_3_A", 328);
			DeviceParameterMemoryLocation.Add("ISUB_3_B", 332);
			DeviceParameterMemoryLocation.Add("IClamps_0_A", 336);
			DeviceParameterMemoryLocation.Add("IClamps_0_B", 340);
			DeviceParameterMemoryLocation.Add("IClamps_1_A", 344);
			DeviceParameterMemoryLocation.Add("IClamps_1_B", 348);
			DeviceParameterMemoryLocation.Add("IClamps_2_A", 352);
			DeviceParameterMemoryLocation.Add("IClamps_2_B", 356);
			DeviceParameterMemoryLocation.Add("IClamps_3_A", 360);
			DeviceParameterMemoryLocation.Add("IClamps_3_B", 364);
			DeviceParameterMemoryLocation.Add("IClamps_4_A", 368);
			DeviceParameterMemoryLocation.Add("IClamps_4_B", 372);
			DeviceParameterMemoryLocation.Add("IClamps_5_A", 376);
			DeviceParameterMemoryLocation.Add("IClamps_5_B", 380);
			DeviceParameterMemoryLocation.Add("IL_0_A", 384);
			DeviceParameterMemoryLocation.Add("IL_0_B", 388);
			DeviceParameterMemoryLocation.Add("IL_1_A", 392);
			DeviceParameterMemoryLocation.Add("IL_1_B", 396);
			DeviceParameterMemoryLocation.Add("IL_2_A", 400);
			DeviceParameterMemoryLocation.Add("IL_2_B", 404);
			DeviceParameterMemoryLocation.Add("Battery_A", 408);
			DeviceParameterMemoryLocation.Add("Battery_B", 412);
			DeviceParameterMemoryLocation.Add("Supply_A", 416);
			DeviceParameterMemoryLocation.Add("Supply_B", 420);
			// RLN_CORR still follows the paired pattern, at 424 and 428. The six entries after it
			// do not.
			DeviceParameterMemoryLocation.Add("RLN_CORR_A", 424);
			DeviceParameterMemoryLocation.Add("RLN_CORR_B", 428);
			// These six offset entries have no _A or _B suffix, so each name owns a single 4-step
			// slot. They occupy 432 through 452, one slot apart.
			DeviceParameterMemoryLocation.Add("RPE200MA_PROBE_OFFSET", 432);
			DeviceParameterMemoryLocation.Add("RPE200MA_IEC_OFFSET", 436);
			DeviceParameterMemoryLocation.Add("RPE200MA_PROBE_PROBE_OFFSET", 440);
			DeviceParameterMemoryLocation.Add("RPE25A_PROBE_OFFSET", 444);
			DeviceParameterMemoryLocation.Add("RPE25A_IEC_OFFSET", 448);
			DeviceParameterMemoryLocation.Add("RPE25A_PROBE_PROBE_OFFSET", 452);
			// The generator and INAux pairs end the contiguous run. INAux_B at 476 is the last
			// offset on the regular 4-step grid that began at 0.
			DeviceParameterMemoryLocation.Add("GeneratorRcd_A", 456);
			DeviceParameterMemoryLocation.Add("GeneratorRcd_B", 460);
			DeviceParameterMemoryLocation.Add("GeneratorPrcd_A", 464);
			DeviceParameterMemoryLocation.Add("GeneratorPrcd_B", 468);
			DeviceParameterMemoryLocation.Add("INAux_A", 472);
			DeviceParameterMemoryLocation.Add("INAux_B", 476);
			// After INAux_B (476), the next 4-step slot would be 480, but this group begins at
			// 510, so offsets 480 to 509 have no entry in this table. From 510 the spacing is 4
			// again, giving 510, 514, 518 and 522. These offsets are not multiples of 4, so new
			// entries near here must fit this shifted grid rather than the earlier one.
			DeviceParameterMemoryLocation.Add("U_HV_0_I_SUB_A", 510);
			DeviceParameterMemoryLocation.Add("U_HV_0_I_SUB_B", 514);
			DeviceParameterMemoryLocation.Add("U_HV_1_I_SUB_A", 518);
			DeviceParameterMemoryLocation.Add("U_HV_1_I_SUB_B", 522);
		}

		/// <summary>
		/// Public read, private write: callers outside this class can read the EMC order interface
		/// but cannot replace it. This class does not assign it in its constructor.
		/// </summary>
		public IEmcOrders EmcController { get; private set; }
	}
}
