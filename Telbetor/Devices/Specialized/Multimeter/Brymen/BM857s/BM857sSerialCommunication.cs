/*
 * Talks to the BM857s multimeter over a serial port. Every reading sends the frame builder's
 * initial frame and retries until a reply passes the XOR checksum from CheckSum. It then takes the
 * function code and the ASCII number out of the port's input buffer. The public Get methods only
 * choose which function code the reply must carry; CheckMeasurement does the parsing, and
 * CommunicateWithCrcConfirmation runs the write/read/retry loop. Both work on the same SerialPort
 * input buffer, so a reply has to be parsed before another exchange replaces it.
 */
namespace Telbetor.Devices.Specialized.Multimeter.Brymen.BM857s;

using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Specialized.Multimeter.Brymen.BM857s.Enum;
using Telbetor.IO.SerialCommunication;

public class BM857sSerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<BM857sFrameBuilder>
{
    /// <summary>
    /// Number of write/read rounds per exchange; zero or less skips the loop entirely and ends in
    /// NoResponseException.
    /// </summary>
    protected virtual int CommunicationAttempts { get; set; } = 3;

    /// <summary>
    /// Maximum byte count asked of each read; the checksum check works on BytesRead, not on this
    /// value.
    /// </summary>
    protected int NumberOfBytesToRead { get; set; } = 200;

    /// <summary>
    /// Method read resistance
    /// </summary>
    /// <returns>Value of resistance</returns>
    public double GetResistance()
    {
        return this.CheckMeasurement(FunctionBytesEnum.Ohm);
    }

    /// <summary>
    /// Method read AC voltage
    /// </summary>
    /// <returns>Value of AC voltage</returns>
    public double GetVoltageAC()
    {
        // Succeeds only when the reply carries the AcDcV function code, the same code GetVoltageDC
        // checks.
        return this.CheckMeasurement(FunctionBytesEnum.AcDcV);
    }

    /// <summary>
    /// Method read DC voltage
    /// </summary>
    /// <returns>Value of DC voltage </returns>
    public double GetVoltageDC()
    {
        return this.CheckMeasurement(FunctionBytesEnum.AcDcV);
    }

    /// <summary>
    /// Method read AC current
    /// </summary>
    /// <returns>Value of AC current</returns>
    public double GetCurrentAC()
    {
        return this.CheckMeasurement(FunctionBytesEnum.AcDcA);
    }

    /// <summary>
    /// Method to read DC current
    /// </summary>
    /// <returns>Value of DC current</returns>
    public double GetCurrentDC()
    {
        return this.CheckMeasurement(FunctionBytesEnum.AcDcA);
    }

    /// <summary>
    /// Method to recognize if the device is a multimeter
    /// </summary>
    /// <exception cref="AnswerIncorrectException">when something is wrong with responding data from device</exception>
    internal void CheckIdentification()
    {
        // Passes as soon as any reply has a correct checksum; the reply content itself is not
        // inspected.
        this.CommunicateWithCrcConfirmation(this.FrameBuilder.CreateInitialFrame());
    }

    /// <summary>
    /// Method to read the measured value of the given function
    /// </summary>
    /// <exception cref="AnswerIncorrectException">when something is wrong with responding data from device</exception>
    internal double CheckMeasurement(FunctionBytesEnum function)
    {
        this.CommunicateWithCrcConfirmation(this.FrameBuilder.CreateInitialFrame());

        var byteAnswer = this.SerialPort.GetInputBuffer();

        double measurementResult;

        // Byte 3 gives the frame length, and the number text is four bytes shorter; a length of 12
        // means 8 characters read from index 8 onward.
        var frameLength = byteAnswer[3];
        var numberLength = byteAnswer[3] - 4;
        var lowByteOfFunc = byteAnswer[4];
        // The function code is little-endian: byte 4 is the low byte and byte 5 the high byte, so
        // 0x34 followed by 0x12 gives 0x1234.
        var functionBytes = (ushort)((byteAnswer[5] << 8) | lowByteOfFunc);

        System.Globalization.NumberStyles style;
        style = NumberStyles.Any;
        CultureInfo culture = CultureInfo.CreateSpecificCulture("en-US");

        if (functionBytes == (ushort)function)
        {
            // A frame length of 7 marks an overload, and it is checked before any text is parsed.
            if (frameLength == 7)
            {
                throw new MeasurementOverloadException(this.Device);
            }

            var intArray = this.SerialPort.GetInputBuffer();
            var numberText = Encoding.ASCII.GetString(intArray, 8, numberLength);
            // Whitespace padding inside the number is removed, so " 1.234 " becomes "1.234"; the
            // en-US culture makes the dot the decimal separator.
            var result = Regex.Replace(numberText, @"\s+", string.Empty);

            // NumberStyles.Any also accepts group separators, so "1,234" would parse as 1234; text
            // that does not parse ends in AnswerIncorrectException.
            if (double.TryParse(result, style, culture, out measurementResult))
            {
                return measurementResult;
            }

            throw new AnswerIncorrectException(this.Device);
        }

        // A reply for any other function than the one requested fails, so the meter must already
        // be reporting the requested function.
        throw new AnswerIncorrectException(this.Device);
    }

    protected virtual void CommunicateWithCrcConfirmation(byte[] initialFrame, int attempts)
    {
        if (initialFrame == null)
        {
            throw new ArgumentNullException(nameof(initialFrame));
        }

        // The frame is loaded once and resent from the same output buffer on every attempt.
        this.SerialPort.SetOutputBuffer(initialFrame);

        var attemptsTemp = attempts;

        while (attemptsTemp > 0)
        {
            attemptsTemp--;

            // A failed port write or read throws at once and is not retried.
            if (!this.SerialPort.Write(initialFrame.Length))
            {
                throw new PortOperationException();
            }

            if (!this.SerialPort.Read(this.NumberOfBytesToRead, 0))
            {
                throw new PortOperationException();
            }

            if (this.SerialPort.BytesRead > 0)
            {
                if (!CheckSum.DataCorrect(this.SerialPort.GetInputBuffer(), this.SerialPort.BytesRead))
                {
                    // Only the last attempt's outcome picks the exception: a bad checksum gives
                    // AnswerIncorrectException and an empty read gives NoResponseException, so
                    // with three attempts, bad, bad, empty ends in NoResponseException.
                    if (attemptsTemp == 0)
                    {
                        throw new AnswerIncorrectException(this.Device);
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                if (attemptsTemp == 0)
                {
                    throw new NoResponseException(this.Device);
                }
            }
        }

        throw new NoResponseException(this.Device);
    }

    protected virtual void CommunicateWithCrcConfirmation(byte[] initialFrame)
    {
        this.CommunicateWithCrcConfirmation(initialFrame, this.CommunicationAttempts);
    }
}
