/*
 * Declares an offline product with system id 140 and a literal name. It implements uncertainty
 * reporting by delegating each request to the calculator entry for this model. The paired
 * controller has no members and takes all behaviour from the offline base.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.CMP100;

[ComponentDataStoragePlace("CMP100")]
public class CMP100 : Product<CMP100SerialController>, IUncertaintyOfMeasurement
{
    public override int DeviceSystemId => 140;

    public override string Name => "CMP-100";

    public UncertaintyOfMeasurementResult Uncertainty(
        double measurmentValue, MeasurementFunction measurementFunction)
    {
        // No argument checks happen here, so how each value is treated depends only on the
        // calculator.
        return UncertaintyOfMeasurement.UncertaintyCMP100(measurmentValue,
            measurementFunction);
    }
}

[ComponentDataStoragePlace("CMP100SerialController")]
[ComponentDescription("CID_CMP100SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.UnknowUntilProductInformationObtaining)]
public class CMP100SerialController : OfflineDeviceSerialController;
