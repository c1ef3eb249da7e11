/*
 * Defines MIC5010, system id 19. It overrides only its name and id, so everything else comes from
 * MIC5010Pattern.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MIC.MIC5010.MIC5010;

[ComponentDataStoragePlace("MIC5010")]
public class MIC5010 : MIC5010Pattern<MIC5010SerialController, MIC5010SerialPortCommunication<MIC5010FrameBuilder>, MIC5010FrameBuilder>
{
    public override int DeviceSystemId => 19;

    public override string Name => Resources.MIC5010;
}
