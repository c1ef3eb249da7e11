/*
 * Builds a SetRadioDeviceDate event container with event value 0 and no measure part.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class SetRadioDeviceDateEventContainer : EventContainer
{
	/// <summary>
	/// The parameter list has two entries in a fixed order: the transmitter string first, then the
	/// date string stored under the MeasurementTime id.
	/// </summary>
	public SetRadioDeviceDateEventContainer(string transmitter, string date) : base(
		new(IdValueEventEnum.SetRadioDeviceDate, 0),
		null,
		new()
		{
			new(IdValueEventParameterEnum.Transmitter, transmitter),
			new(IdValueEventParameterEnum.MeasurementTime, date)
		})
	{
	}
}
