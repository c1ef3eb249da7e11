/*
 * Leaves the uncertainty calculation to UncertaintyOfMeasurement.UncertaintyTPPDKW083, passing the
 * reading and the measurement function straight through and returning that result unchanged.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.Manual
{
	using SF;

	using Devices.Measurements;
	using Telbetor.Devices.Measurments.Enums;

	using ComponentModel;

	[ComponentDataStoragePlace(@"Manual\TPPDKW083")]
	[ComponentDescription(@"CID_TPPDKW083ResistanceDecadeController")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ConnectionIsWaitingForEndOfOperation)]
	public class TPPDKW083DecadeController : ManualLVResistanceDecadeController, IUncertaintyOfMeasurement
	{
		public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
		{
			return UncertaintyOfMeasurement.UncertaintyTPPDKW083(measurmentValue, measurementFunction);
		}
	}
}
