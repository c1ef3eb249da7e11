/*
 * Sets the IB protocol addresses used with the flash test board: own node 1 and receiver 6.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01
{
    public class FT01FlashTestBoardFrameBuilder : ElvaLixFrameBuilder
    {
        protected override byte IBProtocolNodeOwnAddress => 1;

        protected override byte IBProtocolReceiverAddress => 6;
    }
}
