using System.Globalization;

namespace Telbetor.Devices.Specialized.LinearPowerSupply.Motech
{
    /// <summary>
    /// Формат десятичных цифр в кадре.
    /// </summary>
    internal class MotechDecimalFormatInfo
    {
        /// <summary>
        /// Number format for frame values: dot separator and 2 default decimals.
        /// </summary>
        private NumberFormatInfo m_NumberFormatInfo;

        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// <see cref="DecimalFormatInfo"/>
        /// . <see cref="NumberFormatInfo"/>
        /// </summary>
        internal MotechDecimalFormatInfo()
        {
            m_NumberFormatInfo = new NumberFormatInfo();
            // Two decimals apply only to "N" with no explicit precision. The frame builder always
            // passes N2 or N3.
            m_NumberFormatInfo.NumberDecimalDigits = 2;
            m_NumberFormatInfo.NumberDecimalSeparator = ".";
        }

        /// <summary>
        /// Gets the <see cref="NumberFormatInfo"/> instance for format control.
        /// </summary>
        internal NumberFormatInfo NumberFormatInfo
        {
            get { return m_NumberFormatInfo; }
        }
    }
}
