/*
 * Declares an offline product with system id 68 and a literal name. It adds uncertainty reporting
 * that passes each measured value and function straight to this model's calculator entry. Its
 * member-less controller inherits all behaviour from the offline base.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.CMM11;

[ComponentDataStoragePlace("CMM11")]
public class CMM11 : Product<CMM11SerialController>, IUncertaintyOfMeasurement
{
    public override int DeviceSystemId => 68;

    public override string Name => "CMM-11";

    public UncertaintyOfMeasurementResult Uncertainty(
        double measurmentValue, MeasurementFunction measurementFunction)
    {
        // Arguments are not checked here; the calculator alone decides how each value and function
        // is treated.
        return UncertaintyOfMeasurement.UncertaintyCMM11(measurmentValue,
            measurementFunction);
    }
}

[ComponentDataStoragePlace("CMM11SerialController")]
[ComponentDescription("CID_CMM11SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.UnknowUntilProductInformationObtaining)]
public class CMM11SerialController : OfflineDeviceSerialController;
