/*
 * Declares the MIC2505 product; all behavior comes from MIC2510Pattern, and only the resource name
 * and system id 17 differ.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2510;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MIC.MIC2510.MIC2505;

[ComponentDataStoragePlace(nameof(MIC2505))]
public class MIC2505 : MIC2510Pattern<MIC2505SerialController>
{
    public override string Name => Resources.MIC2505;
    public override int DeviceSystemId => 17;
}
