/*
 * Builds small fixed-layout command frames. Each method fills a byte array that starts with a
 * command code (0x75, or 0x70 followed by a sub-command), places the caller's channel, mask or
 * range byte after it and leaves the remaining bytes zero. It then hands the array to
 * StandardCrcHelper.AppendCrc and returns that same array. The methods share no state, so they can
 * be called in any order.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305;

using Telbetor.Devices.Eeprom;
using Telbetor.Security;

public  class MZC305FrameBuilder : EepromDeviceFrameBuilder
{
    internal byte[] CreatePreVoltageMeasure(byte MeasureChannel)
    {
        byte[] frameOut = { 0x75, MeasureChannel, 0x00, 0x00 };
        StandardCrcHelper.AppendCrc(frameOut);
        return frameOut;
    }

    
    internal byte[] CreateVoltage_1p_Measure(byte MeasureChannel)
    {
        byte[] frameOut = { 0x70, 0x8A, MeasureChannel, 0x00, 0x00, 0x00 };
        StandardCrcHelper.AppendCrc(frameOut);
        return frameOut;
    }

    internal byte[] CreateVoltage_2p_Measure(byte MeasureChannel)
    {
        byte[] frameOut = { 0x70, 0xA9, MeasureChannel, 0x00, 0x00 };
        StandardCrcHelper.AppendCrc(frameOut);
        return frameOut;
    }

    internal byte[] CreateSetRelays(byte Mask, bool state)
    {
        byte[] frameOut = new byte[6];
        frameOut[0] = 0x70;
        frameOut[1] = 0x12;
        frameOut[2] = Mask;
        // Index 3 carries the relay state as 0x01 or 0x00, and index 2 is the caller's mask
        // unchanged, so CreateSetRelays(0x05, true) begins 0x70 0x12 0x05 0x01.
        if (state == true)
        {
            frameOut[3] = 0x01;
        }
        else
        {
            frameOut[3] = 0x00;
        }
        StandardCrcHelper.AppendCrc(frameOut);
        return frameOut;
    }

    internal byte[] CreateMeas_Z_UP()
    {
        byte[] frameOut = { 0x70, 0xA1, 0x00, 0x00, 0x00 };
        StandardCrcHelper.AppendCrc(frameOut);
        return frameOut;
    }
    
    internal byte[] CreateMeasRPE(byte Range)
    {
        byte[] frameOut = new byte[] { 0x70, 0x39, Range, 0x00, 0x00 };
        StandardCrcHelper.AppendCrc(frameOut);
        return frameOut;
    }
}
