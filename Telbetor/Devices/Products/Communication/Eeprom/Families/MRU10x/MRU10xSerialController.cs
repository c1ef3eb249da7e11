using Telbetor.Devices.Communication.Eeprom;
using Telbetor.Devices.Eeprom;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Security;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU10x
{
	/// <summary>
	/// Represents an object responsible for supporting MRU-10x equipment meant for checking countings of energy meters
	/// </summary>
	/// <typeparam name="TSerialPortCommunication">A serial port communication object type</typeparam>
	/// <typeparam name="TFrameBuilder">An object type which will be used to create and interpret RS232 transmission frames</typeparam>
	[DefaultProperty("SerialPort")]
	public abstract class MRU10xSerialController<
		TSerialPortCommunication, TFrameBuilder> :
		EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
		where TSerialPortCommunication : MRU10xSerialPortCommunication<TFrameBuilder>, new()
		where TFrameBuilder : MRU10xFrameBuilder, new()
	{
		#region Properties
		/// <summary>
		/// Gets coefficient A of battery
		/// </summary>
		public override string CoeffABattery
		{
			get
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Gets coefficient B of battery
		/// </summary>
		public override string CoeffBBattery
		{
			get
			{
				throw new NotImplementedException();
			}
		}
		#endregion

		#region Methods		
		/// <summary>
		/// Gets supply meter voltage bit
		/// </summary>
		/// <returns>Returns the value of supply meter voltage bit</returns>
		public override double GetSupplyVoltageBit()
		{
			throw new NotImplementedException();
		}


		/// <summary>
		/// Sets the initial communication port parameters
		/// </summary>
		/// <returns>Returns false when the port properties could not be imported</returns>
		public override bool ConfigureSerialPortInitialParameters()
		{
			//We are importing parameters from the DCB Structure
			//Then we inverse Fabric Device Port Settings to DCB Structure changes
			//At the end we spply DCB structure changes to this COM(Serial) Port
			//We must also take petin the fact that some data is must be defined 
			//In the SerialPortParameters
			if (!SerialPort.ImportPortProperties())
			{
				return false;
			}
			DeviceControlBlock mcbPortDcb = SerialPort.DeviceControlBlock;
			CommunicationTimeouts portTimeouts = SerialPort.Timeouts;
			// The line runs at 2400 baud, 8 data bits, even parity, two stop bits, with no
			// hardware or XON/XOFF flow control.
			mcbPortDcb.BaudRate = Baudrate.Bauds2400;
			mcbPortDcb.Parity = Parity.EvenParity;
			mcbPortDcb.StopBits = StopBits.TwoStopBits;
			mcbPortDcb.ByteSize = 8;
			mcbPortDcb.EofCharacter = 0XC8;
			mcbPortDcb.RtsControl = RtsControl.Disabled;
			mcbPortDcb.DtrControl = DtrControl.Enabled;
			mcbPortDcb.OutXCtsFlow = false;
			mcbPortDcb.OutXDsrFlow = false;
			mcbPortDcb.InX = false;
			mcbPortDcb.OutX = false;
			// A read fails if 150 ms pass between bytes, or after 6000 ms plus 60 ms per requested
			// byte.
			portTimeouts.ReadIntervalTimeout = 150;
			portTimeouts.ReadTotalTimeoutConstant = 6000;
			portTimeouts.ReadTotalTimeoutMultiplier = 60;
			portTimeouts.WriteTotalTimeoutConstant = 2000;
			portTimeouts.WriteTotalTimeoutMultiplier = 100;
			SerialPort.SetDeviceControlBlock(mcbPortDcb);
			SerialPort.SetTimeouts(portTimeouts, SerialPort.Delays);
			// Clears the port's pending transmit and receive data before the new settings are
			// applied.
			SerialPort.Purge(true, true, true, true);
			// A failure to import the settings returns false, but a failure to apply them throws.
			if (!SerialPort.SetPortProperties())
			{
				throw new InvalidPortSettingsException();
			}
			return true;
		}
		/// <summary>
		/// Reads the device serial number
		/// </summary>
		/// <returns>Returns the device serial number</returns>
		public override string ObtainSerialNumber()
		{
			ushort numberFsr = 0;
			try
			{
				MeterType meterType = GetMeterType();
				// A short pause after reading the type, before the next request to the device.
				Thread.Sleep(10);
				// An unknown type leaves the number at 0, so "0" is returned rather than an empty
				// string.
				if (meterType != MeterType.NOTDEFINE)
				{
					if (meterType == MeterType.MRU105 || meterType == MeterType.MRU106)
					{
						// MRU105 and MRU106 keep the number as a 16-bit word.
						numberFsr = base.ReadUInt16(SerialCommunication.SerialNumberAddress);
					}
					else
					{
						// Other types keep it in the low 24 bits with a 120000 offset; e.g.
						// 0x01D4C5 = 120005 gives 5. The result is truncated to 16 bits, so values
						// above 65535 wrap.
						numberFsr = (ushort)((base.ReadUInt32(SerialCommunication.SerialNumberAddress) & 0x00FFFFFF) - 120000);
					}
				}
			}
			catch (Exception)
			{
				// Any communication or parse failure is reported as an empty string instead of an
				// exception.
				return String.Empty;
			}
			return numberFsr.ToString();
		}
		/// <summary>
		/// Sets the new serial number
		/// </summary>
		/// <param name="serialNumber">A new serial number</param>
		public override void SetSerialNumber(string serialNumber)
		{	
			ushort numberFsr;
			uint number;
			byte[] buf = new byte[3];

			MeterType meterType = GetMeterType();
			Thread.Sleep(10);
			if (MeterType.NOTDEFINE == meterType)
			{
				throw new ArgumentOutOfRangeException(Enum.GetName(typeof(MeterType), meterType));
			}
			if (MeterType.MRU105 == meterType || MeterType.MRU106 == meterType)
			{
				if (ushort.TryParse(serialNumber, out numberFsr))
				{
					WriteUInt16(SerialCommunication.SerialNumberAddress, numberFsr);
				}
				else
				{
					throw new ArgumentOutOfRangeException(serialNumber);
				}
			}
			else
			{
				// The "12" prefix matches the 120000 offset removed when reading, for numbers with
				// four digits; e.g. "0005" becomes 120005.
				serialNumber = "12" + serialNumber;
				// A failed parse leaves number at 0, and three zero bytes are written.
				uint.TryParse(serialNumber, out number);
				MemoryStream ms = new MemoryStream();
				BinaryWriter bw = new BinaryWriter(ms);
				BinaryReader br = new BinaryReader(ms);
				bw.Write(number);
				ms.Position = 0;
				// BinaryWriter writes little-endian, so these are the low 24 bits, matching the
				// 0x00FFFFFF mask used when reading.
				buf = br.ReadBytes(3);
				WriteEeprom(SerialCommunication.SerialNumberAddress, buf);
			}
		}
		/// <summary>
		/// Update a CRC field in the memory image of device EEPROM
		/// </summary>
		/// <param name="listCrc">Listed information of new CRC values at respective addresses</param>
		public override void UpdateCrc(out List<Tuple<CrcInfo, ushort>> listCrc)
		{
			listCrc = new List<Tuple<CrcInfo, ushort>>();
			foreach (CrcInfo info in CrcInfo)
			{
				// Every checksummed range is read first so the memory image is up to date before
				// any checksum is computed.
				ReadEeprom(info.StartAddress, (ushort)(info.EndAddress - info.StartAddress + 1));
			}
			foreach (CrcInfo info in CrcInfo)
			{
				ushort crc = StandardCrcHelper.ComputeCrc((byte[])EepromMap, info.StartAddress, (int)(ushort)(info.EndAddress - info.StartAddress + 1));
				// Each checksum is written to the device as soon as it is computed, and the pair
				// is then recorded for the caller.
				WriteUInt16(info.Address, crc);
				listCrc.Add(new Tuple<CrcInfo, ushort>(info, crc));
			}
		}

		/// <summary>
		/// Method tells MRU-10* measure the value of the voltage
		/// </summary>
		/// <param name="control">Parameter UCALOP specifying the content of the control word</param>
		public void SetMeasureUI(byte control)
		{
			SerialCommunication.SetMeasureUI(control);
		}
		/// <summary>
		/// Method tells MRU-10* measure the value of the voltage
		/// </summary>
		/// <returns>Returns the result of measured values</returns>
		public ResultMeasurementUI GetMeasureUI()
		{
			return SerialCommunication.GetMeasureUI();
		}
		/// <summary>
		/// Method tells MRU-10* measure the value of the voltage
		/// </summary>
		/// <param name="control">Parameter UCALOP specifying the content of the control word</param>
		/// <returns>Returns the result of measured values</returns>
		public ResultMeasurementUI MeasureUI(byte control)
		{
			return SerialCommunication.MeasureUI(control);
		}
		/// <summary>
		/// Method tells MRU-10* measure the value of AC voltage 50/60Hz
		/// </summary>
		/// <param name="control">Parameter UAC specifying which branch to measure</param>
		/// <returns>Returns the result of measured values</returns>
		public int MeasureUac(byte control)
		{
			return SerialCommunication.MeasureUac(control);
		}
		/// <summary>
		/// Method tells MRU-10* read the digital value from the convertor
		/// </summary>
		/// <param name="measureChannel">The parameter describes the measurements channel</param>
		/// <returns>Returns the readed value</returns>
		public int ReadFromConverterToDigitalValue(byte measureChannel)
		{
			return SerialCommunication.ReadDigitalValue(measureChannel);
		}
		/// <summary>
		/// Method tells MRU-10* set the processors port line value
		/// </summary>
		/// <param name="port">Processor port which has to manage the "line" port line</param>
		/// <param name="line">Number of port line</param>
		/// <param name="active">Line state</param>
		public void SetProcessorPortLine(ProcessorPorts port, byte line, bool active)
		{
			SerialCommunication.SetProcessorPortLine(port, line, active);
		}
		/// <summary>
		/// Method tells MRU-10* set the processors port line with according to the certain signal
		/// </summary>
		/// <param name="signal">The certain service signal</param>
		/// <param name="active">Signal state</param>
		public void SetProcessorSignal(ServiceSignals signal, bool active)
		{
			// Signals not listed in the switch fall through to port XE0, line 0.
			ProcessorPorts port = ProcessorPorts.XE0;
			byte line = 0;
			switch (signal)
			{
				case ServiceSignals.Opto128_1: port = ProcessorPorts.XE0; line = 0; break;
				case ServiceSignals.Opto128_2: port = ProcessorPorts.XE0; line = 1; break;
				case ServiceSignals.AutoOff: port = ProcessorPorts.XE0; line = 2; break;
				case ServiceSignals.Rozladowanie: port = ProcessorPorts.XE0; line = 3; break;
				case ServiceSignals.Przekaznik3P4P: port = ProcessorPorts.XE0; line = 5; break;
				case ServiceSignals.PrzekaznikRe: port = ProcessorPorts.XE0; line = 6; break;
				case ServiceSignals.NIE_E: port = ProcessorPorts.XE0; line = 7; break;
				case ServiceSignals.U128Hz: port = ProcessorPorts.XE1; line = 0; break;
				case ServiceSignals.UCalkowaniaA: port = ProcessorPorts.XE1; line = 1; break;
				case ServiceSignals.UCalkowaniaB: port = ProcessorPorts.XE1; line = 2; break;
				case ServiceSignals.UCalkowaniaC: port = ProcessorPorts.XE1; line = 3; break;
				case ServiceSignals.I128Hz: port = ProcessorPorts.XE1; line = 4; break;
				case ServiceSignals.Flyback: port = ProcessorPorts.XE1; line = 5; break;
				case ServiceSignals.PCegi: port = ProcessorPorts.XE1; line = 6; break;
				case ServiceSignals.PrzekaznikRS: port = ProcessorPorts.XE1; line = 7; break;
				// Line 0 of XE2 is not used by any listed signal.
				case ServiceSignals.ICalkowaniaA: port = ProcessorPorts.XE2; line = 1; break;
				case ServiceSignals.ICalkowaniaB: port = ProcessorPorts.XE2; line = 2; break;
				case ServiceSignals.ICalkowaniaC: port = ProcessorPorts.XE2; line = 3; break;
				case ServiceSignals.ZER: port = ProcessorPorts.XE2; line = 4; break;
				case ServiceSignals.ZAKLI: port = ProcessorPorts.XE2; line = 5; break;
				case ServiceSignals.Beeper: port = ProcessorPorts.XE2; line = 6; break;
			}
			SerialCommunication.SetProcessorPortLine(port, line, active);
		}
		/// <summary>
		/// Method tells MRU-10* set the output relays
		/// </summary>
		/// <param name="relayNumber">The relay to be switched on</param>
		public void SetRelays(Relays relayNumber)
		{
			SerialCommunication.SetRelays((byte)relayNumber);
		}
		/// <summary>
		/// Gets the meter type
		/// </summary>
		/// <returns>Returns the meter type value</returns>
		public MeterType GetMeterType()
		{
			ushort address;
			byte[] meterBuffer = new byte[2];
			ushort meterType = 0;
			// If the key is missing, address stays 0 and the type is read from address 0.
			DeviceParameterMemoryLocation.TryGetValue("eeTypMRU", out address);
			meterBuffer = SerialCommunication.ReadEeprom(address, 2);
			// The two bytes are combined low byte first into the type code.
			meterType = Convert.ToUInt16((meterBuffer[1] << 8) + meterBuffer[0]);//bitshift one and add value to bitshifted one
			// Any code that is not a defined MeterType member is reported as NOTDEFINE.
			if (!Enum.IsDefined(typeof(MeterType), (MeterType)meterType))
			{
				return MeterType.NOTDEFINE;
			}
			else
			{
				return (MeterType)meterType;
			}
		}
		#endregion
	}
}
