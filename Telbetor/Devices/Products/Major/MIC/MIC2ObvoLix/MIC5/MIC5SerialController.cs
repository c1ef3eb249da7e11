/*
 * Controller for MIC5 that declares nothing itself. It uses the offsets registered by
 * MIC2ObvoLixPatternSerialController, which are the same as those of the MIC2ObvoLix controller.
 */
using Telbetor.ComponentModel;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.MIC5
{
    [SF.DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Middle)]
    [ComponentDescription("CID_MIC5SerialController")]
    [ComponentDataStoragePlace("MIC5SerialController")]
    public class MIC5SerialController : Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.MIC2ObvoLixPatternSerialController
    {
    }
}
