using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard
{
    /// <summary>
    /// EVSE Charger USB board frame builder that handles communication with EVSE.
    /// </summary>
    public class EVSE100ChargerUsbBoardFrameBuilder : MIC2511ChargerUsbBoardFrameBuilder
    {
        /// <inheritdoc/>
        protected override byte IBProtocolNodeOwnAddress => 0x01;

        /// <inheritdoc/>
        protected override byte IBProtocolReceiverAddress => 0x04;
    }
}
