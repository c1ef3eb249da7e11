using Telbetor.ComponentModel;

using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MZC.MZC305.MZC305;

//###############################################################################################################
/// <summary>
/// Прибор MZC305.
/// </summary>
[ComponentDataStoragePlace("MZC305")]
public class MZC305 : MZC305Pattern<MZC305SerialController>
{
	/// <summary>
	/// Системный идентификатор.
	/// </summary>
	public override int DeviceSystemId => 6;

	/// <summary>
	/// Возвращает читаемое имя прибора или его производную.
	/// </summary>
	public override string Name => Resources.MZC305;
}
