/*
 * Builds the byte frames of the tester's line-based ASCII command set. Each method composes one
 * command as text, copies its ASCII bytes into an array and passes that array to
 * CreateCompleteFrame, which appends a line feed. Methods that take a memory number or test
 * parameters check every value's range first and throw ArgumentOutOfRangeException before any
 * bytes are built, so an out-of-range value never reaches a frame. The class keeps no state of its
 * own, so its methods can be called in any order; VoltageTesterSerialCommunication sends the
 * frames and reads the replies.
 */
using System;
using System.Globalization;
using System.Text;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Specialized.VoltageTester.GWINSTEKGPT9802;

namespace Telbetor.Devices.Specialized.VoltageTester.VoltageTester7715;

/// <summary>
/// Class for creating frame to send to tester.
/// </summary> 
public class VoltageTesterFrameBuilder : DeviceCommunicationFrameBuilder
{
    /// <summary>
    /// Create a test frame.
    /// </summary>
    /// <returns></returns>
    internal byte[] CreateTestFrame()
    {
        // The array size is hard-coded to the command's length. Array.Copy copies
        // commandString.Length bytes, so a longer command would throw for a too-small array, and a
        // larger array would leave zero bytes ahead of the line feed. The same holds for every
        // fixed-size command below.
        string commandString = "TEST";
        byte[] initialFrame = new byte[4];
        Array.Copy(Encoding.ASCII.GetBytes(commandString), 0, initialFrame, 0, commandString.Length);
        return CreateCompleteFrame(ref initialFrame);
    }

    /// <summary>
    /// Create a abort frame.
    /// </summary>
    /// <returns></returns>
    internal byte[] CreateAbortTestFrame()
    {
        // The abort frame carries the text RESET, which is not the same command as the *RST text
        // sent by CreateResetFrame; both get the same line feed ending.
        string commandString = "RESET";
        byte[] initialFrame = new byte[5];
        Array.Copy(Encoding.ASCII.GetBytes(commandString), 0, initialFrame, 0, commandString.Length);
        return CreateCompleteFrame(ref initialFrame);
    }

    /// <summary>
    /// Create a select memory number frame.
    /// </summary>
    /// <param name="memoryNumber">The memory number.</param>
    /// <returns></returns>
    internal byte[] CreateMemoryNumberFrame(uint memoryNumber)
    {
        string memTestNumber;
        string commandString = String.Empty;
        // Only 1 to 50 is accepted. Zero and anything above 50 throw before a frame is built.
        if (memoryNumber is >= 1 and <= 50)
            memTestNumber = memoryNumber.ToString();
        else
            throw new ArgumentOutOfRangeException("VoltageTester: memory number");

        // For memoryNumber 7 the text is "FL 7", and the final frame is those 4 bytes plus a line
        // feed, 5 bytes in all.
        commandString = "FL " + memTestNumber;
        // The array is sized from the string, so one-digit and two-digit numbers both fit exactly.
        byte[] initialFrame = new byte[commandString.Length];
        Array.Copy(Encoding.ASCII.GetBytes(commandString), 0, initialFrame, 0, commandString.Length);
        return CreateCompleteFrame(ref initialFrame);
    }

    /// <summary>
    /// Create a frame with test parameters to send to the tester.
    /// </summary>
    /// <param name="voltage">The voltage.</param>
    /// <param name="hiLimit">The high limit.</param>
    /// <param name="loLimit">The low limit.</param>
    /// <param name="rampUp">The ramp up.</param>
    /// <param name="dweelUnit">The dwell unit.</param>
    /// <param name="dwellTime">The dwell time.</param>
    /// <param name="rampDown">The ramp down.</param>
    /// <param name="frequency">The frequency.</param>
    /// <param name="arcDetect">if set to <c>true</c> [arc detect].</param>
    /// <param name="arcSense">The arc sense.</param>
    /// <param name="connect">if set to <c>true</c> [connect].</param>
    /// <returns></returns>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// </exception>
    internal byte[] CreateAddParameters(double voltage, double hiLimit, double loLimit, double rampUp,
        DwellUnit dweelUnit,
        double dwellTime, double rampDown, Frequency frequency, bool arcDetect, short arcSense,
        bool connect)
    {
        String voltageS = String.Empty;
        string hiLimitS = String.Empty;
        string loLimitS = string.Empty;
        string rampUpS = String.Empty;
        string dwellUnitS = String.Empty;
        string dwellTimeS = String.Empty;
        string rampDownS = string.Empty;
        string frequencyS = String.Empty;
        string arcSenseS = string.Empty;
        string connectS = String.Empty;

        // Each value is checked and then formatted with a leading comma, so the pieces join into
        // one comma-separated list after the command name. A NaN argument fails every comparison
        // and so throws here as well.
        if (voltage >= 0.00 && voltage <= 20.00)
        {
            // The en-US culture fixes the decimal separator as a period; a culture that uses a
            // comma would split one number into two fields. Formatting rounds, so 19.999 passes
            // the check and is sent as 20.00.
            voltageS = "," + voltage.ToString("0.00", new CultureInfo("en-US", false));
        }
        else throw new ArgumentOutOfRangeException("VoltageTester: voltage");

        // Both limits share the range 0 to 9.999 and are sent with three decimals. Each limit is
        // checked on its own, not against the other.
        if (hiLimit >= 0.000 && hiLimit <= 9.999)
        {
            hiLimitS = "," + hiLimit.ToString("0.000", new CultureInfo("en-US", false));
        }
        else throw new ArgumentOutOfRangeException("VoltageTester: HiLimit");

        if (loLimit >= 0.000 && loLimit <= 9.999)
        {
            loLimitS = "," + loLimit.ToString("0.000", new CultureInfo("en-US", false));
        }
        else throw new ArgumentOutOfRangeException("VoltageTester: LoLimit");

        // Ramp up and dwell time require at least 0.3, while ramp down below accepts 0. All three
        // are sent with one decimal.
        if (rampUp >= 0.3 && rampUp <= 999.9)
        {
            rampUpS = "," + rampUp.ToString("0.0", new CultureInfo("en-US", false));
        }
        else throw new ArgumentOutOfRangeException("VoltageTester: RampUp");

        // The unit is written as the enum member's name, which LoadParameters later turns back
        // into a DwellUnit with Enum.Parse. Any value other than these two members throws.
        switch (dweelUnit)
        {
            case DwellUnit.Second:
                dwellUnitS = "," + DwellUnit.Second;
                break;
            case DwellUnit.Minute:
                dwellUnitS = "," + DwellUnit.Minute;
                break;
            default:
                throw new ArgumentOutOfRangeException("VoltageTester: DwellUnit");
        }

        if (dwellTime >= 0.3 && dwellTime <= 999.9)
        {
            dwellTimeS = "," + dwellTime.ToString("0.0", new CultureInfo("en-US", false));
        }
        else throw new ArgumentOutOfRangeException("VoltageTester: DwellTime");

        if (rampDown >= 0.000 && rampDown <= 999.9)
        {
            rampDownS = "," + rampDown.ToString("0.0", new CultureInfo("en-US", false));
        }
        else throw new ArgumentOutOfRangeException("VoltageTester: RampDown");

        // Only the two frequency members are accepted, and they are sent as the plain numbers 50
        // and 60.
        switch (frequency)
        {
            case Frequency.Hz50:
                frequencyS = ",50";
                break;
            case Frequency.Hz60:
                frequencyS = ",60";
                break;
            default:
                throw new ArgumentOutOfRangeException("VoltageTester: Frequency");
        }

        string arcDetectS = String.Empty;
        if (arcDetect) arcDetectS = ",ON";
        else arcDetectS = ",OFF";

        // Arc sense must be 1 to 7 and is written as a bare integer using the invariant culture.
        if (arcSense >= 1 && arcSense <= 7)
        {
            arcSenseS = "," + arcSense.ToString(CultureInfo.InvariantCulture);
        }
        else throw new ArgumentOutOfRangeException("VoltageTester: ArcSense");

        if (connect) connectS = ",ON";
        else connectS = ",OFF";

        // Example: voltage 5, hiLimit 1.5, loLimit 0.1, rampUp 1, Second, dwellTime 60, rampDown
        // 0, Hz50, arcDetect true, arcSense 3 and connect false give "ADD
        // ACW,5.00,1.500,0.100,1.0,Second,60.0,0.0,50,ON,3,OFF". This field order matches the
        // order in which LoadParameters reads fields 2 to 12 of a listing reply.
        string commandString = "ADD ACW" + voltageS + hiLimitS + loLimitS + rampUpS + dwellUnitS +
                               dwellTimeS +
                               rampDownS + frequencyS + arcDetectS + arcSenseS + connectS;

        // The text is pure ASCII, so its character count equals its byte count and the array holds
        // it exactly.
        byte[] initialFrame = new byte[commandString.Length];
        Array.Copy(Encoding.ASCII.GetBytes(commandString), 0, initialFrame, 0, commandString.Length);
        return CreateCompleteFrame(ref initialFrame);
    }

    /// <summary>
    /// Create a identification frame.
    /// </summary>
    /// <returns></returns>
    internal byte[] CreateIdentificationFrame()
    {
        // Query commands end in a question mark. The reply is left in the port's input buffer,
        // where the communication class parses it.
        string commandString = "*IDN?";
        byte[] initialFrame = new byte[5];
        Array.Copy(Encoding.ASCII.GetBytes(commandString), 0, initialFrame, 0, commandString.Length);
        return CreateCompleteFrame(ref initialFrame);
    }

    /// <summary>
    /// Create a reset frame.
    /// </summary>
    /// <returns></returns>
    internal byte[] CreateResetFrame()
    {
        string commandString = "*RST";
        byte[] initialFrame = new byte[4];
        Array.Copy(Encoding.ASCII.GetBytes(commandString), 0, initialFrame, 0, commandString.Length);
        return CreateCompleteFrame(ref initialFrame);
    }

    /// <summary>
    /// Create a performs self-test frame.
    /// </summary>
    /// <returns></returns>
    internal byte[] CreatePerformsSelfTest()
    {
        string commandString = "*TST?";
        byte[] initialFrame = new byte[5];
        Array.Copy(Encoding.ASCII.GetBytes(commandString), 0, initialFrame, 0, commandString.Length);
        return CreateCompleteFrame(ref initialFrame);
    }

    /// <summary>
    /// Create a clear frame.
    /// </summary>
    /// <returns></returns>
    internal byte[] CreateClearRegistersFrame()
    {
        string commandString = "*CLS";
        byte[] initialFrame = new byte[4];
        Array.Copy(Encoding.ASCII.GetBytes(commandString), 0, initialFrame, 0, commandString.Length);
        return CreateCompleteFrame(ref initialFrame);
    }

    /// <summary>
    /// Create a set operation frame.
    /// </summary>
    /// <returns></returns>
    internal byte[] CreateSetOperationComplete()
    {
        string commandString = "*OPC";
        byte[] initialFrame = new byte[4];
        Array.Copy(Encoding.ASCII.GetBytes(commandString), 0, initialFrame, 0, commandString.Length);
        return CreateCompleteFrame(ref initialFrame);
    }

    /// <summary>
    /// Create a get operation frame.
    /// </summary>
    /// <returns></returns>
    internal byte[] CreateGetOperationComplete()
    {
        string commandString = "*OPC?";
        byte[] initialFrame = new byte[5];
        Array.Copy(Encoding.ASCII.GetBytes(commandString), 0, initialFrame, 0, commandString.Length);
        return CreateCompleteFrame(ref initialFrame);
    }

    /// <summary>
    /// Create a check status frame.
    /// </summary>
    /// <returns></returns>
    internal byte[] CreateGetProcessStatus()
    {
        string commandString = "*STB?";
        byte[] initialFrame = new byte[5];
        Array.Copy(Encoding.ASCII.GetBytes(commandString), 0, initialFrame, 0, commandString.Length);
        return CreateCompleteFrame(ref initialFrame);
    }

    /// <summary>
    /// Create a get process event frame.
    /// </summary>
    /// <returns></returns>
    internal byte[] CreateGetProcessEvent()
    {
        string commandString = "*ESR?";
        byte[] initialFrame = new byte[5];
        Array.Copy(Encoding.ASCII.GetBytes(commandString), 0, initialFrame, 0, commandString.Length);
        return CreateCompleteFrame(ref initialFrame);
    }

    /// <summary>
    /// Create a list memory frame.
    /// </summary>
    /// <returns></returns>
    internal byte[] CreateListMemoryParameters()
    {
        // Without a memory number this lists the currently selected memory; the overload below
        // names a memory explicitly.
        string commandString = "LS?";
        byte[] initialFrame = new byte[3];
        Array.Copy(Encoding.ASCII.GetBytes(commandString), 0, initialFrame, 0, commandString.Length);
        return CreateCompleteFrame(ref initialFrame);
    }

    /// <summary>
    /// Create a list memory number frame.
    /// </summary>
    /// <param name="memoryNumber">The memory number.</param>
    /// <returns></returns>
    /// <exception cref="System.ArgumentOutOfRangeException"></exception>
    internal byte[] CreateListMemoryParameters(uint memoryNumber)
    {
        string memTestNumber;
        string commandString = String.Empty;
        // This is the same 1 to 50 check as in CreateMemoryNumberFrame.
        if (memoryNumber is >= 1 and <= 50)
            memTestNumber = memoryNumber.ToString();
        else
            throw new ArgumentOutOfRangeException("VoltageTester: memory number");

        // For memoryNumber 12 the text is "LS 12?", which is 6 bytes before the line feed is
        // added.
        commandString = "LS " + memTestNumber + "?";
        byte[] initialFrame = new byte[commandString.Length];
        Array.Copy(Encoding.ASCII.GetBytes(commandString), 0, initialFrame, 0, commandString.Length);
        return CreateCompleteFrame(ref initialFrame);
    }

    /// <summary>
    /// Create a list test data frame.
    /// </summary>
    /// <returns></returns>
    internal byte[] CreateListTestingData()
    {
        string commandString = "TD?";
        byte[] initialFrame = new byte[3];
        Array.Copy(Encoding.ASCII.GetBytes(commandString), 0, initialFrame, 0, commandString.Length);
        return CreateCompleteFrame(ref initialFrame);
    }

    /// <summary>
    /// Create a list results frame.
    /// </summary>
    /// <param name="memoryNumber">The memory number.</param>
    /// <returns></returns>
    internal byte[] CreateListResultsData(uint memoryNumber)
    {
        string memTestNumber;
        string commandString = String.Empty;
        if (memoryNumber is >= 1 and <= 50)
            memTestNumber = memoryNumber.ToString();
        else
            throw new ArgumentOutOfRangeException("VoltageTester: memory number");

        // For memoryNumber 3 the text is "RD 3?". Numbers outside 1 to 50 have already thrown.
        commandString = "RD " + memTestNumber + "?";
        byte[] initialFrame = new byte[commandString.Length];
        Array.Copy(Encoding.ASCII.GetBytes(commandString), 0, initialFrame, 0, commandString.Length);
        return CreateCompleteFrame(ref initialFrame);
    }

    /// <summary>
    /// Create a complete frame with data and end line symble.
    /// </summary>
    /// <param name="frameData">The frame data.</param>
    /// <returns></returns>
    private byte[] CreateCompleteFrame(ref byte[] frameData)
    {
        // The new frame is one byte longer than the data. frameData is only read and never
        // replaced, even though it is passed by reference.
        var frame = new byte[frameData.Length + 1];
        Array.Copy(frameData, 0, frame, 0, frameData.Length);
        // Byte 10 is the ASCII line feed. The communication class treats a reply as complete only
        // when the reply also ends in this byte.
        frame[frame.Length - 1] = 10;
        return frame;
    }
}
