/*
 * Leaves the uncertainty calculation to UncertaintyOfMeasurement.UncertaintyTPPDKW082, passing the
 * reading and the measurement function straight through and returning that result unchanged.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.Manual
{
	using SF;

	using Devices.Measurements;
	using Telbetor.Devices.Measurments.Enums;
	using ComponentModel;

	[ComponentDataStoragePlace(@"Manual\TPPDKW082")]
	[ComponentDescription(@"CID_TPPDKW082ResistanceDecadeController")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ConnectionIsWaitingForEndOfOperation)]
	public class TPPDKW082DecadeController : ManualLVResistanceDecadeController, IUncertaintyOfMeasurement
	{
		public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
		{
			return UncertaintyOfMeasurement.UncertaintyTPPDKW082(measurmentValue, measurementFunction);
		} 
	}
}
