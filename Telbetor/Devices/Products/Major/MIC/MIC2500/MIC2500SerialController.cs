/*
 * Closes the generic MIC2500 serial controller over its port communication and frame builder,
 * adding no members beyond the storage, description and open-access-time attributes.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2500;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MIC2500;

[ComponentDataStoragePlace(nameof(MIC2500SerialController))]
[ComponentDescription("CID_MIC2500SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Short)]
public class MIC2500SerialController : MIC2500SerialController<MIC2500SerialPortCommunication<MIC2500FrameBuilder>,
    MIC2500FrameBuilder>;
