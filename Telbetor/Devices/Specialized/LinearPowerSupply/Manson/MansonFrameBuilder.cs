/*
 * Builds Manson command frames as plain bytes: a four-byte command name, the two address bytes, an
 * optional payload of ASCII digits and a closing CR. The set builders turn a number into a fixed
 * count of digits, and MansonSerialCommunication sends each frame and checks the reply.
 */
using Telbetor.Devices.Communication;

namespace Telbetor.Devices.Specialized.LinearPowerSupply.Manson
{
    public class MansonFrameBuilder : DeviceCommunicationFrameBuilder
    {

        byte[] deviceAddress = new byte[] { 0x30, 0x30 };
        byte CRbyte = 0x0d;

        internal byte[] CreateGetRSAddressFrame()
        {
            byte[] order = new byte[] { 0x47, 0x43, 0x4f, 0x4d }; //GCOM
            return CreateAllframe(order, new byte[] { });
        }

        internal byte[] CreateGetMeasurmentsFrame()
        {
            byte[] order = new byte[] { 0x47, 0x45, 0x54, 0x44 }; //GETD
            return CreateAllframe(order, new byte[] { });
        }

        internal byte[] CreateSetVoltageFrame(double voltage)
        {
            byte[] order = new byte[] { 0x56, 0x4f, 0x4c, 0x54 }; //VOLT
            // Three digits in tenths of a volt, each truncated by the byte cast. For 12.5 the
            // steps give 1.25, 2.5 and 125 mod 10 = 5, so the digits are '1','2','5'. A hundreds
            // digit is dropped.
            byte[] frame = new byte[] {(byte)(voltage / 10 % 10 + 48 ),
            (byte) (voltage % 10 + 48) ,
            (byte) (voltage * 10 % 10 + 48)};
            return CreateAllframe(order, frame);
        }

        internal byte[] CrateSetCurrentFrame(double current)
        {
            byte[] order = new byte[] { 0x43, 0x55, 0x52, 0x52 }; //CURR
            // Three digits in hundredths of an ampere, truncated the same way: 1.25 gives
            // '1','2','5'.
            byte[] frame = new byte[] { (byte)(current % 10 + 48),
            (byte) (current * 10 % 10 + 48),
            (byte)(current * 100 % 10+48)
            };

            return CreateAllframe(order, frame);
        }

        internal byte[] CrateSetOutputStateFrame(bool state)
        {

            byte[] order = new byte[] { 0x53, 0x4f, 0x55, 0x54 }; //SOUT
            // The output flag goes out as an ASCII digit like the other values: '0' output on,
            // '1' output off.
            byte[] frame = new byte[1];
            if (state)
            {
                frame[0] = 0x31;
            }
            else
            {
                frame[0] = 0x30;
            }

            return CreateAllframe(order, frame);
        }

        private byte[] CreateAllframe(byte[] order, byte[] frame)
        {
            // The length is the command, plus the payload, plus 2 address bytes, plus 1 CR. GETD
            // with no payload is 7 bytes, and SOUT with its one digit is 8.
            byte[] result = new byte[order.Length + frame.Length + 3];
            for (int i = 0; i < order.Length; i++)
            {
                result[i] = order[i];
            }
            result[order.Length] = deviceAddress[0];
            result[order.Length + 1] = deviceAddress[1];
            for (int i = order.Length + 2; i < order.Length + 2 + frame.Length; i++)
            {
                result[i] = frame[i - (order.Length + 2)];
            }
            result[result.Length - 1] = CRbyte;

            return result;
        }


    }
}
