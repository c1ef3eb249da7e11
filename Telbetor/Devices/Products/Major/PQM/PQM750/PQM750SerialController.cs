/*
 * Defines the PQM750 controller on the generic serial controller base, with the PQM750 frame
 * builder and serial communication types and the EachOperationOpensNewConnection access mode. The
 * constructor registers 41 named coefficient locations, numbered from 0 to 46, in the inherited
 * DeviceParameterMemoryLocation table.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.PQM.Families.PQM750;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PQM.PQM750
{
	/// <summary>
	/// Контроллер для работы с прибором
	/// </summary>
	[ComponentDataStoragePlace("PQM750SerialController")]
	[ComponentDescription("CID_PQM750SerialController")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.EachOperationOpensNewConnection)]
	public class PQM750SerialController : PQM750SerialController<PQM750SerialPortCommunication<PQM750FrameBuilder>, PQM750FrameBuilder>
	{
		/// <summary>
		/// Создает объект класса <see cref="PQM750SerialController"/>.
		/// </summary>
		public PQM750SerialController()
		{
			// Locations here are consecutive integers, one per name, unlike the PQM707 table where
			// each step is 4. voltLF_0 to voltLF_3 take 0 to 7 as A/B pairs; for example,
			// voltLF_2_B = 2*2+1 = 5.
			DeviceParameterMemoryLocation.Add("voltLF_0_A", (ushort)0);
			DeviceParameterMemoryLocation.Add("voltLF_0_B", (ushort)1);
			DeviceParameterMemoryLocation.Add("voltLF_1_A", (ushort)2);
			DeviceParameterMemoryLocation.Add("voltLF_1_B", (ushort)3);
			DeviceParameterMemoryLocation.Add("voltLF_2_A", (ushort)4);
			DeviceParameterMemoryLocation.Add("voltLF_2_B", (ushort)5);
			DeviceParameterMemoryLocation.Add("voltLF_3_A", (ushort)6);
			DeviceParameterMemoryLocation.Add("voltLF_3_B", (ushort)7);

			// The voltHF entries have only an A name and advance by 2, so 9, 11, 13, 15, 17 and 19
			// get no name; refE uses 8 to 12 and refN uses 14 to 18.
			DeviceParameterMemoryLocation.Add("voltHF_refE_0_A", (ushort)8);
			DeviceParameterMemoryLocation.Add("voltHF_refE_1_A", (ushort)10);
			DeviceParameterMemoryLocation.Add("voltHF_refE_2_A", (ushort)12);
			DeviceParameterMemoryLocation.Add("voltHF_refN_0_A", (ushort)14);
			DeviceParameterMemoryLocation.Add("voltHF_refN_1_A", (ushort)16);
			DeviceParameterMemoryLocation.Add("voltHF_refN_2_A", (ushort)18);

			// From here the table returns to one step per name, with five curr A/B pairs filling
			// 20 to 29.
			DeviceParameterMemoryLocation.Add("curr_0_A", (ushort)20);
			DeviceParameterMemoryLocation.Add("curr_0_B", (ushort)21);
			DeviceParameterMemoryLocation.Add("curr_1_A", (ushort)22);
			DeviceParameterMemoryLocation.Add("curr_1_B", (ushort)23);
			DeviceParameterMemoryLocation.Add("curr_2_A", (ushort)24);
			DeviceParameterMemoryLocation.Add("curr_2_B", (ushort)25);
			DeviceParameterMemoryLocation.Add("curr_3_A", (ushort)26);
			DeviceParameterMemoryLocation.Add("curr_3_B", (ushort)27);
			DeviceParameterMemoryLocation.Add("curr_4_A", (ushort)28);
			DeviceParameterMemoryLocation.Add("curr_4_B", (ushort)29);

			// potU has four single entries (30 to 33) and angle has five (34 to 38), with no A/B
			// split.
			DeviceParameterMemoryLocation.Add("potU_0", (ushort)30);
			DeviceParameterMemoryLocation.Add("potU_1", (ushort)31);
			DeviceParameterMemoryLocation.Add("potU_2", (ushort)32);
			DeviceParameterMemoryLocation.Add("potU_3", (ushort)33);

			DeviceParameterMemoryLocation.Add("angle_0", (ushort)34);
			DeviceParameterMemoryLocation.Add("angle_1", (ushort)35);
			DeviceParameterMemoryLocation.Add("angle_2", (ushort)36);
			DeviceParameterMemoryLocation.Add("angle_3", (ushort)37);
			DeviceParameterMemoryLocation.Add("angle_4", (ushort)38);

			// voltTR pairs fill 39 to 46, and 46 is the highest location in the table.
			DeviceParameterMemoryLocation.Add("voltTR_0_A", (ushort)39);
			DeviceParameterMemoryLocation.Add("voltTR_0_B", (ushort)40);
			DeviceParameterMemoryLocation.Add("voltTR_1_A", (ushort)41);
			DeviceParameterMemoryLocation.Add("voltTR_1_B", (ushort)42);
			DeviceParameterMemoryLocation.Add("voltTR_2_A", (ushort)43);
			DeviceParameterMemoryLocation.Add("voltTR_2_B", (ushort)44);
			DeviceParameterMemoryLocation.Add("voltTR_3_A", (ushort)45);
			DeviceParameterMemoryLocation.Add("voltTR_3_B", (ushort)46);
		}
	}
}
