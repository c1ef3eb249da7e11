using Telbetor.ComponentModel;

using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MZC.MZC305.MZC305;

//###############################################################################################################
/// <summary>
/// Контейнер для контроллера эмулятора MZC305 последовательного порта.
/// </summary>
[ComponentDataStoragePlace("MZC305SerialController")]
[ComponentDescription("CID_MZC305SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.VeryLong)]
public class MZC305SerialController : MZC305PatternSerialController
{
	/// <summary>
	/// Инициализируем экземпляр.
	/// </summary>
	public MZC305SerialController()
	{
		// The entries from 0x170 to 0x180 match MZC306 exactly. Only the block from 0x184 on
		// differs between the two models.
		DeviceParameterMemoryLocation.Add("EE_U_BATT_1", 0x0170);       //батарея 12V
		DeviceParameterMemoryLocation.Add("EE_U_BATT_2", 0x0174);       //батарея 24V
		DeviceParameterMemoryLocation.Add("EE_U_BATT_3", 0x0178);       //батарея 36V
		DeviceParameterMemoryLocation.Add("EE_U_BATT_4", 0x017C);       //батарея 48V
		DeviceParameterMemoryLocation.Add("EE_U_BATT_5", 0x180);        //батарея 60V
		// The five U_ACC points follow the battery points in 4-byte steps, 0x184 to 0x194, and
		// stop before 0x198.
		DeviceParameterMemoryLocation.Add("EE_U_ACC_1", 0x184);			//U_ACC1 на 2.4V MZC305
		DeviceParameterMemoryLocation.Add("EE_U_ACC_2", 0x188);			//U_ACC2 на 13.2V MZC305
		DeviceParameterMemoryLocation.Add("EE_U_ACC_3", 0x18C);			//U_ACC3 на 24V MZC305
		DeviceParameterMemoryLocation.Add("EE_U_ACC_4", 0x190);			//U_ACC4 на 36V MZC305
		DeviceParameterMemoryLocation.Add("EE_U_ACC_5", 0x194);			//U_ACC5 на 48V MZC305
	}
}
