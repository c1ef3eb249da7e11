/*
 * Builds an Iclamp measure container with a None event part and the clamp range as its only
 * parameter.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartIclampEventContainer : EventContainer
{
	/// <summary>
	/// The measure value is the clamp type looked up in IdClampTypeEventDecoder.KeyValuePairs and
	/// cast to byte, the same mapping the auto zero clamp container uses.
	/// </summary>
	public StartIclampEventContainer(IdClampTypeEventEnum clampType, float clampRange) : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.Iclamp, (byte)IdClampTypeEventDecoder.KeyValuePairs[clampType]),
		new()
		{
			new(IdValueEventParameterEnum.ClampRange, clampRange)
		})
	{
	}
}
