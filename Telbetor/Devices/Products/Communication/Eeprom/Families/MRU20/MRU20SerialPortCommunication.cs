using Telbetor.Devices.Eeprom;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU20
{
	/// <summary>
	/// Represents an interface for interaction with MRU-20 equipment meant for checking countings of energy meters
	/// </summary>
	/// <typeparam name="TFrameBuilder">An object type which will be used to create and interpret RS232 transmission frames</typeparam>
	public class MRU20SerialPortCommunication<TFrameBuilder> :
		EepromDeviceSerialPortCommunication<TFrameBuilder>
		where TFrameBuilder : MRU20FrameBuilder, new()
	{
		/// <summary>
		/// Gets the size of the eeprom memory
		/// </summary>
		public override uint EepromSize { get { return 32768; } }
		/// <summary>
		/// Gets the serial number address
		/// </summary>
		public override ushort SerialNumberAddress { get { return 760; } }
		/// <summary>
		/// Gets the memory value representation
		/// </summary>
		public override Utilities.MemoryValueRepresentation MemoryValueRepresentation
		{
			get
			{
				// Values spanning several bytes in the memory image are read and written least
				// significant byte first.
				return Utilities.MemoryValueRepresentation.LsbToMsb;
			}
		}
		/// <summary>
		/// Gets the length of the receive array while obtaining the device name
		/// </summary>
		protected override int ObtaintDeviceNameReceiveLength
		{
			get
			{
				return 18;
			}
		}
		/// <summary>
		/// Initializes the CRC list
		/// </summary>
		/// <returns>Returns the information about the CRC map</returns>
		public override System.Collections.ObjectModel.Collection<CrcInfo> InitCrcInfo()
		{
			System.Collections.ObjectModel.Collection<CrcInfo> CrcInformation = new System.Collections.ObjectModel.Collection<CrcInfo>();
			// The checksum of the range 0..765 is stored at address 766; the first three values go
			// to the CrcInfo constructor in that order.
			CrcInformation.Add(new CrcInfo((ushort)0x0000, (ushort)765, (ushort)766));
			return CrcInformation;
		}
		/// <summary>
		/// Returns the pre voltage
		/// </summary>
		/// <param name="measureChannel">Parameter indicates which preamplification input chanel is connected to the converter input</param>
		/// <returns>A pre voltage represented in the format of an unsigned short number.</returns>
		internal ushort MeasurePreVoltage(byte measureChannel)
		{
			// The reply is expected to be 5 bytes long: one leading byte, then the 16-bit value in
			// the low bytes of the 32-bit field that ReceiveUshort reads.
			CommunicateWithCrcConfirmation(FrameBuilder.CreatePreVoltageMeasure(measureChannel), 5);
			return ReceiveUshort();
		}
		/// <summary>
		/// Sets multiplexers
		/// </summary>
		/// <param name="mainMux">the main multiplexer configuration</param>
		/// <param name="inputChannelMux">the input channel multiplexer configuration</param>
		internal void SetMux(byte mainMux, byte inputChannelMux)
		{
			// A 3-byte reply is expected, so only a confirmation comes back and no payload is
			// read.
			CommunicateWithCrcConfirmation(FrameBuilder.CreatSetMux(mainMux, inputChannelMux), 3);

		}
		/// <summary>
		/// Measures with the integrator
		/// </summary>
		/// <param name="time">the integration time indicator</param>
		/// <param name="frequency">the frequency indicator</param>
		/// <returns>Returns the integrator value</returns>
		internal uint MeasureIntegrator(byte time, byte frequency)
		{
			// The reply is expected to be 8 bytes long, but only bytes 1..4 are decoded as the
			// integrator value.
			CommunicateWithCrcConfirmation(FrameBuilder.CreatMeasureIntegrator(time, frequency), 8);
			return ReceiveUInt();
		}
		/// <summary>
		/// Sets generator 
		/// </summary>
		/// <param name="generator">the frequency indicator</param>
		internal void SetGenerator(byte generator) {
			CommunicateWithCrcConfirmation(FrameBuilder.CreatSetGeneartor(generator), 3);
		}

		/// <summary>
		/// Sets relays
		/// </summary>
		/// <param name="relay">the relays configuration</param>
		internal void SetRelays(byte relay) {
			CommunicateWithCrcConfirmation(FrameBuilder.CreatSetRelays(relay), 3);
		}
		private uint ReceiveUInt()
		{
			// BinaryReader reads little-endian, so bytes 1..4 of the reply form the value with
			// byte 1 as the lowest.
			MemoryStream ms = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(ms);
			BinaryReader br = new BinaryReader(ms);

			// Only 5 bytes are copied, so the input buffer must hold at least 5 bytes or Write
			// throws.
			bw.Write(SerialPort.GetInputBuffer(), 0, 5);
			// Byte 0 of the reply is skipped as the leading byte.
			ms.Position = 1;

			return br.ReadUInt32();
		}
		private ushort ReceiveUshort() {

			MemoryStream ms = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(ms);
			BinaryReader br = new BinaryReader(ms);

			// Five bytes are copied although only bytes 1 and 2 are decoded below.
			bw.Write(SerialPort.GetInputBuffer(), 0, 5);
			ms.Position = 1;

			return br.ReadUInt16();
		}
	}
}
