/*
 * Declares an offline product with system id 129 and a literal name. It answers uncertainty
 * requests by forwarding the measured value and function to the calculator entry for this model.
 * Its empty controller relies wholly on the offline controller base.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.CMP1010;

[ComponentDataStoragePlace("CMP1010")]
public class CMP1010 : Product<CMP1010SerialController>, IUncertaintyOfMeasurement
{
    public override int DeviceSystemId => 129;

    public override string Name => "CMP-1010";

    public UncertaintyOfMeasurementResult Uncertainty(
        double measurmentValue, MeasurementFunction measurementFunction)
    {
        // Arguments are not validated here; the calculator decides the result for every value and
        // function.
        return UncertaintyOfMeasurement.UncertaintyCMP1010(measurmentValue,
            measurementFunction);
    }
}

[ComponentDataStoragePlace("CMP1010SerialController")]
[ComponentDescription("CID_CMP1010SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.UnknowUntilProductInformationObtaining)]
public class CMP1010SerialController : OfflineDeviceSerialController;
