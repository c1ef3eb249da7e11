/*
 * Exchanges request and reply frames with a device over a serial port using IBProtocol framing, on
 * top of the MPI506 implementation. Each request goes through CommunicateWithCrcConfirmation. It
 * writes a frame and reads the reply in two parts: a fixed header, then the rest as declared by
 * the header's length field. It then checks the CRC and leaves the reply in SerialPort's input
 * buffer. GetReceivedFrame and FrameRootReceived validate that buffer and cut out the payload, so
 * they must be read after a successful exchange and before the next one. GetSetup and
 * GetIntResults issue several requests and concatenate the payloads before parsing them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Exceptions;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.IO.SerialCommunication;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1
{
  public class MPIMP1SerialPortCommunication<TFrameBuilder> : MPI506SerialPortCommunication<TFrameBuilder>
    where TFrameBuilder : MPIMP1FrameBuilder, new()
  {
    protected const int BufferSize = 150;
    public override PatProtocolVersion PatProtocolVersion { get; set; } = PatProtocolVersion.V3;
    public override ushort SerialNumberAddress => 0x2E4;
    /// <summary>
    /// IBProtocolDataOverhead plus one byte; GetReceivedFrame subtracts this from the input buffer
    /// length to size the payload it returns.
    /// </summary>
    protected override int FrameReceiveAdditionalsBytes => FrameBuilder.IBProtocolDataOverhead + 1;
    /// <summary>
    /// Offset in the received buffer where the returned payload starts; GetReceivedFrame copies
    /// from here and FrameRootReceived subtracts it from BytesRead.
    /// </summary>
    protected int FrameReceiveAdditionalsBytesBeforeCommand => 7;
    /// <summary>
    /// Minimal content length, counted after the protocol overhead, that the identification reply
    /// must reach in ObtainDeviceName.
    /// </summary>
    protected override int ObtaintDeviceNameReceiveLength => 23;
    /// <summary>
    /// Used as DelayMsBeforeSerialPortWrite in each CommunicationDelays built below, so writes made
    /// under those settings wait this long first.
    /// </summary>
    protected virtual int DelayMsBeforeSerialPortWrite => EVSE100CommunicationTimeouts.EVSE100MpiMp1InterFrameSeparation;
    protected override uint ReadTotalTimeoutConstant => EVSE100CommunicationTimeouts.EVSE100MpiMp1CommunicationTimeout;
    protected override uint UpgradeReadTotalTimeout => EVSE100CommunicationTimeouts.EVSE100MpiMp1UpgradeTimeout;

    /// <summary>
    /// Returns the size unchanged, so a minimal length passed through it, as in SetsSpdGenerator,
    /// is compared directly with the declared length minus IBProtocolDataOverhead.
    /// </summary>
    protected override int GetFrameReceiveLength(int contentFrameSize)
    {
      return contentFrameSize;
    }

    /// <summary>
    /// Payload of the last reply without the CRC: BytesRead minus the 7 leading bytes minus
    /// CrcLength, copied from the start of GetReceivedFrame. For example, 20 bytes read with a
    /// 2-byte CRC gives 11 bytes. Reading it runs every header check of GetReceivedFrame. When the
    /// difference is zero or negative it returns an empty array, so callers that concatenate
    /// replies just add nothing.
    /// </summary>
    protected virtual byte[] FrameRootReceived
    {
      get
      {
        if (SerialPort.BytesRead - FrameReceiveAdditionalsBytesBeforeCommand - CrcLength > 0)
        {
          var result = new byte[SerialPort.BytesRead - FrameReceiveAdditionalsBytesBeforeCommand - CrcLength];
          Array.Copy(GetReceivedFrame, result, result.Length);
          return result;
        }

        return new byte[0];
      }
    }

    /// <summary>
    /// Validates the reply header held in the input buffer and returns the bytes from offset 7
    /// onward; any mismatch throws AnswerIncorrectException.
    /// </summary>
    protected override byte[] GetReceivedFrame
    {
      get
      {
        // Little-endian 16-bit value from bytes 0 and 1: bytes 0x34, 0x12 give 0x1234.
        int receivedIbProtocolSignature = (SerialPort.InputBufferBytes[0] + (SerialPort.InputBufferBytes[1] << 8));
        int expectedIbProtocolSignature = FrameBuilder.IBProtocolSignature;
        if (receivedIbProtocolSignature != expectedIbProtocolSignature)
        {
          var str = "IBProtocol signature error. Expected: 0x" + expectedIbProtocolSignature.ToString("X2") + ", received: 0x" + receivedIbProtocolSignature.ToString("X2");
          throw new AnswerIncorrectException(Device, str);
        }

        int receivedIbProtocolLength = (SerialPort.InputBufferBytes[2] + (SerialPort.InputBufferBytes[3] << 8));
        // The declared length must equal the byte count actually read, not merely fit within it.
        if (receivedIbProtocolLength != SerialPort.BytesRead)
        {
          var str = "Received: " + SerialPort.BytesRead + " bytes. Declared: " + receivedIbProtocolLength + " bytes";
          throw new AnswerIncorrectException(Device, str);
        }
        if (SerialPort.InputBufferBytes[FrameBuilder.IBProtocolUserDataPosition] != FrameBuilder.OrderType)
        {
          var str = "Incorrect order received. Sent'" + FrameBuilder.OrderType + "'Received'" + SerialPort.InputBufferBytes[FrameBuilder.IBProtocolUserDataPosition] + "'";
          throw new AnswerIncorrectException(Device, str);
        }
        // Addresses must be swapped relative to the request: the reply's sender must be our
        // receiver, and its receiver must be our sender.
        if (SerialPort.InputBufferBytes[FrameBuilder.IBProtocolSenderAddressPosition] != FrameBuilder.IBProtocolTransactionReceiverAddress)
        {
          var str = "Wrong device address in incoming IBProtocol packet. Expected: " + FrameBuilder.IBProtocolTransactionReceiverAddress + ", was: " + SerialPort.InputBufferBytes[FrameBuilder.IBProtocolSenderAddressPosition];
          throw new AnswerIncorrectException(Device, str);
        }
        if (SerialPort.InputBufferBytes[FrameBuilder.IBProtocolReceiverAddressPosition] != FrameBuilder.IBProtocolTransactionSenderAddress)
        {
          var str = "IBProtocol packet is not intended for the current node. Expected: " + FrameBuilder.IBProtocolTransactionSenderAddress + ", was: " + SerialPort.InputBufferBytes[FrameBuilder.IBProtocolReceiverAddressPosition];
          throw new AnswerIncorrectException(Device, str);
        }
        // Sized from the whole input buffer length minus FrameReceiveAdditionalsBytes, not from
        // BytesRead.
        var result = new byte[SerialPort.GetInputBuffer().Length - FrameReceiveAdditionalsBytes];
        Array.Copy(SerialPort.GetInputBuffer(), FrameReceiveAdditionalsBytesBeforeCommand, result, 0, result.Length);
        return result;
      }
    }

    /// <summary>
    /// Sends txFrame and returns normally only when the header, total length, CRC and minimal
    /// content length all check out; the reply stays in the port's input buffer. Failed reads are
    /// retried up to CommunicationAttempts times. A write failure or closed port restarts the port
    /// and starts over, up to RepairPortsAttempts times.
    /// </summary>
    protected override void CommunicateWithCrcConfirmation(byte[] txFrame, int minimalContentFrameLength)
    {
      // An empty frame is rejected before any port access.
      if (txFrame.Length == 0)
      {
        throw new ArgumentException(Device.Name + " argument txFrame cannot be zero length.");
      }

      for (int attemptCount = 0; attemptCount < RepairPortsAttempts; attemptCount++)
      {
        try
        {
          if (txFrame != null)
          {
            SerialPort.SetOutputBuffer(txFrame);
            for (int i = 0; i < CommunicationAttempts; i++)
            {
              if (SerialPort.Write(txFrame.Length))
              {
                SerialPort.AddCommunicationAttemptsCounter();

                // The first read fetches only the fixed header into offset 0, so the length field
                // can be parsed before the rest is requested.
                if (SerialPort.Read(FrameBuilder.IBProtocolFirstReadHeaderLength, 0))
                {
                  if (SerialPort.BytesRead == FrameBuilder.IBProtocolFirstReadHeaderLength)
                  {
                    int receivedIbProtocolSignature = ((SerialPort.GetInputBuffer()[1] << 8) + SerialPort.GetInputBuffer()[0]);
                    int receivedIbProtocolLength = ((SerialPort.GetInputBuffer()[3] << 8) + SerialPort.GetInputBuffer()[2]);

                    // The declared length must exceed the overhead, guaranteeing at least one
                    // content byte, and stay within IBProtocolMaxFrameLength; otherwise the
                    // attempt counts as failed.
                    if (receivedIbProtocolSignature == FrameBuilder.IBProtocolSignature &&
                        receivedIbProtocolLength > FrameBuilder.IBProtocolDataOverhead &&
                        receivedIbProtocolLength <= FrameBuilder.IBProtocolMaxFrameLength)
                    {
                      // Example: with a 4-byte first read and a declared length of 30, 26 more
                      // bytes are read into offset 4, and the content length is 30 minus
                      // IBProtocolDataOverhead.
                      int bytesToRead = receivedIbProtocolLength - FrameBuilder.IBProtocolFirstReadHeaderLength;
                      int receivedIbProtocolLengthContent = receivedIbProtocolLength - FrameBuilder.IBProtocolDataOverhead;
                      if (SerialPort.Read(bytesToRead, FrameBuilder.IBProtocolFirstReadHeaderLength))
                      {
                        if (SerialPort.BytesRead == FrameBuilder.IBProtocolFirstReadHeaderLength + bytesToRead)
                        {
                          // The CRC is checked over all bytes before the trailing CRC bytes.
                          if (StandardCrcHelper.DataCorrect(SerialPort.GetInputBuffer(), SerialPort.BytesRead - CrcLength))
                          {
                            if (receivedIbProtocolLengthContent >= minimalContentFrameLength)
                            {
                              return;
                            }

                            // Each failure branch throws only on the last inner attempt; earlier
                            // failures fall through to the next pass, which writes the same frame
                            // again.
                            if (i == CommunicationAttempts - 1)
                            {
                              var exceptionMessage = "Answer is too short. Expected more than " + minimalContentFrameLength + "B.";
                              exceptionMessage = new AnswerIncorrectException(Device).Message + exceptionMessage;
                              throw new AnswerIncorrectException(Device, exceptionMessage);
                            }
                          }
                          else if (i == CommunicationAttempts - 1)
                          {
                            var exceptionMessage = "Incorrect CRC received frame";
                            exceptionMessage = new AnswerIncorrectException(Device).Message + exceptionMessage;
                            throw new AnswerIncorrectException(Device, exceptionMessage);
                          }
                        }
                        else if (i == CommunicationAttempts - 1)
                        {
                          var exceptionMessage = "IBProtocol second part frame read. Received: " + SerialPort.BytesRead + " bytes. Wait for: " + (FrameBuilder.IBProtocolFirstReadHeaderLength + bytesToRead) + " bytes";
                          exceptionMessage = new AnswerIncorrectException(Device).Message + exceptionMessage;
                          throw new AnswerIncorrectException(Device, exceptionMessage);
                        }
                      }
                      else if (i == CommunicationAttempts - 1)
                      {
                        var exceptionMessage = new NoResponseException(Device).Message;
                        throw new NoResponseException(Device, exceptionMessage);
                      }
                    }
                    else if (i == CommunicationAttempts - 1)
                    {
                      var exceptionMessage = "IBProtocol first part frame read. Signature or packet length error.";
                      exceptionMessage = new AnswerIncorrectException(Device).Message + exceptionMessage;
                      throw new AnswerIncorrectException(Device, exceptionMessage);
                    }
                  }
                  else if (i == CommunicationAttempts - 1)
                  {
                    var exceptionMessage = "IBProtocol first part frame read. Received: " + SerialPort.BytesRead + " bytes. Wait for: " + FrameBuilder.IBProtocolFirstReadHeaderLength + " bytes";
                    exceptionMessage = new AnswerIncorrectException(Device).Message + exceptionMessage;
                    throw new AnswerIncorrectException(Device, exceptionMessage);
                  }
                }
                else if (i == CommunicationAttempts - 1)
                {
                  var exceptionMessage = new NoResponseException(Device).Message;
                  throw new NoResponseException(Device, exceptionMessage);
                }
              }
              else
              {
                // A failed write skips the remaining inner attempts and goes straight to the port
                // repair handling below.
                throw new PortOperationException();
              }
            }
          }
          else
          {
            throw new ArgumentNullException("initialFrame");
          }
        }
        catch (PortClosedException)
        {
          // Port problems restart the port and re-enter the outer loop; on the last repair attempt
          // the exception propagates instead.
          if (attemptCount == RepairPortsAttempts - 1)
          {
            throw;
          }
          SerialPort.RestartPort();
        }
        catch (PortOperationException)
        {
          if (attemptCount == RepairPortsAttempts - 1)
          {
            throw;
          }
          SerialPort.RestartPort();
        }
        catch (ArgumentNullException)
        {
          throw;
        }
        catch (Exception)
        {
          // Any other failure, including AnswerIncorrectException and NoResponseException from the
          // inner loop, increments the error counter and propagates without a port restart.
          SerialPort.AddCommunicationAttemptsErrorCounter();
          throw;
        }
      }
    }

    /// <summary>
    /// Runs the exchange with a temporary read total timeout and this class's write delay, then
    /// restores the previous timeout. A NoResponseException or PortOperationException triggers one
    /// port restart and one more exchange; a second such failure propagates.
    /// </summary>
    protected override void CommunicateWithCrcConfirmation(byte[] initialFrame, uint readTotalTimeoutConstant, int minimalContentFrameLength)
    {
      bool noResponseRepaired = false;

      CommunicationTimeouts tout = SerialPort.Timeouts;
      // Saved so the finally block can put it back.
      uint prevReadTotalTimeoutConstant = tout.ReadTotalTimeoutConstant;

      tout.ReadTotalTimeoutConstant = readTotalTimeoutConstant;
      CommunicationDelays cdel = new CommunicationDelays
      {
        DelayMsBeforeSerialPortWrite = DelayMsBeforeSerialPortWrite
      };

      SerialPort.SetTimeouts(tout, cdel);
      SerialPort.SetPortProperties();

      while (true)
      {
        try
        {
          CommunicateWithCrcConfirmation(initialFrame, minimalContentFrameLength);
          break;
        }
        catch (NoResponseException)
        {
          if (noResponseRepaired)
          {
            throw;
          }

          SerialPort.RestartPort();
          noResponseRepaired = true;
          continue;
        }
        catch (PortOperationException)
        {
          if (noResponseRepaired)
          {
            throw;
          }

          SerialPort.RestartPort();
          noResponseRepaired = true;
          continue;
        }
        finally
        {
          // Runs after every pass, whether it breaks, throws or continues to the retry.
          tout.ReadTotalTimeoutConstant = prevReadTotalTimeoutConstant;
          SerialPort.SetTimeouts(tout, cdel);
          SerialPort.SetPortProperties();
        }
      }
    }

    /// <summary>
    /// Reads the device name under fixed short timeouts, then decodes it as ASCII from the
    /// validated reply.
    /// </summary>
    public override string ObtainDeviceName()
    {
      {
        // Each timeout field is copied so the original settings can be restored afterward.
        var currentTout = new CommunicationTimeouts
        {
          ReadIntervalTimeout = SerialPort.Timeouts.ReadIntervalTimeout,
          ReadTotalTimeoutConstant = SerialPort.Timeouts.ReadTotalTimeoutConstant,
          ReadTotalTimeoutMultiplier = SerialPort.Timeouts.ReadTotalTimeoutMultiplier,
          WriteTotalTimeoutConstant = SerialPort.Timeouts.WriteTotalTimeoutConstant,
          WriteTotalTimeoutMultiplier = SerialPort.Timeouts.WriteTotalTimeoutMultiplier
        };
        var newTout = new CommunicationTimeouts
        {
          ReadIntervalTimeout = 0,
          ReadTotalTimeoutConstant = 200,
          ReadTotalTimeoutMultiplier = 1,
          WriteTotalTimeoutConstant = 500,
          WriteTotalTimeoutMultiplier = 200
        };
        var cdel = new CommunicationDelays
        {
          DelayMsBeforeSerialPortWrite = DelayMsBeforeSerialPortWrite
        };

        SerialPort.SetTimeouts(newTout, cdel);
        SerialPort.SetPortProperties();

        // The saved timeouts are put back even if this throws.
        try
        {
          CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame(), ObtaintDeviceNameReceiveLength);
        }
        finally
        {
          SerialPort.SetTimeouts(currentTout, cdel);
          SerialPort.SetPortProperties();
        }
      }

      // The name starts at ObtaintDeviceNameIndexOfByteStart within the payload. Its length is
      // BytesRead minus FrameReceiveAdditionalsBytes minus 2. GetReceivedFrame runs its header
      // checks again here, after the timeouts have been restored.
      return System.Text.Encoding.ASCII.GetString(
        GetReceivedFrame,
        ObtaintDeviceNameIndexOfByteStart,
        SerialPort.BytesRead - FrameReceiveAdditionalsBytes - 2);
    }

    internal DateTime GetLastCalibrationTime()
    {
      return GetSetup().LastCalibration;
    }

    internal DateTime GetNextCalibrationTime()
    {
      return GetSetup().NextCalibration;
    }

    /// <summary>
    /// Reads the setup once and takes both dates from it, where the two getters above each read it
    /// separately.
    /// </summary>
    internal CalibrationDateContainer GetCalibrationTime()
    {
      var setup = GetSetup();
      return new CalibrationDateContainer(setup.LastCalibration, setup.NextCalibration);
    }

    /// <summary>
    /// Sends whole days since the base date below; the ushort cast drops fractions, so noon ten
    /// days after the base is 10.5 days and is sent as 10. Earlier dates are clamped to 0.
    /// </summary>
    internal void SetLastCalibrationTime(DateTime lastCalibrationTime)
    {
      var baseDate = new DateTime(2000, 1, 1);
      var days = (lastCalibrationTime - baseDate).TotalDays;
      days = days < 0 ? 0 : days;
      CommunicateWithCrcConfirmation(FrameBuilder.CreateSetLastCalibrationTimeFrame((ushort)days), FrameSimpleReceiveLength);
      CheckConfirmation();
    }

    /// <summary>
    /// Reads the setup block in chunks of at most 149 bytes and concatenates the payloads. For the
    /// 254-byte SetupContainerMPIMP1.Size this takes two requests: offset 0 for 149 bytes, then
    /// offset 149 for 105 bytes. After that dataLength is -44 and the loop ends. The container
    /// throws ArgumentOutOfRangeException unless the total is exactly 254 bytes.
    /// </summary>
    internal virtual SetupContainerBase GetSetup()
    {
      byte[] receivedFrame = null;

      int cellLength = 149;
      int dataLength = SetupContainerMPIMP1.Size;

      int cellNum = 0;
      while (dataLength > 0)
      {
        int length = Math.Min(dataLength, cellLength);
        dataLength = dataLength - cellLength;
        // A minimal content length of 0 accepts any CRC-valid reply, which the header check
        // already requires to carry at least one content byte.
        CommunicateWithCrcConfirmation(FrameBuilder.CreateGetSetupFrame((ushort)(cellNum * cellLength), (ushort)length), ReadTotalTimeoutConstant, 0);
        receivedFrame = receivedFrame == null ? FrameRootReceived : receivedFrame.Concat(FrameRootReceived).ToArray();
        cellNum ++;
      }

      return new SetupContainerMPIMP1(receivedFrame);
    }

    /// <summary>
    /// Requests 16 sections for each of 2 loops, 32 exchanges in loop-major order, and concatenates
    /// the payloads. The stream is then parsed as 32 triples of little-endian floats: the first 16
    /// go to HF and the next 16 to LF. At least 384 bytes are needed, or BinaryReader throws
    /// EndOfStreamException.
    /// </summary>
    internal IntMeasureResults GetIntResults()
    {
      var result = new IntMeasureResults();

      byte[] receivedAllFrames = null;
      const byte sectionsLength = 16;
      for (byte loop = 0; loop < 2; loop++)
      {
        for (byte section = 0; section < sectionsLength ; section++)
        {
          CommunicateWithCrcConfirmation(FrameBuilder.CreateGetIntResultsFrame(section, loop), ReadTotalTimeoutConstant, 0);

          if (receivedAllFrames == null)
          {
            receivedAllFrames = FrameRootReceived;
          }
          else
          {
            receivedAllFrames = receivedAllFrames.Concat(FrameRootReceived).ToArray();
          }
        }
      }

      var stream = new MemoryStream();
      var br = new BinaryReader(stream);
      var bw = new BinaryWriter(stream);
      bw.Write(receivedAllFrames);
      stream.Position = 0;

      for (int loop = 0; loop < sectionsLength; loop++)
      {
        var r1 = br.ReadSingle();
        var x1 = br.ReadSingle();
        var y1 = br.ReadSingle();
        result.HF.Add(new IntResult(r1, x1, y1));
      }

      for (int loop = 0; loop < sectionsLength; loop++)
      {
        var r2 = br.ReadSingle();
        var x2 = br.ReadSingle();
        var y2 = br.ReadSingle();
        result.LF.Add(new IntResult(r2, x2, y2));
      }

      return result;
    }

    /// <summary>
    /// Formats the chosen interface's 6 MAC bytes as uppercase hex pairs joined by hyphens; bytes
    /// 0x00, 0x1A, 0x2B, 0x3C, 0x4D, 0x5E give 00-1A-2B-3C-4D-5E. Bluetooth and any other value
    /// throw NotImplementedException after the setup has already been read.
    /// </summary>
    internal string GetAddressMac(MacAddressInterfaceEnum typeInterface)
    {
      var macAddress = string.Empty;
      byte[] hexAddress;
      var container = GetSetup() as SetupContainerMPIMP1;

      switch (typeInterface)
      {
        case MacAddressInterfaceEnum.LAN:
          hexAddress = container.MacAddressLAN;
          break;
        case MacAddressInterfaceEnum.USB:
          hexAddress = container.MacAddressUSB;
          break;
        case MacAddressInterfaceEnum.WiFi:
          hexAddress = container.MacAddressWIFI;
          break;
        case MacAddressInterfaceEnum.Bluetooth:
          throw new NotImplementedException();
        default:
          throw new NotImplementedException();
      }

      for (var i = 0; i < 6; i++)
      {
        macAddress += $"{hexAddress[i]:X2}";
        if (i < 5)
        {
          macAddress += "-";
        }
      }

      // Passed by ref, so CheckMacAddress may replace the string that is returned.
      FrameBuilder.CheckMacAddress(ref macAddress);

      return macAddress;
    }

    internal void SetAddressMac(MacAddressInterfaceEnum typeInterface, string macAddress)
    {
      CommunicateWithCrcConfirmation(FrameBuilder.CreateSetAddressMacFrame(typeInterface, macAddress), FrameSimpleReceiveLength);
      CheckConfirmation();
    }

    internal void ResetSetupSettings()
    {
      CommunicateWithCrcConfirmation(FrameBuilder.CreateResetSetupSettingsFrame(), FrameSimpleReceiveLength);
      CheckConfirmation();
    }

    internal void SetsSpdGenerator(object voltage)
    {
      // voltage must hold a boxed byte, since unboxing any other type, such as an int, throws
      // InvalidCastException before anything is sent. The reply must carry at least 1 content
      // byte.
      CommunicateWithCrcConfirmation(FrameBuilder.CreateSetSpdGeneratorFrame((byte)voltage), ReadTotalTimeoutConstant, GetFrameReceiveLength(1));
      CheckConfirmation();
    }
    /// <summary>
    /// Sends one request and reads only the first two payload bytes, adapter code then state, so
    /// the dictionary always holds a single entry. A payload shorter than 2 bytes makes ReadByte
    /// throw EndOfStreamException.
    /// </summary>
    internal Dictionary<AdapterCode, AdapterStates> GetAdapters ()
    {
      var resultDictionary = new Dictionary<AdapterCode, AdapterStates>();
      var stream = new MemoryStream();
      var br = new BinaryReader(stream);
      var bw = new BinaryWriter(stream);

      CommunicateWithCrcConfirmation(FrameBuilder.CreateGetAdaptersFrame(), 0);

      bw.Write(FrameRootReceived);
      stream.Position = 0;
      var adapter = (AdapterCode)br.ReadByte();
      var state = (AdapterStates)br.ReadByte();

      resultDictionary.Add(adapter, state);

      return resultDictionary;
    }
  }
}
