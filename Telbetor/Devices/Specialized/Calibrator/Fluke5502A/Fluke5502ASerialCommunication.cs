/*
 * Sends the calibrator frames over the serial port and reads its replies. Most device operations
 * are write-only: they call CommunicateWithoutConfirmation and do not wait for an answer. The
 * identification and operate-status queries call CommunicateWithConfirmation, which writes, reads,
 * and throws if nothing usable arrived. The caller then decodes SerialPort.GetInputBuffer itself.
 * The timeout overloads change the port's read timeout for one exchange, apply it, and put the
 * previous value back afterwards.
 */
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using System;
using System.Text;


namespace Telbetor.Devices.Specialized.Calibrator.Fluke5502A;

public class Fluke5502ASerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<Fluke5502AFrameBuilder>
{
    internal void ClearSettingsError() => CommunicateWithoutConfirmation(FrameBuilder.CreateClearAllErrorFrame());
    internal void Reset() => CommunicateWithoutConfirmation(FrameBuilder.CreateResetFrame());

    /// <summary>
    /// Returns an empty string without sending anything if the port properties can't be applied.
    /// Otherwise it queries with a 500 ms read timeout and returns the reply text up to the first
    /// zero byte in the input buffer, so the buffer must hold a zero after the reply.
    /// </summary>
    internal string CheckIdentification()
    {
        var result = string.Empty;
        if (SerialPort.SetPortProperties())
        {
            CommunicateWithConfirmation(FrameBuilder.CreateIdentificationFrame(), 500);
            string partial = Encoding.ASCII.GetString(SerialPort.GetInputBuffer());
            result = partial[..partial.IndexOf(Encoding.ASCII.GetString(new byte[] { 0 }), StringComparison.Ordinal)];
        }
        return result;
    }

    internal void SetDevice() => CommunicateWithoutConfirmation(FrameBuilder.CreateSetDeviceFrame());

    internal void SetCurrent(double current, double frequency) => CommunicateWithoutConfirmation(FrameBuilder.CreateSetIACFrame(current, frequency));

    internal void SetVoltage(double current, double frequency) => CommunicateWithoutConfirmation(FrameBuilder.CreateSetVACFrame(current, frequency));

    internal void SetStandby() => CommunicateWithoutConfirmation(FrameBuilder.CreateStandbyFrame());

    internal void SetOperate() => CommunicateWithoutConfirmation(FrameBuilder.CreateOperationFrame());

    /// <summary>
    /// Runs with the port's current read timeout. Any reply starting with the character '1' counts
    /// as operating, and anything else counts as standby.
    /// </summary>
    internal bool GetOperateStatus()
    {
        CommunicateWithConfirmation(FrameBuilder.CreateOperationStatusFrame());
        return Encoding.ASCII.GetString(SerialPort.GetInputBuffer()).StartsWith("1");
    }

    /// <summary>
    /// Sends four separate frames in this order: both voltages with the frequency, both wave types,
    /// the harmonic number with the output terminal, and the phase. Output is not switched on here.
    /// </summary>
    internal void SetHarmonic(int number, double voltage1, double voltage2, double frequency, double phase, Fluke5502AHarmonicWaveTypeEnum waveType1, Fluke5502AHarmonicWaveTypeEnum waveType2, Fluke5502AHarmonicOutputTerminal output)
    {
        CommunicateWithoutConfirmation(FrameBuilder.CreateSetHarmonicsVoltages(voltage1, voltage2, frequency));
        CommunicateWithoutConfirmation(FrameBuilder.CreateSetHarmonicsWaves(waveType1, waveType2));
        CommunicateWithoutConfirmation(FrameBuilder.CreateSetHarmonicsNumber(number, output));
        CommunicateWithoutConfirmation(FrameBuilder.CreateSetHarmonicsPhase(phase));
    }

    /// <summary>
    /// Swaps in answerMiliseconds as the total read timeout constant and applies it; a failed apply
    /// throws PortOperationException. It then sends the frame and restores the saved timeout with a
    /// second apply.
    /// </summary>
    private void CommunicateWithoutConfirmation(byte[] initialFrame, uint answerMiliseconds)
    {
        CommunicationTimeouts timeouts = SerialPort.Timeouts;
        uint currentReadTimeout = timeouts.ReadTotalTimeoutConstant;
        timeouts.ReadTotalTimeoutConstant = answerMiliseconds;
        SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
        if (!SerialPort.SetPortProperties())
        {
            throw new PortOperationException();
        }
        CommunicateWithoutConfirmation(initialFrame);
        timeouts.ReadTotalTimeoutConstant = currentReadTimeout;
        SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
        if (!SerialPort.SetPortProperties())
        {
            throw new PortOperationException();
        }
    }

    /// <summary>
    /// Same timeout swap as the write-only overload, but the exchange in between also reads and
    /// checks the reply.
    /// </summary>
    private void CommunicateWithConfirmation(byte[] initialFrame, uint answerMiliseconds)
    {
        CommunicationTimeouts timeouts = SerialPort.Timeouts;
        uint currentReadTimeout = timeouts.ReadTotalTimeoutConstant;
        timeouts.ReadTotalTimeoutConstant = answerMiliseconds;
        SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
        if (!SerialPort.SetPortProperties())
        {
            throw new PortOperationException();
        }
        CommunicateWithConfirmation(initialFrame);
        timeouts.ReadTotalTimeoutConstant = currentReadTimeout;
        SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
        if (!SerialPort.SetPortProperties())
        {
            throw new PortOperationException();
        }
    }

    /// <summary>
    /// Loads the frame into the port's output buffer and writes exactly its length. A failed write
    /// throws PortOperationException.
    /// </summary>
    private void CommunicateWithoutConfirmation(byte[] initialFrame)
    {
        if (initialFrame is null)
        {
            throw new ArgumentNullException(nameof(initialFrame));
        }
        SerialPort.SetOutputBuffer(initialFrame);
        if (!SerialPort.Write(initialFrame.Length))
        {
            throw new PortOperationException();
        }
    }

    /// <summary>
    /// Beyond the write, the read must succeed, at least one byte must arrive (otherwise
    /// NoResponseException), and the received bytes must decode to non-empty ASCII text (otherwise
    /// AnswerIncorrectException).
    /// </summary>
    private void CommunicateWithConfirmation(byte[] initialFrame)
    {
        if (initialFrame is null)
        {
            throw new ArgumentNullException(nameof(initialFrame));
        }
        SerialPort.SetOutputBuffer(initialFrame);
        if (!SerialPort.Write(initialFrame.Length))
        {
            throw new PortOperationException();
        }
        if (!SerialPort.Read(100, 0))
        {
            throw new PortOperationException();
        }
        if (SerialPort.BytesRead <= 0)
        {
            throw new NoResponseException(Device);
        }
        if (Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead).Length == 0)
        {
            throw new AnswerIncorrectException(Device);
        }
    }
}
