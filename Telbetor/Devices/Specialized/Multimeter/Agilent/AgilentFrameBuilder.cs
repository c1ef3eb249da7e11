/*
 * Turns instrument command strings into byte frames ready to send. Each builder encodes its
 * command as ASCII and passes the bytes to CreateCompleteFrame, which returns a new array with CR
 * LF appended. Most builders first size a buffer to the string length and copy the encoded bytes
 * into it. The later ones go through CreateTextFrame, which uses the encoded array directly and
 * yields the same bytes. The builders keep no state between calls, so they may be called in any
 * order. The static Format property exposes one shared AgilentDecimalFormatInfo instance.
 */
namespace Telbetor.Devices.Specialized.Multimeter.Agilent;

using System;
using System.Globalization;
using System.Text;
using Telbetor.Devices.Communication;

/// <summary>
/// Number format with '.' as decimal separator and 15 decimal digits, so numbers in commands do not
/// depend on the machine's locale.
/// </summary>
internal class AgilentDecimalFormatInfo
{
    /// <summary>
    /// Created once in the constructor and returned by reference, so a caller that changes it
    /// changes the format for every user of the shared Format instance.
    /// </summary>
    private NumberFormatInfo m_NumberFormatInfo;
    internal AgilentDecimalFormatInfo()
    {
        // A new NumberFormatInfo is writable and culture-independent, so only the two properties
        // below differ from the invariant defaults.
        this.m_NumberFormatInfo = new();
        // Sets the default precision used by the "F" and "N" specifiers, e.g. 1.5.ToString("F",
        // info) gives "1.500000000000000".
        this.m_NumberFormatInfo.NumberDecimalDigits = 15;
        this.m_NumberFormatInfo.NumberDecimalSeparator = ".";
    }

    /// <summary>
    /// Returns the same object on every call, not a copy.
    /// </summary>
    internal NumberFormatInfo NumberFormatInfo
    {
        get
        {
            return this.m_NumberFormatInfo;
        }
    }
}

/// <summary>
/// Every method returns a fresh array and nothing is stored in the builder between calls.
/// </summary>
public class AgilentFrameBuilder : DeviceCommunicationFrameBuilder
{
    /// <summary>
    /// One shared format instance, built once for all builders.
    /// </summary>
    private static AgilentDecimalFormatInfo s_Format = new();

    /// <summary>
    /// The instance is created by the static field initializer the first time the class is used.
    /// </summary>
    internal static AgilentDecimalFormatInfo Format
    {
        get
        {
            return s_Format;
        }
    }

    /// <summary>
    /// Each builder below encodes a fixed text command as ASCII and ends it with CR LF.
    /// </summary>
    internal byte[] CreateIdentificationFrame()
    {
        // Queries end in '?' and expect a reply; text without '?' is a command that sets something
        // and gets no answer.
        var frameText = "*IDN?";
        // ASCII encoding gives one byte per character, with non-ASCII characters becoming '?', so
        // the string length is also the byte count and the copy fills the buffer exactly.
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        // "*IDN?" gives 5 bytes, and with CR LF the frame is 7 bytes.
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateClearAllErrorFrame()
    {
        // A plain command, so the caller should not wait for a reply to this frame.
        var frameText = "*CLS";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateClearOperationCompleteStatusFrame()
    {
        // A query, so the instrument answers with the register value. Under IEEE 488.2, reading
        // this register also clears it.
        var frameText = "*ESR?";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateCheckErrorFrame()
    {
        // Returns one entry from the instrument's error queue per query, so it may have to be sent
        // repeatedly to drain several errors.
        var frameText = "SYST:ERR?";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateSetRemoteModeFrame()
    {
        // Pairs with the local-mode frame below, which hands control back to the front panel.
        var frameText = "SYST:REM";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateSetDisableInit()
    {
        // Two commands travel in one frame, separated by ';' and ended by a single CR LF. The
        // leading ':' makes each one start from the root of the command tree.
        var frameText = ":INIT:CONT OFF;:ABORT";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateTestFrame()
    {
        // The self-test reply arrives only after the test finishes, so the read for it must wait
        // longer than for a normal query.
        var frameText = "*TST?";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateCheckVersionFrame()
    {
        var frameText = "SYST:VERS?";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateSetLocalModeFrame()
    {
        var frameText = "SYST:LOC";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateSetVDCFrame()
    {
        // Selects the function without measuring. The reading comes later from READ? or a MEAS?
        // query.
        var frameText = "CONF:VOLT:DC";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    /// <summary>
    /// rateTime is appended as given, so the caller must pass text the instrument accepts;
    /// non-ASCII characters are encoded as '?'.
    /// </summary>
    internal byte[] CreateSetVDCRateFrame(string rateTime)
    {
        // With rateTime "10" the text is 21 characters, giving a 23-byte frame. A null rateTime
        // leaves only the prefix and its trailing space.
        var frameText = "SENSE:VOLT:DC:NPLC " + rateTime;
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateSetVACFrame()
    {
        var frameText = "CONF:VOLT:AC";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateSetVACRateFrame(string rateTime)
    {
        // Same rule as the DC voltage rate frame, but for the AC voltage function.
        var frameText = "SENSE:VOLT:AC:NPLC " + rateTime;
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateGetVDCFrame()
    {
        // MEAS? configures the function and returns a reading in one exchange, so no earlier CONF
        // frame is needed.
        var frameText = "MEAS:VOLT:DC?";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateGetVACFrame()
    {
        var frameText = "MEAS:VOLT:AC?";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateSetIDCFrame()
    {
        var frameText = "CONF:CURR:DC";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateSetIDCRateFrame(string rateTime)
    {
        // Same rule as the voltage rate frames, applied to DC current.
        var frameText = "SENSE:CURR:DC:NPLC " + rateTime;
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    /// <summary>
    /// range is appended as given, with the same encoding rule as the rate frames.
    /// </summary>
    internal byte[] CreateSetIDCRangeFrame(string range)
    {
        // A null range also leaves only the prefix and its trailing space, as in the rate frames.
        var frameText = "SENSE:CURR:DC:RANG " + range;
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateSetIACFrame()
    {
        var frameText = "CONF:CURR:AC";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateSetIACRateFrame(string rateTime)
    {
        // Same shape as the DC current rate frame, applied to AC current.
        var frameText = "SENSE:CURR:AC:NPLC " + rateTime;
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateSetIACRangeFrame(string range)
    {
        // Sets the AC current range. The argument is copied into the text as given, as in the DC
        // range frame.
        var frameText = "SENSE:CURR:AC:RANG " + range;
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateGetIACFrame()
    {
        var frameText = "MEAS:CURR:AC?";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateGetIDCFrame()
    {
        var frameText = "MEAS:CURR:DC?";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateReadValueFrame()
    {
        // Reads with whatever function, range and rate are already configured, unlike the MEAS?
        // frames.
        var frameText = "READ?";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateGetFunctionFrame()
    {
        // The reply names the active function, which lets a caller check the mode before reading.
        var frameText = "FUNC?";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateSetResistanceFrame()
    {
        var frameText = "CONF:RES";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateSetResistanceRateFrame(string rateTime)
    {
        // Sets the integration time for resistance, in power-line cycles, as in the other NPLC
        // frames.
        var frameText = "SENSE:RES:NPLC " + rateTime;
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateCheckResistanceRateFrame()
    {
        // Query form of the frame above, so the instrument answers with the value now in use.
        var frameText = "SENSE:RES:NPLC?";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    internal byte[] CreateGetResistanceFrame()
    {
        var frameText = "MEAS:RES?";
        var frameInfo = new byte[frameText.Length];

        Array.Copy(Encoding.ASCII.GetBytes(frameText), 0, frameInfo, 0, frameText.Length);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    /// <summary>
    /// These short builders give the same bytes as the copy-based ones above, through
    /// CreateTextFrame.
    /// </summary>
    internal byte[] CreateSystemResetFrame() => CreateTextFrame("*RST");

    internal byte[] CreateGetFrequencyFrame() => CreateTextFrame("MEAS:FREQ?");

    internal byte[] CreateSetTriggerSourceImmediateFrame() => CreateTextFrame("TRIG:SOUR IMM");

    /// <summary>
    /// true gives "TRIG:DEL:AUTO ON" and false gives "TRIG:DEL:AUTO OFF". There is no third state.
    /// </summary>
    internal byte[] CreateSetTriggerDelayAutoFrame(bool auto) => CreateTextFrame(auto ? "TRIG:DEL:AUTO ON" : "TRIG:DEL:AUTO OFF");

    /// <summary>
    /// The delay goes out in seconds with three decimals, e.g. 250 ms gives "TRIG:DEL 0.250".
    /// </summary>
    internal byte[] CreateSetTriggerDelayFrame(int delayms) => CreateTextFrame("TRIG:DEL " + (delayms * 0.001).ToString("0.000", CultureInfo.InvariantCulture));

    /// <summary>
    /// No sizing buffer is needed because the encoded array already has one byte per character. A
    /// null frameText makes GetBytes throw ArgumentNullException.
    /// </summary>
    private byte[] CreateTextFrame(string frameText)
    {
        var frameInfo = Encoding.ASCII.GetBytes(frameText);
        return this.CreateCompleteFrame(ref frameInfo);
    }

    /// <summary>
    /// Метод создает кадр с добавлением окончания кадра
    /// </summary>
    /// <param name="frameData">Кадр в виде массива</param>
    /// <returns>Кадр с окончанием CR LF</returns>
    private byte[] CreateCompleteFrame(ref byte[] frameData)
    {
        // Adds CR then LF to the end; the array passed in is not changed.
        var buf = new byte[frameData.Length + 2];
        // A null frameData throws at the Length read above. An empty array gives a 2-byte frame
        // holding only CR LF.
        Array.Copy(frameData, 0, buf, 0, frameData.Length);
        // For "*CLS", the 4 data bytes fill indices 0 to 3 of a 6-byte buffer, so CR lands at
        // index 4 and LF at index 5.
        buf[buf.Length - 2] = 0x0D;
        buf[buf.Length - 1] = 0x0A;
        return buf;
    }
}
