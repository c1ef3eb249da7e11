/*
 * Builds the byte frames sent to ElvaLix devices: each Create method packs a command byte and its
 * little-endian arguments into a payload, then passes it to ResultFrameCreator. ResultFrameCreator
 * wraps that payload in a fixed header holding the signature, total length and the sender and
 * receiver addresses, and hands the buffer to StandardCrcHelper.AppendCrc. On each call,
 * ResultFrameCreator also overwrites OrderType and the two transaction address properties. After
 * any Create call, they therefore describe the most recently built frame.
 */
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Properties;
using Telbetor.Security;
using System;

namespace Telbetor.Devices.ElvaLix.Containers;

public class ElvaLixFrameBuilder : EepromDeviceFrameBuilder
{

    /// <summary>
    /// Header bytes 0 to 5 plus two trailing bytes after the payload: a one-byte payload yields a
    /// nine-byte buffer before AppendCrc.
    /// </summary>
    public byte IBProtocolDataOverhead => 8;
    /// <summary>
    /// Written low byte first, so the frame starts 0xAB, 0xCD.
    /// </summary>
    public UInt16 IBProtocolSignature => 0xCDAB;
    public virtual UInt16 IBProtocolMaxFrameLength => 384;
    public byte IBProtocolFirstReadHeaderLength => 4;
    public byte IBProtocolUserDataPosition => 6;
    public byte IBProtocolSenderAddressPosition => 4;
    public byte IBProtocolReceiverAddressPosition => 5;

    /// <summary>
    /// The command byte (payload index 0) of the last frame built, set by ResultFrameCreator.
    /// </summary>
    public byte OrderType { get; set; }
    public byte IBProtocolTransactionReceiverAddress { get; set; }
    public byte IBProtocolTransactionSenderAddress { get; set; }
    protected virtual byte IBProtocolNodeOwnAddress { get; }
    protected virtual byte IBProtocolReceiverAddress { get; }

    public byte[] CreateGetMeasurementsFrame() => ResultFrameCreator([(byte)IdCmdEnum.CMD_GET_MEASUREMENTS]);
    public byte[] CreateGetArrayMeasurementsFrame(UInt16 startAddress, UInt16 size, byte columnNumber)
    {
        // Two 16-bit arguments split low byte first by truncating casts: startAddress 0x1234
        // becomes 0x34, 0x12.
        return ResultFrameCreator([(byte)IdCmdEnum.CMD_GET_ARRAY_MESUREMENTS, (byte)startAddress, (byte)(startAddress >> 8),
            (byte)size, (byte)(size >> 8), columnNumber]);
    }
    public byte[] CreateGetExtendedArrayMeasurementsFrame(UInt32 startAddress, UInt32 size, UInt32 columnNumber)
    {
        // Same command byte as the row-description and column-header frames, each with a 12-byte
        // argument block; here three 32-bit values, each low byte first.
        return ResultFrameCreator([(byte)IdCmdEnum.CMD_GET_EXTENDED_ARRAY_VALUES, 
            (byte)startAddress, (byte)(startAddress >> 8), (byte)(startAddress >> 16), (byte)(startAddress >> 24), //AddressStart
            (byte)size, (byte)(size >> 8), (byte)(size >> 16), (byte)(size >> 24),                                  //Wordscnt
            (byte)columnNumber, (byte)(columnNumber >> 8), (byte)(columnNumber >> 16), (byte)(columnNumber >> 24)]); //ColumnNumber
    }
    public byte[] CreateGetRowDescriptionFrame(UInt32 rowNumber, byte MaxDescriptionsSize)
    {
        // Argument block: row (4 bytes), size (1 byte), then seven zero bytes where the column
        // field would go.
        return ResultFrameCreator([(byte)IdCmdEnum.CMD_GET_EXTENDED_ARRAY_VALUES,
            (byte)rowNumber, (byte)(rowNumber >> 8), (byte)(rowNumber >> 16), (byte)(rowNumber >> 24), //Row
            MaxDescriptionsSize,                                                                             //Size
            0, 0, 0, 0, 0, 0, 0]);
    }
    public byte[] CreateGetColumnHeaderFrame(UInt32 columnNumber, byte MaxDescriptionsSize)
    {
        // Argument block: zero row, size, three zero bytes, then the 32-bit column, giving the
        // same 13-byte payload length as the two frames above.
        return ResultFrameCreator([(byte)IdCmdEnum.CMD_GET_EXTENDED_ARRAY_VALUES,
            0, 0, 0, 0, //Row
            MaxDescriptionsSize,                                                                             //Size
            0, 0, 0,
             (byte)columnNumber, (byte)(columnNumber >> 8), (byte)(columnNumber >> 16), (byte)(columnNumber >> 24)]); ;
    }
    public byte[] CreateMeasureNoScaleRmsAvgFrame(byte channel)
    {
        return ResultFrameCreator([(byte)IdCmdEnum.CMD_MEASURE_NOSCALE_RMSAVG, channel]);
    }
    public byte[] CreateCheckMeasureRmsAvgFrame(byte channel)
    {
        return ResultFrameCreator([(byte)IdCmdEnum.CMD_CHECK_MEASURE_RMSAVG, channel]);
    }
    public byte[] CreateSetRxGeneratorFrame()
    {
        // Three-byte payload: generator command, generator id, switch state; this one and the
        // RCONT variant always send Off.
        return ResultFrameCreator([
            (byte)IdCmdEnum.CMD_GENERATORS, (byte)IdGeneratorEnum.GENERATOR_RX, (byte)SwitchStateEnum.Off
        ]);
    }
    public byte[] CreateSetRContGeneratorFrame()
    {
        return ResultFrameCreator([
            (byte)IdCmdEnum.CMD_GENERATORS, (byte)IdGeneratorEnum.GENERATOR_RCONT, (byte)SwitchStateEnum.Off
        ]);
    }
    public byte[] CreateSetDacGeneratorFrame(UInt16 dacValue)
    {
        return ResultFrameCreator([
            (byte)IdCmdEnum.CMD_DAC_GENERATOR, (byte)dacValue, (byte)(dacValue >> 8)
        ]);
    }

    public override byte[] CreateReadServiceCountersFrame()
    {
        return ResultFrameCreator([(byte)IdCmdEnum.CMD_READ_SERVICE_COUNTERS]);
    }

    /// <summary>
    /// Throws IndexOutOfRangeException on an empty payload because frame[0] is read, and
    /// NullReferenceException on null.
    /// </summary>
    public override byte[] ResultFrameCreator(byte[] frame)
    {
        // Total length = payload + 8: six header bytes, the payload at index 6, and two zero bytes
        // left at the end before AppendCrc runs.
        byte[] result = new byte[frame.Length + IBProtocolDataOverhead];
        OrderType = frame[0];
        IBProtocolTransactionReceiverAddress = IBProtocolReceiverAddress;
        IBProtocolTransactionSenderAddress = IBProtocolNodeOwnAddress;

        result[0] = (byte)(IBProtocolSignature & 0xFF);
        result[1] = (byte)((IBProtocolSignature >> 8) & 0xFF);
        // Little-endian length of the whole buffer including the two trailing bytes; for a
        // 259-byte page payload this is 267 (0x0B, 0x01).
        result[2] = (byte)(result.Length & 0x00FF);
        result[3] = (byte)((result.Length >> 8) & 0x00FF);
        // Both addresses come from the virtual getters, which default to zero unless a subclass
        // overrides them.
        result[IBProtocolSenderAddressPosition] = IBProtocolNodeOwnAddress;
        result[IBProtocolReceiverAddressPosition] = IBProtocolReceiverAddress;

        System.Array.Copy(frame, 0, result, IBProtocolUserDataPosition, frame.Length);
        return StandardCrcHelper.AppendCrc(result);
    }


    #region Оболочки для основных фреймов
    /// <summary>
    /// Relay frames share one layout: CMD_RELAY, a subcommand, an id, and a fourth byte that
    /// carries the state or is zero.
    /// </summary>
    public byte[] CreateCheckRelayFrame(byte relayId) => ResultFrameCreator([(byte)IdCmdEnum.CMD_RELAY, (byte)CommandsEnum.CHECK_RELAY, relayId, (byte)0]);
    public byte[] CreateSetStateFrame(byte stateId, bool state) => 
        ResultFrameCreator([
            (byte)IdCmdEnum.CMD_RELAY, 
            (byte)CommandsEnum.SET_STATE, 
            stateId, 
            (byte) (state ? 1 : 0)
        ]);
    public byte[] CreateCheckStateFrame(byte stateId) => 
        ResultFrameCreator([
            (byte)IdCmdEnum.CMD_RELAY, 
            (byte)CommandsEnum.CHECK_STATE, 
            stateId, 0
        ]);
    public virtual byte[] CreateUpgradeEraseMemoryEnterCalibrationModeFrame() => ResultFrameCreator([(byte)IdCmdEnum.CMD_CLIRATION_START]);
    /// <summary>
    /// Rejects any page that is not exactly 256 bytes; the payload is the save-page command, the
    /// page number low byte first, then the page data.
    /// </summary>
    public virtual byte[] CreateUpgradeSendPageFrame(UInt16 pageNumber, byte[] page)
    {
        if(page.Length != 256)
        {
            throw new ArgumentOutOfRangeException($"{nameof(page)} length must be 256. Actual {page.Length}");
        }

        byte[] pageFrame = new byte[3 + page.Length];
        pageFrame[0] = (byte)IdCmdEnum.CMD_BL_SAVE_PAGE;
        pageFrame[1] = (byte)(pageNumber & 0xFF);
        pageFrame[2] = (byte)((pageNumber >> 8) & 0xFF);

        Array.Copy(page, 0, pageFrame, 3, page.Length);

        return ResultFrameCreator(pageFrame);
    }
    /// <summary>
    /// The command byte here is the ASCII character 'Z' (0x5A), followed by the 16-bit CRC, low
    /// byte first.
    /// </summary>
    public virtual byte[] CreateUpgradeSendCrcAndCompleteFrame(UInt16 crc)
    {
        var completeFrame = new byte[3];
        completeFrame[0]   = (byte)'Z';
        completeFrame[1]   = (byte)(crc & 0xFF);
        completeFrame[2]   = (byte)((crc >> 8) & 0xFF);
        
        return ResultFrameCreator(completeFrame);
    }
    public byte[] CreateResetAllGeneratorsFrame() => ResultFrameCreator([
            (byte)IdCmdEnum.CMD_GENERATORS, (byte)IdGeneratorEnum.ALL_GENERATORS, (byte)SwitchStateEnum.Off]);
    public byte[] CreateSetRisoGeneratorFrame(byte voltage) => ResultFrameCreator([
            (byte)IdCmdEnum.CMD_GENERATORS, (byte)IdGeneratorEnum.GENERATOR_RISO, voltage]);
    public byte[] CreateSetRelayFrame(byte relayId, bool state) => ResultFrameCreator([
            (byte)IdCmdEnum.CMD_SET_RELAY, relayId, (byte)(state ? 1 : 0)]);
    public byte[] CreateClearAllFrame() => ResultFrameCreator([(byte)IdCmdEnum.CMD_RELAY_CLEAR_ALL]);
    /// <summary>
    /// Prefixes CMD_EVENT to caller-built content; an empty content array yields a one-byte
    /// payload.
    /// </summary>
    public byte[] CreateSetEventFrame(byte[] contentFrame)
    {
        var result = new byte[contentFrame.Length + 1];
        result[0] = (byte)IdCmdEnum.CMD_EVENT;
        Array.Copy(contentFrame, 0, result, 1, contentFrame.Length);
        return ResultFrameCreator(result);
    }
    /// <summary>
    /// The 16-bit day count is sent low byte first: 300 becomes 0x2C, 0x01.
    /// </summary>
    public byte[] CreateSetNextCalibrationTimeFrame(UInt16 daysFrom2000) => ResultFrameCreator([
        (byte)IdCmdEnum.CMD_SET_OFFSET, (byte)(daysFrom2000 & 0xFF), (byte)((daysFrom2000 >> 8) & 0xFF)]);
    public virtual byte[] CreateSetLastCalibrationTimeFrame(UInt16 daysFrom2000) => ResultFrameCreator([
        (byte)IdCmdEnum.CMD_CLIBRATION_DATE, (byte)(daysFrom2000 & 0xFF), (byte)((daysFrom2000 >> 8) & 0xFF)]);

    /// <summary>
    /// Reads a block of the setup area: 16-bit offset and 16-bit size, each low byte first.
    /// </summary>
    public byte[] CreateGetSetupFrame(UInt16 offset, UInt16 size) => ResultFrameCreator([
        (byte)IdCmdEnum.CMD_GET_SETUP, (byte)offset, (byte)(offset >> 8), (byte)size, (byte)(size >> 8)]);

    /// <summary>
    /// The service subcommands are ASCII digits ('1', '2', '7', '8'), not numeric values.
    /// </summary>
    public virtual byte[] CreateResetDiagnosticTimersFrame() => ResultFrameCreator([(byte)IdCmdEnum.CMD_SERVICE, ((byte)'1')]);
    public virtual byte[] CreateResetAllSetupFrame() => ResultFrameCreator([(byte)IdCmdEnum.CMD_SERVICE, ((byte)'2')]);
    public virtual byte[] CreateResetSetupSettingsFrame() => ResultFrameCreator([(byte)IdCmdEnum.CMD_SERVICE, ((byte)'7')]);
    public virtual byte[] CreateClearMemoryFrame() => ResultFrameCreator([(byte)IdCmdEnum.CMD_SERVICE, ((byte)'8')]); 
    #endregion
}
