/*
 * Builds a RampTest measure container with measure value 0 and a None event part.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartRampTestEventContainer : EventContainer
{
	/// <summary>
	/// The three parameters go in a fixed order: start voltage under the plain Voltage id, then
	/// stop voltage, then the voltage step under VoltageDelta.
	/// </summary>
	public StartRampTestEventContainer(float voltageStart, float voltageStop, float voltageDelta) : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.RampTest, 0),
		new()
		{
			new(IdValueEventParameterEnum.Voltage, voltageStart),
			new(IdValueEventParameterEnum.VoltageStop, voltageStop),
			new(IdValueEventParameterEnum.VoltageDelta, voltageDelta)
		})
	{
	}
}
