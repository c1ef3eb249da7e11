/*
 * Builds a FlashTestFast measure container with a None event part and four parameters: start
 * voltage, stop voltage, current limit and dwell time.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartFlashTestFastEventContainer : EventContainer
{
	/// <summary>
	/// The measure value is 1 when breakdownIntrruptsEvent is true and 0 when it is false. The
	/// start voltage is sent under the plain Voltage id, not under a separate start id.
	/// </summary>
	public StartFlashTestFastEventContainer(bool breakdownIntrruptsEvent, float voltageStart, float voltageStop, float currentLimit, float timeDwall) : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.FlashTestFast, (byte)(breakdownIntrruptsEvent ? 1 : 0)),
		new()
		{
			new(IdValueEventParameterEnum.Voltage, voltageStart),
			new(IdValueEventParameterEnum.VoltageStop, voltageStop),
			new(IdValueEventParameterEnum.CurrentLimit, currentLimit),
			new(IdValueEventParameterEnum.TimeDwall, timeDwall)
		})
	{
	}
}
