using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.ModBUS;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MPI.MPI530;

/// <summary>
/// Serial controller of the MPI-530: the MPI530 family controller over its Modbus transport.
/// </summary>
[ComponentDataStoragePlace("MPI530SerialController")]
[ComponentDescription("CID_MPI530SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ClosedIfIdle)]
public class MPI530SerialController
    : MPI530SerialController<MPI530SerialPortCommunication<ModBUSDeviceFrameBuilder>, ModBUSDeviceFrameBuilder>
{
}
