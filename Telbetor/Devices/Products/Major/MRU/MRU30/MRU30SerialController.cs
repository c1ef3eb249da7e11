/*
 * Records, for the MRU30 serial controller, where each named calibration value sits in memory by
 * adding name and offset pairs to the DeviceParameterMemoryLocation map inherited from
 * MRUSerialController. All of this happens in the constructor, so the map is complete as soon as
 * an instance exists, and nothing else in the class changes it. Every offset is a multiple of four
 * between 0 and 300. Most names come as A and B pairs, and a few ranges between groups are left
 * unassigned.
 */
using Telbetor.ComponentModel;

using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MRU.MRU30;

//###############################################################################################################
/// <summary>
/// Контейнер для контроллера последовательного порта.
/// </summary>
[ComponentDataStoragePlace("MRU30SerialController")]
[ComponentDescription("CID_MRU30SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.VeryLong)]
public class MRU30SerialController : MRUSerialController<MRUSerialPortCommunication<MRUFrameBuilder>, MRUFrameBuilder>
{
	/// <summary>
	/// Инициализируем экземпляр.
	/// </summary>
	public MRU30SerialController()
	{
		// Seven SE channels, indices 0 to 6, each get an A entry at 8 times the index and a B
		// entry four bytes later; index 3, for example, lands at 24 and 28, and the block ends at
		// 52.
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SE_0_A", 0);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SE_0_B", 4);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SE_1_A", 8);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SE_1_B", 12);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SE_2_A", 16);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SE_2_B", 20);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SE_3_A", 24);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SE_3_B", 28);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SE_4_A", 32);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SE_4_B", 36);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SE_5_A", 40);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SE_5_B", 44);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SE_6_A", 48);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SE_6_B", 52);

		// The SES block starts right after SE at 56 with the same eight-byte stride, so index 6
		// takes 104 and 108; the ushort casts give the same numbers as the plain literals used
		// elsewhere.
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SES_0_A", (ushort)56);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SES_0_B", (ushort)60);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SES_1_A", (ushort)64);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SES_1_B", (ushort)68);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SES_2_A", (ushort)72);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SES_2_B", (ushort)76);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SES_3_A", (ushort)80);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SES_3_B", (ushort)84);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SES_4_A", (ushort)88);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SES_4_B", (ushort)92);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SES_5_A", (ushort)96);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SES_5_B", (ushort)100);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SES_6_A", (ushort)104);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SES_6_B", (ushort)108);

		// Three I_RE pairs fill 112 to 132 with no gap after the SES block.
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_0_A", 112);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_0_B", 116);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_1_A", 120);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_1_B", 124);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_2_A", 128);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_2_B", 132);

		// Five clamp pairs follow from 136, with index 4 at 168 and 172. The two RMS index-6 pairs
		// for SE and HE continue the same run up to 188.
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_0_A", 136);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_0_B", 140);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_1_A", 144);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_1_B", 148);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_2_A", 152);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_2_B", 156);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_3_A", 160);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_3_B", 164);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_4_A", 168);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_4_B", 172);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SE_RMS_6_A", 176);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_SE_RMS_6_B", 180);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_HE_RMS_6_A", 184);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_HE_RMS_6_B", 188);

		// Nothing is mapped at 192 to 199. The RCONT voltage pairs start at 200 and exist only for
		// indices 5 and 6.
		this.DeviceParameterMemoryLocation.Add("COEFF_U_RCONT_5_A", 200);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_RCONT_5_B", 204);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_RCONT_6_A", 208);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_RCONT_6_B", 212);

		// Offsets 216 to 223 are also left unmapped before the single I_RCONT pair.
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RCONT_0_A", 224);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RCONT_0_B", 228);

		// Clamp RMS pairs follow the earlier clamp layout for indices 0 to 4: A sits at 232 plus 8
		// times the index and B four bytes later, so index 2 is at 248 and 252.
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_RMS_0_A", 232);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_RMS_0_B", 236);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_RMS_1_A", 240);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_RMS_1_B", 244);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_RMS_2_A", 248);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_RMS_2_B", 252);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_RMS_3_A", 256);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_RMS_3_B", 260);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_RMS_4_A", 264);
		this.DeviceParameterMemoryLocation.Add("COEFF_I_RE_CLAMPS_RMS_4_B", 268);

		// The battery and charging pairs run contiguously from 272 to 284.
		this.DeviceParameterMemoryLocation.Add("COEFF_U_BATTERY_A", 272);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_BATTERY_B", 276);

		this.DeviceParameterMemoryLocation.Add("COEFF_U_CHARGING_A", 280);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_CHARGING_B", 284);

		// AutoZero entries are single values with no A or B suffix, one per name from 288 to 300,
		// so 300 is the highest offset in this map.
		this.DeviceParameterMemoryLocation.Add("COEFF_AutoZero_2P", 288);
		this.DeviceParameterMemoryLocation.Add("COEFF_AutoZero_3P", 292);
		this.DeviceParameterMemoryLocation.Add("COEFF_AutoZero_4P", 296);
		this.DeviceParameterMemoryLocation.Add("COEFF_AutoZero_RCONT", 300);
	}
}
