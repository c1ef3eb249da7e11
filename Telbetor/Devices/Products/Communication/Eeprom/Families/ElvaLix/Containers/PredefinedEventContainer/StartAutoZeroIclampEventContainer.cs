/*
 * Builds a RAutoZeroIclamp measure container whose event part is None with value 0 and whose only
 * parameter is the clamp range.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartAutoZeroIclampEventContainer : EventContainer
{
	/// <summary>
	/// The measure value comes from looking up the clamp type in
	/// IdClampTypeEventDecoder.KeyValuePairs and casting the result to byte.
	/// </summary>
	public StartAutoZeroIclampEventContainer(IdClampTypeEventEnum clampType, float clampRange) : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.RAutoZeroIclamp, (byte)IdClampTypeEventDecoder.KeyValuePairs[clampType]),
		new()
		{
			new(IdValueEventParameterEnum.ClampRange, clampRange)
		})
	{
	}
}
