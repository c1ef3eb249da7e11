/*
 * Carries out MZC305 exchanges on the serial port. It reports a 32768-byte EEPROM with the serial
 * number at 0x00F0, an LsbToMsb value layout and one CRC entry. Each measurement sends a frame
 * from FrameBuilder, checks the reply and decodes the result. Integers are read little-endian from
 * the first four buffer bytes, while RPE reverses eight bytes to read two big-endian floats.
 */
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.Utilities;
using System;
using System.Collections.ObjectModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305;
using System.IO;
using System.Threading;
using static Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305.MZC305Parameters;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305
{
    public class MZC305SerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder> where TFrameBuilder : MZC305FrameBuilder, new()
    {
        #region Приватные константы

        /// <summary>
        /// 32768 fits in a ushort, whose maximum is 65535; EepromSize widens it to uint.
        /// </summary>
        internal static readonly ushort s_EEPROMSize = 32768;

        #endregion

        #region Переопределённые свойства

        public override ushort SerialNumberAddress
        {
            get { return 0x00F0; }
        }

        public override uint EepromSize
        {
            get { return s_EEPROMSize; }
        }

        public override MemoryValueRepresentation MemoryValueRepresentation => MemoryValueRepresentation.LsbToMsb;

        protected override int ObtaintDeviceNameReceiveLength => 18;

        #endregion

        #region Переопределённые методы

        public override Collection<CrcInfo> InitCrcInfo()
        {
            return new Collection<CrcInfo> { new CrcInfo(0x0000, 0x06fd, 0x06fe) };
        }

        #endregion

        #region Internal методы
        
        internal int MeasurePreVoltage(byte measureChannel)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreatePreVoltageMeasure(measureChannel), 0x06);
            return ReceiveInt();
        }

        internal int MeasureVoltage_1p(byte measureChannel)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateVoltage_1p_Measure(measureChannel), 0x07);
            // Byte 4, right after the four value bytes, must be zero or the reply is rejected.
            if (SerialPort.InputBufferBytes[4] != 0)
                throw new AnswerIncorrectException(Device);
            return ReceiveInt();
        }

        internal int MeasureVoltage_2p(byte measureChannel)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateVoltage_2p_Measure(measureChannel), 0x07);
            if (SerialPort.InputBufferBytes[4] != 0)
                throw new AnswerIncorrectException(Device);
            return ReceiveInt();
        }
		
		internal void SetRelays(byte mask, bool state)
		{
			CommunicateWithoutCrcConfirmation(FrameBuilder.CreateSetRelays(mask, state), 0x01);
			// This exchange has no CRC check, so the first reply byte is compared with SignalAck
			// instead.
			if (SerialPort.InputBufferBytes[0] != SignalAck)
				throw new AnswerIncorrectException(Device);
		}

		internal int Meas_Z_UP()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeas_Z_UP(), 0x07);
            if (SerialPort.InputBufferBytes[4] != 0)
                throw new AnswerIncorrectException(Device);
            return ReceiveInt();
        }

        #endregion

        internal void MeasRPE(byte range, out float r, out float u)
        {
            r = float.NaN;
            u = float.NaN;
            // The request is sent without waiting for an answer. The thread then sleeps 25 seconds
            // before Read(11, 0), and a false result counts as a bad reply.
            CommunicateWithoutReceive(FrameBuilder.CreateMeasRPE(range));
            Thread.Sleep(25000);

            if (!SerialPort.Read(11, 0))
                throw new AnswerIncorrectException(Device);

            var mem = new MemoryStream();
            var br = new BinaryReader(mem);
            var bw = new BinaryWriter(mem);
            // Bytes 7 down to 0 are written in reverse so that the little-endian BinaryReader sees
            // big-endian values: u comes from bytes 4..7 with byte 4 most significant, and r comes
            // from bytes 0..3.
            for (var index = 7; index >= 0; index--)
                bw.Write(SerialPort.InputBufferBytes[index]);
            mem.Position = 0;
            u = br.ReadSingle();
            r = br.ReadSingle();

            // Byte 8 is checked only after decoding, so the caller's u and r are already set when
            // this throws.
            if (SerialPort.InputBufferBytes[8] != 0)
                throw new AnswerIncorrectException(Device);
        }

        #region Приватные методы

        /// <summary>
        /// BinaryReader reads little-endian, so the buffer bytes 01 02 00 00 become 0x00000201,
        /// which is 513.
        /// </summary>
        private int ReceiveInt()
        {
            var mem = new MemoryStream();
            var bw = new BinaryWriter(mem);
            var br = new BinaryReader(mem);
            bw.Write(SerialPort.GetInputBuffer(), 0, 4);
            mem.Position = 0;
            return br.ReadInt32();
        }

        #endregion
    }
}
