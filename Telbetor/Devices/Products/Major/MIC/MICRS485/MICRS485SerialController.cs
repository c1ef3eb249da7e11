/*
 * Registers a concrete MICRS485 controller by closing the generic MICRS485SerialController over
 * ModBUS communication and frame-builder types. It adds no members, so all of its behaviour is
 * inherited.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MICRS485;
using Telbetor.Devices.Products.Communication.ModBUS;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MICRS485
{
    [ComponentDataStoragePlace("MICRS485SerialController")]
    [ComponentDescription("CID_MICRS485SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnceToSession)]
    public class MICRS485SerialController : MICRS485SerialController<MICRS485SerialPortCommunication<ModBUSDeviceFrameBuilder>, ModBUSDeviceFrameBuilder>
    {
    }
}
