/*
 * Holds one shared number format for the Keithley 248 frame builder: a dot as decimal separator
 * and fifteen default decimal digits. The format is independent of the machine culture.
 */
using System.Globalization;
using Telbetor.Devices.Communication;

namespace Telbetor.Devices.Specialized.HighVoltageSupply.Keithley248
{
    class Keithley248DecimalFormatInfo
    {
        private NumberFormatInfo m_NumberFormatInfo;

        internal Keithley248DecimalFormatInfo()
        {
            m_NumberFormatInfo = new NumberFormatInfo();
            // Fifteen is the default digit count for the "N" format. Number-format fields that are
            // not set keep NumberFormatInfo's defaults.
            m_NumberFormatInfo.NumberDecimalDigits = 15;
            m_NumberFormatInfo.NumberDecimalSeparator = ".";
        }

        internal NumberFormatInfo NumberFormatInfo
        {
            get { return m_NumberFormatInfo; }
        }
    }

    public class Keithley248FrameBuilder : DeviceCommunicationFrameBuilder
    {
        /// <summary>
        /// Created once, when the type is first initialised, and handed out by Format. Every caller
        /// shares and can mutate this instance.
        /// </summary>
        private static Keithley248DecimalFormatInfo s_Format = new Keithley248DecimalFormatInfo();
        internal static Keithley248DecimalFormatInfo Format
        {
            get
            {
                return s_Format;
            }
        }
    }
}
