/*
 * Holds one NumberFormatInfo that uses a period as the decimal separator and gives fifteen
 * fractional digits when a numeric format string sets no precision.
 */
using System.Globalization;


namespace Telbetor.Devices.Specialized.Calibrator.Fluke5502A;

internal class Fluke5502ADecimalFormatInfo
{
	private readonly NumberFormatInfo m_NumberFormatInfo;

	internal NumberFormatInfo NumberFormatInfo => m_NumberFormatInfo;

	internal Fluke5502ADecimalFormatInfo()
	{
		m_NumberFormatInfo = new NumberFormatInfo();
		m_NumberFormatInfo.NumberDecimalDigits = 15;
		m_NumberFormatInfo.NumberDecimalSeparator = ".";
	}
}
