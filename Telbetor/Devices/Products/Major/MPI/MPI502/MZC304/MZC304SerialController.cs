/*
 * Declares the MZC304 serial controller as an empty subclass of the MPI502 pattern controller, so
 * it uses the same parameter address table as MPI502.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;
using Telbetor.Devices.Eeprom;

namespace Telbetor.Devices.Products.Major.MPI.MPI502.MZC304
{
    [ComponentDataStoragePlace("MZC304SerialController")]
    [ComponentDescription(nameof(Resources.CID_MZC304SerialController))]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Often)]
    public class MZC304SerialController : MPI502PatternSerialController
    {
    }
}
