/*
 * Sends request frames built by the frame builder over the serial port and checks the replies.
 * Each public command first stores the expected reply length in NumberOfBytesToRead and then calls
 * CommunicateWithCrcConfirmation, which ends in communicateWithCrcConfirmationBase. That method
 * writes the frame, retries when the reply has the wrong length or a bad trailing 2-byte CRC, and
 * restarts the port on port errors. After a successful exchange the command parses the port's
 * input buffer, either checking a single acknowledge byte or decoding floats, flags, text or raw
 * bytes. NumberOfBytesToRead and the last-send time are shared between calls, so the length must
 * be set before each exchange.
 */
using Telbetor.Devices.Communication;
using Telbetor.Security;
using System;
using System.IO;

namespace Telbetor.Devices.Specialized.Testers.TesterPx
{
    /// <summary>
    /// класс, реализующий взаимодействие устройства с его коммуникационной подсистемы через последовательный порт
    /// </summary>
    /// <typeparam name="TFrameBuilder">
    /// тип, используемый для построения кадра
    /// </typeparam>
    [CLSCompliant(false)]
    public class TesterPxTesterSerialCommunication<TFrameBuilder> : SerialPortDeviceCommunicationWithFrameBuilder<TFrameBuilder>
               where TFrameBuilder : TesterPxTesterFrameBuilder, new()
    {
        /// <summary>
        /// метод результата чтения из последовательного порта
        /// </summary>
        /// <returns>
        ///     результата чтения из последовательного порта
        /// </returns>
        protected virtual byte[] GetSerialPortInputBuffer()
        {
            // Parsers read this buffer after an exchange; the parsers below leave out the last two
            // reply bytes, which are the CRC.
            return SerialPort.GetInputBuffer();
        }

        /// <summary>
        /// метод полученных данных последовательного порта
        /// </summary>
        /// <returns>
        ///     полученные данные последовательного порта
        /// </returns>
        protected virtual int SerialPortContentReaded()
        {
            // Byte count of the last read. The exchange compares it with NumberOfBytesToRead, and
            // parsers use the count minus the 2 CRC bytes as the payload size.
            return SerialPort.BytesRead;
        }

        /// <summary>
        ///     метод обмена информацией с устройством в рамках логической расширяемой
        ///     последовательности (с возможностью проведения нескольких итераций)
        ///     в конце добавляется код циклического избыточного контроля
        ///     (с подтверждением корректности полученных данных)
        /// </summary>
        /// <param name='initialFrame'>
        /// исходный кадр
        /// </param>
        protected virtual void CommunicateWithCrcConfirmation(byte[] initialFrame)
        {
            // Uses CommunicationAttempts (3) write attempts per port-repair round and leaves the
            // port timeouts as they are.
            communicateWithCrcConfirmationBase(initialFrame, CommunicationAttempts);
        }

        /// <summary>
        ///     метод обмена информацией с устройством в рамках логической расширяемой
        ///     последовательности (с возможностью проведения нескольких итераций)
        ///     в конце добавляется код циклического избыточного контроля
        ///     (с подтверждением корректности полученных данных)
        /// </summary>
        /// <param name='initialFrame'>
        /// исходный кадр
        /// </param>
        /// <param name='attempts'>
        /// количество попыток
        /// </param>
        /// <param name='readTotalTimeoutConstant'>
        /// константа общего времени ожидания ответа при выполнении операции чтения
        /// </param>
        protected virtual void CommunicateWithCrcConfirmation(byte[] initialFrame, int attempts, uint readTotalTimeoutConstant)
        {
            // Saves the current read total-timeout constant and replaces it for this one exchange;
            // the controller's port configuration sets it to 1000.
            var timeoutsActual = SerialPort.Timeouts;
            var readTotalTimeoutConstantLast = timeoutsActual.ReadTotalTimeoutConstant;
            timeoutsActual.ReadTotalTimeoutConstant = readTotalTimeoutConstant;
            var delays = new IO.SerialCommunication.CommunicationDelays
            {
                DelayMsBeforeSerialPortWrite = DelayMsBeforeSerialPortWrite
            };
            // The new timeouts are passed with a delay setting built from
            // DelayMsBeforeSerialPortWrite, then applied with SetPortProperties, the same order
            // the controller uses when it configures the port.
            SerialPort.SetTimeouts(timeoutsActual, delays);
            SerialPort.SetPortProperties();
            communicateWithCrcConfirmationBase(initialFrame, attempts);

            // Puts the saved constant back and reapplies it so later exchanges use the normal
            // timeout; this is reached only when the exchange returns normally.
            timeoutsActual.ReadTotalTimeoutConstant = readTotalTimeoutConstantLast;
            SerialPort.SetTimeouts(timeoutsActual, delays);
            SerialPort.SetPortProperties();
        }

        protected float[] GetFloatsFromSerialPort()
        {
            // The reply must be whole 4-byte floats plus a 2-byte CRC. For example, 10 bytes read
            // gives 8 payload bytes and 2 floats, while 11 bytes leaves 9 % 4 = 1 and is rejected.
            // With fewer than 2 bytes the remainder is negative, the check passes, and the Write
            // below fails on its negative count instead.
            if ((SerialPortContentReaded() - 2) % 4 > 0)
                throw new Communication.Exceptions.AnswerIncorrectException(Device);

            float[] result = new float[(SerialPortContentReaded() - 2) / 4];
            MemoryStream stream = new MemoryStream();
            BinaryReader streamReader = new BinaryReader(stream);
            // Only the payload is copied; ReadSingle decodes each float from 4 little-endian
            // bytes.
            new BinaryWriter(stream).Write(GetSerialPortInputBuffer(), 0, SerialPortContentReaded() - 2);
            stream.Position = 0;
            for (int i = 0; i < result.Length; i++)
                result[i] = streamReader.ReadSingle();
            return result;
        }

        #region Служебные поля
        /// <summary>
        /// 6 and 21 are the ASCII ACK and NAK control codes; CheckComfirmation compares the first
        /// reply byte with SignalAck.
        /// </summary>
        protected const int SignalAck = 6; //предрасчитанный int значение кода подтверждения получения кадра

        protected const int SignalNAck = 21; //предрасчитанный int значение кода отрицания(не подтверждения) получения кадра
        #endregion
        #region Поля
        /// <summary>
        ///     время последней отправки кадра
        /// </summary>
        private DateTime m_TimeOffLastSend = DateTime.Now;
        #endregion
        #region Публичные свойства

        /// <summary>
        ///     строка, содержащаяся в возвращаемом устройством ответе на запрос идентификации
        /// </summary>
        public virtual string DeviceNameToSearch
        {
            // The base getter throws, so a derived class must override it before ObtainDeviceName
            // or the controller's identification tests can run.
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Максимально доступное колиество номеров тестовых параметров
        /// </summary>
        public int TestParametersMax
        {
            // Sizes the test-parameter exchanges. At 8 bytes per parameter, ReceiveTestParamaters
            // gets a 240-byte payload; at 4 bytes per result, ReceiveLastTestResults gets 120
            // bytes. Each reply also carries 2 CRC bytes.
            get { return 30; }
        }

        #endregion
        #region Свойства

        /// <summary>
        ///     количество попыток связи с устройством
        /// </summary>
        protected virtual int CommunicationAttempts
        {
            // How many times one frame is written and its reply read within a single port-repair
            // round before NoResponseException is thrown.
            get { return 3; }
        }

        /// <summary>
        ///     текущий период задержки(мсек), с которым данные записываются в порт
        /// </summary>
        protected virtual int DelayMsBeforeSerialPortWrite
        {
            get { return 0; }
        }

        /// <summary>
        /// количество считываемых байтов
        /// </summary>
        protected int NumberOfBytesToRead { get; set; }

        /// <summary>
        ///     максимальное количество попыток восстановить работу последовательного
        ///     порта или переоткрыть его
        /// </summary>
        protected virtual int RepairPortsAttempts
        {
            // Outer rounds of communicateWithCrcConfirmationBase; only port-closed and
            // port-operation errors lead to another round, after RestartPort.
            get { return 10; }
        }
        #endregion
        #region Публичные методы

        /// <summary>
        ///     получить от устройства его название, определенное его производителем
        /// </summary>
        /// <returns>
        ///     название устройства
        /// </returns>
        public virtual string ObtainDeviceName()
        {
            // The reply is the name length plus 10 bytes, the last 2 being CRC, and the first name
            // length + 8 bytes are decoded. For a 5-character search string, 15 bytes are expected
            // and 13 are decoded as ASCII, so the text is longer than the search string and
            // callers test it with Contains.
            NumberOfBytesToRead = DeviceNameToSearch.Length + 10;            
            CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame());
            return System.Text.Encoding.ASCII.GetString(GetSerialPortInputBuffer(), 0, DeviceNameToSearch.Length + 8);
        }

        public void ClearAll()
        {
            // Set-style commands expect 3 bytes, a status byte followed by the CRC;
            // CheckComfirmation then requires that byte to be ACK.
            NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateClearAllFrame());
            CheckComfirmation();
        }

        public void SetState(byte address, byte numberPort, bool state)
        {
            NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetStateFrame(address, numberPort, state));
            CheckComfirmation();
        }

        public void SetSupply(byte number, bool state)
        {
            NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetSupplyFrame(number, state));
            CheckComfirmation();
        }

        public bool GetState(byte address, byte numberPort)
        {
            NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateGetStateFrame(address, numberPort));
            // The first reply byte must be exactly 0 (returns false) or 1 (returns true); any
            // other value is an incorrect answer.
            if (GetSerialPortInputBuffer()[0] != 0 && GetSerialPortInputBuffer()[0] != 1)
                throw new Communication.Exceptions.AnswerIncorrectException(Device);

            if (GetSerialPortInputBuffer()[0] == 0)
                return false;

            return true;
        }

        public void SetVoltmeter(Byte setting)
        {
            NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetVoltmeterFrame(setting));
            CheckComfirmation();
        }

        public void SetOscilloscope(Byte setting)
        {
            NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetOscilloscopeFrame(setting));
            CheckComfirmation();
        }

        public void SetSwitch(Byte setting, Boolean state)
        {
            NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetSwitchFrame(setting, state));
            CheckComfirmation();
        }

        public void Set2_5VadjVoltage(Byte setting)
        {
            NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSet2_5VadjVoltageFrame(setting));
            CheckComfirmation();
        }

        public void SetFlashingLeds(Byte setting)
        {
            NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetFlashingLedsFrame(setting));
            CheckComfirmation();
        }

        public void ReadFlashingLeds(out System.Collections.Generic.List<float> LedsTime, out System.Collections.Generic.List<bool> LedsState)
        {
            // The reply length depends on the LED count, so 256 is an upper bound. A shorter reply
            // fails the length test on every attempt and ends in NoResponseException.
            NumberOfBytesToRead = 256;
            try
            {
                CommunicateWithCrcConfirmation(FrameBuilder.CreateReadFlashingLedsFrame());
            }
            catch (Communication.Exceptions.NoResponseException)
            {
                // That exception is accepted when some bytes arrived, because the length is
                // checked against the count byte below; with nothing read it is rethrown.
                if (SerialPortContentReaded() <= 0)
                    throw;
            }

            int count = GetSerialPortInputBuffer()[0];

            // Layout: 1 count byte, then count records of a 4-byte float time and a 1-byte state,
            // then 2 CRC bytes. For count = 2 that is 5 × 2 + 3 = 13 bytes; any other total is
            // rejected.
            if ((5 * count + 3) != SerialPortContentReaded())
                throw new Communication.Exceptions.AnswerIncorrectException(Device);

            LedsTime = new System.Collections.Generic.List<float>();
            LedsState = new System.Collections.Generic.List<bool>();
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.BinaryReader BinReader = new System.IO.BinaryReader(stream);
            new System.IO.BinaryWriter(stream).Write(GetSerialPortInputBuffer());
            // Reading starts after the count byte; ReadBoolean treats any non-zero state byte as
            // true.
            stream.Position = 1;
            for (int i = 0; i < count; i++)
            {
                LedsTime.Add(BinReader.ReadSingle());
                LedsState.Add(BinReader.ReadBoolean());
            }
        }

        public void SendTestParamaters(byte[] array)
        {
            NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSendTestParamatersFrame(array));
            CheckComfirmation();
        }

        public byte[] ReceiveTestParamaters()
        {
            // Expects 8 × 30 + 2 = 242 bytes and returns the first 240, dropping the CRC.
            NumberOfBytesToRead = 2 + 8 * (TestParametersMax);
            CommunicateWithCrcConfirmation(FrameBuilder.CreateReceiveTestParamatersFrame());
            if (SerialPortContentReaded() != 8 * TestParametersMax + 2)
                throw new Communication.Exceptions.AnswerIncorrectException(Device);

            byte[] resultbytes = new byte[8 * TestParametersMax];
            Array.Copy(GetSerialPortInputBuffer(), resultbytes, 8 * TestParametersMax);
            return resultbytes;
        }

        public float[] ReceiveLastTestResults()
        {
            // Expects 4 × 30 + 2 = 122 bytes holding 30 floats. BitConverter.ToSingle uses the
            // machine's byte order, whereas the BinaryReader used by the other float parsers
            // always reads little-endian.
            NumberOfBytesToRead = 2 + 4 * (TestParametersMax);
            CommunicateWithCrcConfirmation(FrameBuilder.CreateReceiveLastTestResultsFrame());
            if (SerialPortContentReaded() != 2 + 4 * TestParametersMax)
                throw new Communication.Exceptions.AnswerIncorrectException(Device);

            float[] floatarr = new float[TestParametersMax];
            for (int i = 0; i < floatarr.Length; i++)
                floatarr[i] = BitConverter.ToSingle(GetSerialPortInputBuffer(), i * 4);

            return floatarr;
        }

        public void StartStopTest(bool start)
        {
            NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateStartStopTestFrame(start));
            CheckComfirmation();
        }

        public string GetSerialNumber()
        {
            string snString = string.Empty;
            // The reply is 8 bytes: six serial-number characters and the CRC. Each byte is cast
            // straight to a char, so it becomes the code point with the same number.
            NumberOfBytesToRead = 8;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateGetSerialNumberFrame());
            if (NumberOfBytesToRead != 8)
                throw new Communication.Exceptions.AnswerIncorrectException(Device);

            for (int i = 0; i < 6; i++)
                snString += (Char)GetSerialPortInputBuffer()[i];

            return snString;
        }

        public void SetSerialNumber(string serialNumber)
        {
            NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetSerialNumberFrame(serialNumber));
            CheckComfirmation();
        }

        public void GetVoltage(Byte voltages, out float notScaledResult, out float scaledResult)
        {
            // The reply is 10 bytes: two 4-byte floats, unscaled first and then scaled, followed
            // by the CRC.
            NumberOfBytesToRead = 10;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateGetVoltageFrame(voltages));
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.BinaryReader streamReader = new System.IO.BinaryReader(stream);
            new System.IO.BinaryWriter(stream).Write(GetSerialPortInputBuffer(), 0, SerialPortContentReaded() - 2);
            stream.Position = 0;
            notScaledResult = streamReader.ReadSingle();
            scaledResult = streamReader.ReadSingle();
        }

        public void GetCoeffValues(Byte canal, out Double coeffA, out Double coeffB)
        {
            // Same 10-byte layout as GetVoltage; the coefficients arrive as single-precision
            // floats and are widened to double on assignment.
            NumberOfBytesToRead = 10;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateGetCoeffFrame(canal));
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.BinaryReader streamReader = new System.IO.BinaryReader(stream);
            new System.IO.BinaryWriter(stream).Write(GetSerialPortInputBuffer(), 0, SerialPortContentReaded() - 2);
            stream.Position = 0;
            coeffA = streamReader.ReadSingle();
            coeffB = streamReader.ReadSingle();
        }

        public void SetCoeffValues(Byte canal, Double coeffA, Double coeffB)
        {
            NumberOfBytesToRead = 3;
            CommunicateWithCrcConfirmation(FrameBuilder.CreateSetCoeffFrame(canal, coeffA, coeffB));
            CheckComfirmation();
        }
        #endregion
        #region Защищенные методы

        protected void CheckComfirmation()
        {
            // Only the first reply byte is checked; any value other than ACK, NAK included, raises
            // AnswerIncorrectException.
            if (GetSerialPortInputBuffer()[0] != SignalAck)
                throw new Communication.Exceptions.AnswerIncorrectException(Device);
        }
        #endregion
        #region Непубличные методы

        protected virtual void communicateWithCrcConfirmationBase(byte[] initialFrame, int attempts)
        {
            // Each round may end in RestartPort after a port failure. On the last round, when i
            // equals RepairPortsAttempts - 1, the exception filters are false and the port error
            // reaches the caller. With zero rounds nothing is sent and the method returns.
            for (int i = 0; i < RepairPortsAttempts; i++)
            {
                try
                {
                    #region Базовый алгоритм

                    if (initialFrame != null)
                    {
                        // The frame goes into the output buffer once per round; each write attempt
                        // below sends initialFrame.Length bytes from it.
                        SerialPort.SetOutputBuffer(initialFrame);

                        int attemptsWrite = attempts;
                        while (attemptsWrite > 0)
                        {
                            attemptsWrite--;

                            // Spins without sleeping until DelayMsBeforeSerialPortWrite
                            // milliseconds have passed since the last recorded send.
                            while (DateTime.Now < m_TimeOffLastSend.AddMilliseconds(DelayMsBeforeSerialPortWrite)) { /* nop */ }

                            if (SerialPort.Write(initialFrame.Length))
                            {
                                // Success needs exactly NumberOfBytesToRead bytes and a valid CRC
                                // over the first BytesRead − 2 bytes. A short read or a bad CRC
                                // falls through to the next write attempt.
                                if (SerialPort.Read(NumberOfBytesToRead, 0))
                                {
                                    if (SerialPort.BytesRead == NumberOfBytesToRead)
                                    {
                                        bool crcCorrect = StandardCrcHelper.DataCorrect(GetSerialPortInputBuffer(), SerialPort.BytesRead - 2);
                                        if (crcCorrect)
                                            return;
                                    }
                                }
                                else
                                    throw new Telbetor.IO.SerialCommunication.PortOperationException();
                            }
                            else
                                throw new Telbetor.IO.SerialCommunication.PortOperationException();

                            // Marks this failed attempt so the next write's delay is measured from
                            // it.
                            m_TimeOffLastSend = DateTime.Now;
                        }

                        // Every write attempt got a wrong-length or bad-CRC reply. No catch below
                        // takes this exception, so it leaves at once without a port restart or
                        // another round.
                        throw new Devices.Communication.Exceptions.NoResponseException(Device);
                    }

                    throw new ArgumentNullException("initialFrame");

                    #endregion
                }
                catch (Telbetor.IO.SerialCommunication.PortClosedException) when (i != RepairPortsAttempts - 1)
                {
                    // This only runs on a non-final round; after RestartPort the loop repeats the
                    // whole exchange, SetOutputBuffer included.
                    SerialPort.RestartPort();
                }
                catch (Telbetor.IO.SerialCommunication.PortOperationException) when (i != RepairPortsAttempts - 1)
                {
                    SerialPort.RestartPort();
                }
                finally
                {
                    // Runs on every exit from a round, a successful return included, so the next
                    // exchange also keeps the write delay.
                    m_TimeOffLastSend = DateTime.Now;
                }
            }
        }
        #endregion
    }
}
