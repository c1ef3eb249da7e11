/*
 * Builds an IU_Curve measure container with measure value 0 and a None event part. The caller's
 * ushort point count is its only parameter.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartIuCurveEventContainer : EventContainer
{
	public StartIuCurveEventContainer(ushort pointsNumber) : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.IU_Curve, 0),
		new()
		{
			new(IdValueEventParameterEnum.PointsNumber, pointsNumber)
		})
	{
	}
}
