/*
 * Runs the request/answer exchange shared by all signal tower models over a serial port. Each
 * public command gets a frame from the builder and sends it through
 * CommunicateWithCrcConfirmation. That method writes the frame, reads NumberOfBytesToRead bytes
 * and checks the answer's CRC. The command then inspects the input buffer for an ACK byte or for
 * data. NumberOfBytesToRead is shared state: ObtainDeviceName raises it for its longer answer and
 * then sets it back, so commands on one instance must not overlap.
 */
using System.Text;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;
using Telbetor.Security;

namespace Telbetor.Devices.Specialized.SignalTower;

public abstract class SignalTowerSerialCommunication<TFrameBuilder> : SerialPortDeviceCommunicationWithFrameBuilder<TFrameBuilder>
    where TFrameBuilder : SignalTowerFrameBuilder, new()
{
    /// <summary>
    /// The command methods require SignalAck at input buffer index 0; any other first byte counts
    /// as a failed command.
    /// </summary>
    protected const int SignalAck = 6;
    protected const int SignalNAck = 21;

    /// <summary>
    /// Number of attempts used by the one-argument CommunicateWithCrcConfirmation; derived classes
    /// can override it.
    /// </summary>
    protected virtual int CommunicationAttempts => 1;

    /// <summary>
    /// An ACK or a one-byte answer with its CRC is 3 bytes; only the name is longer.
    /// </summary>
    protected int NumberOfBytesToRead { get; set; } = 3;

    public virtual string ObtainDeviceName()
    {
        // The name answer is 15 bytes; the other commands read the 3-byte answer again after it.
        NumberOfBytesToRead = 15;

        this.CommunicateWithCrcConfirmation(this.FrameBuilder!.CreateIdentificationFrame());
        NumberOfBytesToRead = 3;

        // Decodes 13 ASCII characters: the 15-byte answer minus its last 2 bytes, which the CRC
        // check leaves out of its data length.
        return Encoding.ASCII.GetString(this.SerialPort!.GetInputBuffer(), 0, 13);
    }

    public void SetStateLed(LedColors ledColor, int ledOnTime, int ledOffTime)
    {
        this.CommunicateWithCrcConfirmation(this.FrameBuilder!.CreateSetStateLedFrame(ledColor, ledOnTime, ledOffTime));
        if (this.SerialPort!.InputBufferBytes[0] != SignalAck)
        {
            throw new AnswerIncorrectException(this.Device);
        }
    }

    public void ClearState()
    {
        this.CommunicateWithCrcConfirmation(this.FrameBuilder!.CreateClearStateFrame());
        if (this.SerialPort!.InputBufferBytes[0] != SignalAck)
        {
            throw new ArgumentOutOfRangeException();
        }
    }

    public void SetSound(int[] timeLength, int[] frequency)
    {
        // At most 62 tones are allowed. At that count the frame is 5 + 62 × 4 = 253 bytes and its
        // length byte, 250, still fits in one byte. Empty arrays pass this check and send a tone
        // count of zero.
        if (timeLength.Length != frequency.Length || timeLength.Length > 62)
        {
            throw new ArgumentOutOfRangeException();
        }
        CommunicateWithCrcConfirmation(this.FrameBuilder!.CreateSetSoundFrame(timeLength, frequency));
        if (this.SerialPort!.InputBufferBytes[0] != SignalAck)
        {
            throw new AnswerIncorrectException(this.Device);
        }
    }

    public void InitialTest()
    {
        this.CommunicateWithCrcConfirmation(this.FrameBuilder!.CreateInitialTestFrame());
        if (this.SerialPort!.InputBufferBytes[0] != SignalAck)
        {
            throw new AnswerIncorrectException(this.Device);
        }     
    }

    protected virtual void CommunicateWithCrcConfirmation(byte[] initialFrame, int attempts)
    {
        if (initialFrame != null)
        {
            // The output buffer is loaded once, and each attempt writes the first
            // initialFrame.Length bytes of it.
            this.SerialPort!.SetOutputBuffer(initialFrame);

            while (attempts > 0)
            {
                attempts--;
                // A failed write or read throws PortOperationException at once, and a read of zero
                // bytes throws NoResponseException, however many attempts remain.
                if (this.SerialPort.Write(initialFrame.Length))
                {
                    if (this.SerialPort.Read(NumberOfBytesToRead))
                    {
                        if (this.SerialPort.BytesRead > 0)
                        {
                            // DataCorrect gets the byte count without the trailing 2 bytes, e.g. 1
                            // for a 3-byte ACK answer. A match breaks out of the loop and leaves
                            // the answer in the input buffer for the caller.
                            if (!StandardCrcHelper.DataCorrect(this.SerialPort.GetInputBuffer(), this.SerialPort.BytesRead - 2))
                            {
                                // With the default single attempt, attempts is already 0 here, so
                                // a CRC mismatch throws AnswerIncorrectException.
                                if (attempts == 0)
                                {
                                    throw new AnswerIncorrectException(this.Device);
                                }
                            }
                            else { break; }
                        }
                        else { throw new NoResponseException(this.Device); }                      
                    }
                    else { throw new PortOperationException(); }                 
                }
                else { throw new PortOperationException(); }
                
                throw new NoResponseException(this.Device);
            }
        }
        else
        {
            throw new ArgumentNullException(nameof(initialFrame));
        }
    }

    protected virtual void CommunicateWithCrcConfirmation(byte[] initialFrame)
    {
        this.CommunicateWithCrcConfirmation(initialFrame, this.CommunicationAttempts);
    }
}
