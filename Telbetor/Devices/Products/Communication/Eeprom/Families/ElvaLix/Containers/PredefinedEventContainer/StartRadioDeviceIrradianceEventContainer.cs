/*
 * Builds a RadioDeviceIrradiance measure container with measure value 0 and a None event part. Its
 * single parameter is the caller's transmitter string, passed on as given.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartRadioDeviceIrradianceEventContainer : EventContainer
{
	public StartRadioDeviceIrradianceEventContainer(string transmitter) : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.RadioDeviceIrradiance, 0),
		new()
		{
			new(IdValueEventParameterEnum.Transmitter, transmitter)
		})
	{
	}
}
