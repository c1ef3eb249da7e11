/*
 * Builds a measure container using the PreIVcurve measure type, with value 0, a None event part
 * and no parameters.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartPreIuCurveEventContainer : EventContainer
{
	public StartPreIuCurveEventContainer() : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.PreIVcurve, 0),
		null)
	{
	}
}
