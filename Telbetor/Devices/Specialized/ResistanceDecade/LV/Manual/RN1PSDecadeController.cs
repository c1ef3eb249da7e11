/*
 * Hands the uncertainty calculation to UncertaintyOfMeasurement.UncertaintyOfRN1PS, passing the
 * reading and the measurement function straight through and returning that result unchanged.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.Manual
{
	using SF;

	using Devices.Measurements;
	using Devices.Measurments.Enums;

	using ComponentModel;

	[ComponentDataStoragePlace(@"Manual\RN-1-PS")]
	[ComponentDescription(@"CID_RN1PSLVResistanceDecadeController")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ConnectionIsWaitingForEndOfOperation)]
	public class RN1PSDecadeController : ManualLVResistanceDecadeController, IUncertaintyOfMeasurement
	{
		public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
		{
			return UncertaintyOfMeasurement.UncertaintyOfRN1PS(measurmentValue, measurementFunction);
		}
	}
}
