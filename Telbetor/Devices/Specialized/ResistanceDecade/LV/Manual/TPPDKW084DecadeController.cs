/*
 * Obtains uncertainty from UncertaintyOfMeasurement.UncertaintyTPPDKW082, the same routine the
 * TPPDKW082 controller calls, passing the reading and the measurement function straight through.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.Manual
{
	using SF;

	using Devices.Measurements;
	using Telbetor.Devices.Measurments.Enums;

	using ComponentModel;

	[ComponentDataStoragePlace(@"Manual\TPPDKW084")]
	[ComponentDescription(@"CID_TPPDKW084ResistanceDecadeController")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ConnectionIsWaitingForEndOfOperation)]
	public class TPPDKW084DecadeController : ManualLVResistanceDecadeController, IUncertaintyOfMeasurement
	{
		public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
		{
			return UncertaintyOfMeasurement.UncertaintyTPPDKW082(measurmentValue, measurementFunction);
		}
	}
}
