using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC10k1;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MIC.MIC5010.QuariRoMP10;

/// <summary>
/// QuariRoMP10 is built on MIC10k1 communication and keeps the base uncertainty behaviour.
/// </summary>
[ComponentDataStoragePlace("QuariRoMP10")]
public class QuariRoMP10 : MIC5010Pattern<QuariRoMP10SerialController, MIC10k1SerialPortCommunication<MIC10k1FrameBuilder>, MIC10k1FrameBuilder>
{
    /// <summary>
    /// This shares system id 22 with MIC10k1.
    /// </summary>
    public override int DeviceSystemId => 22;

    public override string Name => Resources.MP10;

    public override void EnterCalibration() => Realizer.EnterCalibration();
}
