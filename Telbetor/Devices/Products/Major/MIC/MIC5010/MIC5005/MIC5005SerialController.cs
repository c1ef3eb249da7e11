/*
 * Defines the MIC5005 serial controller, which inherits the shared MIC5010 parameter address table
 * and opens with warm-up.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MIC5010.MIC5005;

[ComponentDataStoragePlace("MIC5005SerialController")]
[ComponentDescription("CID_MIC5005SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.WithWarmUp)]
public class MIC5005SerialController : MIC5010PatternSerialController<MIC5010SerialPortCommunication<MIC5010FrameBuilder>, MIC5010FrameBuilder>;
