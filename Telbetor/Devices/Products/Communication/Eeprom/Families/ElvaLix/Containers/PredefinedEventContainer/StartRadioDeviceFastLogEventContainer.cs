/*
 * Builds a RadioDeviceFastLog measure container with measure value 0 and a None event part. Its
 * single parameter is the caller's transmitter string.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartRadioDeviceFastLogEventContainer : EventContainer
{
	public StartRadioDeviceFastLogEventContainer(string transmitter) : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.RadioDeviceFastLog, 0),
		new()
		{
			new(IdValueEventParameterEnum.Transmitter, transmitter)
		})
	{
	}
}
