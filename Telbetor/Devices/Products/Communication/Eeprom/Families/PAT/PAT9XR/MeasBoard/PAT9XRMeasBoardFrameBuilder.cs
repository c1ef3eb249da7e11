using System;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.IO.SerialCommunication;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR.MeasBoard;

/// <summary> Class creates DUT specific frames that can be easily transmitted. </summary>
public class PAT9XRMeasBoardFrameBuilder : PAT86FrameBuilder
{
    #region IBProtocol

    /// <summary>
    /// Own address
    /// </summary>
    protected virtual byte IBProtocolNodeOwnAddress => 1;
    
    /// <summary>
    /// Receiver address 
    /// </summary>
    protected virtual byte IBProtocolReceiverAddress => 2;

    /// <summary> Sum of IDs, lengths and CRC in all frames. </summary>
    public byte IBProtocolDataOverhead => 1 + 1 + 2 + 2 + 2;

    /// <summary> First two bytes of the packet (the signature “Ѓ”). </summary>
    public ushort IBProtocolSignature => 0xCDAB;

    /// <summary> Packet length. Valid range: (8,384). </summary>
    public ushort IBProtocolMaxFrameLength => 0x0180;

    /// <summary> Signature and packet length. </summary>
    public byte IBProtocolFirstReadHeaderLength => 4;

    /// <summary> Command to execute. </summary>
    public byte IBProtocolUserDataPosition => 1 + 1 + 2 + 2; // 6 in this case

    /// <summary>Packet sender address</summary>
    public byte IBProtocolSenderAddressPosition => 1 + 1 + 2; // 4 in this case

    /// <summary>Packet receiver address.</summary>
    public byte IBProtocolReceiverAddressPosition => 1 + 1 + 2 + 1; // 5 in this case

    /// <summary>
    /// Order to execute, determined by responseFrame
    /// </summary>
    public byte OrderType { get; set; }

    // Helper variables for internal frame creation.
    public byte IBProtocolTransactionReceiverAddress { get; set; }
    public byte IBProtocolTransactionSenderAddress { get; set; }

    #endregion

    #region Result frame creators

    /// <summary> Allocates transmit frame buffer and fills it with data. </summary>
    /// <param name="frame">Uninitialized transmit buffer.</param>
    /// <returns>Initialized transmit buffer.</returns>
    public override byte[] ResultFrameCreator(byte[] frame)
    {
        // The buffer holds the payload plus the protocol overhead; for a 7-byte payload that is 15
        // bytes, and the CRC is appended by the helper.
        var frameInitialized = new byte[frame.Length + IBProtocolDataOverhead];

        //Send order type
        OrderType = frame[0];
        // These transaction addresses are what the receive path compares the reply's addresses
        // against, so they must be set before sending.
        IBProtocolTransactionReceiverAddress = IBProtocolReceiverAddress;
        IBProtocolTransactionSenderAddress = IBProtocolNodeOwnAddress;

        // Signature and length are written little-endian: low byte first, then high byte.
        frameInitialized[0] = (byte)(IBProtocolSignature & 0xFF);
        frameInitialized[1] = (byte)((IBProtocolSignature >> 8) & 0xFF);
        // The declared length counts the whole packet including overhead, so the receiver can
        // compare it to the bytes it actually read.
        frameInitialized[2] = (byte)(frameInitialized.Length & 0xFF);
        frameInitialized[3] = (byte)((frameInitialized.Length >> 8) & 0xFF);
        frameInitialized[IBProtocolSenderAddressPosition] = IBProtocolNodeOwnAddress;
        frameInitialized[IBProtocolReceiverAddressPosition] = IBProtocolReceiverAddress;
        // User data starts at offset 6, right after signature, length and the two address bytes;
        // the first payload byte is the order.
        Array.Copy(frame, 0, frameInitialized, IBProtocolUserDataPosition, frame.Length);

        return StandardCrcHelper.AppendCrc(frameInitialized);
    }

    public byte[] CreateLegacyFakeMeasurementWriteFrame(int measurementType, float measValue)
    {
        const int ORDER_DEBUG_WRITE = 70;

        // Layout is one order byte, a 16-bit measurement type low byte first, then four float
        // bytes.
        var responseFrame = new byte[7];

        responseFrame[0] = ORDER_DEBUG_WRITE;
        responseFrame[1] = (byte)((ushort)measurementType & 0xFF);
        responseFrame[2] = (byte)((ushort)measurementType >> 8 & 0xFF);

        // BitConverter uses the machine's byte order, so the float bytes follow the host
        // endianness.
        var measVal = BitConverter.GetBytes(measValue);

        measVal.CopyTo(responseFrame, 3);

        // This goes through the base builder, not the override above, so the framing applied is
        // the base class's.
        return base.ResultFrameCreator(responseFrame);
    }

    #endregion
}
