/*
 * Declares an offline product with system id 46 and a literal name. It reports uncertainty by
 * handing each measured value and function to the calculator entry for this model. The paired
 * controller adds no members to the offline controller base.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.CMP2000;

[ComponentDataStoragePlace("CMP2000")]
public class CMP2000 : Product<CMP2000SerialController>, IUncertaintyOfMeasurement
{
    public override int DeviceSystemId => 46;

    public override string Name => "CMP-2000";

    public UncertaintyOfMeasurementResult Uncertainty(
        double measurmentValue, MeasurementFunction measurementFunction)
    {
        // Both arguments pass through without checks, and the calculator's result is returned
        // unchanged.
        return UncertaintyOfMeasurement.UncertaintyCMP2000(measurmentValue,
            measurementFunction);
    }
}

[ComponentDataStoragePlace("CMP2000SerialController")]
[ComponentDescription("CID_CMP2000SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.UnknowUntilProductInformationObtaining)]
public class CMP2000SerialController : OfflineDeviceSerialController;
