/*
 * Declares an offline product with system id 77 and a literal name. It answers uncertainty queries
 * by forwarding them unchanged to the calculator entry for this model. Its controller declares no
 * members and inherits everything from the offline base.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.CMM30;

[ComponentDataStoragePlace("CMM30")]
public class CMM30 : Product<CMM30SerialController>, IUncertaintyOfMeasurement
{
    public override int DeviceSystemId => 77;

    public override string Name => "CMM-30";

    public UncertaintyOfMeasurementResult Uncertainty(
        double measurmentValue, MeasurementFunction measurementFunction)
    {
        // Nothing is checked or adjusted before the call, so the calculator's result is returned
        // as is.
        return UncertaintyOfMeasurement.UncertaintyCMM30(measurmentValue,
            measurementFunction);
    }
}

[ComponentDataStoragePlace("CMM30SerialController")]
[ComponentDescription("CID_CMM30SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.UnknowUntilProductInformationObtaining)]
public class CMM30SerialController : OfflineDeviceSerialController;
