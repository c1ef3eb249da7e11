/*
 * Declares an offline product with system id 98 and a hyphenated literal name. Uncertainty queries
 * are forwarded unchanged to the calculator entry written for this model. Its controller has no
 * members, so all behaviour comes from the offline controller base.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.CMP1015PV;

[ComponentDataStoragePlace("CMP1015PV")]
public class CMP1015PV : Product<CMP1015PVSerialController>, IUncertaintyOfMeasurement
{
    public override int DeviceSystemId => 98;

    public override string Name => "CMP-1015-PV";

    public UncertaintyOfMeasurementResult Uncertainty(
        double measurmentValue, MeasurementFunction measurementFunction)
    {
        // Nothing is checked before the call, so out-of-range handling rests entirely with the
        // calculator entry.
        return UncertaintyOfMeasurement.UncertaintyCMP1015PV(measurmentValue,
            measurementFunction);
    }
}

[ComponentDataStoragePlace("CMP1015PVSerialController")]
[ComponentDescription("CID_CMP1015PVSerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.UnknowUntilProductInformationObtaining)]
public class CMP1015PVSerialController : OfflineDeviceSerialController;
