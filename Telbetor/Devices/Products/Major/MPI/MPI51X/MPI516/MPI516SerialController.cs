/*
 * Gives the MPI-516 its own serial controller type and storage keys, inheriting all behaviour from
 * MPI51XPatternSerialController.
 */
using Telbetor.ComponentModel;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MPI.MPI51X.MPI516
{
    [ComponentDataStoragePlace("MPI516SerialController")]
    [ComponentDescription("CID_MPI516SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.UIThread)]

    public class MPI516SerialController
        : MPI51XPatternSerialController
    { }
}
