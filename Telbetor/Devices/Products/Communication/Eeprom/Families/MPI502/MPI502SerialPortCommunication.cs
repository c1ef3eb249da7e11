/*
 * Turns MPI502 commands into frames through the frame builder, exchanges them over the serial port
 * and decodes the replies into numbers and result objects. Several commands call
 * CommunicateWithCrcConfirmation with an expected reply length and then decode the port's input
 * buffer. Others only send, and a separate call reads the reply, as CheckGenerateRcdCurrent does
 * after GenerateRcdCurrent. The loop-voltage command lowers the read timeout, waits for a 3-byte
 * acknowledgement, may sleep 32 seconds and then reads a 30-byte result. Counters are decoded in
 * the big-endian memory representation, while floats come from BinaryReader, which reads
 * little-endian.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Container;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum;
using Telbetor.IO.SerialCommunication;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502
{
    public class MPI502SerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : MPI502FrameBuilder, new()
    {
        /// <summary>
        /// 32768 bytes of EEPROM.
        /// </summary>
        internal static readonly UInt16 s_EEPROMSize = 0x8000;

        /// <summary>
        /// This is the same address as the first value of the single CRC entry below.
        /// </summary>
        public override UInt16 SerialNumberAddress { get { return 0x100; } }

        public override UInt32 EepromSize { get { return s_EEPROMSize; } }

        public override MemoryValueRepresentation MemoryValueRepresentation { get { return MemoryValueRepresentation.BigEndian; } }

        /// <summary>
        /// Length in bytes of the reply to the device name request.
        /// </summary>
        protected override int ObtaintDeviceNameReceiveLength { get { return 18; } }

        /// <summary>
        /// Returns one CRC entry built from the serial number address 0x100 and the addresses 0x3fd
        /// and 0x3fe.
        /// </summary>
        public override Collection<CrcInfo> InitCrcInfo()
        {
            return new Collection<CrcInfo>
            {
                new CrcInfo(0x100, 0x3fd, 0x3fe)
            };

        }

        /// <summary>
        /// Sends the relay-off frame and expects a 3-byte reply without CRC checking, then
        /// validates that reply with CheckConfirmation.
        /// </summary>
        public virtual void SetRelayOff()
        {
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateRelayOffFrame(), 3);
            CheckConfirmation();
        }

        public virtual Single MeasureLowBat()
        {
            // The 6-byte reply carries one single-precision value, which ExtractReceivedSingle
            // extracts.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateLowBatFrame(), 6);
            return ExtractReceivedSingle();
        }

        /// <summary>
        /// The device sends either a 14-byte reply without the current source error counter or a
        /// 16-byte one with it; any other length is rejected. Each counter is a 16-bit value in the
        /// meter's byte order.
        /// </summary>
        internal DeviceCounters ReadResetCounters(Boolean clearCounters)
        {
            // Both accepted reply lengths overwrite every field of this result.
            var result = new DeviceCounters();
            // 16 is the longer of the two accepted reply lengths. The switch below decides by the
            // number of bytes actually read.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateReadAndResetCountersFrame(clearCounters), 16);
            var msReceived = new MemoryStream();
            var writer = new BinaryWriter(msReceived);
            var reader = new BinaryReader(msReceived);
            switch (SerialPort.BytesRead)
            {
                case 14:
                    // Only the 12 counter bytes enter the stream, and the last 2 of the 14 bytes
                    // are not decoded.
                    writer.Write(SerialPort.GetInputBuffer(), 0, 12);
                    // The write left the stream at its end, so without this rewind the reader
                    // would find no bytes.
                    msReceived.Position = 0;
                    // Each value is read as an unsigned 16-bit number and widened into the Int32,
                    // so it ranges from 0 to 65535. For example, bytes 0x01 0x02 give 258.
                    result.PowerUpCounter = Conversion.BytesToUShort(reader.ReadBytes(2), MemoryValueRepresentation);
                    result.MainLoopCounter = Conversion.BytesToUShort(reader.ReadBytes(2), MemoryValueRepresentation);
                    result.RcdLoopCounter = Conversion.BytesToUShort(reader.ReadBytes(2), MemoryValueRepresentation);
                    result.RcdCounter = Conversion.BytesToUShort(reader.ReadBytes(2), MemoryValueRepresentation);
                    result.RContCounter = Conversion.BytesToUShort(reader.ReadBytes(2), MemoryValueRepresentation); //r cont
                    result.MaximumStackCounter = Conversion.BytesToUShort(reader.ReadBytes(2), MemoryValueRepresentation);
                    // The short reply has no current source error counter, so it is reported as 0.
                    result.CurrSrcErr = 0;
                    break;
                case 16:
                    // Here fourteen bytes hold seven counters, and the last one is the current
                    // source error counter.
                    writer.Write(SerialPort.GetInputBuffer(), 0, 14);
                    msReceived.Position = 0;
                    result.PowerUpCounter = Conversion.BytesToUShort(reader.ReadBytes(2), MemoryValueRepresentation);
                    result.MainLoopCounter = Conversion.BytesToUShort(reader.ReadBytes(2), MemoryValueRepresentation);
                    result.RcdLoopCounter = Conversion.BytesToUShort(reader.ReadBytes(2), MemoryValueRepresentation);
                    result.RcdCounter = Conversion.BytesToUShort(reader.ReadBytes(2), MemoryValueRepresentation);
                    result.RContCounter = Conversion.BytesToUShort(reader.ReadBytes(2), MemoryValueRepresentation); //r cont
                    result.MaximumStackCounter = Conversion.BytesToUShort(reader.ReadBytes(2), MemoryValueRepresentation);
                    result.CurrSrcErr = Conversion.BytesToUShort(reader.ReadBytes(2), MemoryValueRepresentation);
                    break;
                default: throw new AnswerIncorrectException(Device);
            }
            return result;
        }

        internal RmsAvgResult MeasurePreVoltage(PreVoltageChannel channel)
        {
            var result = new RmsAvgResult();
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasurePreVoltageFrame((Byte)channel), 10);
            if (SerialPort.BytesRead != 10)
            {
                throw new AnswerIncorrectException(Device);
            }
            // Two single-precision values come back, RMS first and average second.
            var results = ExtractReceivedSingle(2);
            result.Rms = results[0];
            result.Avg = results[1];
            return result;
        }

        internal LoopVoltageMeasurementResult MeasureLoopVoltage(UInt16 channel)
        {
            var msReceived = new MemoryStream();
            var writer = new BinaryWriter(msReceived);
            var reader = new BinaryReader(msReceived);
            // The stream, writer and reader are used only to decode the 30-byte result.
            var result = new LoopVoltageMeasurementResult();
            //odpowiedź na polecenie pomiaru napięcia pętli zwraca czas pomiaru po 16 sekundach
            //ale wiemy że wykonanie polecenia potrwa ok.32 sekund dlatego dla bezpieczeństwa
            //zmniejszamy timeout dla czytania wyniku do 5 sekund
            SerialPort.SetTimeouts(new CommunicationTimeouts() { ReadTotalTimeoutConstant = 5000 }, new CommunicationDelays { DelayMsBeforeSerialPortWrite = 0 });
            // Sends the frame without reading, so the acknowledgement and the result can be read
            // separately with different lengths.
            CommunicateWithoutReceive(FrameBuilder.CreateMeasureLoopVoltageFrame(channel));
            // A false Read means the 3-byte acknowledgement did not arrive, and it becomes
            // NoResponseException.
            if (!SerialPort.Read(3, 0))
            {
                throw new NoResponseException(Device);
            }
            //Odpowiedź na polecenie: komenda + ¿¿8H 0DH
            if (SerialPort.InputBufferBytes[0] != 17 || SerialPort.BytesRead != 3)
            {
                // Raised when the first byte is not 17 or the reply length is not 3.
                throw new AnswerIncorrectException(Device);
            }
            // Only channel values equal to the four ResistancePEChannel members wait, and the wait
            // blocks the calling thread for 32 seconds. Loop-voltage channels with other values
            // read the result at once.
            switch (channel)
            {
                case (UInt16)ResistancePEChannel.LPE2000R:
                case (UInt16)ResistancePEChannel.NPE2000R:
                case (UInt16)ResistancePEChannel.LPE20R:
                case (UInt16)ResistancePEChannel.NPE20R:
                    //pomiar trwa 16 sekund
                    Thread.Sleep(32000);
                    break;
            }
            // The result must be exactly 30 bytes. A missing reply and a wrong length raise
            // different exceptions.
            if (!SerialPort.Read(30, 0))
            {
                throw new NoResponseException(Device);
            }
            if (SerialPort.BytesRead != 30)
            {
                throw new AnswerIncorrectException(Device);
            }
            // Only the first 24 bytes are used: resistance at offset 0, voltage at 8 and up
            // voltage at 16. Bytes 4-7, 12-15, 20-23 and 24-29 are skipped.
            writer.Write(SerialPort.GetInputBuffer(), 0, 24);
            msReceived.Position = 0;
            result.Resistance = reader.ReadSingle();
            msReceived.Position = 8;
            result.Voltage = reader.ReadSingle();
            msReceived.Position = 16;
            result.UpVoltage = reader.ReadSingle();
            return result;
        }

        internal void GenerateRcdCurrent(Byte current)
        {
            // Only sends, and the 10-byte reply stays on the port for CheckGenerateRcdCurrent to
            // read.
            CommunicateWithoutReceive(FrameBuilder.CreateGenerateRcdCurrentFrame(current));
        }

        internal void CheckGenerateRcdCurrent()
        {
            // Reads without sending. A missing reply raises NoResponseException, and any length
            // other than 10 raises AnswerIncorrectException.
            if (!SerialPort.Read(10, 0))
            {
                throw new NoResponseException(Device);
            }
            if (SerialPort.BytesRead != 10)
            {
                throw new AnswerIncorrectException(Device);
            }
        }

        internal void GenerateTestRcdCurrent(SignalType signalType, RcdCurrentRange currentRange, RCDMultiplier multiplierType)
        {
            // The code combines three bit fields: bits 12-14 pick the range (0x0000 to 0x4000),
            // bits 10-11 the signal (00 sine plus, 01 sine minus, 10 pulse plus, 11 pulse minus)
            // and bits 0-1 the multiplier (00 is 0.5, 01 is 1, 10 is 2, 11 is 5). For example,
            // PulseMinus, Current03A and Multiplier2 give 0x3C00 | 0x2 = 0x3C02 = 15362.
            UInt16 current = 0;
            //16384 0100 0000 0000 0000  5 ma sinus+  05
            //17408 0100 0100 0000 0000  5 ma sinus-  051
            //19456 0100 1100 0000 0000  5 ma impuls- 053
            //16386 0100 0000 0000 0010  5 ma sinus+  52

            //16385 0100 0000 0000 0001  5 ma sinus+  051

            //12288 0011 0000 0000 0000  3 ma sinus+  03
            //13312 0011 0100 0000 0000  3 ma sinus-  031
            //15360 0011 1100 0000 0000  3 ma impuls- 033
            //12290 0011 0000 0000 0010  3 ma sinus+  32

            //8192  0010 0000 0000 0000  1 ma sinus+  01
            //9216  0010 0100 0000 0000  1 ma sinus-  011
            //11264 0010 1100 0000 0000  1 ma impuls- 013

            //12289 0011 0000 0000 0001  3 ma sinus+  031
            //10240 0010 1000 0000 0000  1 ma impuls+ 021
            //10241 0010 1000 0000 0001  1 ma impuls+ 021

            //4096  0001 0000 0000 0000  0.3 ma sinus+  0,3
            //5120  0001 0100 0000 0000  0.3 ma sinus-  0,31
            //7168  0001 1100 0000 0000  0.3 ma impuls- 0,33

            //1024  0000 0100 0000 0000  0.1 ma sinus-  0,1
            //2048  0000 1000 0000 0000  0.1 ma impuls+ 0,2

            //0     0000 0000 0000 0000  0.1 ma sinus+  0,01

            switch (signalType)
            {
                case SignalType.SinusPlus:
                    switch (currentRange)
                    {
                        case RcdCurrentRange.Current001A:
                            current = 0; //0000000000000000 0,01mA sinus
                            break;
                        case RcdCurrentRange.Current003A:
                            current = 0x1000;//0001000000000000 0,3mA sinus
                            break;
                        case RcdCurrentRange.Current01A:
                            current = 0x2000;//0010000000000000 1mA sinus
                            break;
                        case RcdCurrentRange.Current03A:
                            current = 0x3000;//0011000000000000 3mA sinus
                            break;
                        case RcdCurrentRange.Current05A:
                            current = 0x4000;//0100000000000000 5mA sinus
                            break;
                    }
                    break;
                case SignalType.SinusMinus:
                    switch (currentRange)
                    {
                        case RcdCurrentRange.Current001A:
                            current = 0x0400;//0000010000000000 0,1mA sinus
                            break;
                        case RcdCurrentRange.Current003A:
                            current = 0x1400; //0001010000000000 0,3mA sinus
                            break;
                        case RcdCurrentRange.Current01A:
                            current = 0x2400; //0010010000000000 1mA sinus
                            break;
                        case RcdCurrentRange.Current03A:
                            current = 0x3400; //0011010000000000 3mA sinus
                            break;
                        case RcdCurrentRange.Current05A:
                            current = 0x4400; //0100010000000000 5mA sinus
                            break;
                    }
                    break;
                case SignalType.PulsePlus:
                    switch (currentRange)
                    {
                        case RcdCurrentRange.Current001A:
                            current = 0x0800; //0000100000000000 0,1mA impuls
                            break;
                        case RcdCurrentRange.Current003A:
                            current = 0x1800; //0001100000000000 0,3mA impuls
                            break;
                        case RcdCurrentRange.Current01A:
                            current = 0x2800; //0010100000000000 1mA impuls
                            break;
                        case RcdCurrentRange.Current03A:
                            current = 0x3800; //0011100000000000 3mA impuls
                            break;
                        // Pulse plus has no code for Current05A, so that range and any unlisted
                        // one throw here.
                        default: throw new ArgumentOutOfRangeException("currentRange");
                    }
                    break;
                case SignalType.PulseMinus:
                    switch (currentRange)
                    {
                        case RcdCurrentRange.Current001A:
                            current = 0x0C00; //0000110000000000 0,1mA impuls-
                            break;
                        case RcdCurrentRange.Current003A:
                            current = 0x1C00; //0001110000000000 0,3mA impuls-
                            break;
                        case RcdCurrentRange.Current01A:
                            current = 0x2C00; //0010110000000000 1mA impuls-
                            break;
                        case RcdCurrentRange.Current03A:
                            current = 0x3C00; //0011110000000000 3mA impuls-
                            break;
                        case RcdCurrentRange.Current05A:
                            current = 0x4C00; //0100110000000000 5mA impuls-
                            break;
                    }
                    break;
                // Signal types other than the four handled ones throw.
                default: throw new NotImplementedException();
            }
            // An unlisted multiplier leaves bits 0-1 at 0, which is the same code as Multiplier05.
            switch (multiplierType)
            {
                case RCDMultiplier.Multiplier05:
                    current |= 0x0000; //0000000000000000 0,5Ixn
                    break;
                case RCDMultiplier.Multiplier1:
                    current |= 0x1; //0000000000000001 1Ixn
                    break;
                case RCDMultiplier.Multiplier2:
                    current |= 0x2; //0000000000000010 2Ixn
                    break;
                case RCDMultiplier.Multiplier5:
                    current |= 0x3; //0000000000000011 5Ixn
                    break;
            }
            // Sends the 16-bit code without reading any reply.
            CommunicateWithoutReceive(FrameBuilder.CreateGenerateTestRcdCurrentFrame(current));
        }

        internal Single MeasureRCDRE(RcdREChannel channel)
        {
            // The 6-byte reply holds one single-precision value.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateRCDREMeasureFrame((Byte)channel), 6);
            return ExtractReceivedSingle();
        }

        internal RBeepRContVoltageCurrentResistanceMeasurementResult MeasureRBeepRContUIR(RContRBeepChannel channel, RContRBeepDacValue dacValue)
        {
            var msReceived = new MemoryStream();
            var writer = new BinaryWriter(msReceived);
            var reader = new BinaryReader(msReceived);
            var result = new RBeepRContVoltageCurrentResistanceMeasurementResult();
            // 30 bytes are expected, and only the first 28 are decoded below.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureRContRBeepFrame((Byte)channel, (UInt16)dacValue), 30);
            writer.Write(SerialPort.GetInputBuffer(), 0, 28);
            msReceived.Position = 0;
            // Seven consecutive 4-byte floats are read in reply order, from bytes 0-3 here through
            // bytes 24-27 for RXResistance. The plus voltage comes before the plus current, unlike
            // in the property declarations.
            result.RContPlusResistance = reader.ReadSingle();
            result.RContMinusResistance = reader.ReadSingle();
            result.RXRContPlusVoltage = reader.ReadSingle();
            result.RXRContPlusCurrent = reader.ReadSingle();
            result.RContMinusVoltage = reader.ReadSingle();
            result.RContMinusCurrent = reader.ReadSingle();
            result.RXResistance = reader.ReadSingle();
            return result;
        }

        internal Single MeasureRBeepRContGenerator(RContRBeepChannel channel, UInt16 dacValue)
        {
            var msReceived = new MemoryStream();
            var writer = new BinaryWriter(msReceived);
            var reader = new BinaryReader(msReceived);
            // Sends the same frame as MeasureRBeepRContUIR but with a raw DAC value instead of the
            // enum. Only bytes 0-3 are decoded, the slot that method reads as RContPlusResistance.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureRContRBeepFrame((Byte)channel, dacValue), 30);
            writer.Write(SerialPort.GetInputBuffer(), 0, 4);
            msReceived.Position = 0;
            return reader.ReadSingle();
        } 
    }
}
