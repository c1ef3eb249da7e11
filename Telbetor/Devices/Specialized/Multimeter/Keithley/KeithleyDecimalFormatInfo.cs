/*
 * Holds one NumberFormatInfo whose decimal separator is a period and whose NumberDecimalDigits is
 * 15. It is built once in the constructor and returned by reference through the property.
 */
using System.Globalization;

namespace Telbetor.Devices.Specialized.Multimeter.Keithley
{
    internal class KeithleyDecimalFormatInfo
    {
        private NumberFormatInfo m_NumberFormatInfo;
        internal KeithleyDecimalFormatInfo()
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
