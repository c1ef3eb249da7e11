/*
 * Drives an MMR650-family meter over a serial port, on top of the inherited EEPROM transport.
 * Every command follows one pattern: FrameBuilder builds a frame, CommunicateWithCrcConfirmation
 * sends it with a per-command count, and then the reply is read. A setter reads the reply through
 * CheckConfirmation; a measurement or status call reads values from ExtractReceivedSingle or from
 * the raw input buffer. The measurement calls first save the port's five timeout fields, install
 * longer read limits for the exchange, and write the saved values back afterwards. WriteEeprom
 * splits data into 2-byte words and sends one write frame per word, padding odd lengths with bytes
 * read back from the device.
 */
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;
using Telbetor.IO.SerialCommunication;
using Telbetor.Utilities;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650
{
    /// <summary>
    /// Представляет коммуникацию с прибором MMR650 по последовательному порту.
    /// </summary>
    public class MMR650SerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder> where TFrameBuilder : MMR650FrameBuilder, new()
    {
        #region Константы
        /// <summary>
        /// Размер памяти.
        /// </summary>
        internal readonly static ushort s_EEPROMSize = 0x600;
        #endregion

        /// <summary>
        /// Размер памяти EEPROM.
        /// </summary>
        public override uint EepromSize => s_EEPROMSize;

        /// <summary>
        /// Адрес серийного номера прибора.
        /// </summary>
        public override ushort SerialNumberAddress => 0x01e4;

        public override MemoryValueRepresentation MemoryValueRepresentation => MemoryValueRepresentation.LsbToMsb;

        /// <summary>
        /// Размер получаемого ответа при запросе имени прибора.
        /// </summary>
        protected override int ObtaintDeviceNameReceiveLength => 0x19;


        #region Методы
        /// <summary>
        /// Builds a fresh collection on each call with a single CrcInfo entry, so a caller that
        /// edits the returned collection does not change what later calls receive.
        /// </summary>
        public override Collection<CrcInfo> InitCrcInfo()
        {
            return new Collection<CrcInfo>() { new CrcInfo(0x0200, 0x03ff, 0x80) };
        }

        /// <summary>
        /// Writes length bytes starting at address, always as whole 2-byte words, so an odd length
        /// is widened to the next even count. For an odd length, the byte that fills the last word
        /// is read back first and then rewritten with its current value. With EepromSize 0x600
        /// (1536), length 3 at address 100 becomes 4 bytes at 100..103, and byte 103 keeps its old
        /// value.
        /// </summary>
        public override void WriteEeprom(ushort address, byte[] data, ushort length)
        {
            //Выравнивание по границе памяти
            UInt32 eepromSize = EepromSize;
            // Stays 0 unless the widened write would run past the end of memory. In that case it
            // holds the number of bytes the start address moves back.
            UInt16 addressShift = 0;
            // Rounds an odd length up to the next even number: length 5 gives 2*(5/2+1) = 6, and
            // length 4 stays 4.
            UInt16 lengthExtended = (UInt16)((length % 2 == 0) ? length : 2 * (length / 2 + 1));  //приводятся к  2- байтному потоку данных
            // Only an odd-length write that fits exactly but whose padding overflows lands here.
            // Example: length 5 at address 1531 ends at 1536, which is allowed, but 1531+6 = 1537
            // exceeds 1536, so the start must move back.
            if ((address + length <= eepromSize) && (address + lengthExtended > eepromSize))
            {
                // For an odd length the difference is always 1. In the example the address becomes
                // 1530 and the write covers 1530..1535.
                addressShift = (UInt16)(lengthExtended - length);

                //Единственный адрес, с которого запись в последние байты памяти выпадает в рамки - это
                //length=4n+1 c адреса (eepromSize-(4n+1)) - запись на (eepromSize-(4n+1))..(eepromSize+2n)
                //Чтобы получился блок для записи, длина делается кратной 2 инкрементом
                address -= addressShift;
            }

            // A request that still overflows after any shift is rejected without sending anything.
            // For example, an even length 2 at address 1535 gives 1537 > 1536.
            if (address + lengthExtended <= eepromSize)
            {
                byte[] sendBytes;
                byte[] sendBytesBuf = new byte[2];
                UInt16 n = 0;

                // An even-length write sends the caller's array as it is. An odd-length write
                // needs a full buffer of lengthExtended bytes, so it first reads the current
                // device contents into that buffer.
                if (length % 2 > 0)
                {
                    // The read covers the whole widened range, so the padding byte holds the value
                    // already in memory and the extra word write leaves it unchanged.
                    sendBytes = ReadEeprom(address, lengthExtended);

                    // When the start was shifted back, the caller's bytes go in at offset 1. Byte
                    // 0 of the buffer is the earlier cell that was read back. In the 1531 example,
                    // data lands on 1531..1535 and 1530 is rewritten with its read value.
                    if (addressShift > 0)
                    {
                        Array.Copy(data, 0, sendBytes, 1, data.Length);
                    }
                    else
                    {
                        Array.Copy(data, 0, sendBytes, 0, data.Length);
                    }

                }
                else
                {
                    // Here lengthExtended equals length, and the loop copies from data directly.
                    // The array must therefore hold at least length bytes, or Array.Copy throws.
                    sendBytes = data;
                }

                // n steps 0, 2, 4, … below lengthExtended. A 6-byte write at 1530 therefore sends
                // three frames, for 1530, 1532 and 1534.
                while (n < lengthExtended)
                {
                    Array.Copy(sendBytes, n, sendBytesBuf, 0, 2);

                    // The same 2-byte scratch buffer is refilled on each pass, and each frame is
                    // sent at (address + n) with count 3 before the next word is copied.
                    this.CommunicateWithCrcConfirmation(base.FrameBuilder.CreateWriteEepromFrame((UInt16)(address + n), sendBytesBuf), 3);
                    n += 2;

                }


            }

            else
            {
                // Reached for any range that ends beyond EepromSize even after the odd-length
                // shift. No frame has been sent at that point.
                throw new ArgumentOutOfRangeException("address");
            }
        }


        /// <summary>
        /// Sends the mode as a single byte and then checks the confirmation reply. EnterMode sends
        /// the identical frame and does the identical check.
        /// </summary>
        internal void SetMeterMode(MeterModeEnum meterMode)
        {
            this.CommunicateWithCrcConfirmation(FrameBuilder.CreateSetMeterMode((byte)meterMode), 3);
            CheckConfirmation();
        }

        /// <summary>
        /// This is the only command here that passes an explicit argument (0x02) to
        /// CheckConfirmation; the other setters use its default.
        /// </summary>
        internal void CleanCurrentSourceErrors()
        {
            this.CommunicateWithCrcConfirmation(FrameBuilder.CreateCleanCurrentSourceErrors(), 3);
            CheckConfirmation(0x02);
        }

        /// <summary>
        /// Splits the 16-bit gain value into a high byte and a low byte for the frame. For example,
        /// 0x1234 is sent as 0x12 then 0x34.
        /// </summary>
        internal void SetVoltageGain(VoltageGainEnum voltageGain)
        {
            // Masking with 0xff keeps the low byte; shifting right by 8 keeps the high byte. The
            // current-gain setter reuses this same frame builder.
            this.CommunicateWithCrcConfirmation(FrameBuilder.CreateSetVoltageCurrentGain((byte)((ushort)voltageGain >> 8), (byte)((ushort)voltageGain & 0xff)), 3);
            CheckConfirmation();
        }

        /// <summary>
        /// 21  13   03   00 80  78 EF                - Команда записи усиления напряжения и тока
        /// 21  23   00   06 20 46 30 00 00 00 00 00 00 00 00 01 50- Ответ
        /// </summary>
        /// <param name="currentGain"></param>
        internal void SetCurrentGain(CurrentGainEnum currentGain)
        {
            // Uses the same frame and the same byte split as SetVoltageGain. Only the enum type
            // passed in differs.
            this.CommunicateWithCrcConfirmation(FrameBuilder.CreateSetVoltageCurrentGain((byte)((ushort)currentGain >> 8), (byte)((ushort)currentGain & 0xff)), 3);
            CheckConfirmation();
        }


        ///<Summary>
        /// JPAUSE ; // Переход в режим "пауза"
        /// jmp reset; //спустили линию TCK для outputCoprocessor, был разрыв его работы после reset
        /// </Summary>
        internal void DisableJtag()
        {
            // Sends the frame from CreateDesibleJtag and requires the usual confirmation reply.
            this.CommunicateWithCrcConfirmation(FrameBuilder.CreateDesibleJtag(), 3);
            CheckConfirmation();
        }

        /// <summary>
        /// The range enum is narrowed to one byte before it goes into the frame.
        /// </summary>
        internal void SetCurrentRange(CurrentRangeEnum currentRange)
        {
            this.CommunicateWithCrcConfirmation(FrameBuilder.CreateSetCurrentRange((byte)currentRange), 3);
            CheckConfirmation();
        }

        /// <summary>
        /// The interface type and the MAC string go to the frame builder unparsed. Any formatting
        /// or validation of the string happens there.
        /// </summary>
        internal void SetAddressMac(MacAddressInterfaceEnum interfaceType, string macAddress)
        {
            this.CommunicateWithCrcConfirmation(FrameBuilder.CreateSetAddressMac(interfaceType, macAddress), 3);
            CheckConfirmation();
        }

        /// <summary>
        /// Sends the meter type as one byte and checks the confirmation.
        /// </summary>
        internal void SetMeterType(MeterTypeEnum meterType)
        {
            this.CommunicateWithCrcConfirmation(FrameBuilder.CreateSetMeterType((byte)meterType), 3);
            CheckConfirmation();
        }

        /// <summary>
        /// Sends a command frame with no arguments, then expects the standard confirmation.
        /// </summary>
        internal void SetCloseTransmitionUi()
        {
            this.CommunicateWithCrcConfirmation(FrameBuilder.CreateSetCloseTransmitionUi(), 3);
            CheckConfirmation();
        }

        /// <summary>
        /// 21    	27    	09    	80 20 
        /// прямое 80 HEX обратное 80 HEX
        /// 21    	2F   	03    	80 00 3D 43(43.3mOhm)
        /// </summary>       
        internal void MeasureResistance(byte sampleCount, out float resultForwardValue, out float resultReverseValue)
        {
            //значения протокола по порту
            CommunicationTimeouts currentTimeouts = new CommunicationTimeouts();
            // Holds a copy of the port's current timeout fields so they can be put back after the
            // long measurement exchange.
            CommunicationTimeouts savedTimeouts = new CommunicationTimeouts();
            // Unlike the other measurement methods, this one also keeps the port's delays and
            // restores them together with the timeouts.
            CommunicationDelays savedDelays = base.SerialPort.Delays;

            // Copies each field one by one into a new object, so the saved values stay as they are
            // when the port's timeouts are replaced.
            savedTimeouts.ReadIntervalTimeout = base.SerialPort.Timeouts.ReadIntervalTimeout;
            savedTimeouts.ReadTotalTimeoutConstant = base.SerialPort.Timeouts.ReadTotalTimeoutConstant;
            savedTimeouts.ReadTotalTimeoutMultiplier = base.SerialPort.Timeouts.ReadTotalTimeoutMultiplier;
            savedTimeouts.WriteTotalTimeoutConstant = base.SerialPort.Timeouts.WriteTotalTimeoutConstant;
            savedTimeouts.WriteTotalTimeoutMultiplier = base.SerialPort.Timeouts.WriteTotalTimeoutMultiplier;

            // With the interval and the multiplier both 0, the read limit is the constant alone,
            // 20000, however many bytes are expected.
            currentTimeouts.ReadIntervalTimeout = 0;
            currentTimeouts.ReadTotalTimeoutConstant = 20000;
            currentTimeouts.ReadTotalTimeoutMultiplier = 0;
            currentTimeouts.WriteTotalTimeoutConstant = 100;
            currentTimeouts.WriteTotalTimeoutMultiplier = 0;

            // SetTimeouts only stores the new values; SetPortProperties is called straight after
            // so the port applies them before the measurement frame goes out.
            this.SerialPort.SetTimeouts(currentTimeouts, this.SerialPort.Delays);
            this.SerialPort.SetPortProperties();

            //Measurment
            CommunicateWithCrcConfirmation(FrameBuilder.CreateStartResistanceMeasurement(sampleCount), 10);

            // The reply holds two floats: index 0 is returned as the forward value and index 1 as
            // the reverse value.
            float[] measureResults = ExtractReceivedSingle(2);
            resultForwardValue = measureResults[0];
            resultReverseValue = measureResults[1];


            //Возвратить значения по умолчанию 
            this.SerialPort.SetTimeouts(savedTimeouts, savedDelays);
            // The restore runs only on the normal path. If the exchange or the extraction throws,
            // the port keeps the 20000 read limit.
            this.SerialPort.SetPortProperties();

        }


        /// <summary>
        /// 21  2B  A4  02  00  64  01 00  DD 83  Измерение напряжения U+
        /// 21  2D  A4  02  00  64  01 00  DD 03  Измерение напряжения U-
        /// 21  2B  0C  03  00  00  00 00  0C 03  Измерение тока напряжения +
        /// 21  2D  0C  03  00  00  00 00  0C 03   Измерение тока напряжения -
        ///
        ///
        /// 21 2B 07 02 00 64 01 00 D8 83 Измерение напряжения U+
        /// 21 2D 07 02 00 64 01 00 D8 03 Измерение напряжения U-
        /// 21 2B 0C 03 00 00 00 00 0C 03 Измерение тока +
        /// 21 2D 0C 03 00 00 00 00 0C 03 Измерение тока -
        /// </summary>
        internal void Measure(byte sampleCount, MeasurmentTypeEnum measureType, MeasureDirectionEnum measureDirection, out float resultValue)
        {
            //значения протокола по порту
            CommunicationTimeouts currentTimeouts = new CommunicationTimeouts();
            // Saves the timeouts only. Both branches restore them with the port's current delays
            // rather than a saved copy.
            CommunicationTimeouts savedTimeouts = new CommunicationTimeouts();

            savedTimeouts.ReadIntervalTimeout = base.SerialPort.Timeouts.ReadIntervalTimeout;
            savedTimeouts.ReadTotalTimeoutConstant = base.SerialPort.Timeouts.ReadTotalTimeoutConstant;
            savedTimeouts.ReadTotalTimeoutMultiplier = base.SerialPort.Timeouts.ReadTotalTimeoutMultiplier;
            savedTimeouts.WriteTotalTimeoutConstant = base.SerialPort.Timeouts.WriteTotalTimeoutConstant;
            savedTimeouts.WriteTotalTimeoutMultiplier = base.SerialPort.Timeouts.WriteTotalTimeoutMultiplier;

            currentTimeouts.ReadIntervalTimeout = 0;
            // A 15000 read constant with zero interval and zero multiplier, the same profile as
            // the other quick-measurement calls.
            currentTimeouts.ReadTotalTimeoutConstant = 15000;
            currentTimeouts.ReadTotalTimeoutMultiplier = 0;
            currentTimeouts.WriteTotalTimeoutConstant = 100;
            currentTimeouts.WriteTotalTimeoutMultiplier = 0;

            this.SerialPort.SetTimeouts(currentTimeouts, this.SerialPort.Delays);
            this.SerialPort.SetPortProperties();


            // Pre-set to NaN so that every path assigns the out value before the switch decides
            // which reply field to use.
            resultValue = float.NaN;
            float resultVoltageValue = float.NaN;
            float resultCurrentValue = float.NaN;

            // The direction picks the frame to send and which of the two received floats is
            // returned. Any other value throws before any frame is sent, and the longer timeouts
            // set above stay in place.
            switch (measureDirection)
            {
                case MeasureDirectionEnum.FORWARD:

                    // The measurement type is cast to a byte and sent together with the sample
                    // count. The reply is read as two floats.
                    CommunicateWithCrcConfirmation(FrameBuilder.CreateStartForwardVoltageCurrentMeasurementFrame(sampleCount, (byte)measureType), 10);
                    float[] receivedMeasurRslt = ExtractReceivedSingle(2);
                    resultVoltageValue = receivedMeasurRslt[0];
                    resultCurrentValue = receivedMeasurRslt[1];
                    // The forward direction returns the first float, which is assigned to the
                    // voltage variable.
                    resultValue = resultVoltageValue;

                    // Restores timeouts inside each case, so the restore is skipped if the
                    // exchange in that case throws.
                    this.SerialPort.SetTimeouts(savedTimeouts, this.SerialPort.Delays);
                    this.SerialPort.SetPortProperties();

                    break;

                case MeasureDirectionEnum.REVERSE:

                    // Same exchange as the forward case, with the reverse frame builder instead.
                    CommunicateWithCrcConfirmation(FrameBuilder.CreateStartReverseVoltageCurrentMeasurementFrame(sampleCount, (byte)measureType), 10);
                    float[] receivedMeasurRslt2 = ExtractReceivedSingle(2);
                    resultVoltageValue = receivedMeasurRslt2[0];
                    resultCurrentValue = receivedMeasurRslt2[1];
                    // The reverse direction returns the second float, which is assigned to the
                    // current variable. The voltage value is read but not returned.
                    resultValue = resultCurrentValue;


                    this.SerialPort.SetTimeouts(savedTimeouts, this.SerialPort.Delays);
                    this.SerialPort.SetPortProperties();

                    break;

                default:
                    // The name of the rejected parameter is passed to the exception.
                    throw new ArgumentOutOfRangeException("measureDirection");
            }
        }


        /// <summary>
        /// 21   2B   E8   02   00   64   01 00   E3 83
        /// </summary>
        internal void MeasureVoltage(byte period, out float resultVoltageValue, out float resultCurrentValue)
        {
            //значения протокола по порту
            CommunicationTimeouts currentTimeouts = new CommunicationTimeouts();
            // Same save, set and restore pattern as Measure, with a 15000 read constant.
            CommunicationTimeouts savedTimeouts = new CommunicationTimeouts();

            savedTimeouts.ReadIntervalTimeout = base.SerialPort.Timeouts.ReadIntervalTimeout;
            savedTimeouts.ReadTotalTimeoutConstant = base.SerialPort.Timeouts.ReadTotalTimeoutConstant;
            savedTimeouts.ReadTotalTimeoutMultiplier = base.SerialPort.Timeouts.ReadTotalTimeoutMultiplier;
            savedTimeouts.WriteTotalTimeoutConstant = base.SerialPort.Timeouts.WriteTotalTimeoutConstant;
            savedTimeouts.WriteTotalTimeoutMultiplier = base.SerialPort.Timeouts.WriteTotalTimeoutMultiplier;

            currentTimeouts.ReadIntervalTimeout = 0;
            currentTimeouts.ReadTotalTimeoutConstant = 15000;
            currentTimeouts.ReadTotalTimeoutMultiplier = 0;
            currentTimeouts.WriteTotalTimeoutConstant = 100;
            currentTimeouts.WriteTotalTimeoutMultiplier = 0;

            this.SerialPort.SetTimeouts(currentTimeouts, this.SerialPort.Delays);
            this.SerialPort.SetPortProperties();

            // The period byte is passed straight into the frame; the count of 10 is the same as in
            // the other two-float measurements.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateStartQuickVoltageMeasurment(period), 10);

            // Two floats come back: index 0 is returned as voltage and index 1 as current.
            float[] receivedMeasurRslt = ExtractReceivedSingle(2);
            resultVoltageValue = receivedMeasurRslt[0];
            resultCurrentValue = receivedMeasurRslt[1];

            // Restored only after a successful extraction.
            this.SerialPort.SetTimeouts(savedTimeouts, this.SerialPort.Delays);
            this.SerialPort.SetPortProperties();
        }


        /// <summary>
        /// Forwards all seven bytes to the frame builder in the order given. No confirmation is
        /// checked after sending.
        /// </summary>
        internal void PrepareMeasurement(byte limitI, byte startI, byte variantNumberOne, byte variantNumberTwo,
            byte variantNumberThree, byte reserveByteNumberOne, byte reserveByteNumberTwo)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreatePrepareMeasurement(limitI, startI, variantNumberOne, variantNumberTwo, variantNumberThree, reserveByteNumberOne, reserveByteNumberTwo), 6);
        }

        /// <summary>
        /// Sends a command without arguments and reads no reply fields.
        /// </summary>
        internal void StartMeasure()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateStartMeasure(), 6);
        }

        /// <summary>
        /// Like StartMeasure, this method does no CheckConfirmation and no parsing.
        /// </summary>
        internal void StopMeasure()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateStopMeasure(), 6);
        }

        /// <summary>
        /// Only result_0 and result_1 are filled from the reply. type and measureCondition always
        /// come back as 0.
        /// </summary>
        internal void GetMeasuredValue(out float result_0, out float result_1, out byte type, out byte measureCondition)
        {
            // Set before the exchange because out parameters must be assigned on every path.
            result_0 = float.NaN;
            result_1 = float.NaN;
            type = 0x00;
            measureCondition = 0x00;


            //значения протокола по порту
            CommunicationTimeouts currentTimeouts = new CommunicationTimeouts();
            CommunicationTimeouts savedTimeouts = new CommunicationTimeouts();

            savedTimeouts.ReadIntervalTimeout = base.SerialPort.Timeouts.ReadIntervalTimeout;
            savedTimeouts.ReadTotalTimeoutConstant = base.SerialPort.Timeouts.ReadTotalTimeoutConstant;
            savedTimeouts.ReadTotalTimeoutMultiplier = base.SerialPort.Timeouts.ReadTotalTimeoutMultiplier;
            savedTimeouts.WriteTotalTimeoutConstant = base.SerialPort.Timeouts.WriteTotalTimeoutConstant;
            savedTimeouts.WriteTotalTimeoutMultiplier = base.SerialPort.Timeouts.WriteTotalTimeoutMultiplier;

            currentTimeouts.ReadIntervalTimeout = 0;
            currentTimeouts.ReadTotalTimeoutConstant = 15000;
            currentTimeouts.ReadTotalTimeoutMultiplier = 0;
            currentTimeouts.WriteTotalTimeoutConstant = 100;
            currentTimeouts.WriteTotalTimeoutMultiplier = 0;

            this.SerialPort.SetTimeouts(currentTimeouts, this.SerialPort.Delays);
            this.SerialPort.SetPortProperties();

            // Count 16 here matches the 16 passed to ExtractReceivedSingle below.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureValue(), 16);

            // Of the floats returned, index 0 is skipped; indexes 1 and 2 become result_0 and
            // result_1.
            float[] resultMeasuring = ExtractReceivedSingle(16);
            // Index 1 goes to result_0 and index 2 to result_1.
            result_0 = resultMeasuring[1];
            result_1 = resultMeasuring[2];

            this.SerialPort.SetTimeouts(savedTimeouts, this.SerialPort.Delays);
            this.SerialPort.SetPortProperties();

        }

        /// <summary>
        /// Overload that returns a single float. It uses count 6 and the parameterless
        /// ExtractReceivedSingle, not the two-float form.
        /// </summary>
        internal void MeasureVoltage(byte samples, out float resultVoltageValue)
        {
            resultVoltageValue = float.NaN;

            //значения протокола по порту
            CommunicationTimeouts currentTimeouts = new CommunicationTimeouts();
            CommunicationTimeouts savedTimeouts = new CommunicationTimeouts();

            savedTimeouts.ReadIntervalTimeout = base.SerialPort.Timeouts.ReadIntervalTimeout;
            savedTimeouts.ReadTotalTimeoutConstant = base.SerialPort.Timeouts.ReadTotalTimeoutConstant;
            savedTimeouts.ReadTotalTimeoutMultiplier = base.SerialPort.Timeouts.ReadTotalTimeoutMultiplier;
            savedTimeouts.WriteTotalTimeoutConstant = base.SerialPort.Timeouts.WriteTotalTimeoutConstant;
            savedTimeouts.WriteTotalTimeoutMultiplier = base.SerialPort.Timeouts.WriteTotalTimeoutMultiplier;

            currentTimeouts.ReadIntervalTimeout = 0;
            currentTimeouts.ReadTotalTimeoutConstant = 15000;
            currentTimeouts.ReadTotalTimeoutMultiplier = 0;
            currentTimeouts.WriteTotalTimeoutConstant = 100;
            currentTimeouts.WriteTotalTimeoutMultiplier = 0;

            this.SerialPort.SetTimeouts(currentTimeouts, this.SerialPort.Delays);
            this.SerialPort.SetPortProperties();

            // The samples byte goes into the frame as it is.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateStartVoltageMeasurment(samples), 6);
            // Reads one float from the reply, unlike the array overload used elsewhere.
            resultVoltageValue = ExtractReceivedSingle();

            this.SerialPort.SetTimeouts(savedTimeouts, this.SerialPort.Delays);
            this.SerialPort.SetPortProperties();
        }

        /// <summary>
        /// The range enum is sent as one byte, then the confirmation is checked.
        /// </summary>
        internal void SetQuickVoltmeterRange(VoltageRangeEnum voltageRange)
        {
            this.CommunicateWithCrcConfirmation(FrameBuilder.CreateQuickVoltmeterRange((byte)voltageRange), 3);
            CheckConfirmation();
        }

        /// <summary>
        /// The PWM value is cast to ushort, so the frame builder receives a 16-bit value.
        /// </summary>
        internal void SetGenerator(PWMEnum pwmValue)
        {
            this.CommunicateWithCrcConfirmation(FrameBuilder.CreateChangePWM((ushort)pwmValue), 3);
            CheckConfirmation();
        }

        /// <summary>
        /// Sends an argumentless frame and checks the confirmation reply.
        /// </summary>
        internal void StopMeasurmentSequence()
        {
            this.CommunicateWithCrcConfirmation(FrameBuilder.CreateStopMeasurmentSequenceFrame(), 3);
            CheckConfirmation();
        }

        /// <summary>
        /// Casting each gain through ushort to byte keeps only the low byte. SetVoltageGain, by
        /// contrast, sends both the high and the low byte of its value.
        /// </summary>
        internal void SetAmplifiere(VoltageGainEnum voltageGain, CurrentGainEnum currentGain, MeasurmentTypeEnum measurmentType)
        {
            // Sends the voltage gain, then the current gain, then the measurement type, one byte
            // each.
            this.CommunicateWithCrcConfirmation(FrameBuilder.CreateSetAmplifieresFrame((byte)((ushort)voltageGain), (byte)((ushort)currentGain), (byte)measurmentType), 3);
            CheckConfirmation();
        }

        /// <summary>
        /// Проверить наличие разъемов БН у датчика испытательного напряжения и тока
        /// </summary>
        /// <param name="connectorDetected"></param>
        internal void CheckBananaConnectorProtection(out bool connectorDetected)
        {
            //Переменные для возвращения состояний из метода CheckStatus
            byte status1 = 0xFF;
            // These initial values are overwritten by CheckStatus, which assigns all four bytes
            // from the reply.
            byte status2 = 0xFF;
            byte status3 = 0xFF;
            byte status4 = 0xFF;
            connectorDetected = false;

            // Only the third status byte is used here.
            this.CheckStatus(out status1, out status2, out status3, out status4);


            // Bit 0 of the third status byte sets connectorDetected; the other bits are ignored.
            connectorDetected = Conversion.BitTest(status3, 0);
        }

        /// <summary>
        /// Identical to SetMeterMode. ViewWarningsAndState uses it to move between the measuring,
        /// user and calibration modes.
        /// </summary>
        internal void EnterMode(MeterModeEnum meterMode)
        {
            this.CommunicateWithCrcConfirmation(FrameBuilder.CreateSetMeterMode((byte)meterMode), 3);
            CheckConfirmation();
        }

        /// <summary>
        /// Sends the status frame with count 6 and then reads the first four bytes from the port's
        /// input buffer.
        /// </summary>
        internal void CheckStatus(out byte status1, out byte status2, out byte status3, out byte status4)
        {
            // The exchange must finish before ReceiveStatus, because the bytes are read from the
            // buffer this call fills.
            this.CommunicateWithCrcConfirmation(FrameBuilder.CreateStatusFrame(), 6);
            this.ReceiveStatus(out status1, out status2, out status3, out status4);
        }


        /// <summary>
        /// Uses count 11 and unpacks six single bytes, unlike the array overload, which unpacks
        /// eight bytes into three arrays.
        /// </summary>
        internal void CheckFullStatus(out byte status1, out byte status2, out byte status3, out byte status4, out byte status5, out byte status6)
        {
            // The reply is parsed from the input buffer straight after this exchange.
            this.CommunicateWithCrcConfirmation(FrameBuilder.CreateFullStatusFrame(), 11);
            this.ReceiveFullStatus(out status1, out status2, out status3, out status4, out status5, out status6);
        }

        /// <summary>
        /// Builds a multi-line report from two full-status reads. The first read, in the measuring
        /// mode, supplies the mode field. The second, taken after switching to user mode, supplies
        /// the state, warning and info bits. The meter is then returned to calibration mode.
        /// </summary>
        internal void ViewWarningsAndState(out string currentStatus)
        {

            // Collects one entry per checked field. Fields that are not set add an empty string,
            // which is skipped when the text is built.
            List<string> errorList = new List<string>();

            byte[] status1Array = new byte[1] { 0xFF };
            byte[] warningsArray = new byte[4] { 0xFF, 0xFF, 0xFF, 0xFF };
            byte[] infoArray = new byte[3] { 0xFF, 0xFF, 0xFF };

            //Проверить полный статус в режиме измерения
            this.CheckFullStatus(out status1Array, out warningsArray, out infoArray, MeterModeEnum.MEASURING);
            // Kept aside because the next CheckFullStatus call replaces status1Array. The mode is
            // later decoded from this first byte.
            byte status1Local = status1Array[0];

            //Попробовать перейти в режим пользователя. В этом режиме можно увидеть ошибку К01
            try
            {
                // If either the mode switch or the second status read throws, the catch block
                // below takes over.
                this.EnterMode(MeterModeEnum.USER);
                // These arrays replace the ones from the measuring-mode read. All later bit
                // checks, except the mode field, use this user-mode reply.
                this.CheckFullStatus(out status1Array, out warningsArray, out infoArray, MeterModeEnum.USER);
            }
            catch
            {
                //Если не удалось перейти в режим пользователя выдать информацию
                currentStatus = StatusInfo.M_CannotResolveStatusInfo;
                //И вернуться в режим калибровки
                this.EnterMode(MeterModeEnum.CALIBRATION);
                // The bare catch accepts any exception. If the switch back to calibration throws
                // inside it, that exception reaches the caller.
                return;
            }

            //Удалить ошибку К01 в режиме пользователя после чтения ошибки
            this.CleanCurrentSourceErrors();

            //Вернуться в режим калибровки
            this.EnterMode(MeterModeEnum.CALIBRATION);

            //Обработка полного статуса
            int status = (status1Array[0] & (byte)ExtendedStatusEnum.MeterStateBitMask);
            // The state is the first byte of the user-mode reply, masked. Values 0 to 7 each add
            // one message; any other value adds nothing.
            switch (status)
            {
                //Измерение: Состояние измерителя 0
                case 0:
                    errorList.Add(StatusInfo.M_MeterState0);
                    break;
                //Измерение: Состояние измерителя 1 – обновление ПО»
                case 1:
                    errorList.Add(StatusInfo.M_MeterState1);
                    break;
                //Измерение: Состояние измерителя 2 – измерение напряжения
                case 2:
                    errorList.Add(StatusInfo.M_MeterState2);
                    break;
                //Измерение: Состояние измерителя 3 – измерение тока
                case 3:
                    errorList.Add(StatusInfo.M_MeterState3);
                    break;
                //Измерение: Состояние измерителя 4 – калибровка
                case 4:
                    errorList.Add(StatusInfo.M_MeterState4);
                    break;
                //Измерение: Состояние измерителя 5 – итоговая строка тестирования
                case 5:
                    errorList.Add(StatusInfo.M_MeterState5);
                    break;
                //Измерение: Состояние измерителя 6 – клавиатурный тест
                case 6:
                    errorList.Add(StatusInfo.M_MeterState6);
                    break;
                //Измерение: Состояние измерителя 7 – калибровка компонент
                case 7:
                    errorList.Add(StatusInfo.M_MeterState7);
                    break;
            }

            //Обработка текущего режима
            status = (status1Local >> (int)ExtendedStatusEnum.MeterModeBitShift) & 0x0f;
            // The mode is taken from the saved measuring-mode byte, shifted down and masked to 4
            // bits. Only 0, 1 and 3 add a message, so 2 and 4 to 15 add nothing.
            switch (status)
            {
                //Измерение: Режим измерения – Ручной выбор диапазона
                case 0:
                    errorList.Add(StatusInfo.M_MeterMode0);
                    break;
                //Измерение: Режим измерения – Авто выбор диапазона
                case 1:
                    errorList.Add(StatusInfo.M_MeterMode1);
                    break;
                //Измерение: Режим измерения – Калибровка
                case 3:
                    errorList.Add(StatusInfo.M_MeterMode3);
                    break;
            }

            //Внутренние состояния (разные информационные сообщения о состоянии схем и т.п.)
            errorList.Add(Conversion.BitTest(warningsArray[0], 0) ? StatusInfo.M_WarningFlag1Bit0 : string.Empty);
            // Each bit test adds its message when set, or an empty string when clear. If
            // warningsArray[0] is 0x05, only bits 0 and 2 produce visible lines.
            errorList.Add(Conversion.BitTest(warningsArray[0], 1) ? StatusInfo.M_WarningFlag1Bit1 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[0], 2) ? StatusInfo.M_WarningFlag1Bit2 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[0], 3) ? StatusInfo.M_WarningFlag1Bit3 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[0], 4) ? StatusInfo.M_WarningFlag1Bit4 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[0], 5) ? StatusInfo.M_WarningFlag1Bit5 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[0], 6) ? StatusInfo.M_WarningFlag1Bit6 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[0], 7) ? StatusInfo.M_WarningFlag1Bit7 : string.Empty);

            errorList.Add(Conversion.BitTest(warningsArray[1], 0) ? StatusInfo.M_WarningFlag2Bit0 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[1], 1) ? StatusInfo.M_WarningFlag2Bit1 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[1], 2) ? StatusInfo.M_WarningFlag2Bit2 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[1], 3) ? StatusInfo.M_WarningFlag2Bit3 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[1], 4) ? StatusInfo.M_WarningFlag2Bit4 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[1], 5) ? StatusInfo.M_WarningFlag2Bit5 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[1], 6) ? StatusInfo.M_WarningFlag2Bit6 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[1], 7) ? StatusInfo.M_WarningFlag2Bit7 : string.Empty);

            errorList.Add(Conversion.BitTest(warningsArray[2], 0) ? StatusInfo.M_WarningFlag3Bit0 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[2], 1) ? StatusInfo.M_WarningFlag3Bit1 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[2], 2) ? StatusInfo.M_WarningFlag3Bit2 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[2], 3) ? StatusInfo.M_WarningFlag3Bit3 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[2], 4) ? StatusInfo.M_WarningFlag3Bit4 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[2], 5) ? StatusInfo.M_WarningFlag3Bit5 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[2], 6) ? StatusInfo.M_WarningFlag3Bit6 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[2], 7) ? StatusInfo.M_WarningFlag3Bit7 : string.Empty);

            // Only bits 0 and 1 of the fourth warning byte are reported.
            errorList.Add(Conversion.BitTest(warningsArray[3], 0) ? StatusInfo.M_WarningFlag4Bit0 : string.Empty);
            errorList.Add(Conversion.BitTest(warningsArray[3], 1) ? StatusInfo.M_WarningFlag4Bit1 : string.Empty);

            //Биты информации
            errorList.Add(Conversion.BitTest(infoArray[0], 0) ? StatusInfo.M_InfoFlag1Bit0 : string.Empty);
            // For the first info byte, bits 0 to 4 and bit 7 are reported. Bits 5 and 6 are not
            // tested.
            errorList.Add(Conversion.BitTest(infoArray[0], 1) ? StatusInfo.M_InfoFlag1Bit1 : string.Empty);
            errorList.Add(Conversion.BitTest(infoArray[0], 2) ? StatusInfo.M_InfoFlag1Bit2 : string.Empty);
            errorList.Add(Conversion.BitTest(infoArray[0], 3) ? StatusInfo.M_InfoFlag1Bit3 : string.Empty);
            errorList.Add(Conversion.BitTest(infoArray[0], 4) ? StatusInfo.M_InfoFlag1Bit4 : string.Empty);
            //Бит режима калибровки не показывается, его перекрывает режим пользователя
            errorList.Add(Conversion.BitTest(infoArray[0], 7) ? StatusInfo.M_InfoFlag1Bit7 : string.Empty);
            // Only bits 0 and 1 of the second info byte are reported; the third info byte is read
            // but never tested.
            errorList.Add(Conversion.BitTest(infoArray[1], 0) ? StatusInfo.M_InfoFlag2Bit0 : string.Empty);
            errorList.Add(Conversion.BitTest(infoArray[1], 1) ? StatusInfo.M_InfoFlag2Bit1 : string.Empty);


            //Собрать и вернуть строку из собранных состояний
            currentStatus = StatusInfo.M_MeterInternalFlags + System.Environment.NewLine;
            // Appends each non-empty message as its own line after the header. With two set flags
            // the result is the header plus two lines, each starting with "-" and ending with
            // NewLine.
            foreach (string item in errorList)
            {
                // This filter drops the empty placeholders added for clear bits.
                if (!string.IsNullOrEmpty(item))
                {
                    currentStatus += "-" + item + System.Environment.NewLine;
                }
            }

        }

        /// <summary>
        /// The mode argument does not change what is sent: both branches build the same full-status
        /// frame with count 11.
        /// </summary>
        internal void CheckFullStatus(out byte[] status, out byte[] warning, out byte[] info, MeterModeEnum mode)
        {
            // Both outcomes of this test run the same call, so callers get the same exchange in
            // any mode.
            if (mode == MeterModeEnum.CALIBRATION)
            {
                this.CommunicateWithCrcConfirmation(FrameBuilder.CreateFullStatusFrame(), 11);
            }
            else
            {
                this.CommunicateWithCrcConfirmation(FrameBuilder.CreateFullStatusFrame(), 11);
            }
            // Unpacks the reply into a one-byte status array, a four-byte warnings array and a
            // three-byte info array.
            this.ReceiveFullStatus(out status, out warning, out info);
        }

        /// <summary>
        /// Returns two floats from fixed positions in the raw reply, parsed with BinaryReader
        /// rather than ExtractReceivedSingle.
        /// </summary>
        internal void MeasureConnectorTemperature(out float resultRightConnectorTemperature, out float resultLeftConnectorTemperature)
        {

            // NaN defaults satisfy the out parameters before any exchange; they are overwritten
            // only when parsing succeeds.
            resultLeftConnectorTemperature = float.NaN;
            resultRightConnectorTemperature = float.NaN;

            //значения протокола по порту
            CommunicationTimeouts currentTimeouts = new CommunicationTimeouts();
            CommunicationTimeouts savedTimeouts = new CommunicationTimeouts();

            savedTimeouts.ReadIntervalTimeout = base.SerialPort.Timeouts.ReadIntervalTimeout;
            savedTimeouts.ReadTotalTimeoutConstant = base.SerialPort.Timeouts.ReadTotalTimeoutConstant;
            savedTimeouts.ReadTotalTimeoutMultiplier = base.SerialPort.Timeouts.ReadTotalTimeoutMultiplier;
            savedTimeouts.WriteTotalTimeoutConstant = base.SerialPort.Timeouts.WriteTotalTimeoutConstant;
            savedTimeouts.WriteTotalTimeoutMultiplier = base.SerialPort.Timeouts.WriteTotalTimeoutMultiplier;

            currentTimeouts.ReadIntervalTimeout = 0;
            //Время ответа может быть до 1900 мс в случае, если температура 
            //контактов вблизи окружающей температуры (медленно нагревается)
            currentTimeouts.ReadTotalTimeoutConstant = 2000;    
            // With the interval and the multiplier at 0, the 2000 constant alone caps the wait,
            // leaving about 100 ms of margin over the noted 1900 ms.
            currentTimeouts.ReadTotalTimeoutMultiplier = 0;
            currentTimeouts.WriteTotalTimeoutConstant = 100;
            currentTimeouts.WriteTotalTimeoutMultiplier = 0;

            this.SerialPort.SetTimeouts(currentTimeouts, this.SerialPort.Delays);
            this.SerialPort.SetPortProperties();

            // Count 16 is passed to the exchange, but only the first 12 buffer bytes are parsed
            // below.
            this.CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureConnectorTemperature(), 16);
            // The writer and the reader share this one stream, so after writing, the position must
            // be moved back before reading.
            MemoryStream receivedData = new MemoryStream();
            BinaryWriter receivedDataWriter = new BinaryWriter(receivedData);
            BinaryReader receivedDataReader = new BinaryReader(receivedData);
            // Throws if the input buffer holds fewer than 12 bytes from offset 0.
            receivedDataWriter.Write(this.SerialPort.GetInputBuffer(), 0, 12); // Записать в MemoryStream полученное от прибора сообщение
            // Bytes 0 to 3 are skipped; the two floats sit at 4 to 7 and 8 to 11.
            receivedData.Position = 4;
            // BinaryReader reads a little-endian 4-byte float, so the first value comes from bytes
            // 4 to 7.
            resultRightConnectorTemperature = receivedDataReader.ReadSingle();
            // The second float, bytes 8 to 11, is the left connector value.
            resultLeftConnectorTemperature = receivedDataReader.ReadSingle();

            // Restored only when parsing succeeded; an exception above leaves the 2000 read limit
            // in place.
            this.SerialPort.SetTimeouts(savedTimeouts, this.SerialPort.Delays);
            this.SerialPort.SetPortProperties();

        }


        /// <summary>
        /// Получить статус.
        /// </summary>
        /// <param name="status1"> Статус1. Первый байт ответа.</param>
        /// <param name="status2">Статус2. Второй байт ответа.</param>
        /// <param name="status3">Статус3. Третий байт ответа.</param>
        /// <param name="status4">Статус4. Четвертый байт ответа.</param>
        private void ReceiveStatus(out byte status1, out byte status2, out byte status3, out byte status4)
        {
            // These defaults are replaced by the reads below, which cannot run short, because 8
            // bytes are written first.
            status1 = 0xff;
            status2 = 0xff;
            status3 = 0xff;
            status4 = 0xff;

            // Copies the buffer into a stream so bytes can be read one by one with BinaryReader.
            // The stream is rewound before reading.
            MemoryStream receivedData = new MemoryStream();
            BinaryWriter receivedDataWriter = new BinaryWriter(receivedData);
            BinaryReader receivedDataReader = new BinaryReader(receivedData);
            // Copies 8 bytes but reads only the first 4; the buffer must hold at least 8 bytes or
            // Write throws.
            receivedDataWriter.Write(this.SerialPort.GetInputBuffer(), 0, 8); // Записать в MemoryStream полученное от прибора сообщение
            receivedData.Position = 0;
            // Reply bytes 0 to 3 map to status1 to status4 in order.
            status1 = receivedDataReader.ReadByte();
            status2 = receivedDataReader.ReadByte();
            status3 = receivedDataReader.ReadByte();
            status4 = receivedDataReader.ReadByte();

        }

        /// <summary>
        /// Проверить полный статус.
        /// </summary>
        /// <param name="status1"> Статус1. Первый байт ответа.</param>
        /// <param name="status2">Статус2. Второй байт ответа.</param>
        /// <param name="status3">Статус3. Третий байт ответа.</param>
        /// <param name="status4">Статус4. Четвертый байт ответа.</param>
        /// <param name="status5">Статус5. Пятый байт ответа.</param>
        /// <param name="status6">Статус6. Шестой байт ответа.</param>
        private void ReceiveFullStatus(out byte status1, out byte status2, out byte status3, out byte status4,out byte status5, out byte status6)
        {
            // Defaults that are always overwritten, since 8 bytes are written and only 6 are read.
            status1 = 0xff;
            status2 = 0xff;
            status3 = 0xff;
            status4 = 0xff;
            status5 = 0xff;
            status6 = 0xff;

            MemoryStream receivedData = new MemoryStream();
            BinaryWriter receivedDataWriter = new BinaryWriter(receivedData);
            BinaryReader receivedDataReader = new BinaryReader(receivedData);
            // The count of 8 here differs from the 11 passed to the exchange; only bytes 0 to 5
            // are used.
            receivedDataWriter.Write(this.SerialPort.GetInputBuffer(), 0, 8); // Записать в MemoryStream полученное от прибора сообщение
            receivedData.Position = 0;
            // Reply bytes 0 to 5 map to status1 to status6.
            status1 = receivedDataReader.ReadByte();
            status2 = receivedDataReader.ReadByte();
            status3 = receivedDataReader.ReadByte();
            status4 = receivedDataReader.ReadByte();
            status5 = receivedDataReader.ReadByte();
            status6 = receivedDataReader.ReadByte();
        }

        /// <summary>
        /// Проверить полный статус.
        /// </summary>
        /// <param name="status">Статус. Первый байт ответа.</param>
        /// <param name="warnings">Предупреждения. Байты со второго по пятый.</param>
        /// <param name="info">Информация. Байты с шестого по восьмой.</param>
        private void ReceiveFullStatus(out byte[] status, out byte[] warnings, out byte[] info)
        {
            // New arrays are allocated on every call, so data from an earlier reply cannot leak
            // into this result.
            status = new byte[1] {0xff};
            warnings = new byte[4] {0xff, 0xff, 0xff, 0xff };
            info = new byte[3] {0xff, 0xff, 0xff};

            MemoryStream receivedData = new MemoryStream();
            BinaryWriter receivedDataWriter = new BinaryWriter(receivedData);
            BinaryReader receivedDataReader = new BinaryReader(receivedData);
            // Copies 11 bytes, the same count passed to the full-status exchange. Bytes 8 to 10
            // are copied but never read.
            receivedDataWriter.Write(this.SerialPort.GetInputBuffer(), 0, 11); // Записать в MemoryStream полученное от прибора сообщение
            receivedData.Position = 0;
            // Byte 0 is the status; bytes 1 to 4 fill warnings[0..3].
            status[0] = receivedDataReader.ReadByte();
            warnings[0] = receivedDataReader.ReadByte();
            warnings[1] = receivedDataReader.ReadByte();
            warnings[2] = receivedDataReader.ReadByte();
            warnings[3] = receivedDataReader.ReadByte();
            // Bytes 5 to 7 fill info[0..2].
            info[0] = receivedDataReader.ReadByte();
            info[1] = receivedDataReader.ReadByte();
            info[2] = receivedDataReader.ReadByte();
        }




        #endregion


    }
}
