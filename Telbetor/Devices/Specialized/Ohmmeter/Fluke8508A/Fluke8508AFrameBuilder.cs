/*
 * Frame builder whose one addition is a static number format, created once and shared by every
 * reading parse in the communication class.
 */
using Telbetor.Devices.Communication;

namespace Telbetor.Devices.Specialized.Ohmmeter.Fluke8508A
{
    public class Fluke8508AFrameBuilder : DeviceCommunicationFrameBuilder
    {
        private static Fluke8508ADecimalFormatInfo s_Format = new Fluke8508ADecimalFormatInfo();
        internal static Fluke8508ADecimalFormatInfo Format
        {
            get
            {
                return s_Format;
            }
        }

    }
}
