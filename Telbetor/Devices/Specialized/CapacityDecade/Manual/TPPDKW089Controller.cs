/*
 * Manual capacity decade controller that hands its uncertainty estimate to the shared
 * UncertaintyOfMeasurement.UncertaintyTPPDKW089 routine. Capacity setting and discharge come
 * unchanged from ManualCapacityDecadeController.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.CapacityDecade.Manual;

[ComponentDataStoragePlace("Manual\\TPPDKW089")]
[ComponentDescription("CID_TPPDKW089CapacityDecadeController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AfterConnecting)]
public class TPPDKW089Controller : ManualCapacityDecadeController, IUncertaintyOfMeasurement, ICapacityDecadeFunctionality
{
    public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
    {
        return UncertaintyOfMeasurement.UncertaintyTPPDKW089(measurmentValue, measurementFunction);
    }
}
