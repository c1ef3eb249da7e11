/*
 * Manual capacity decade controller identical to its base apart from its storage place and
 * description, with no uncertainty calculation.
 */
using Telbetor.ComponentModel;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.CapacityDecade.Manual;

[ComponentDataStoragePlace("Manual\\ZKPTMIC1")]
[ComponentDescription("CID_ZKPTMIC1ControllerCapacityDecadeController")]
[DeviceControllerOpenAccessTimeAttribute(DeviceControllerOpenAccessTime.AfterConnecting)]
public class ZKPTMIC1Controller : ManualCapacityDecadeController, ICapacityDecadeFunctionality
{
}
