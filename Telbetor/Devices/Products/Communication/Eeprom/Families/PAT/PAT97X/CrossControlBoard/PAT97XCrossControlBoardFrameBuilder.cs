/*
 * Frame builder for the cross-control board: it sets the base ElvaLix protocol addresses to own
 * node 1 and receiver 3, and builds upgrade page frames.
 */
using System;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Eeprom;
using Telbetor.Security;


namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard;

public class PAT97XCrossControlBoardFrameBuilder : ElvaLixFrameBuilder
{
    protected override byte IBProtocolNodeOwnAddress => 1;
    protected override byte IBProtocolReceiverAddress => 3;

    public override byte[] CreateUpgradeSendPageFrame(ushort pageNumber, byte[] page)
    {
        if (page.Length != 64)
            throw new ArgumentOutOfRangeException(nameof(page) + " length must be 64. Actual " + page.Length);
        var frameBody = new byte[3 + page.Length];
        frameBody[0] = 0x6C;
        // The page number is written low byte first, so page 0x0102 gives 0x02 then 0x01. The
        // 67-byte body is then wrapped by ResultFrameCreator.
        frameBody[1] = (byte)(pageNumber & 0xff);
        frameBody[2] = (byte)(pageNumber >> 8 & 0xff);
        Array.Copy(page, 0, frameBody, 3, page.Length);
        return ResultFrameCreator(frameBody);
    }
}
