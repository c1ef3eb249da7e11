/*
 * Builds the opening BM857s frame and shares one number format for its decimal values. A single
 * static BM857sDecimalFormatInfo, created when the class is first used, supplies a
 * NumberFormatInfo with a period separator and 11 decimal digits. CreateInitialFrame returns a
 * zeroed body with the Brymen checksum appended.
 */
using System.Globalization;
using Telbetor.Devices.Communication;

namespace Telbetor.Devices.Specialized.Multimeter.Brymen.BM857s
{
    /// <summary>
    /// Holds a NumberFormatInfo that is built once in the constructor and exposed read-only.
    /// </summary>
    internal class BM857sDecimalFormatInfo
    {
        private NumberFormatInfo m_NumberFormatInfo;

        internal BM857sDecimalFormatInfo()
        {
            m_NumberFormatInfo = new NumberFormatInfo();
            m_NumberFormatInfo.NumberDecimalDigits = 11;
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

    public class BM857sFrameBuilder : DeviceCommunicationFrameBuilder
    {
        /// <summary>
        /// All builders share this one instance, which the static field initializer creates.
        /// </summary>
        internal static BM857sDecimalFormatInfo Format
        {
            get
            {
                return s_Format;
            }
        }

        internal byte[] CreateInitialFrame()
        {
            // The body is three zero bytes, as new byte[] leaves them, and its final length
            // depends on what AppendBrymenCrc adds.
            var BM857sCommunicationFrameInitial = new byte[3];

            return CheckSum.AppendBrymenCrc(BM857sCommunicationFrameInitial);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BM857sFrameBuilder"/> class.
        /// </summary>
        public BM857sFrameBuilder()
        {
        }

        private static BM857sDecimalFormatInfo s_Format = new BM857sDecimalFormatInfo();
    }
}
