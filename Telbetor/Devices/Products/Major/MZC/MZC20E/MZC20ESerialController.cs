/*
 * Fills the DeviceParameterMemoryLocation map that the MZC20E serial controller inherits, in its
 * constructor, pairing each calibration or constant name with a memory offset. Offsets are spaced
 * four apart from 0 to 60.
 */
using Telbetor.ComponentModel;

using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC20E;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MZC.MZC20E;

///<summary>
/// Контейнер для контроллера последовательного порта.
///</summary>
[ComponentDataStoragePlace("MZC20ESerialController")]
[ComponentDescription("CID_MZC20ESerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.VeryLong)]
public class MZC20ESerialController : MZC20ESerialController<
	MZC20ESerialPortCommunication<MZC20EFrameBuilder>,
	MZC20EFrameBuilder>
{
	/// <summary>
	/// Инициализируем экземпляр.
	/// </summary>
	public MZC20ESerialController()
	{
		// Three A and B pairs occupy offsets 0 to 20 with no gaps.
		this.DeviceParameterMemoryLocation.Add("COEFF_U_BATTERY_A", 0);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_BATTERY_B", 4);

		this.DeviceParameterMemoryLocation.Add("COEFF_U_VOLT_A", 8);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_VOLT_B", 12);

		this.DeviceParameterMemoryLocation.Add("COEFF_U_LOOP_A", 16);
		this.DeviceParameterMemoryLocation.Add("COEFF_U_LOOP_B", 20);

		// Three single values follow at 24, 28 and 32.
		this.DeviceParameterMemoryLocation.Add("RZW", 24);
		this.DeviceParameterMemoryLocation.Add("U_KEY", 28);
		this.DeviceParameterMemoryLocation.Add("XI_CORR", 32);

		// Offsets 36 to 39 are not assigned. The remaining six names run from 40 to 60, one every
		// four bytes.
		this.DeviceParameterMemoryLocation.Add("Z_MUL", 40);
		this.DeviceParameterMemoryLocation.Add("Z_OFFSET", 44);
		this.DeviceParameterMemoryLocation.Add("CONST_WIRE_1_20M", 48);
		this.DeviceParameterMemoryLocation.Add("CONST_WIRE_5_00M", 52);
		this.DeviceParameterMemoryLocation.Add("CONST_WIRE_10_0M", 56);
		this.DeviceParameterMemoryLocation.Add("CONST_WIRE_20_0M", 60);
	}


}
