/*
 * Declares an offline product with system id 45 and a literal name. Uncertainty queries pass
 * straight through to this model's entry in the shared calculator. The serial controller declares
 * nothing and inherits all behaviour from the offline controller base.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.CMP1006;

[ComponentDataStoragePlace("CMP1006")]
public class CMP1006 : Product<CMP1006SerialController>, IUncertaintyOfMeasurement
{
    public override int DeviceSystemId => 45;

    public override string Name => "CMP-1006";

    public UncertaintyOfMeasurementResult Uncertainty(
        double measurmentValue, MeasurementFunction measurementFunction)
    {
        // The value and function reach the calculator unchanged, and whatever it returns is passed
        // back as is.
        return UncertaintyOfMeasurement.UncertaintyCMP1006(measurmentValue,
            measurementFunction);
    }
}

[ComponentDataStoragePlace("CMP1006SerialController")]
[ComponentDescription("CID_CMP1006SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.UnknowUntilProductInformationObtaining)]
public class CMP1006SerialController : OfflineDeviceSerialController;
