/*
 * Declares the MIC2510 product on MIC2510Pattern with its own controller, resource name and system
 * id 2, adding no behavior.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2510;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MIC.MIC2510.MIC2510;

[ComponentDataStoragePlace(nameof(MIC2510))]
public class MIC2510 : MIC2510Pattern<MIC2510SerialController>
{
    public override int DeviceSystemId => 2;
    public override string Name => Resources.MIC2510;
}
