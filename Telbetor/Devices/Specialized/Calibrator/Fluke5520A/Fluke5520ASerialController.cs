/*
 * Drives a Fluke 5520A with all the serial set-up, testing, discovery and output behaviour
 * inherited from the 5502A controller. It changes only the uncertainty calculation, which it takes
 * from the 5520A routine.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized.Calibrator.Fluke5502A;
using Telbetor.SF;


namespace Telbetor.Devices.Specialized.Calibrator.Fluke5520A;

[ComponentDescription("CID_Fluke5520ASerialController")]
[ComponentDataStoragePlace("Fluke5520A")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Immediately)]
public class Fluke5520ASerialController : Fluke5502ASerialController, IUncertaintyOfMeasurement
{
	/// <summary>
	/// Listing IUncertaintyOfMeasurement again on this class maps interface calls to this method. A
	/// call made through a Fluke5502ASerialController-typed reference still reaches the base 5502A
	/// method.
	/// </summary>
	public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
		=> UncertaintyOfMeasurement.UncertaintyOfFluke5520A(measurmentValue, measurementFunction);
}
