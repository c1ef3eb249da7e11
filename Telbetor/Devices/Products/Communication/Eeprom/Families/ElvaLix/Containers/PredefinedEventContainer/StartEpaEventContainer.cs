/*
 * Builds an EPA measure container with a None event part, where the guard cable flag becomes the
 * measure value.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartEpaEventContainer : EventContainer
{
	/// <summary>
	/// The parameters go in a fixed order: voltage first, then voltage range. The bool is handed to
	/// the measure constructor directly rather than being converted to a byte first.
	/// </summary>
	public StartEpaEventContainer(float voltage, float voltageRange, bool requiredGuardCable) : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.EPA, requiredGuardCable),
		new()
		{
			new(IdValueEventParameterEnum.Voltage, voltage),
			new(IdValueEventParameterEnum.VoltageRange, voltageRange)
		})
	{
	}
}
