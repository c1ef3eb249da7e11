using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR.ChargerUsbBoard;

/// <summary> Class creates DUT specific frames that can be easily transmitted. </summary>
public class PAT9XRChargerUsbBoardFrameBuilder : MIC2511ChargerUsbBoardFrameBuilder
{
    /// <inheritdoc />
    protected override byte IBProtocolNodeOwnAddress => 0x01;

    /// <inheritdoc />
    protected override byte IBProtocolReceiverAddress => 0x04;
}
