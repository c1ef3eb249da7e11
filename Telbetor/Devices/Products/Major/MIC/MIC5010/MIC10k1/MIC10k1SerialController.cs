/*
 * Defines the serial controller for MIC10k1, which inherits the shared MIC5010 parameter address
 * table and opens with warm-up.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC10k1;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MIC5010.MIC10k1;

[ComponentDataStoragePlace("MIC10k1SerialController")]
[ComponentDescription("CID_MIC10k1SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.WithWarmUp)]
public class MIC10k1SerialController : MIC5010PatternSerialController<MIC10k1SerialPortCommunication<MIC10k1FrameBuilder>, MIC10k1FrameBuilder>;
