/*
 * Declares an offline product with system id 87 and a literal name. Uncertainty requests go
 * unchanged to this model's dedicated calculator entry. Its controller class is empty and inherits
 * all behaviour from the offline controller base.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.CMP200F;

[ComponentDataStoragePlace("CMP200F")]
public class CMP200F : Product<CMP200FSerialController>, IUncertaintyOfMeasurement
{
    public override int DeviceSystemId => 87;

    public override string Name => "CMP-200F";

    public UncertaintyOfMeasurementResult Uncertainty(
        double measurmentValue, MeasurementFunction measurementFunction)
    {
        // The value and function are forwarded as given, so every decision about the result is
        // made in the calculator.
        return UncertaintyOfMeasurement.UncertaintyCMP200F(measurmentValue,
            measurementFunction);
    }
}

[ComponentDataStoragePlace("CMP200FSerialController")]
[ComponentDescription("CID_CMP200FSerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.UnknowUntilProductInformationObtaining)]
public class CMP200FSerialController : OfflineDeviceSerialController;
