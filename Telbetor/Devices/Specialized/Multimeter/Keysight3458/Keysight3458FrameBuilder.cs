/*
 * Holds one shared number format for this device's code, with a period as decimal separator and 15
 * decimal digits, exposed through the frame builder's static Format property.
 */
using Telbetor.Devices.Communication;
using System.Globalization;

namespace Telbetor.Devices.Specialized.Multimeter.Keysight3458 
{
    internal class Keysight3458DecimalFormatInfo
    {
        private NumberFormatInfo m_NumberFormatInfo;

        internal Keysight3458DecimalFormatInfo()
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
    

    /// <summary>
    /// Класс, выполняющий упаковку и распаковку сообщений для обмена данными между прибором и контроллером
    /// </summary>
    public class Keysight3458FrameBuilder : DeviceCommunicationFrameBuilder
    {
        /// <summary>
        /// Created once when the type is first used; all callers share this instance, so a change
        /// to it affects every later use.
        /// </summary>
        private static Keysight3458DecimalFormatInfo s_Format = new Keysight3458DecimalFormatInfo();

        internal static Keysight3458DecimalFormatInfo Format
        {
            get { return s_Format; }
        }
    }
}
