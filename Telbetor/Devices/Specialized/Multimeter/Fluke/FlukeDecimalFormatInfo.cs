/*
 * Holds one NumberFormatInfo, built once in the constructor with a period as decimal separator and
 * 15 decimal digits, and exposes it read-only.
 */
using System.Globalization;

namespace Telbetor.Devices.Specialized.Multimeter.Fluke;

internal class FlukeDecimalFormatInfo
{
    private NumberFormatInfo m_NumberFormatInfo;

    internal FlukeDecimalFormatInfo()
    {
        m_NumberFormatInfo                        = new NumberFormatInfo();
        m_NumberFormatInfo.NumberDecimalDigits    = 15;
        m_NumberFormatInfo.NumberDecimalSeparator = ".";
    }

    internal NumberFormatInfo NumberFormatInfo => m_NumberFormatInfo;
}
