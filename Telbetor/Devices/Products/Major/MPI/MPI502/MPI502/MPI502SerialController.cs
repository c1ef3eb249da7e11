/*
 * Declares the MPI502 serial controller as an empty subclass of the shared pattern controller,
 * adding only a storage key, a description resource and an open-access attribute.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;
using Telbetor.Devices.Eeprom;

namespace Telbetor.Devices.Products.Major.MPI.MPI502.MPI502
{
    [ComponentDataStoragePlace("MPI502SerialController")]
    [ComponentDescription(nameof(Resources.CID_MPI502SerialController))]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Often)]
    public class MPI502SerialController : MPI502PatternSerialController
    {
    }
}
