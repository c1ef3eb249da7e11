/*
 * Concrete controller for MIC2ObvoLix that keeps the inherited memory layout. Its attributes set a
 * Middle open access time and its storage and description ids.
 */
using Telbetor.ComponentModel;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix
{
    [SF.DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Middle)]
    [ComponentDescription("CID_MIC2ObvoLixSerialController")]
    [ComponentDataStoragePlace("MIC2ObvoLixSerialController")]
    public class MIC2ObvoLixSerialController : MIC2ObvoLixPatternSerialController
    {
    }
}
