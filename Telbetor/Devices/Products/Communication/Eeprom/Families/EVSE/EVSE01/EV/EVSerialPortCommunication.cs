/*
 * Implements the EV device's serial protocol with a 64-byte little-endian memory and the serial
 * number at address 0. Each command stores its expected reply length in m_NumberOfBytesToRead. It
 * then sends a FrameBuilder frame through CommunicateWithCrcConfirmation with a per-command
 * timeout and decodes the reply from the port's input buffer. Floats are read with BinaryReader,
 * which is always little-endian, matching the LsbToMsb representation reported here.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;

using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Devices.Products.Major.EVSE.EVSE01.EV;
using Telbetor.Devices.Products.Properties;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE01.EV
{
  public class EVSerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder> where TFrameBuilder : EVFrameBuilder, new()
  {
    /// <summary>
    /// Holds the expected reply length of the latest command. Every command method overwrites it
    /// before sending, so the initial 512 is not used by the methods here.
    /// </summary>
    private int m_NumberOfBytesToRead = 512;

    public EVSerialPortCommunication()
    {
    }


    internal static readonly ushort s_EEPROMSize = 64;
    /// <summary>
    /// SaveMemory treats this reply byte as the device reporting busy.
    /// </summary>
    private static byte m_Busy = 24;

    public override ushort SerialNumberAddress
    {
      get { return 0; }
    }

    public override MemoryValueRepresentation MemoryValueRepresentation {
      get { return MemoryValueRepresentation.LsbToMsb; }
    }

    public override uint EepromSize
    {
      get { return s_EEPROMSize; }
    }


    protected override int CommunicationAttempts
    {
      get
      {
        return 0x2;
      }
    }

    /// <summary>
    /// Identification reply length passed to CommunicateWithCrcConfirmation; 0x1D is 29 bytes.
    /// </summary>
    protected override int ObtaintDeviceNameReceiveLength
    {
      get
      {
        return 0x1D;
      }
    }

    #region Device communication methods
    public override string ObtainDeviceName()
    {
      CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame(), 28000u, ObtaintDeviceNameReceiveLength);

      // Decodes ASCII starting at ObtaintDeviceNameIndexOfByteStart. The length is the bytes
      // actually read minus FrameReceiveAdditionalsBytes and two more, so it follows the real
      // reply rather than the fixed 29.
      return System.Text.Encoding.ASCII.GetString(GetReceivedFrame, this.ObtaintDeviceNameIndexOfByteStart, this.SerialPort.BytesRead - this.FrameReceiveAdditionalsBytes - 2);
    }

    public override Collection<CrcInfo> InitCrcInfo()
    {
      return new Collection<CrcInfo>();
    }

    #endregion

    /// <summary>
    /// Sends the same identification request and returns 29 raw bytes copied from input-buffer
    /// offset 7. The buffer must hold at least 36 bytes, or Array.Copy throws.
    /// </summary>
    internal byte[] ReadIdentificationData()
    {
      CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame(), 28000u, ObtaintDeviceNameReceiveLength);

      var l_Received = new Byte[ObtaintDeviceNameReceiveLength];
      ushort l_position = 7;

      Array.Copy(this.SerialPort.GetInputBuffer(), l_position, l_Received, 0, ObtaintDeviceNameReceiveLength);

      return l_Received;
    }

    /// <summary>
    /// Waits for a 3-byte reply with the longest timeout in this class, 120000. The first byte
    /// decides the outcome: 24 raises a busy error, and anything other than 0x06 raises a generic
    /// incorrect-answer error.
    /// </summary>
    internal void SaveMemory(Byte[] memory, byte address)
    {
      m_NumberOfBytesToRead = 3;
      CommunicateWithCrcConfirmation(this.FrameBuilder.CreateSaveMemoryFrame(memory, address), 120000u, m_NumberOfBytesToRead);

      if (SerialPort.InputBufferBytes[0] == m_Busy) {
        throw new AnswerIncorrectException(this.Device, Resources.E_DeviceIsBusy);
      }

      if (SerialPort.InputBufferBytes[0] != 0x06) {
        throw new AnswerIncorrectException(this.Device);
      }

    }

    internal PathResistanceResultConverter MeasurePathResistance(MeasurePathResistanceEnum relaysPosition)
    {
      // The raw buffer is handed whole to PathResistanceResultConverter, which decodes it for the
      // chosen path.
      m_NumberOfBytesToRead = 14;
      CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasurePathResistance(relaysPosition), 28000u, m_NumberOfBytesToRead);
      var resultFrame = SerialPort.GetInputBuffer();

      return new PathResistanceResultConverter(relaysPosition, resultFrame);
    }

    internal PathResistanceResultConverter MeasureAllPathsResistances()
    {
      // All paths come back in one 122-byte reply, against 14 bytes for a single path.
      m_NumberOfBytesToRead = 122;
      CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasurePathResistance(MeasurePathResistanceEnum.ALL_PATHS), 28000u, m_NumberOfBytesToRead);
      var resultFrame = SerialPort.GetInputBuffer();

      return new PathResistanceResultConverter(MeasurePathResistanceEnum.ALL_PATHS, resultFrame);
    }

    internal void MeasureCPLine(float frequencyHz, float dutyCyclePercent, out float outFrequency, out float outDutyCycle, out float vMax, out float vMin, out float vMaxUK, out float vMinUK)
    {
      // Of the 26 reply bytes, only the first 24 are decoded. They are read as six floats in the
      // order frequency, duty cycle, vMax, vMin, vMaxUK, vMinUK.
      m_NumberOfBytesToRead = 26;
      CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureCPLine(frequencyHz, dutyCyclePercent), 5000u, m_NumberOfBytesToRead);
      var MemoryStream = new MemoryStream();
      var BinaryReader = new BinaryReader(MemoryStream);
      var BinaryWriter = new BinaryWriter(MemoryStream);

      BinaryWriter.Write(this.SerialPort.GetInputBuffer(), 0, (6 * sizeof(float)));
      MemoryStream.Position = 0;
      outFrequency = BinaryReader.ReadSingle();
      outDutyCycle = BinaryReader.ReadSingle();
      vMax = BinaryReader.ReadSingle();
      vMin = BinaryReader.ReadSingle();
      vMaxUK = BinaryReader.ReadSingle();
      vMinUK = BinaryReader.ReadSingle();
    }

    internal void MeasurePPLine(out float resistance, out PPswitchPositionEnum switchPosition)
    {
      // Seven-byte reply whose first five bytes are decoded: a float resistance, then one byte
      // cast to PPswitchPositionEnum.
      m_NumberOfBytesToRead = 7;
      CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasurePPLine(), 3000u, m_NumberOfBytesToRead);
      var MemoryStream = new MemoryStream();
      var BinaryReader = new BinaryReader(MemoryStream);
      var BinaryWriter = new BinaryWriter(MemoryStream);
      BinaryWriter.Write(this.SerialPort.GetInputBuffer(), 0, (5));
      MemoryStream.Position = 0;
      resistance = BinaryReader.ReadSingle();
      switchPosition = (PPswitchPositionEnum)BinaryReader.ReadByte();
    }

    internal void MeasureEVSECurrentConsumption(MeasureEVSECurrentConsumption relaysPostion, out float current, out RelaysEnum returnedPosition)
    {
      // Same layout as the PP reply: a float current, then one byte cast to RelaysEnum for the
      // position the device reports.
      m_NumberOfBytesToRead = 7;
      CommunicateWithCrcConfirmation(FrameBuilder.CreateEVCurrentConsumption(relaysPostion), 5500u, m_NumberOfBytesToRead);
      var MemoryStream = new MemoryStream();
      var BinaryReader = new BinaryReader(MemoryStream);
      var BinaryWriter = new BinaryWriter(MemoryStream);
      BinaryWriter.Write(this.SerialPort.GetInputBuffer(), 0, (5));
      MemoryStream.Position = 0;
      current = BinaryReader.ReadSingle();
      returnedPosition = (RelaysEnum)BinaryReader.ReadByte();
    }

    internal void ConnectInputVoltage(ConnectInputFlagsEnum set)
    {
      m_NumberOfBytesToRead = 3;
      CommunicateWithCrcConfirmation(FrameBuilder.CreateConnectInputVoltage(set), 5000u, m_NumberOfBytesToRead);
    }

    internal float MeasureLineChangeResponseTime(LineChangeResponseEnum line, float timeDelay)
    {
      // The timeout grows with the requested delay: timeDelay 2500.5 gives 17500.5, which the uint
      // cast truncates to 17500.
      float timeout = 15000 + timeDelay;
      m_NumberOfBytesToRead = 6;
      CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureLineChangeResponseTime(line, timeDelay), (uint)timeout, m_NumberOfBytesToRead);
      var MemoryStream = new MemoryStream();
      var BinaryReader = new BinaryReader(MemoryStream);
      var BinaryWriter = new BinaryWriter(MemoryStream);

      BinaryWriter.Write(this.SerialPort.GetInputBuffer(), 0, sizeof(float));
      MemoryStream.Position = 0;
      return BinaryReader.ReadSingle();
    }

    internal void RunLoopCurrent(float current)
    {
      m_NumberOfBytesToRead = 3;
      CommunicateWithCrcConfirmation(FrameBuilder.CreateRunLoopCurrent(current), 5000u, m_NumberOfBytesToRead);
    }

    internal void MeasureRampEndCurrent(out float endCurrent)
    {
      // Waits up to 20000 for a 6-byte reply; only its first four bytes are decoded, as the end
      // current.
      m_NumberOfBytesToRead = 6;
      var waitTime = 20000;
      CommunicateWithCrcConfirmation(FrameBuilder.CreateRampCurrentEndValue(), (uint)waitTime, m_NumberOfBytesToRead);
      var MemoryStream = new MemoryStream();
      var BinaryReader = new BinaryReader(MemoryStream);
      var BinaryWriter = new BinaryWriter(MemoryStream);

      BinaryWriter.Write(this.SerialPort.GetInputBuffer(), 0, sizeof(float));
      MemoryStream.Position = 0;
      endCurrent = BinaryReader.ReadSingle();
    }

    internal void MeasureRelaysHysteresis(RelaysEnum relaysPosition, out float downDropOut, out float downPickUp, out float upPickUp, out float upDropOut)
    {
      // 19-byte reply. The first byte is read and discarded, then four floats follow: down
      // drop-out, down pick-up, up pick-up and up drop-out, 17 bytes decoded in all.
      m_NumberOfBytesToRead = 19;
      var timeout = 90000;
      CommunicateWithCrcConfirmation(FrameBuilder.CreateRelayHisteresis(relaysPosition), (uint)timeout, m_NumberOfBytesToRead);
      var MemoryStream = new MemoryStream();
      var BinaryReader = new BinaryReader(MemoryStream);
      var BinaryWriter = new BinaryWriter(MemoryStream);

      BinaryWriter.Write(this.SerialPort.GetInputBuffer(), 0, (4 * sizeof(float)) + 1);
      MemoryStream.Position = 0;
      BinaryReader.ReadByte();
      downDropOut = BinaryReader.ReadSingle();
      downPickUp = BinaryReader.ReadSingle();
      upPickUp = BinaryReader.ReadSingle();
      upDropOut = BinaryReader.ReadSingle();
    }

    internal void MeasureCodingResistor(out float resistance)
    {
      // Six-byte reply of which only the first four bytes, one float, are decoded.
      m_NumberOfBytesToRead = 6;

      CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasCodingResistion(), 28000u, m_NumberOfBytesToRead);
      var MemoryStream = new MemoryStream();
      var BinaryReader = new BinaryReader(MemoryStream);
      var BinaryWriter = new BinaryWriter(MemoryStream);

      BinaryWriter.Write(this.SerialPort.GetInputBuffer(), 0, (1 * sizeof(float)));
      MemoryStream.Position = 0;
      resistance = BinaryReader.ReadSingle();
    }
  }
}
