/*
 * Builds command frames for a device, one method per command. Each method puts a command code byte
 * first, followed by any arguments, and passes the payload to the inherited ResultFrameCreator,
 * whose result it returns. The builder keeps no state, so its methods can be called in any order.
 * The three upgrade methods write their 16-bit values low byte first.
 */
using System;
using Telbetor.Devices;
using Telbetor.Devices.Eeprom;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;

public class PAT10FrameBuilder : EepromDeviceFrameBuilder
{
    public byte[] CreateSetRcdGeneratorFrame(byte current) => ResultFrameCreator([82, current]);

    public byte[] CreateResetAllGeneratorsFrame() => ResultFrameCreator([71, 0, 0]);

    public byte[] CreateSetIsubGeneratorFrame() => ResultFrameCreator([71, 83, 0]);

    public byte[] CreateSetRisoGeneratorFrame(byte voltage) => ResultFrameCreator([71, 73, voltage]);

    public byte[] CreateSetRpe200maRpe10aGeneratorFrame() => ResultFrameCreator([71, 80, 0]);
    
    /// <summary>
    /// The relay state becomes a single byte: 1 for true, 0 for false.
    /// </summary>
    public byte[] CreateSetRelayFrame(byte realayId, bool state) => ResultFrameCreator([80, realayId, (byte)(state ? 1 : 0)]);

    public byte[] CreateMeasureNoScaleFrame(byte channel) => ResultFrameCreator([65, channel]);

    public byte[] CreateCheckMeasureFrame(byte channel) => ResultFrameCreator([66, channel]);

    /// <summary>
    /// Virtual so that derived builders can send a different payload for this command.
    /// </summary>
    public virtual byte[] CreateResetDiagnosticTimersFrame() => ResultFrameCreator([75, 49]);

    public virtual byte[] CreateResetAllSetupFrame() => ResultFrameCreator([75, 50]);

    public byte[] CreateCheckCalibrationModeFrame() => ResultFrameCreator([75, 255]);

    public byte[] CreateClearAllFrame() => ResultFrameCreator([81]);

    public byte[] CreateReadTestParametersFrame(Enums.TestTypeEnum testType) => ResultFrameCreator([84, (byte)testType]);

    public byte[] CreateWriteTestParametersFrame(byte[] testArray)
    {
        // The payload is one byte longer than testArray: the code sits at index 0 and the array is
        // copied from index 1. For example, a 3-byte array gives a 4-byte payload. A null
        // testArray throws on its Length.
        var result = new byte[1 + testArray.Length];
        result[0] = 116;
        testArray.CopyTo(result, 1);

        return ResultFrameCreator(result);
    }

    public byte[] CreateReadSettingsFrame() => ResultFrameCreator([85]);

    public byte[] CreateWriteSettingsFrame(byte[] testArray)
    {
        // Same layout as the test-parameter write, with a different leading code.
        var result = new byte[1 + testArray.Length];
        result[0] = 117;
        testArray.CopyTo(result, 1);

        return ResultFrameCreator(result);
    }
        

    public byte[] CreateGetStatusInfoFrame() => ResultFrameCreator(new byte[] { 83 });

    public byte[] CreateSetFunctionKeyFrame(Enums.FunctionTypeEnum function, Enums.KeysOrderEnum key) => ResultFrameCreator([107, (byte)function, (byte)key]);
        
    public byte[] CreateWriteNextDateCalibrationInSec(uint dateInSec)
    {
        // BitConverter.GetBytes orders bytes by the host's endianness. On a little-endian host,
        // 0x01020304 becomes 04 03 02 01, and those four bytes follow the code in that order.
        var dateBufferArray = BitConverter.GetBytes(dateInSec);
        return ResultFrameCreator([119, dateBufferArray[0], dateBufferArray[1], dateBufferArray[2], dateBufferArray[3]]);
    }

    public byte[] CreateReadNextDateCalibrationInSec() => ResultFrameCreator([87]);

    public byte[] CreateReadMeasureMemoryPageFrame(byte bank, byte cell) => ResultFrameCreator([77, bank, cell]);

    // upgrade open
    public byte[] CreateUpgradeEraseMemoryEnterCalibrationModeFrame()
    {
        var frame = new byte[1];
        frame[0] = (byte)'e';
        return ResultFrameCreator(frame);
    }

    public byte[] CreateUpgradeSendPageFrame(ushort pageNumber, byte[] page)
    {
        // Only pages of exactly 256 bytes are accepted, so every page payload is 259 bytes.
        if (page.Length != 256)
            throw new ArgumentOutOfRangeException($"{nameof(page)} length must be 256. Actual {page.Length}");
        var frame = new byte[3 + page.Length];
        frame[0] = (byte)'l';
        // The page number is split low byte first: 0x0102 gives frame[1]=0x02 and frame[2]=0x01.
        frame[1] = (byte)(pageNumber & 0xFF);
        frame[2] = (byte)((pageNumber >> 8) & 0xFF);
        Array.Copy(page, 0, frame, 3, page.Length);
        return ResultFrameCreator(frame);
    }

    public byte[] CreateUpgradeSendCrcAndCompleteFrame(ushort crc)
    {
        var frame = new byte[3];
        frame[0] = (byte)'Z';
        // The CRC is split the same way, low byte first, after the command character.
        frame[1] = (byte)(crc & 0xFF);
        frame[2] = (byte)((crc >> 8) & 0xFF);
        return ResultFrameCreator(frame);
    }

    /// <summary>
    /// Virtual, so that derived builders can replace this two-character payload.
    /// </summary>
    public virtual byte[] CreateClearMemoryFrame()
    {
        var frame = new byte[2];
        frame[0] = (byte)'K';
        frame[1] = (byte)'8';
        return ResultFrameCreator(frame);
    }
}
