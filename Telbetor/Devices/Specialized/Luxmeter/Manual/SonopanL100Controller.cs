/*
 * Manual luxmeter controller that prompts for readings like its base and also supplies measurement
 * uncertainty. Each query goes to the statically imported UncertaintySonopanL100 with the reading
 * and the function unchanged.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.SF;
using static Telbetor.Devices.UncertaintyOfMeasurement;

namespace Telbetor.Devices.Specialized.Luxmeter.Manual;

[ComponentDataStoragePlace(@"Manual\SonopanL100Controller")]
[ComponentDescription("CID_SonopanL100Controller")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.FOR_EXCHANGE_SESSION)]
public class SonopanL100Controller : ManualLuxmeterController, IUncertaintyOfMeasurement
{
    public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction) => UncertaintySonopanL100(measurmentValue, measurementFunction);

}
