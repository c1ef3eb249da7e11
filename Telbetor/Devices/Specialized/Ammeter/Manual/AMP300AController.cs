/*
 * Registers an AMP300A ammeter controller with its own storage place and description key. The
 * class body is empty, so every prompt and message comes from ManualAmmeterController.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Measurements;
using Telbetor.Localization;
using Telbetor.SF;
using Telbetor.UI;
using Telbetor.Utilities;
using System.Diagnostics.CodeAnalysis;

namespace Telbetor.Devices.Specialized.Ammeter.Manual
{
    [ComponentDataStoragePlace("Manual\\AMP300A")]
    [ComponentDescription("CID_AMP300AManualController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnConnect)]
    public class AMP300AController : ManualAmmeterController, IAmmeterFunctionality, ISecureDevice
    {

    }
}
