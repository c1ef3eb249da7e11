/*
 * Serial controller shared by ERP1 devices, built on the generic EEPROM controller with an ERP1
 * port communication type and an ERP1 frame builder. It puts the port on fixed line and timeout
 * settings. It stores a six-byte serial number as three 16-bit words at
 * SerialCommunication.SerialNumberAddress, and at that address combined by OR with 0x100 and with
 * 0x200. Clamps channel selection casts the enums to bytes and passes them straight to
 * SerialCommunication.
 */
using System;
using System.Text;
using System.IO;
using Telbetor.Devices.Base;
using Telbetor.Devices.Eeprom;
using Telbetor.Utilities;
using Telbetor.IO.SerialCommunication;
using Telbetor.Devices.Products.Communication.PQM.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ERP1
{
    /// <summary>
    /// общий для ERP1 серийный контроллер
    /// </summary>
    public abstract class ERP1SerialController<TSerialPortCommunication, TFrameBuilder> : 
        EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : ERP1SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : ERP1FrameBuilder, new()
    {
        /// <summary>
        /// Конфигурирует последовательный порт для стандартного соединения
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            // устанавливает параметры порта по умолчанию
            if (!SerialPort.ImportPortProperties())
                return false;

            // A failed import returns false before anything is changed, but a failed
            // SetPortProperties at the end throws InvalidPortSettingsException instead. The line
            // is set to 2400 baud, even parity, one stop bit and 8 data bits, with CTS, DSR and
            // XON/XOFF flow control off.
            DeviceControlBlock DCB = SerialPort.DeviceControlBlock;
            CommunicationTimeouts Timeouts = SerialPort.Timeouts;
            CommunicationDelays Delays = SerialPort.Delays;

            // Default baud rate 
            DCB.BaudRate = Advanced.Baudrate.Bauds2400;
            // Default parity 
            DCB.Parity = Advanced.Parity.EvenParity;
            // Default stop bit 
            DCB.StopBits = Advanced.StopBits.ONESTOPBIT;
            // Default data bits 
            DCB.ByteSize = 8;
            // Default EOF character 
            DCB.EofCharacter = 0xC8;
            // Default RTS control 
            DCB.RtsControl = Advanced.RtsControl.Disabled;
            // Default DTR control
            DCB.DtrControl = Advanced.DtrControl.Enabled;
            DCB.OutXCtsFlow = false;
            DCB.OutXDsrFlow = false;
            DCB.InX = false;
            DCB.OutX = false;

            // Default timeout settings 

            Timeouts.ReadIntervalTimeout = 150;
            Timeouts.ReadTotalTimeoutConstant = 6000;
            Timeouts.ReadTotalTimeoutMultiplier = 60;
            Timeouts.WriteTotalTimeoutConstant = 2000;
            Timeouts.WriteTotalTimeoutMultiplier = 100;

            SerialPort.SetDeviceControlBlock(DCB);
            SerialPort.SetTimeouts(Timeouts, Delays);

            SerialPort.Purge(true, true, true, true);
            bool isCompleted = SerialPort.SetPortProperties();

            if (!isCompleted)
            {
                throw new InvalidPortSettingsException();
            }

            return true;
        }

        public override string ObtainSerialNumber()
        {
            // Each word is written little-endian into the stream. With SerialNumberAddress 0x3,
            // the six bytes come from reads at 0x0003, 0x0103 and 0x0203 and are decoded as UTF-8.
            // Any exception during the reads yields an empty string.
            ushort data;
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            BinaryReader reader = new BinaryReader(stream);

            try
            {
                data = base.ReadUInt16(SerialCommunication.SerialNumberAddress);
                writer.Write(data);
                data = base.ReadUInt16((ushort)(SerialCommunication.SerialNumberAddress | 0x100));
                writer.Write(data);
                data = base.ReadUInt16((ushort)(SerialCommunication.SerialNumberAddress | 0x200));
                writer.Write(data);
            }
            catch (Exception)
            {
                return (string.Empty);
            }

            stream.Position = 0;
            byte[] dataBytes = reader.ReadBytes(6);

            return (System.Text.Encoding.UTF8.GetString(dataBytes, 0, dataBytes.Length));
        }

        public override void SetSerialNumber(string serialNumber)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            BinaryReader reader = new BinaryReader(stream);

            // BinaryWriter puts a length prefix before the string's UTF-8 bytes, and the single
            // ReadByte skips it; this holds for strings of up to 127 encoded bytes.
            writer.Write(serialNumber);
            stream.Position = 0;
            reader.ReadByte();

            // Six bytes are consumed as three little-endian words for the same addresses
            // ObtainSerialNumber reads. If the string encodes to fewer than six bytes, ReadUInt16
            // throws EndOfStreamException partway through the writes. Bytes past the sixth are
            // ignored.
            base.WriteUInt16(SerialCommunication.SerialNumberAddress, reader.ReadUInt16());
            base.WriteUInt16((ushort)(SerialCommunication.SerialNumberAddress | 0x100), reader.ReadUInt16());
            base.WriteUInt16((ushort)(SerialCommunication.SerialNumberAddress | 0x200), reader.ReadUInt16());
        }

        // Общая Подстановка входных каналов зажимов
        public void SetClampsChannel(ClampsTypeEnum clampsType, MultiplicityEnum multiplicity,
            byte multiplier1, byte multiplier2)
        {
            SerialCommunication.SetClampsChannel((byte)clampsType, (byte)multiplicity, multiplier1, multiplier2);
        }

    }
}
