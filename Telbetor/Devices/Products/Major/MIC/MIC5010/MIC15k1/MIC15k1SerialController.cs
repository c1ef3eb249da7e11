/*
 * Defines the MIC15k1 serial controller on MIC15k1PatternSerialController and opens it with
 * warm-up.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC15k1;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MIC5010.MIC15k1;

[ComponentDataStoragePlace("MIC15k1SerialController")]
[ComponentDescription("CID_MIC15k1SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.WithWarmUp)]
public class MIC15k1SerialController : MIC15k1PatternSerialController;
