using System.Globalization;

namespace Telbetor.Devices.Specialized.LinearPowerSupply.Siglent
{
    /// <summary>
    /// Формат десятичных цифр в кадре.
    /// </summary>
    internal class SiglentDecimalFormatInfo
    {
        /// <summary>
        /// Shared number format for frame values. It always uses a dot separator and 15 decimal
        /// digits.
        /// </summary>
        private NumberFormatInfo m_NumberFormatInfo;

        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// <see cref="DecimalFormatInfo"/>
        /// . <see cref="NumberFormatInfo"/>
        /// </summary>
        internal SiglentDecimalFormatInfo()
        {
            // A fresh NumberFormatInfo is used so the host culture cannot change the separator.
            m_NumberFormatInfo = new NumberFormatInfo();
            // Fifteen digits apply only when a format string such as "N" is used without an
            // explicit precision.
            m_NumberFormatInfo.NumberDecimalDigits = 15;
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
