/*
 * Empty MPI-515 serial controller: all behaviour comes from MPI51XPatternSerialController, while
 * the attributes set storage place, description key and access timing.
 */
namespace Telbetor.Devices.Products.Major.MPI.MPI51X.MPI515
{
    using Telbetor.ComponentModel;
    using Telbetor.SF;

    [ComponentDataStoragePlace("MPI515SerialController")]
    [ComponentDescription("CID_MPI515SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.EveryTime)]
    public class MPI515SerialController : MPI51XPatternSerialController
    {
    }
}
