/*
 * Defines the PQM707 controller on the generic serial controller base, supplying the PQM707 frame
 * builder and serial communication types, and tags it with the EachOperationOpensNewConnection
 * access mode. Its constructor fills the inherited DeviceParameterMemoryLocation table with named
 * coefficient locations.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.PQM.Families.PQM707;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PQM.PQM707
{
	/// <summary>
	/// Контроллер для работы с прибором
	/// </summary>
	[ComponentDataStoragePlace("PQM707SerialController")]
	[ComponentDescription("CID_PQM707SerialController")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.EachOperationOpensNewConnection)]
	public class PQM707SerialController : PQM707SerialController<PQM707SerialPortCommunication<PQM707FrameBuilder>, PQM707FrameBuilder>
	{
		/// <summary>
		/// Создает объект класса <see cref="PQM707SerialController"/>.
		/// </summary>
		public PQM707SerialController()
		{
			// Entries come in a/b pairs in the order l1n, l2n, l3n, pen, l1pe, l2pe, l3pe, npe, i1
			// to i4 flex, i1 to i4 ct, then bat. Offsets rise by 4 per entry, so pair k (counting
			// from 0) starts at 8*k. For example, bat is pair 16, so coef.a.bat is at 128 = 0x080
			// and coef.b.bat at 0x084.
			DeviceParameterMemoryLocation.Add("coef.a.l1n", (ushort)0x000);
			DeviceParameterMemoryLocation.Add("coef.b.l1n", (ushort)0x004);

			DeviceParameterMemoryLocation.Add("coef.a.l2n", (ushort)0x008);
			DeviceParameterMemoryLocation.Add("coef.b.l2n", (ushort)0x00c);

			DeviceParameterMemoryLocation.Add("coef.a.l3n", (ushort)0x010);
			DeviceParameterMemoryLocation.Add("coef.b.l3n", (ushort)0x014);

			DeviceParameterMemoryLocation.Add("coef.a.pen", (ushort)0x018);
			DeviceParameterMemoryLocation.Add("coef.b.pen", (ushort)0x01c);

			DeviceParameterMemoryLocation.Add("coef.a.l1pe", (ushort)0x020);
			DeviceParameterMemoryLocation.Add("coef.b.l1pe", (ushort)0x024);

			DeviceParameterMemoryLocation.Add("coef.a.l2pe", (ushort)0x028);
			DeviceParameterMemoryLocation.Add("coef.b.l2pe", (ushort)0x02c);

			DeviceParameterMemoryLocation.Add("coef.a.l3pe", (ushort)0x030);
			DeviceParameterMemoryLocation.Add("coef.b.l3pe", (ushort)0x034);

			DeviceParameterMemoryLocation.Add("coef.a.npe", (ushort)0x038);
			DeviceParameterMemoryLocation.Add("coef.b.npe", (ushort)0x03c);

			// The current keys carry a .flex or .ct suffix, giving each of i1 to i4 two
			// independent pairs: the flex ones span 0x040 to 0x05c and the ct ones 0x060 to 0x07c.
			DeviceParameterMemoryLocation.Add("coef.a.i1.flex", (ushort)0x040);
			DeviceParameterMemoryLocation.Add("coef.b.i1.flex", (ushort)0x044);

			DeviceParameterMemoryLocation.Add("coef.a.i2.flex", (ushort)0x048);
			DeviceParameterMemoryLocation.Add("coef.b.i2.flex", (ushort)0x04c);

			DeviceParameterMemoryLocation.Add("coef.a.i3.flex", (ushort)0x050);
			DeviceParameterMemoryLocation.Add("coef.b.i3.flex", (ushort)0x054);

			DeviceParameterMemoryLocation.Add("coef.a.i4.flex", (ushort)0x058);
			DeviceParameterMemoryLocation.Add("coef.b.i4.flex", (ushort)0x05c);

			DeviceParameterMemoryLocation.Add("coef.a.i1.ct", (ushort)0x060);
			DeviceParameterMemoryLocation.Add("coef.b.i1.ct", (ushort)0x064);

			DeviceParameterMemoryLocation.Add("coef.a.i2.ct", (ushort)0x068);
			DeviceParameterMemoryLocation.Add("coef.b.i2.ct", (ushort)0x06c);

			DeviceParameterMemoryLocation.Add("coef.a.i3.ct", (ushort)0x070);
			DeviceParameterMemoryLocation.Add("coef.b.i3.ct", (ushort)0x074);

			DeviceParameterMemoryLocation.Add("coef.a.i4.ct", (ushort)0x078);
			DeviceParameterMemoryLocation.Add("coef.b.i4.ct", (ushort)0x07c);

			// This is the last pair, so 0x084 is the highest registered offset, with 34 entries in
			// all.
			DeviceParameterMemoryLocation.Add("coef.a.bat", (ushort)0x080);
			DeviceParameterMemoryLocation.Add("coef.b.bat", (ushort)0x084);
		}
	}
}
