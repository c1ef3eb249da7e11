using Telbetor.Devices.Eeprom;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.AKUTESTER1
{
    /// <summary>
    /// Serial protocol of the battery tester. A setting is confirmed by an ACK byte, a measurement
    /// answers with a float and a read of the battery manager with one byte, each followed by the
    /// CRC.
    /// </summary>
    public class AKUTESTER1SerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : AKUTESTER1FrameBuilder, new()
    {
        public override uint EepromSize => 0x400;

        internal void SendSetting(byte[] frame)
        {
            CommunicateWithCrcConfirmation(frame, FrameSimpleReceiveLength);
            CheckConfirmation();
        }

        public float MeasureNoScale(byte channel)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureNoScaleFrame(channel), GetFrameReceiveLength(4));
            return ExtractReceivedSingle();
        }

        public float MeasureScale(byte channel)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureScaleFrame(channel), GetFrameReceiveLength(4));
            return ExtractReceivedSingle();
        }

        internal byte BatmanRead(byte address)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateBatmanReadFrame(address), GetFrameReceiveLength(1));
            return GetReceivedFrame[0];
        }
    }
}
