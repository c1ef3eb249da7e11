using Telbetor.ComponentModel;

using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MZC.MZC305.MZC306;

//###############################################################################################################
/// <summary>
/// Контейнер для контроллера эмулятора MZC306 последовательного порта.
/// </summary>
[ComponentDataStoragePlace("MZC306SerialController")]
[ComponentDescription("CID_MZC306SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.VeryLong)]
public class MZC306SerialController : MZC305PatternSerialController
{
	/// <summary>
	/// Инициализируем экземпляр.
	/// </summary>
	public MZC306SerialController()
	{
		// These entries are added after the base constructor has filled the shared map, so their
		// names must not collide with any key registered in MZC305PatternSerialController.
		DeviceParameterMemoryLocation.Add("EE_U_BATT_1", 0x0170);       //батарея 12V
		DeviceParameterMemoryLocation.Add("EE_U_BATT_2", 0x0174);       //батарея 24V
		DeviceParameterMemoryLocation.Add("EE_U_BATT_3", 0x0178);       //батарея 36V
		DeviceParameterMemoryLocation.Add("EE_U_BATT_4", 0x017C);       //батарея 48V
		DeviceParameterMemoryLocation.Add("EE_U_BATT_5", 0x180);        //батарея 60V
		// This address, 0x184, is the same one that MZC305 uses for EE_U_ACC_1, but here it is
		// registered under a different key name.
		DeviceParameterMemoryLocation.Add("EE_U_ACC_LOBAT_LEVEL", 0x184);       //U_ACC1 на 2.4V MZC305

		// The battery temperature A, B and C coefficients occupy 0x198..0x1a0. On MZC305 the range
		// 0x184..0x194 holds the five U_ACC points instead.
		DeviceParameterMemoryLocation.Add("EE_A_BATTERY_TEMP", 0x198);        //A_BATTERY_TEMP MZC306
		DeviceParameterMemoryLocation.Add("EE_B_BATTERY_TEMP", 0x19c);        //B_BATTERY_TEMP MZC306
		DeviceParameterMemoryLocation.Add("EE_C_BATTERY_TEMP", 0x1a0);        //C_BATTERY_TEMP MZC306

	}
}
