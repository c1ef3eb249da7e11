/*
 * Drives the tester over a serial port by sending frames from VoltageTesterFrameBuilder and
 * decoding its ASCII replies. Every command goes through CommunicateWithConfirmation, which writes
 * the frame, reads a reply and throws unless the reply ends in a line feed. The reply then stays
 * in the port's input buffer, where the calling method decodes it as comma-separated fields or as
 * a register number. Because of this, each query method must read the buffer right after its own
 * command, before another command is sent. CheckIdentification alone calls SetPortProperties
 * before communicating.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;
using Telbetor.Devices.Specialized.VoltageTester.GWINSTEKGPT9802;

namespace Telbetor.Devices.Specialized.VoltageTester.VoltageTester7715;

/// <summary>
/// Class for 1000V testers communication between device and PC.
/// </summary>
public class VoltageTesterSerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<
    VoltageTesterFrameBuilder>
{
    /// <summary>
    /// Command Memory Test Number – Use this command to set the memory test number.
    /// </summary>
    /// <exception cref="PortOperationException"></exception>
    internal void SetMemoryNumber(uint memoryNumber)
    {
        // The frame builder throws ArgumentOutOfRangeException for numbers outside 1 to 50 before
        // anything is written to the port. Even this command, which returns nothing, must receive
        // a reply ending in a line feed or it throws.
        CommunicateWithConfirmation(FrameBuilder.CreateMemoryNumberFrame(memoryNumber));
    }

    /// <summary>
    /// Command Identification - to get serial number.
    /// </summary>
    /// <returns></returns>
    /// <exception cref="PortOperationException"></exception>
    internal string GetSerialNumber()
    {
        CommunicateWithConfirmation(FrameBuilder.CreateIdentificationFrame());
        // This reads the whole input buffer rather than only BytesRead bytes, so NUL bytes at
        // either end are trimmed before splitting. The result is the third comma-separated field;
        // a reply with fewer than three fields throws IndexOutOfRangeException.
        return Encoding.ASCII.GetString(SerialPort.GetInputBuffer()).Trim('\0')
            .Split(',')[2];
    }

    /// <summary>
    /// Check communication with device.
    /// </summary>
    /// <returns></returns>
    /// <exception cref="PortOperationException"></exception>
    internal string CheckIdentification()
    {
        // If applying the port settings fails, PortOperationException is thrown and nothing is
        // sent.
        if (SerialPort.SetPortProperties())
        {
            CommunicateWithConfirmation(FrameBuilder.CreateIdentificationFrame());
            var identificationString = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead);
            // CommunicateWithConfirmation has already checked that the last byte read is a line
            // feed, so IndexOf always finds one. The result is the reply text before its first
            // line feed.
            return identificationString.Substring(0,
                identificationString.IndexOf(Encoding.ASCII.GetString(new byte[] { 10 }),
                    StringComparison.Ordinal));
        }

        throw new PortOperationException();
    }

    /// <summary>
    /// Command List Memory Test Parameters - loads parameters from current memory.
    /// </summary>
    /// <returns></returns>
    internal MemoryParameters LoadParameters()
    {
        var memoryParameters = new MemoryParameters();

        CommunicateWithConfirmation(FrameBuilder.CreateListMemoryParameters());
        // The reply is split on commas. Field 0 holds the memory number among other text, field 1
        // is not read, and fields 2 to 12 follow the parameter order of the ADD command.
        var valuesInBufor = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead)
            .Split(',');
        // The first run of digits in field 0 becomes the memory number. If there is none,
        // Match.Value is empty and Convert.ToUInt32 throws FormatException.
        memoryParameters.MemoryNumber = Convert.ToUInt32(Regex.Match(valuesInBufor[0].ToString(), @"\d+").Value);
        // Numbers are parsed with en-US, so a period is the decimal separator, matching how the
        // frame builder writes them.
        memoryParameters.Voltage =
            Convert.ToDouble(valuesInBufor[2], new CultureInfo("en-US", false));
        memoryParameters.HiLimit =
            Convert.ToDouble(valuesInBufor[3], new CultureInfo("en-US", false));
        memoryParameters.LoLimit =
            Convert.ToDouble(valuesInBufor[4], new CultureInfo("en-US", false));
        memoryParameters.RampUp =
            Convert.ToDouble(valuesInBufor[5], new CultureInfo("en-US", false));
        // Enum.Parse is case-sensitive here and throws ArgumentException for text that is neither
        // a member name nor a number.
        memoryParameters.DwellUnit = (DwellUnit)Enum.Parse(typeof(DwellUnit), valuesInBufor[6]);
        memoryParameters.DwellTime =
            Convert.ToDouble(valuesInBufor[7], new CultureInfo("en-US", false));
        memoryParameters.RampDown =
            Convert.ToDouble(valuesInBufor[8], new CultureInfo("en-US", false));
        memoryParameters.Frequency = (Frequency)Enum.Parse(typeof(Frequency), valuesInBufor[9]);
        // Because Contains is used, trailing white space or the line feed on field 12 does not
        // affect either flag. Any field without OFF in it counts as on.
        memoryParameters.ArcDetect = !valuesInBufor[10].ToUpper().Contains("OFF");
        memoryParameters.ArcSense = Convert.ToInt16(valuesInBufor[11], CultureInfo.InvariantCulture);
        memoryParameters.Connect = !valuesInBufor[12].ToUpper().Contains("OFF");
        return memoryParameters;
    }

    /// <summary>
    /// Command List Memory Test Parameters - loads parameters from memory specified in memoryNumber.
    /// </summary>
    /// <param name="memoryNumber">The memory number.</param>
    /// <returns></returns>
    internal MemoryParameters LoadParameters(uint memoryNumber)
    {
        var memoryParameters = new MemoryParameters();
        // Unlike the parameterless overload, this frame names the memory, so the builder rejects
        // numbers outside 1 to 50 before anything is sent.
        CommunicateWithConfirmation(FrameBuilder.CreateListMemoryParameters(memoryNumber));
        var valuesInBufor = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead)
            .Split(',');
        memoryParameters.MemoryNumber = Convert.ToUInt32(Regex.Match(valuesInBufor[0].ToString(), @"\d+").Value);
        memoryParameters.Voltage =
            Convert.ToDouble(valuesInBufor[2], new CultureInfo("en-US", false));
        memoryParameters.HiLimit =
            Convert.ToDouble(valuesInBufor[3], new CultureInfo("en-US", false));
        memoryParameters.LoLimit =
            Convert.ToDouble(valuesInBufor[4], new CultureInfo("en-US", false));
        memoryParameters.RampUp =
            Convert.ToDouble(valuesInBufor[5], new CultureInfo("en-US", false));
        memoryParameters.DwellUnit = (DwellUnit)Enum.Parse(typeof(DwellUnit), valuesInBufor[6]);
        memoryParameters.DwellTime =
            Convert.ToDouble(valuesInBufor[7], new CultureInfo("en-US", false));
        memoryParameters.RampDown =
            Convert.ToDouble(valuesInBufor[8], new CultureInfo("en-US", false));
        memoryParameters.Frequency = (Frequency)Enum.Parse(typeof(Frequency), valuesInBufor[9]);
        // Here field 10 must equal OFF exactly, and any other text, including surrounding white
        // space, counts as on. Field 12 is trimmed first, as it carries the line feed.
        memoryParameters.ArcDetect = !(valuesInBufor[10].ToUpper() == "OFF");
        memoryParameters.ArcSense = Convert.ToInt16(valuesInBufor[11], CultureInfo.InvariantCulture);
        memoryParameters.Connect = !(valuesInBufor[12].Trim().ToUpper() == "OFF");
        return memoryParameters;
    }

    /// <summary>
    /// Command List Results Data - loads results from memory specified in memoryNumber.
    /// </summary>
    /// <param name="memoryNumber">The memory number.</param>
    /// <returns></returns>
    internal MemoryResult GetMemoryResults(uint memoryNumber)
    {
        var memoryResult = new MemoryResult();
        CommunicateWithConfirmation(FrameBuilder.CreateListResultsData(memoryNumber));
        // Fields of the results reply: 0 holds the memory number, 1 is skipped, 2 is the status
        // text, and 3 to 5 are numbers.
        var valuesInBufor = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead)
            .Split(',');
        memoryResult.MemoryNumber = Convert.ToUInt32(Regex.Match(valuesInBufor[0].ToString(), @"\d+").Value);
        // Status is kept as the raw field text, with no trimming or validation.
        memoryResult.Status = valuesInBufor[2];
        memoryResult.Voltage =
            Convert.ToDouble(valuesInBufor[3], new CultureInfo("en-US", false));
        memoryResult.CurrentLimit =
            Convert.ToDouble(valuesInBufor[4], new CultureInfo("en-US", false));
        // If the reply ends at field 5, that field still carries the line feed. The double parse
        // accepts it as trailing white space.
        memoryResult.DwellTime =
            Convert.ToDouble(valuesInBufor[5], new CultureInfo("en-US", false));
        return memoryResult;
    }

    /// <summary>
    /// Command Add Parameters - save parameters in current memory.
    /// </summary>
    /// <param name="parameters">Parameters.</param>
    /// <exception cref="PortOperationException"></exception>
    internal void AddParameters(MemoryParameters parameters)
    {
        // The builder range-checks every field and throws before anything is written. A
        // MemoryParameters object holding an out-of-range value therefore leaves the tester
        // untouched.
        CommunicateWithConfirmation(FrameBuilder.CreateAddParameters(parameters.Voltage, parameters.HiLimit,
            parameters.LoLimit, parameters.RampUp,
            parameters.DwellUnit, parameters.DwellTime, parameters.RampDown, parameters.Frequency,
            parameters.ArcDetect, parameters.ArcSense, parameters.Connect));
    }

    /// <summary>
    /// Command Test - execute test.
    /// </summary>
    /// <exception cref="NoResponseException"></exception>
    /// <exception cref="AnswerIncorrectException"></exception>
    internal void ExecuteTest()
    {
        // Only the write and a reply ending in a line feed are checked here. The test outcome is
        // read by CheckProcessStatus or GetMemoryResults.
        CommunicateWithConfirmation(FrameBuilder.CreateTestFrame());
    }

    /// <summary>
    /// Command AbortTest - abort test.
    /// </summary>
    /// <exception cref="NoResponseException"></exception>
    /// <exception cref="AnswerIncorrectException"></exception>
    internal void AbortTest()
    {
        CommunicateWithConfirmation(FrameBuilder.CreateAbortTestFrame());
    }

    /// <summary>
    /// Command Reset - soft reset.
    /// </summary>
    /// <exception cref="NoResponseException"></exception>
    /// <exception cref="AnswerIncorrectException"></exception>
    internal void ResetDevice()
    {
        CommunicateWithConfirmation(FrameBuilder.CreateResetFrame());
    }

    /// <summary>
    /// Command CLS - clears registers.
    /// </summary>
    /// <exception cref="NoResponseException"></exception>
    /// <exception cref="AnswerIncorrectException"></exception>
    internal void Clear()
    {
        CommunicateWithConfirmation(FrameBuilder.CreateClearRegistersFrame());
    }

    /// <summary>
    /// Command Get Status - process status register.
    /// If an event is reported the command to get Standard Event Register is sent.
    /// </summary>
    /// <returns></returns>
    /// <exception cref="AnswerIncorrectException"></exception>
    internal RegisterResult CheckProcessStatus()
    {
        // Both register values start as NotDefined and stay that way when none of the checked bits
        // is set.
        var registerResult = new RegisterResult();
        CommunicateWithConfirmation(FrameBuilder.CreateGetProcessStatus());
        var statuRegisterString = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead);
        // The reply must be non-empty and end in a line feed. Convert.ToUInt16 then accepts that
        // trailing line feed as white space.
        if (statuRegisterString.Length > 0 &&
            statuRegisterString[SerialPort.BytesRead - 1] == '\n')
        {
            ushort statuRegisterRead = Convert.ToUInt16(statuRegisterString);
            // Bits are tested from the lowest up, and only the first set bit is kept: a value of 3
            // reports AllPass, not Fail.
            if ((statuRegisterRead & 1) == 1)
            {
                registerResult.StatusByteRegisterValue = StatusByteRegister.AllPass;
            }
            else if ((statuRegisterRead & 2) == 2)
            {
                registerResult.StatusByteRegisterValue = StatusByteRegister.Fail;
            }
            else if ((statuRegisterRead & 4) == 4)
            {
                registerResult.StatusByteRegisterValue = StatusByteRegister.Abort;
            }
            else if ((statuRegisterRead & 8) == 8)
            {
                registerResult.StatusByteRegisterValue = StatusByteRegister.TestInProcess;
            }

            // Bit 16 or bit 32 triggers a second query, so a value of 17 reports AllPass and also
            // reads the event register. This second command replaces the input buffer, which is
            // why the status reply has to be decoded first.
            if ((statuRegisterRead & 16) == 16 ||
                (statuRegisterRead & 32) == 32)
            {
                CommunicateWithConfirmation(FrameBuilder.CreateGetProcessEvent());
                statuRegisterString = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead);
                if (statuRegisterString.Length > 0 &&
                    statuRegisterString[SerialPort.BytesRead - 1] == '\n')
                {
                    // The same lowest-bit-first rule applies here. Bits 2 and 64 are not checked,
                    // so a value with only those bits set leaves the event value at NotDefined.
                    statuRegisterRead = Convert.ToUInt16(statuRegisterString);
                    if ((statuRegisterRead & 1) == 1)
                    {
                        registerResult.StandardEventRegisterValue = StandardEventRegister.OperationComplete;
                    }
                    else if ((statuRegisterRead & 4) == 4)
                    {
                        registerResult.StandardEventRegisterValue = StandardEventRegister.QueryError;
                    }
                    else if ((statuRegisterRead & 8) == 8)
                    {
                        registerResult.StandardEventRegisterValue = StandardEventRegister.DeviceError;
                    }
                    else if ((statuRegisterRead & 16) == 16)
                    {
                        registerResult.StandardEventRegisterValue = StandardEventRegister.ExecutionError;
                    }
                    else if ((statuRegisterRead & 32) == 32)
                    {
                        registerResult.StandardEventRegisterValue = StandardEventRegister.CommandError;
                    }
                    else if ((statuRegisterRead & 128) == 128)
                    {
                        registerResult.StandardEventRegisterValue = StandardEventRegister.PowerOn;
                    }
                }
                else
                {
                    throw new AnswerIncorrectException(Device);
                }
            }
        }
        else
        {
            throw new AnswerIncorrectException(Device);
        }

        return registerResult;
    }

    /// <summary>
    /// Communicates with confirmation.
    /// </summary>
    /// <param name="initialFrame">The initial frame.</param>
    /// <exception cref="PortOperationException"></exception>
    /// <exception cref="NoResponseException"></exception>
    /// <exception cref="AnswerIncorrectException"></exception>
    /// <exception cref="System.ArgumentNullException"></exception>
    private void CommunicateWithConfirmation(byte[] initialFrame)
    {
        // A null frame throws ArgumentNullException before the port is touched.
        if (initialFrame != null)
        {
            // The frame is placed in the port's output buffer first; Write then sends that many
            // bytes from it.
            SerialPort.SetOutputBuffer(initialFrame);
            if (SerialPort.Write(initialFrame.Length))
            {
                // A failed read and a read of zero bytes both give NoResponseException. A reply
                // whose last byte is not a line feed gives AnswerIncorrectException.
                if (SerialPort.Read(60, 0))
                {
                    if (SerialPort.BytesRead > 0)
                    {
                        // A reply counts as complete only when its last byte is 10, the line feed
                        // that also ends every frame sent.
                        if (SerialPort.InputBufferBytes[SerialPort.BytesRead - 1] == 10)
                        {
                            return;
                        }

                        throw new AnswerIncorrectException(Device);
                    }

                    throw new NoResponseException(Device);
                }

                throw new NoResponseException(Device);
            }
            else
            {
                throw new PortOperationException();
            }
        }
        else
        {
            throw new ArgumentNullException("VoltageTester: initialFrame");
        }
    }
}
