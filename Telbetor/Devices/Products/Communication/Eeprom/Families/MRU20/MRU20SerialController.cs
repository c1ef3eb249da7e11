/*
 * Controls MRU-20 meters over a serial port. It configures the line, reads and writes a 32-bit
 * serial number as two 16-bit EEPROM words, and forwards measuring orders to the MRU-20 port
 * communication after unpacking parameter objects and enums into bytes. The serial number is split
 * and joined through a MemoryStream with BinaryWriter and BinaryReader, which use little-endian
 * order. As a result, the low 16 bits live at SerialNumberAddress and the high 16 bits at the
 * address two above. The supply reading is a raw pre-voltage measurement on the battery channel.
 */
using System;
using System.IO;

using Telbetor.Devices.Eeprom;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU20
{
    /// <summary>
    /// MRU serial controller.
    /// </summary>
    public abstract class MRU20SerialController<TSerialPortCommunication, TFrameBuilder> : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
                                                                                             where TSerialPortCommunication : MRU20SerialPortCommunication<TFrameBuilder>, new()
                                                                                             where TFrameBuilder : MRU20FrameBuilder, new()
    {
        /// <summary>
        /// Property returning the name of the coefficient 'A' used to calculate battery voltage.
        /// </summary>
        public override string CoeffABattery { get { return "U_BATTERY_INT_A"; } }

        /// <summary>
        /// Property returning the name of the coefficient 'B' used to calculate battery voltage.
        /// </summary>
        public override string CoeffBBattery { get { return "U_BATTERY_INT_B"; } }

        public override string ObtainSerialNumber()
        {
            UInt16 buffer;

            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            var br = new BinaryReader(ms);
            try
            {
                // If either word read throws, the whole serial number is reported as an empty
                // string rather than a partial value.
                buffer = ReadUInt16(SerialCommunication.SerialNumberAddress);
                bw.Write(buffer);
                buffer = ReadUInt16((ushort)(SerialCommunication.SerialNumberAddress + 2));
                bw.Write(buffer);

            }
            catch (Exception)
            {
                return string.Empty;
            }

            // Rewinds the stream so the two words just written are read back as one UInt32 with
            // the first word low. For example, words 0x5678 then 0x1234 give 0x12345678, returned
            // as "305419896".
            ms.Position = 0;
            return Convert.ToString(br.ReadUInt32());
        }

        public override void SetSerialNumber(string serialNumber)
        {
            // Parses with the invariant culture. Non-numeric text throws FormatException and
            // values above Int32.MaxValue throw OverflowException, both before anything is
            // written.
            var num = Convert.ToInt32(serialNumber, System.Globalization.CultureInfo.InvariantCulture);
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            var br = new BinaryReader(ms);

            bw.Write(num);

            ms.Position = 0;
            // Writes the low 16 bits at SerialNumberAddress and the high 16 bits at +2, mirroring
            // ObtainSerialNumber; "305419896" stores 0x5678 and then 0x1234.
            WriteUInt16(SerialCommunication.SerialNumberAddress, br.ReadUInt16());
            WriteUInt16((ushort)(SerialCommunication.SerialNumberAddress + 2), br.ReadUInt16());
        }

        /// <summary>
        /// Configures the serial port initial parameters
        /// </summary>
        /// <returns>True if the operation has been successful, false otherwise</returns>
        public override bool ConfigureSerialPortInitialParameters()
        {
            if (!SerialPort.ImportPortProperties())
                return false;

            DeviceControlBlock dcb = SerialPort.DeviceControlBlock;
            CommunicationTimeouts timeouts = SerialPort.Timeouts;

            // 19200 baud with no parity, unlike the 9600 even-parity set-up of the MRU
            // controllers; the read interval of 20 and the 2000 constants also differ.
            dcb.BaudRate = Baudrate.Bauds19200;
            dcb.Parity = Parity.NoParity;
            dcb.StopBits = StopBits.OneStopBit;
            dcb.ByteSize = 8;
            dcb.EofCharacter = 0xC8;

            dcb.RtsControl = RtsControl.Enable;
            dcb.DtrControl = DtrControl.Disable;
            dcb.OutXCtsFlow = false;
            dcb.OutXDsrFlow = false;
            dcb.InX = false;
            dcb.OutX = false;

            timeouts.ReadIntervalTimeout = 20;
            timeouts.ReadTotalTimeoutConstant = 2000;
            timeouts.ReadTotalTimeoutMultiplier = 60;
            timeouts.WriteTotalTimeoutConstant = 2000;
            timeouts.WriteTotalTimeoutMultiplier = 100;

            SerialPort.SetDeviceControlBlock(dcb);
            SerialPort.SetTimeouts(timeouts, SerialPort.Delays);

            SerialPort.Purge(true, true, true, true);

            // A failure to apply the settings throws; false is returned only when the initial
            // import fails.
            if (!SerialPort.SetPortProperties())
                throw new InvalidPortSettingsException();

            return true;
        }

        public UInt16 MeasurePreVoltage(MRU20Parameters.PreVoltageMeasureChannel measureChannel)
        {
            return SerialCommunication.MeasurePreVoltage((byte)measureChannel);
        }

        public void SetMux(ResultSetMux mux)
        {
            // CoefficientA becomes the main mux byte and CoefficientB the input-channel mux byte.
            var MainMux = mux.CoefficientA;
            var InputChannelMux = mux.CoefficientB;
            SerialCommunication.SetMux(MainMux, InputChannelMux);
        }

        public UInt32 MeasureIntegrator(ResultSetMeasureIntegrator integrator)
        {
            // CoefficientA is passed as Time and CoefficientB as Frequency; the built frame puts
            // Frequency first.
            var Time = integrator.CoefficientA;
            var Frequency = integrator.CoefficientB;
            return SerialCommunication.MeasureIntegrator(Time, Frequency);
        }

        public void SetGenerator(MRU20Parameters.Generator generator)
        {
            SerialCommunication.SetGenerator((Byte)generator);
        }

        public void SetRelays(MRU20Parameters.Relay Relay)
        {
            SerialCommunication.SetRelays((Byte)Relay);
        }

        public override double GetSupplyVoltageBit()
        {
            // Returns the raw UInt16 pre-voltage reading from the battery channel widened to
            // double, with no scaling applied here.
            return MeasurePreVoltage(MRU20Parameters.PreVoltageMeasureChannel.BATT);
        }
    }
}
