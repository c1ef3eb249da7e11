/*
 * Drives an EV-side tester over a serial link and keeps a 64-byte image of its memory. After the
 * port is configured, TestOpenedController requests the identification string, checks it against
 * the configured device name and stores it in M_DeviceNameCopy, which
 * ObtainDeviceDiscoveryParameters later parses. Fields are cut from that string at fixed offsets:
 * name 0–6, prefix 7–8, serial 9–12, software 13–14, PCB week and year 15–18, calibration date
 * 19–26. ReadMemoryPartial and the Set methods write those fields into the image, and SaveMemory
 * sends its first 52 bytes to the device. The Measure and Run methods forward directly to the
 * serial communication object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;


using Telbetor.Devices.Access;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;

using CommonEnums = Telbetor.Devices.Products.Major.EVSE.EVSE01.CommonEnums;

using Telbetor.Devices.Products.Major.EVSE.EVSE01;
using Telbetor.Devices.Products.Major.EVSE.EVSE01.EV;

using Telbetor.Devices.Properties;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE01.EV
{
  /// <summary>
  /// Both type arguments need public parameterless constructors, and the port communication type
  /// must derive from EVSerialPortCommunication, which reports a 64-byte memory and serial number
  /// address 0.
  /// </summary>
  public abstract class EVSerialController<TSerialPortCommunication, TFrameBuilder> : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
    where TSerialPortCommunication : EVSerialPortCommunication<TFrameBuilder>, new()
    where TFrameBuilder : EVFrameBuilder, new()
  {

    private Dictionary<string, ushort> m_DeviceParameterMemoryLocation;
    /// <summary>
    /// Working image of device memory. Every MemoryStream below wraps this array, so writes land
    /// directly in it. A stream built this way cannot grow, so writing past byte 63 throws
    /// NotSupportedException.
    /// </summary>
    private Byte[] m_MemoryValues = new Byte[64];

    /// <summary>
    /// Device name received from the controller after connection
    /// </summary>
    public string M_DeviceNameCopy { get; private set; }

    public override string CoeffABattery {
      get { throw new NotImplementedException(); }
    }

    public override string CoeffBBattery {
      get { throw new NotImplementedException(); }
    }


    /// <summary>
    /// SerialCommunication is read during construction, so it must already return an instance here.
    /// </summary>
    protected EVSerialController()
    {
      EepromMap = new EepromMap(SerialCommunication.EepromSize);
      m_DeviceParameterMemoryLocation = new Dictionary<string, ushort>();
    }

    /// <summary>
    /// Returns false only when the current port settings cannot be imported. If the new settings
    /// cannot be applied, InvalidPortSettingsException is thrown instead of returning false.
    /// </summary>
    public override bool ConfigureSerialPortInitialParameters()
    {

      if (!SerialPort.ImportPortProperties())
        return false;

      IO.SerialCommunication.DeviceControlBlock l_DeviceControlBlock = SerialPort.DeviceControlBlock;
      IO.SerialCommunication.CommunicationTimeouts l_CommunicationTimeouts = SerialPort.Timeouts;
      IO.SerialCommunication.CommunicationDelays l_CommunicationDelays = SerialPort.Delays;

      // Sets 19200 baud, even parity, 8 data bits and one stop bit, with DTR on, RTS off and no
      // hardware or software flow control.
      l_DeviceControlBlock.BaudRate = IO.SerialCommunication.Advanced.Baudrate.Bauds19200;
      l_DeviceControlBlock.Parity = IO.SerialCommunication.Advanced.Parity.Even;
      l_DeviceControlBlock.StopBits = IO.SerialCommunication.Advanced.StopBits.OneStopBit;
      l_DeviceControlBlock.ByteSize = 8;
      l_DeviceControlBlock.EofCharacter = 200;
      l_DeviceControlBlock.DtrControl = IO.SerialCommunication.Advanced.DtrControl.Enable;
      l_DeviceControlBlock.RtsControl = IO.SerialCommunication.Advanced.RtsControl.Disable;
      l_DeviceControlBlock.OutXCtsFlow = false;
      l_DeviceControlBlock.OutXDsrFlow = false;
      l_DeviceControlBlock.InX = false;
      l_DeviceControlBlock.OutX = false;

      // Under the usual serial timeout rules, a read may take 28000 ms plus 50 ms per requested
      // byte, with at most 20 ms between bytes. A write may take 400 ms plus 400 ms per byte.
      l_CommunicationTimeouts.ReadIntervalTimeout = 20u;
      l_CommunicationTimeouts.ReadTotalTimeoutConstant = 28000u;
      l_CommunicationTimeouts.ReadTotalTimeoutMultiplier = 50u;
      l_CommunicationTimeouts.WriteTotalTimeoutConstant = 400u;
      l_CommunicationTimeouts.WriteTotalTimeoutMultiplier = 400u;

      SerialPort.SetDeviceControlBlock(l_DeviceControlBlock);
      SerialPort.SetTimeouts(l_CommunicationTimeouts, l_CommunicationDelays);

      SerialPort.Purge(true, true, true, true);

      if (!SerialPort.SetPortProperties())
        throw new IO.SerialCommunication.InvalidPortSettingsException();

      return true;
    }


    /// <summary>
    /// Succeeds only when the reply is non-empty and, with hyphens removed from both sides,
    /// contains the configured device name. Otherwise the result object is returned as constructed.
    /// </summary>
    public override ControllerTestResult TestOpenedController()
    {
      var l_ReturnValue = new ControllerTestResult();
      try {

        string l_DeviceName = ((Device)Device).Name;
        l_DeviceName = l_DeviceName.Replace("-", string.Empty);

        var l_Response = SerialCommunication.ObtainDeviceName();
        // The reply is stored before the name check, so ObtainDeviceDiscoveryParameters can still
        // see a reply that did not match.
        M_DeviceNameCopy = l_Response;
        if (l_Response.Length > 0 && l_Response.Replace("-", string.Empty).Contains(l_DeviceName)) {

          // With one argument, this call binds to the DateTime overload, not the one with the
          // optional format. An unparsable date comes back as DateTime.MinValue and is shown as
          // 01-01-0001.
          string l_CalibrationDate = GetCalibrationDate(l_Response).ToString("dd-MM-yyyy");
          string l_SerialNumber = GetFullSerialNumber(l_Response);
          string l_PCBAVersion = GetPCBVersion(l_Response);
          string l_SoftwareNumber = GetSoftwareVersion(l_Response);
          string l_TestResult = Resources.M_ConnectionSetWith + Environment.NewLine + l_DeviceName + " " + l_SerialNumber +
                                    " " + Resources.M_SoftVersion + l_SoftwareNumber +
                                    " " + Resources.M_PCBVersion + l_PCBAVersion +
                                    " " + Resources.M_CalibrationDate + l_CalibrationDate;

          l_ReturnValue.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.M_ConnectionSetWith, l_TestResult);
          l_ReturnValue.TestResult = true;
        }

      } catch (Exception e) {
        // Any exception becomes a failed result carrying the exception message. This includes a
        // reply too short for the fixed offsets, which makes Substring throw
        // ArgumentOutOfRangeException.
        l_ReturnValue.TestMessage = e.Message;
        l_ReturnValue.TestResult = false;
      }

      return l_ReturnValue;
    }

    /// <summary>
    /// Parses the string saved by TestOpenedController instead of asking the device again. If
    /// nothing was saved, the resulting NullReferenceException is reported as a failed result.
    /// </summary>
    public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
      var l_ReturnValue = new DeviceDiscoveryResult();
      try {

        string l_DeviceIdentification = M_DeviceNameCopy;

        l_ReturnValue.DeviceName = GetDeviceName(l_DeviceIdentification);
        l_ReturnValue.SerialNumber = GetFullSerialNumber(l_DeviceIdentification);
        l_ReturnValue.OperationResult = true;
        l_ReturnValue.SoftwareVersion = GetSoftwareVersion(l_DeviceIdentification);
        M_DeviceNameCopy = l_DeviceIdentification;
      } catch (Exception e) {
        l_ReturnValue.OperationResult = false;
        l_ReturnValue.ErrorMessage = e.Message;
      }

      return l_ReturnValue;
    }


    /// <summary>
    /// Requires exactly six characters: a two-character prefix and a number that fits a ushort. For
    /// "AB1234", 'A' and 'B' go to the first two bytes from SerialNumberAddress, since
    /// BinaryWriter's default UTF-8 writes one byte per ASCII character. 1234 (0x04D2) then follows
    /// little-endian as D2 04. Only the image changes; SaveMemory sends it to the device.
    /// </summary>
    public override void SetSerialNumber(string serialNumber)
    {
      if (serialNumber.Length != 6) {
        throw new ArgumentOutOfRangeException();
      }

      var l_MemoryStream = new MemoryStream(m_MemoryValues);
      var l_BinaryWriter = new BinaryWriter(l_MemoryStream);
      l_MemoryStream.Position = SerialCommunication.SerialNumberAddress;
      l_BinaryWriter.Write(serialNumber[0]);
      l_BinaryWriter.Write(serialNumber[1]);

      // Convert.ToUInt16 throws FormatException on non-digits; the value takes bytes 2 and 3, as
      // ReadMemoryPartial writes it.
      l_BinaryWriter.Write(Convert.ToUInt16(serialNumber.Remove(0, 2)));
    }

    /// <summary>
    /// Byte 6 holds the software version, as in ReadMemoryPartial. Convert.ToByte throws
    /// OverflowException for numbers above 255.
    /// </summary>
    public void SetSoftwareVersion(ushort number)
    {
      var l_MemoryStream = new MemoryStream(m_MemoryValues);
      var l_BinaryWriter = new BinaryWriter(l_MemoryStream);
      l_MemoryStream.Position = 6;
      l_BinaryWriter.Write(Convert.ToByte(number));
    }

    /// <summary>
    /// Both values must be in the range 0–255, or Convert.ToByte throws OverflowException.
    /// </summary>
    public void SetPCBVersion(ushort week, ushort year)
    {
      var l_MemoryStream = new MemoryStream(m_MemoryValues);
      var l_BinaryWriter = new BinaryWriter(l_MemoryStream);
      // Week goes to address 4 and year to 5, the order ReadMemoryPartial writes.
      l_MemoryStream.Position = 4;

      l_BinaryWriter.Write(Convert.ToByte(week));
      l_BinaryWriter.Write(Convert.ToByte(year));
    }

    public override double GetSupplyVoltageBit()
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Rebuilds bytes 0–6 from an identification reply, then writes the calibration date, and
    /// returns a copy so callers cannot alter the image. For serial "1234", PCB "0521" and software
    /// "07", bytes 2–6 become D2 04 05 15 07. A non-numeric serial throws InvalidCastException.
    /// Non-numeric PCB or software fields make Byte.Parse throw FormatException.
    /// </summary>
    public byte[] ReadMemoryPartial(string deviceVisitResponse)
    {

      var l_MemoryStream = new MemoryStream(m_MemoryValues);
      var l_BinaryReader = new BinaryReader(l_MemoryStream);
      var l_BinaryWriter = new BinaryWriter(l_MemoryStream);
      l_MemoryStream.Position = 0;

      string l_Prefix = GetDevicePrefix(deviceVisitResponse);
      l_BinaryWriter.Write(l_Prefix.ToCharArray(), 0, 2);

      ushort l_SerialNumber;
      if (!ushort.TryParse(GetSerialNumber(deviceVisitResponse), out l_SerialNumber)) {
        throw new InvalidCastException();
      }

      l_BinaryWriter.Write(l_SerialNumber);


      var l_SoftwareVersion = Byte.Parse(GetSoftwareVersion(deviceVisitResponse));
      var l_PCBVersionYear = GetPCBVersion(deviceVisitResponse);
      var l_PCBVersionWeek = Byte.Parse(l_PCBVersionYear.Substring(0, 2));
      var l_PCBVersionYearShort = Byte.Parse(l_PCBVersionYear.Substring(2, 2));


      l_BinaryWriter.Write(l_PCBVersionWeek);
      l_BinaryWriter.Write(l_PCBVersionYearShort);
      l_BinaryWriter.Write(l_SoftwareVersion);
      var l_CalDate = GetCalibrationDate(deviceVisitResponse);

      // The date is written at the address GetMemoryLocation gives for CALIBRATION_DATE, after the
      // fixed fields.
      SetCalibrationDate(l_CalDate);

      return (byte[])m_MemoryValues.Clone();
    }

    /// <summary>
    /// Reads four bytes as a little-endian float at the address GetMemoryLocation gives for the
    /// name. An address above 60 leaves fewer than four bytes, and ReadSingle then throws
    /// EndOfStreamException.
    /// </summary>
    public float GetFromInternalMemory(string parameterName)
    {
      var startAddress = GetMemoryLocation(parameterName);
      var l_MemoryStream = new MemoryStream(m_MemoryValues);
      var l_BinaryReader = new BinaryReader(l_MemoryStream);
      l_MemoryStream.Position = startAddress;

      return l_BinaryReader.ReadSingle();
    }

    public void SetIntoInternalMemory(string parameterName, float paramaterValue)
    {
      ushort startAddress = GetMemoryLocation(parameterName);
      var l_MemoryStream = new MemoryStream(m_MemoryValues);
      var l_BinaryWriter = new BinaryWriter(l_MemoryStream);
      l_MemoryStream.Position = startAddress;

      l_BinaryWriter.Write(paramaterValue);
    }

    /// <summary>
    /// Writes one byte directly. An address of 64 or more throws IndexOutOfRangeException.
    /// </summary>
    public void SetIntoInternalMemory(ushort address, byte value)
    {
      m_MemoryValues[address] = value;
    }

    /// <summary>
    /// Sends bytes 0–51 of the image to device address 0; bytes 52–63 are not sent. The image
    /// should first be filled by ReadMemoryPartial and the Set methods.
    /// </summary>
    public void SaveMemory()
    {
      var address = (byte)0;
      ushort count = 52;
      byte[] Data = new byte[count];

      Array.Copy(m_MemoryValues, address, Data, 0, count);

      var receivedBytes = System.Text.Encoding.ASCII.GetString(Data, 0, Data.Length);
      SerialCommunication.SaveMemory(Data, address);
    }

    /// <summary>
    /// This method and the ones that follow forward to SerialCommunication unchanged. Reply
    /// lengths, timeouts and decoding are handled there.
    /// </summary>
    public PathResistanceResultConverter MeasurePathResistance(MeasurePathResistanceEnum relaysPosition)
    {
      return SerialCommunication.MeasurePathResistance(relaysPosition);
    }

    public PathResistanceResultConverter MeasureAllPathsResistances()
    {
      return SerialCommunication.MeasureAllPathsResistances();
    }

    public void MeasureCPLine(float frequency, float dutyCycle, out float outFrequency, out float outDutyCycle, out float vMax, out float vMin, out float vMaxUK, out float vMinUK)
    {
      SerialCommunication.MeasureCPLine(frequency, dutyCycle, out outFrequency, out outDutyCycle, out vMax, out vMin, out vMaxUK, out vMinUK);
    }

    public void MeasurePPLine(out float resistance, out PPswitchPositionEnum switchPosition)
    {
      SerialCommunication.MeasurePPLine(out resistance, out switchPosition);
    }

    public void MeasureEVSECurrentConsumption(MeasureEVSECurrentConsumption relaysPostion, out float current, out RelaysEnum returnedPosition)
    {
      SerialCommunication.MeasureEVSECurrentConsumption(relaysPostion, out current, out returnedPosition);
    }

    public void ConnectInputVoltage(ConnectInputFlagsEnum set)
    {
      SerialCommunication.ConnectInputVoltage(set);
    }

    public float MeasureLineChangeResponseTime(LineChangeResponseEnum line, float timeDelay)
    {
      return SerialCommunication.MeasureLineChangeResponseTime(line, timeDelay);
    }

    public void RunLoopCurrent(float current)
    {
      SerialCommunication.RunLoopCurrent(current);
    }

    public void MeasureRampEndCurrent(out float endCurrent)
    {
      SerialCommunication.MeasureRampEndCurrent(out endCurrent);
    }

    public void MeasureRelaysHysteresis(RelaysEnum relaysPosition, out float downDropOut, out float downPickUp, out float upPickUp, out float upDropOut)
    {
      SerialCommunication.MeasureRelaysHysteresis(relaysPosition, out downDropOut, out downPickUp, out upPickUp, out upDropOut);
    }

    public void MeasureCodingResistor(out float resistance)
    {
      SerialCommunication.MeasureCodingResistor(out resistance);
    }

    /// <summary>
    /// Takes the eight characters at offsets 19–26 as ddMMyyyy, so "05032021" gives 5 March 2021.
    /// An unparsable value yields DateTime.MinValue. A reply shorter than 27 characters makes
    /// Substring throw.
    /// </summary>
    public DateTime GetCalibrationDate(string deviceIdenticationResponse)
    {
      string l_MemoryDate = deviceIdenticationResponse.Substring(19, 8);
      DateTime l_ResultVisitResponeCalDate;
      if (!DateTime.TryParseExact(l_MemoryDate, "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out l_ResultVisitResponeCalDate))
        l_ResultVisitResponeCalDate = new DateTime();

      return l_ResultVisitResponeCalDate;
    }

    /// <summary>
    /// Stores one byte per digit, holding the digit's value rather than its character code. For
    /// example, 5 March 2021 becomes 0,5,0,3,2,0,2,1. A character that is not a digit would be
    /// stored as 0, because TryParse leaves digit at 0.
    /// </summary>
    public void SetCalibrationDate(DateTime calDate)
    {

      ushort startAddress = GetMemoryLocation(CommonEnums.CommonCoefficientsNamesEnum.CALIBRATION_DATE.ToString());
      var l_MemoryStream = new MemoryStream(m_MemoryValues);
      var l_BinaryWriter = new BinaryWriter(l_MemoryStream);
      l_MemoryStream.Position = startAddress;

      string date = calDate.ToString("ddMMyyyy");

      foreach (var item in date) {
        ushort digit = 0;
        ushort.TryParse(item.ToString(), out digit);
        l_BinaryWriter.Write((byte)digit);
      }


    }

    /// <summary>
    /// Reverses SetCalibrationDate by appending each byte's decimal text, so 0,5,0,3,2,0,2,1
    /// rebuilds "05032021". Any byte above 9 adds extra characters, the parse fails, and
    /// DateTime.MinValue is returned.
    /// </summary>
    public DateTime GetCalibrationDate()
    {
      ushort startAddress = GetMemoryLocation(CommonEnums.CommonCoefficientsNamesEnum.CALIBRATION_DATE.ToString());
      var l_MemoryStream = new MemoryStream(m_MemoryValues);
      var l_BinaryReader = new BinaryReader(l_MemoryStream);
      l_MemoryStream.Position = startAddress;
      string date = String.Empty;

      foreach (var item in Enumerable.Range(0, 8)) {
        date += l_BinaryReader.ReadByte();
      }

      DateTime l_ResultVisitResponeCalDate;
      if (!DateTime.TryParseExact(date, "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out l_ResultVisitResponeCalDate))
        l_ResultVisitResponeCalDate = new DateTime();

      return l_ResultVisitResponeCalDate;
    }

    /// <summary>
    /// Chosen only when a format is passed explicitly; a call with one argument binds to the
    /// DateTime overload.
    /// </summary>
    public string GetCalibrationDate(string deviceIdenticationResponse, string format = "dd-MM-yyyy")
    {
      return GetCalibrationDate(deviceIdenticationResponse).ToString(format);
    }

    /// <summary>
    /// Returns the device name part of the identification response
    /// </summary>
    public string GetDeviceName(string deviceIdenticationResponse)
    {
      return deviceIdenticationResponse.Substring(0, 7);
    }

    /// <summary>
    /// Characters 7–8, the same prefix that GetFullSerialNumber returns at its start.
    /// </summary>
    public string GetDevicePrefix(string deviceIdenticationResponse)
    {
      return deviceIdenticationResponse.Substring(7, 2);
    }

    /// <summary>
    /// Two characters at offsets 13–14; ReadMemoryPartial parses them as a byte.
    /// </summary>
    public string GetSoftwareVersion(string deviceIdenticationResponse)
    {
      return deviceIdenticationResponse.Substring(13, 2);
    }

    /// <summary>
    /// Four characters at offsets 15–18, week first and then a two-digit year, so "0521" is week 5
    /// of year 21.
    /// </summary>
    public string GetPCBVersion(string deviceIdenticationResponse)
    {
      return deviceIdenticationResponse.Substring(15, 4);
    }

    /// <summary>
    /// Returns prefix code included in serial number. Example: SN AB XXXX, where AB are prefix code and XXXX serial number.
    /// </summary>
    public string GetFullSerialNumber(string deviceIdenticationResponse)
    {
      return deviceIdenticationResponse.Substring(7, 6);
    }

    /// <summary>
    /// Digits 9–12 only, without the prefix; ReadMemoryPartial parses them as a ushort.
    /// </summary>
    public string GetSerialNumber(string deviceIdenticationResponse)
    {
      return deviceIdenticationResponse.Substring(9, 4);
    }
  }
}
