/*
 * Declares an offline product with system id 44 and a literal name. Uncertainty requests go
 * unchanged to this model's dedicated calculator entry. The controller class is empty, so its
 * behaviour is exactly that of the offline controller base.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.CMM40;

[ComponentDataStoragePlace("CMM40")]
public class CMM40 : Product<CMM40SerialController>, IUncertaintyOfMeasurement
{
    public override int DeviceSystemId => 44;

    public override string Name => "CMM-40";

    public UncertaintyOfMeasurementResult Uncertainty(
        double measurmentValue, MeasurementFunction measurementFunction)
    {
        // Both arguments are forwarded without checks; range handling belongs to the calculator.
        return UncertaintyOfMeasurement.UncertaintyCMM40(measurmentValue,
            measurementFunction);
    }
}

[ComponentDataStoragePlace("CMM40SerialController")]
[ComponentDescription("CID_CMM40SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.UnknowUntilProductInformationObtaining)]
public class CMM40SerialController : OfflineDeviceSerialController;
