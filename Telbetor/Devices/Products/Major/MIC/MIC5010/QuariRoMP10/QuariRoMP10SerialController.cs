/*
 * Defines the QuariRoMP10 serial controller. It uses the MIC10k1 communication types with the
 * shared MIC5010 parameter address table and opens with warm-up.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC10k1;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MIC5010.QuariRoMP10;

[ComponentDataStoragePlace("QuariRoMP10SerialController")]
[ComponentDescription("CID_QuariRoMP10SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.WithWarmUp)]
public class QuariRoMP10SerialController : MIC5010PatternSerialController<MIC10k1SerialPortCommunication<MIC10k1FrameBuilder>, MIC10k1FrameBuilder>;
