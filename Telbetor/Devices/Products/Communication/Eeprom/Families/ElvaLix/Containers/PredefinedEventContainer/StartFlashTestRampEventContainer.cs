/*
 * Builds a FlashTestRamp measure container with a None event part and six parameters in a fixed
 * order: start voltage, stop voltage, current limit, rise time, dwell time and fall time.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartFlashTestRampEventContainer : EventContainer
{
	/// <summary>
	/// breakdownIntrruptsEvent becomes measure value 1 when true and 0 when false. The start
	/// voltage goes under the plain Voltage id.
	/// </summary>
	public StartFlashTestRampEventContainer(bool breakdownIntrruptsEvent, float voltageStart, float voltageStop, float currentLimit, float timeRise, float timeDwall, float timeFall) : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.FlashTestRamp, (byte)(breakdownIntrruptsEvent ? 1 : 0)),
		new()
		{
			new(IdValueEventParameterEnum.Voltage, voltageStart),
			new(IdValueEventParameterEnum.VoltageStop, voltageStop),
			new(IdValueEventParameterEnum.CurrentLimit, currentLimit),
			new(IdValueEventParameterEnum.TimeRise, timeRise),
			new(IdValueEventParameterEnum.TimeDwall, timeDwall),
			new(IdValueEventParameterEnum.TimeFall, timeFall)
		})
	{
	}
}
