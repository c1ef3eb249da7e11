using Telbetor.ComponentModel;

using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MZC.MZC305.MZC306;

//###############################################################################################################
/// <summary>
/// Прибор MZC306.
/// </summary>
[ComponentDataStoragePlace("MZC306")]
public class MZC306 : MZC305Pattern<MZC306SerialController>
{
	/// <summary>
	/// Системный идентификатор.
	/// </summary>
	public override int DeviceSystemId => 14;

	/// <summary>
	/// Возвращает читаемое имя прибора или его производную.
	/// </summary>
	public override string Name => Resources.MZC306;
}
