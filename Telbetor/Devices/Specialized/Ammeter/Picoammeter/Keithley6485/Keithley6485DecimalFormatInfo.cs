/*
 * Builds one culture-independent NumberFormatInfo that uses a dot as the decimal separator and 15
 * decimal digits by default; the Keithley 6485 frame builder shares a single instance of it.
 */
namespace Telbetor.Devices.Specialized.Ammeter.Picoammeter.Keithley6485
{
    #region Mscorlib

    using System.Globalization;

    #endregion Mscorlib

    /// <summary>
    /// Класс предназначенный для формировнаия NumberFormatInfo
    /// </summary>
    internal class Keithley6485DecimalFormatInfo
    {
        #region Construcrors

        /// <summary>
        /// Конструктор 
        /// </summary>
        internal Keithley6485DecimalFormatInfo()
        {
            m_NumberFormatInfo = new NumberFormatInfo();
            // This sets the default precision of the "F" and "N" formats, so 1.5 formatted with
            // "F" gives 1.500000000000000.
            m_NumberFormatInfo.NumberDecimalDigits = 15;
            m_NumberFormatInfo.NumberDecimalSeparator = ".";
        }

        #endregion Construcrors

        #region Fields

        private NumberFormatInfo m_NumberFormatInfo;

        #endregion Fields

        #region Properties

        internal NumberFormatInfo NumberFormatInfo
        {
            get { return m_NumberFormatInfo; }
        }

        #endregion Properties
    }
}
