/*
 * Builds a number format with a period as decimal separator and 15 decimal digits; the frame
 * builder in this namespace shares one instance, which readings from the device are parsed with.
 */
using System.Globalization;

namespace Telbetor.Devices.Specialized.Multimeter.Rigol
{
    internal class RigolDecimalFormatInfo
    {
        private NumberFormatInfo m_NumberFormatInfo;

        internal RigolDecimalFormatInfo()
        {
            m_NumberFormatInfo = new NumberFormatInfo();
            m_NumberFormatInfo.NumberDecimalDigits = 15;
            m_NumberFormatInfo.NumberDecimalSeparator = ".";
        }

        internal NumberFormatInfo NumberFormatInfo
        {
            get { return m_NumberFormatInfo; }
        }
    }
}
