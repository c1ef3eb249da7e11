/*
 * Builds the 3- and 4-byte MZC310S command frames and returns what StandardCrcHelper.AppendCrc
 * gives for each array. The serial-port communication class picks the builder for each operation
 * and passes in the scope, channel or voltmeter byte it has assembled. Two builders mask that byte
 * before sending.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC310S;

using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Major.MZC.MZC310S.Enums;

public class MZC310SFrameBuilder : EepromDeviceFrameBuilder
{
    internal byte[] CreateReadValueFromInternalConverterFrame(byte channel)
    {
        // Mask 0x17 keeps bits 0-2 and 4, so channel 3 with bit 4 set (0x13) passes unchanged,
        // while 0x23 becomes 0x03.
        var frameOut = new byte[] { 0x61, (byte) (0x17 & channel), 0x00, 0x00 };
        return Telbetor.Security.StandardCrcHelper.AppendCrc(frameOut);
    }

    internal byte[] CreateMeasurementFrame(byte scope)
    {
        // Mask 0xC7 keeps bits 0-2, 6 and 7 and drops bits 3-5, so a scope of 0x83 passes
        // unchanged.
        var frameOut = new byte[] { 0x70, (byte) (0xc7 & scope), 0x00, 0x00 };
        return Telbetor.Security.StandardCrcHelper.AppendCrc(frameOut);
    }

    internal byte[] CreateTemperatureMeasFrame(byte scope)
    {
        var frameOut = new byte[] { 0x54, scope, 0x00, 0x00 }; //Преобразователь T -> Код + Термометр
        return Telbetor.Security.StandardCrcHelper.AppendCrc(frameOut);
    }

    internal byte[] CreateRewriteCoefficientsFrame()
    {
        var frameOut = new byte[] { 0x73, 0x01, 0x00, 0x00 };
        return Telbetor.Security.StandardCrcHelper.AppendCrc(frameOut);
    }

    internal byte[] CreateMeasureOffsetUbUdcFrame()
    {
        // This frame has three bytes, one fewer than the other builders here.
        var frameOut = new byte[] { 0x66, 0x00, 0x00 };
        return Telbetor.Security.StandardCrcHelper.AppendCrc(frameOut);
    }

    internal byte[] CreateCalibrateVoltmeter(VoltometerChannel channel, bool bitValues)
    {
        byte scope = (byte) channel;
        // When bitValues is true nothing is added; otherwise 0x40 is added, so an enum value of 2
        // becomes 0x42.
        scope += (byte) (bitValues ? 0x00 : 0x40);

        var frameOut = new byte[] { 0x72, scope, 0x00, 0x00 };
        return Telbetor.Security.StandardCrcHelper.AppendCrc(frameOut);
    }
}
