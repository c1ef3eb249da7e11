/*
 * Holds a NumberFormatInfo with '.' as decimal separator, used through
 * Fluke8508AFrameBuilder.Format when readings are parsed; NumberDecimalDigits affects only
 * formatting.
 */
using System.Globalization;

namespace Telbetor.Devices.Specialized.Ohmmeter.Fluke8508A
{
    internal class Fluke8508ADecimalFormatInfo
    {
        private NumberFormatInfo m_NumberFormatInfo;

        internal Fluke8508ADecimalFormatInfo ()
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
