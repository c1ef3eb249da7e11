/*
 * Declares an offline product with system id 69 and a literal name. It forwards each uncertainty
 * request, value and function alike, to the matching calculator entry. Its controller adds nothing
 * to the offline controller base it derives from.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.CMM60;

[ComponentDataStoragePlace("CMM60")]
public class CMM60 : Product<CMM60SerialController>, IUncertaintyOfMeasurement
{
    public override int DeviceSystemId => 69;

    public override string Name => "CMM-60";

    public UncertaintyOfMeasurementResult Uncertainty(
        double measurmentValue, MeasurementFunction measurementFunction)
    {
        // The value and function are handed over unchanged, and the calculator's result is
        // returned directly.
        return UncertaintyOfMeasurement.UncertaintyCMM60(measurmentValue,
            measurementFunction);
    }
}

[ComponentDataStoragePlace("CMM60SerialController")]
[ComponentDescription("CID_CMM60SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.UnknowUntilProductInformationObtaining)]
public class CMM60SerialController : OfflineDeviceSerialController;
