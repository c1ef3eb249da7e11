/*
 * Defines the MIC5050 serial controller. It uses the MIC10k1 communication types, inherits the
 * shared MIC5010 parameter address table and opens with warm-up.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC10k1;
using Telbetor.Devices.Products.Major.MIC.MIC5010;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MIC5010.MIC5050;

[ComponentDataStoragePlace("MIC5050SerialController")]
[ComponentDescription("CID_MIC5050SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.WithWarmUp)]
public class MIC5050SerialController : MIC5010PatternSerialController<MIC10k1SerialPortCommunication<MIC10k1FrameBuilder>, MIC10k1FrameBuilder>;
