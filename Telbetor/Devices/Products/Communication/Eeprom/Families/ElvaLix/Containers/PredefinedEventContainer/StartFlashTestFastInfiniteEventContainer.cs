/*
 * Builds a FlashTestFast measure container like the timed variant, but without a TimeDwall
 * parameter; only start voltage, stop voltage and current limit are sent.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartFlashTestFastInfiniteEventContainer : EventContainer
{
	public StartFlashTestFastInfiniteEventContainer(bool breakdownIntrruptsEvent, float voltageStart, float voltageStop, float currentLimit) : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.FlashTestFast, (byte)(2 | (byte)(breakdownIntrruptsEvent ? 1 : 0))),
		new()
		{
			new(IdValueEventParameterEnum.Voltage, voltageStart),
			new(IdValueEventParameterEnum.VoltageStop, voltageStop),
			new(IdValueEventParameterEnum.CurrentLimit, currentLimit)
		})
	{
	}
}
