/*
 * Holds a NumberFormatInfo with '.' as decimal separator, so instrument replies parse the same
 * whatever the machine culture. NumberDecimalDigits affects only formatting, not parsing.
 */
using System.Globalization;

namespace Telbetor.Devices.Specialized.Multimeter.SiglentSDM3065X
{
    internal class SiglentSDM3065XDecimalFormatInfo
    {
        private NumberFormatInfo m_NumberFormatInfo;

        internal SiglentSDM3065XDecimalFormatInfo ()
        {
            m_NumberFormatInfo = new NumberFormatInfo();
            m_NumberFormatInfo.NumberDecimalDigits = 15;
            m_NumberFormatInfo.NumberDecimalSeparator = ".";
        }

        internal NumberFormatInfo NumberFormatInfo
        {
            get
            {
                return m_NumberFormatInfo;
            }
        }
    }
}
