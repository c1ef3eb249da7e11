/*
 * Frame builder whose one addition is a static number format, created once and shared by all
 * instances; GetMeasure reads it when parsing replies.
 */
using Telbetor.Devices.Communication;

namespace Telbetor.Devices.Specialized.Multimeter.SiglentSDM3065X
{
    public class SiglentSDM3065XFrameBuilder : DeviceCommunicationFrameBuilder
    {
        private static SiglentSDM3065XDecimalFormatInfo s_Format = new SiglentSDM3065XDecimalFormatInfo();
        
        internal static SiglentSDM3065XDecimalFormatInfo Format
        {
            get
            {
                return s_Format;
            }
        }
    }
}
