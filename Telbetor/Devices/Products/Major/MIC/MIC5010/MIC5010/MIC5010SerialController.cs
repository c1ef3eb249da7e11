/*
 * Defines the MIC5010 serial controller, which inherits the shared parameter address table and
 * opens with warm-up.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MIC5010.MIC5010;

[ComponentDataStoragePlace("MIC5010SerialController")]
[ComponentDescription("CID_MIC5010SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.WithWarmUp)]
public class MIC5010SerialController : MIC5010PatternSerialController<MIC5010SerialPortCommunication<MIC5010FrameBuilder>, MIC5010FrameBuilder>;
