using System;
using System.Text;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.IO.SerialCommunication;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR.MeasBoard;

/// <summary>
/// PAT9XR specific serial port class.
/// </summary>
public class PAT9XRMeasBoardSerialPortCommunication<TFrameBuilder> : PAT86SerialPortCommunication<TFrameBuilder>
    where TFrameBuilder : PAT9XRMeasBoardFrameBuilder, new()
{
    #region CommunicationWithCrcConfirmation

    /// <inheritdoc />
    protected override int FrameReceiveAdditionalsBytes =>
        FrameBuilder.IBProtocolDataOverhead + 1;

    /// <summary>
    /// Payload is copied from offset 7, one past the order byte at offset 6, so the returned
    /// content excludes the order.
    /// </summary>
    protected int FrameReceiveAdditionalsBytesBeforeCommand => 7;

    /// <inheritdoc />
    protected override int ObtaintDeviceNameReceiveLength => 23;

    /// <inheritdoc />
    protected virtual int DelayMsBeforeSerialPortWrite =>
        PAT9XRCommunicationTimeouts.PAT9XRMBInterFrameSeparation;

    /// <summary>
    /// Gets the total timeout constant for the PAT9XR measured board serial port communication.
    /// </summary>
    protected override uint ReadTotalTimeoutConstant =>
        PAT9XRCommunicationTimeouts.PAT9XRMBCommunicationTimeout;

    /// <summary>
    /// Gets the upgrade read total timeout value for the PAT9XR measured board.
    /// </summary>
    /// <remarks>
    /// This timeout value is used during an upgrade communication TX/RX session with the PAT9XR measured board.
    /// The upgrade read total timeout determines the maximum time that the program will wait for data to be received from the device.
    /// </remarks>
    protected override uint UpgradeReadTotalTimeout =>
        PAT9XRCommunicationTimeouts.PAT9XRMBUpgradeTimeout;

    /// <summary>
    /// Calculates the frame receive length based on the content frame size.
    /// </summary>
    /// <param name="contentFrameSize">The size of the content frame in bytes.</param>
    /// <returns>The frame receive length in bytes.</returns>
    protected override int GetFrameReceiveLength(int contentFrameSize)
    {
        // The content size is used as is, because the two-stage read takes the real length from
        // the packet header.
        return contentFrameSize;
    }

    #endregion

    /// <summary>
    /// Sets the PAT9xR communication protocol.
    /// </summary>
    /// <param name="protocol">Protocol to set.</param>
    public void SetProtocol(Devices.ElvaLix.Enum.Protocol protocol)
    {
        switch (protocol)
        {
            case Devices.ElvaLix.Enum.Protocol.Legacy:
                CommunicateWithCrcConfirmation(
                    FrameBuilder.CreateLegacyFakeMeasurementWriteFrame(67, 94.0f), 0);
                break;

            case Devices.ElvaLix.Enum.Protocol.IbProtocol:
                break;
        }
    }

    /// <summary>
    /// Gets extracted frame content (removes PAT9XR IBProtocol overhead).
    /// </summary>
    /// <value>A byte array which contains received frame.</value>
    protected override byte[] GetReceivedFrame
    {
        get
        {
            // Check signature in received packet
            var actualSignature = SerialPort.InputBufferBytes[0] +
                                  (SerialPort.InputBufferBytes[1] << 8);
            // Signature bytes are read low byte first, matching how the builder writes them.
            var expectedSignature = FrameBuilder.IBProtocolSignature;

            if (actualSignature != expectedSignature)
            {
                var message = "IBProtocol signature error. Expected: 0x" + expectedSignature.ToString("X2") +
                              ", received: 0x" + actualSignature.ToString("X2");

                throw new AnswerIncorrectException(Device, message);
            }

            // Check the packet length.
            // In this case the packet includes IBProtocol-related data
            var actualFrameLength = SerialPort.InputBufferBytes[2] +
                                    (SerialPort.InputBufferBytes[3] << 8);

            // The declared length must equal the total bytes read, overhead and CRC included.
            if (actualFrameLength != SerialPort.BytesRead)
            {
                var message = $"Received: {SerialPort.BytesRead} bytes. Declared: {actualFrameLength} bytes";
                throw new AnswerIncorrectException(Device, message);
            }

            // Check responded order
            if (SerialPort.InputBufferBytes[FrameBuilder.IBProtocolUserDataPosition] != FrameBuilder.OrderType)
            {
                var message = $"Incorrect order received. Sent'{FrameBuilder.OrderType}'Received'{SerialPort.InputBufferBytes[0]}'";

                throw new AnswerIncorrectException(Device, message);
            }

            // Check device address in incoming packet
            if (SerialPort.InputBufferBytes[FrameBuilder.IBProtocolSenderAddressPosition] !=
                FrameBuilder.IBProtocolTransactionReceiverAddress)
            {
                var message =
                    $"Wrong device address in incoming IBProtocol packet. Expected: {FrameBuilder.IBProtocolTransactionReceiverAddress}, was: {SerialPort.InputBufferBytes[FrameBuilder.IBProtocolSenderAddressPosition]}";

                throw new AnswerIncorrectException(Device, message);
            }

            // Check if packet is sent to the current node
            if (SerialPort.InputBufferBytes[FrameBuilder.IBProtocolReceiverAddressPosition] !=
                FrameBuilder.IBProtocolTransactionSenderAddress)
            {
                var message =
                    $"IBProtocol packet is not intended for the current node. Expected: {FrameBuilder.IBProtocolTransactionSenderAddress}, was: {SerialPort.InputBufferBytes[FrameBuilder.IBProtocolReceiverAddressPosition]}";

                throw new AnswerIncorrectException(Device, message);
            }

            // Remove all IBProtocol-related data from the packet
            var frameToLog = new byte[SerialPort.GetInputBuffer().Length -
                                      this.FrameReceiveAdditionalsBytes];

            Array.Copy(SerialPort.GetInputBuffer(), this.FrameReceiveAdditionalsBytesBeforeCommand, frameToLog, 0,
                frameToLog.Length);

            return frameToLog;
        }
    }

    /// <summary>
    /// Communication with CRC confirmation.
    /// </summary>
    /// <param name="txFrame">Data frame to send.</param>
    /// <param name="minimalContentFrameLength">Min. receive frame length.</param>
    /// <exception cref="NoResponseException"/>
    /// <exception cref="AnswerIncorrectException"/>
    protected override void CommunicateWithCrcConfirmation(byte[] txFrame, int minimalContentFrameLength)
    {
        // An empty frame is refused before any retry loop, so no port repair is attempted for it.
        if (txFrame.Length == 0)
        {
            var message = $"{Device.Name} argument txFrame cannot be zero length.";

            throw new ArgumentException(message);
        }

        // The outer loop restarts the port after port faults; the inner loop retries the exchange
        // on a healthy port.
        for (var repairPortsAttempt = 0; repairPortsAttempt < RepairPortsAttempts; repairPortsAttempt++)
        {
            try
            {
                if (txFrame != null)
                {
                    //Bytes received to know frame length
                    SerialPort.SetOutputBuffer(txFrame);

                    for (var communicationAttempt = 0;
                         communicationAttempt < CommunicationAttempts;
                         communicationAttempt++)
                    {
                        if (!SerialPort.Write(txFrame.Length))
                        {
                            throw new PortOperationException();
                        }

                        // The attempt counter is raised after each successful write, before any
                        // reply is checked.
                        SerialPort.AddCommunicationAttemptsCounter();

                        //Read first part of packet
                        if (!SerialPort.Read((int)FrameBuilder.IBProtocolFirstReadHeaderLength, 0))
                        {
                            // Each check retries silently and only throws on the final attempt, so
                            // a transient error costs one more write.
                            if (communicationAttempt == CommunicationAttempts - 1)
                            {
                                throw new NoResponseException(Device);
                            }

                            continue;
                        }

                        if (SerialPort.BytesRead != FrameBuilder.IBProtocolFirstReadHeaderLength)
                        {
                            if (communicationAttempt == CommunicationAttempts - 1)
                            {
                                var message =
                                    $"IBProtocol first part frame read. Received: {SerialPort.BytesRead} bytes. Wait for: {FrameBuilder.IBProtocolFirstReadHeaderLength} bytes";

                                message = new AnswerIncorrectException(Device).Message + message;

                                throw new AnswerIncorrectException(Device, message);
                            }

                            continue;
                        }

                        //Check signature and calculate length to receive
                        var signature = (SerialPort.GetInputBuffer()[1] << 8) + SerialPort.GetInputBuffer()[0];
                        var declaredLength = (SerialPort.GetInputBuffer()[3] << 8) +
                                             SerialPort.GetInputBuffer()[2];
                        // Content size excludes the 8 overhead bytes; a declared length of 20
                        // gives 12 content bytes.
                        var contentSize = declaredLength - FrameBuilder.IBProtocolDataOverhead;

                        // The length must exceed the overhead and not exceed 384 bytes before it
                        // is trusted to size the second read.
                        if (signature != FrameBuilder.IBProtocolSignature
                            || declaredLength <= FrameBuilder.IBProtocolDataOverhead
                            || declaredLength > FrameBuilder.IBProtocolMaxFrameLength)
                        {
                            if (communicationAttempt == CommunicationAttempts - 1)
                            {
                                var message = "IBProtocol first part frame read. Signature or packet length error.";

                                message = new AnswerIncorrectException(Device).Message + message;

                                throw new AnswerIncorrectException(Device, message);
                            }

                            continue;
                        }

                        //Remaining frame length
                        var receiveLength = declaredLength - FrameBuilder.IBProtocolFirstReadHeaderLength;

                        // The second read appends after the 4 header bytes already in the buffer.
                        if (!SerialPort.Read(receiveLength, (int)FrameBuilder.IBProtocolFirstReadHeaderLength))
                        {
                            if (communicationAttempt == CommunicationAttempts - 1)
                            {
                                var message = new NoResponseException(Device).Message;

                                throw new NoResponseException(Device, message);
                            }

                            continue;
                        }

                        if (SerialPort.BytesRead !=
                            FrameBuilder.IBProtocolFirstReadHeaderLength + receiveLength)
                        {
                            if (communicationAttempt == CommunicationAttempts - 1)
                            {
                                var message =
                                    $"IBProtocol second part frame read. Received: {SerialPort.BytesRead} bytes. Wait for: "
                                    + $"{FrameBuilder.IBProtocolFirstReadHeaderLength + receiveLength} bytes";

                                message = new AnswerIncorrectException(Device).Message + message;

                                throw new AnswerIncorrectException(Device, message);
                            }

                            continue;
                        }

                        // The CRC covers every byte read except the trailing CRC itself.
                        if (!StandardCrcHelper.DataCorrect(SerialPort.GetInputBuffer(), SerialPort.BytesRead - CrcLength))
                        {
                            if (communicationAttempt == CommunicationAttempts - 1)
                            {
                                var message = "Incorrect CRC received frame";

                                message = new AnswerIncorrectException(Device).Message + message;

                                throw new AnswerIncorrectException(Device, message);
                            }

                            continue;
                        }

                        //Remove IBProtocol overhead, received response is properly CRC crafted
                        if (contentSize < minimalContentFrameLength)
                        {
                            if (communicationAttempt == CommunicationAttempts - 1)
                            {
                                var message = $"Answer is too short. Expected more than {minimalContentFrameLength}B.";

                                message = new AnswerIncorrectException(Device).Message + message;

                                throw new AnswerIncorrectException(Device, message);
                            }

                            continue;
                        }

                        return;
                    }
                }
                else
                {
                    throw new ArgumentNullException("initialFrame");
                }
            }
            catch (PortClosedException)
            {
                if (repairPortsAttempt == RepairPortsAttempts - 1)
                {
                    throw;
                }

                // if frame was sent check USB port restart for further tries
                SerialPort.RestartPort();
            }
            catch (PortOperationException)
            {
                if (repairPortsAttempt == RepairPortsAttempts - 1)
                {
                    throw;
                }

                // if frame was sent it means that port is ok but some problem
                // with communication is detected and check USB port restart for
                // further tries
                SerialPort.RestartPort();
            }
            catch (ArgumentNullException)
            {
                throw;
            }
            catch (Exception)
            {
                SerialPort.AddCommunicationAttemptsErrorCounter();

                throw;
            }
        }
    }

    internal override byte[] GetStatusInfo()
    {
        var sizeWithoutOverhead =
            Status.GetFrameLength(PatProtocolVersion);

        CommunicateWithCrcConfirmation(FrameBuilder.CreateGetStatusInfoFrame(), ReadTotalTimeoutConstant,
            GetFrameReceiveLength(sizeWithoutOverhead));

        return GetReceivedFrameWithLength(sizeWithoutOverhead);
    }

    /// <summary>
    /// Performs the communication with <c>CRC</c> confirmation sequence with the XPCOM PAT9xR device.
    /// </summary>
    /// <param name="initialFrame">
    /// The frame that is sent to device.
    /// </param>
    /// <param name="readTotalTimeoutConstant">
    /// The task timeout.
    /// </param>
    /// <param name="minimalContentFrameLength">
    /// The minimal length of the correct answer to the command.
    /// </param>
    protected override void CommunicateWithCrcConfirmation(
        byte[] initialFrame,
        uint readTotalTimeoutConstant,
        int minimalContentFrameLength)
    {
        var attempted = false;
        var currentTimeouts = SerialPort.Timeouts;
        // The caller's read timeout is saved so it can be restored once this exchange ends.
        var tempTotalTimeout = currentTimeouts.ReadTotalTimeoutConstant;

        currentTimeouts.ReadTotalTimeoutConstant = readTotalTimeoutConstant;

        var delays = new CommunicationDelays
        {
            DelayMsBeforeSerialPortWrite = DelayMsBeforeSerialPortWrite
        };

        SerialPort.SetTimeouts(currentTimeouts, delays);
        SerialPort.SetPortProperties();

        // A missing reply or port fault gets one port restart and one more full exchange; a second
        // failure is rethrown.
        while (true)
        {
            try
            {
                CommunicateWithCrcConfirmation(initialFrame, minimalContentFrameLength);

                break;
            }
            catch (NoResponseException)
            {
                if (attempted)
                {
                    throw;
                }

                SerialPort.RestartPort();
                attempted = true;
            }
            catch (PortOperationException)
            {
                if (attempted)
                {
                    throw;
                }

                SerialPort.RestartPort();
                attempted = true;
            }
            finally
            {
                // The finally block restores the timeout on every pass, so a retry runs with the
                // saved timeout, not the requested one.
                currentTimeouts.ReadTotalTimeoutConstant = tempTotalTimeout;
                SerialPort.SetTimeouts(currentTimeouts, delays);
                SerialPort.SetPortProperties();
            }
        }
    }

    /// <inheritdoc />
    /// <summary>
    /// Obtains device name string and returns it to caller.
    /// </summary>
    /// <returns>Device name string.</returns>
    public override string ObtainDeviceName()
    {
        // Save current timeout settings 
        var oldSettings = new CommunicationTimeouts
        {
            ReadIntervalTimeout = SerialPort.Timeouts.ReadIntervalTimeout,
            ReadTotalTimeoutConstant = SerialPort.Timeouts.ReadTotalTimeoutConstant,
            ReadTotalTimeoutMultiplier = SerialPort.Timeouts.ReadTotalTimeoutMultiplier,
            WriteTotalTimeoutConstant = SerialPort.Timeouts.WriteTotalTimeoutConstant,
            WriteTotalTimeoutMultiplier = SerialPort.Timeouts.WriteTotalTimeoutMultiplier
        };

        // Identification uses its own timeouts, with a much larger write multiplier than the port
        // defaults.
        var newSettings = new CommunicationTimeouts
        {
            ReadIntervalTimeout = 0,
            ReadTotalTimeoutConstant = ReadTotalTimeoutConstant,
            ReadTotalTimeoutMultiplier = 1,
            WriteTotalTimeoutConstant = 500,
            WriteTotalTimeoutMultiplier = 200
        };

        var delays = new CommunicationDelays
        {
            DelayMsBeforeSerialPortWrite = DelayMsBeforeSerialPortWrite
        };

        SerialPort.SetTimeouts(newSettings, delays);
        SerialPort.SetPortProperties();

        // If this throws, the saved timeouts are not restored.
        CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame(), ObtaintDeviceNameReceiveLength);

        // Restore previously saved serial port settings
        SerialPort.SetTimeouts(oldSettings, delays);
        SerialPort.SetPortProperties();

        // The string length is the bytes read minus overhead, the order byte and 2 more bytes.
        return Encoding.ASCII.GetString(
            GetReceivedFrame,
            this.ObtaintDeviceNameIndexOfByteStart,
            SerialPort.BytesRead - this.FrameReceiveAdditionalsBytes - 2);
    }
}
