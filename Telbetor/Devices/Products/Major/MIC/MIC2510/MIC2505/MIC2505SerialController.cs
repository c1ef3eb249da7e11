/*
 * Adds nothing to the shared MIC2510 controller, so its parameter table holds only the base
 * entries at offsets 16 through 124.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MIC2510.MIC2505;

[ComponentDataStoragePlace(nameof(MIC2505SerialController))]
[ComponentDescription("CID_MIC2505SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Short)]
public class MIC2505SerialController : MIC2510PatternSerialController;
