/*
 * Runs request-and-reply exchanges with a PQM meter over a serial port. Each public command first
 * sets NumberOfBytesToRead to the size of the expected reply. It then builds the request with
 * FrameBuilder, sends it through CommunicateWithCrcConfirmation and parses the returned copy. A
 * reply is a 4-byte header whose byte 3 holds ACK or NAK, then the payload, then a 2-byte
 * checksum, so parsing starts at offset 4. CommunicateWithCrcConfirmation repeats the send and
 * read and checks the checksum with PQMStandardCrcHelper. It restarts the port on port errors.
 * NumberOfBytesToRead is shared state, so every command must set it before sending.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.PQM.Containers;
using Telbetor.Devices.Products.Communication.PQM.Enums;
using Array = System.Array;

namespace Telbetor.Devices.Products.Communication.PQM
{
    public abstract class PQMDeviceSerialPortCommunication<TFrameBuilder> : SerialPortDeviceCommunicationWithFrameBuilder<TFrameBuilder>
        where TFrameBuilder : PQMDeviceFrameBuilder, new()
    {
        /// <summary>
        /// Сигнал подтверждения корректности команды (ASCII 6)
        /// </summary>
        protected const int SignalAck = 0x6;

        /// <summary>
        /// Сигнал обозначения некорректности команды (ASCII 21)
        /// </summary>
        protected const int SignalNAck = 0x15;

        /// <summary>
        /// Sets TimeOfLastSend so the pause between tries in CommunicateWithCrcConfirmation has a
        /// reference time before any exchange has finished.
        /// </summary>
        public PQMDeviceSerialPortCommunication()
        {
            TimeOfLastSend = DateTime.Now;
        }

        /// <summary>
        /// Размер массива коэффициентов прибора
        /// </summary>
        public abstract int CoefficientArraySize { get; }

        /// <summary>
        /// This is the number of send-and-read tries in one port session. A reply with zero bytes
        /// or a bad checksum uses up one try.
        /// </summary>
        protected virtual int CommunicationAttempts
        {
            get { return 1; }
        }

        /// <summary>
        /// This is the expected reply length, header and checksum included. The port is asked for
        /// this many bytes plus NumberOfBytesToReadCorrection.
        /// </summary>
        protected int NumberOfBytesToRead { get; set; }

        /// <summary>
        /// These are the reply bytes that get the checksum check and the copy. The property is
        /// virtual, so a derived class can supply the bytes from elsewhere.
        /// </summary>
        protected virtual byte[] OutputFrame
        {
            get { return SerialPort.GetInputBuffer(); }
        }

        /// <summary>
        /// Gives the received count less NumberOfBytesToReadCorrection. For example, 12 bytes read
        /// with a correction of 2 gives 10. A count below the correction gives 0, which the
        /// exchange loop treats as no reply.
        /// </summary>
        protected int BytesRead
        {
            get
            {
                if (SerialPort.BytesRead >= NumberOfBytesToReadCorrection)
                    return SerialPort.BytesRead - NumberOfBytesToReadCorrection;

                return 0;
            }
        }

        /// <summary>
        /// These extra bytes are requested from the port on top of NumberOfBytesToRead, and
        /// BytesRead subtracts them again. The base value is zero.
        /// </summary>
        protected virtual int NumberOfBytesToReadCorrection
        {
            get { return 0; }
        }

        /// <summary>
        /// This is the number of port sessions CommunicateWithCrcConfirmation may run. A
        /// port-closed or port-operation error restarts the port and starts a new session, and the
        /// last session rethrows.
        /// </summary>
        protected virtual int RepairPortsAttempts
        {
            get { return 10; }
        }

        /// <summary>
        /// This is the minimum gap between TimeOfLastSend and a repeated write within a session. In
        /// the base it is zero, so the wait loop ends at once.
        /// </summary>
        protected virtual TimeSpan TimeWriteDelay
        {
            get { return new TimeSpan(0, 0, 0, 0, 0); }
        }

        /// <summary>
        /// Set at construction and in the finally block after each port session, whether that
        /// session returned or threw.
        /// </summary>
        protected DateTime TimeOfLastSend { get; set; }

        public virtual string ObtainDeviceName()
        {
            // The reply is the 4-byte header, 23 name bytes and the checksum: 6 + 23 = 29.
            NumberOfBytesToRead = 6 + 23;

            var frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame());
            // Bytes from 32 to 127 pass through and any other byte becomes '?', so the ASCII
            // decode maps each byte to one character.
            var name = frame.Select(c => (c < 32 || c > 127) ? (byte)'?' : c).ToArray();

            // Takes the 23 payload bytes after the header. The ACK byte is not checked here,
            // unlike in most commands.
            return Encoding.ASCII.GetString(name, 4, 23);
        }

        /// <summary>
        /// Ввод пин-кода
        /// </summary>
        /// <exception cref="AnswerIncorrectException"></exception>
        public void EnterPin(byte[] PinNumber)
        {
            // The reply has no payload, only the header and checksum (6 bytes). CheckComfirmation
            // turns a NAK into AnswerIncorrectException.
            NumberOfBytesToRead = 6;

            var frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateEnterPinFrame(PinNumber));

            CheckComfirmation(frame);
        }

        /// <summary>
        /// Закрытие соединения с прибором
        /// Рекомендуется использовать перед экстренным закрытием программы (прим.: при вынужденном закрытии информация в плавающей памяти, буферах и временных регистрах может потеряться)
        /// </summary>
        public void CloseConnection()
        {
            NumberOfBytesToRead = 6;

            var frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateCloseConnectionFrame());

            CheckComfirmation(frame);
        }

        /// <summary>
        /// Чтение коэффициентов
        /// </summary>
        public byte[] LoadCoefficients()
        {
            // The reply size depends on the subclass. For example, 162 + 6 = 168 bytes for PQM700
            // and PQM702, and 194 + 6 = 200 for PQM703.
            NumberOfBytesToRead = CoefficientArraySize + 6;

            var frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateLoadCoefficientsFrame());

            CheckComfirmation(frame);

            var result = new byte[CoefficientArraySize];
            // Copies only the coefficient payload: it skips the 4-byte header and leaves out the
            // trailing checksum.
            Array.Copy(frame, 4, result, 0, CoefficientArraySize);

            return result;
        }

        /// <summary>
        /// Чтение фаз
        /// </summary>
        public ReadPhasesResult ReadPhases(bool PhaseL1, bool PhaseL2, bool PhaseL3, bool PhaseNPe, bool aggregate)
        {
            // Each requested block adds its size: 96 bytes for the aggregate block and 120 for
            // each phase. For example, aggregate plus L1 gives 6 + 96 + 120 = 222 bytes.
            NumberOfBytesToRead = 4 + 2;
            if (aggregate) NumberOfBytesToRead += 96;
            if (PhaseL1) NumberOfBytesToRead += 120;
            if (PhaseL2) NumberOfBytesToRead += 120;
            if (PhaseL3) NumberOfBytesToRead += 120;
            if (PhaseNPe) NumberOfBytesToRead += 120;

            var frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateReadPhasesFrame(PhaseL1, PhaseL2, PhaseL3, PhaseNPe, aggregate));
            CheckComfirmation(frame);

            using (var ms = new MemoryStream())
            {
                var binaryReader = new BinaryReader(ms);
                var binaryWriter = new BinaryWriter(ms);

                binaryWriter.Write(frame);
                // Skips the header. The blocks follow in reply order: aggregate, then L1, L2, L3
                // and N-PE. A block that was not requested stays null in the result.
                ms.Position = 4;

                Phase Lphase1 = null;
                Phase Lphase2 = null;
                Phase Lphase3 = null;
                Phase Npephase = null;
                TotalPhase AggregPhase = null;

                if (aggregate)
                    AggregPhase = new TotalPhase(binaryReader.ReadBytes(96));

                if (PhaseL1)
                    Lphase1 = new Phase(binaryReader.ReadBytes(120));

                if (PhaseL2)
                    Lphase2 = new Phase(binaryReader.ReadBytes(120));

                if (PhaseL3)
                    Lphase3 = new Phase(binaryReader.ReadBytes(120));

                if (PhaseNPe)
                    Npephase = new Phase(binaryReader.ReadBytes(120));

                return new ReadPhasesResult(Lphase1, Lphase2, Lphase3, Npephase, AggregPhase);
            }
        }

        /// <summary>
        /// Чтение гармоник
        /// </summary>
        public ReadHarmonicsResult ReadHarmonics(ConfigurationFrameRevisionEnum frameRevision, HarmonicCountEnum harmonicCount, PhaseConnectorsEnum phase, bool iharmi, bool iharmu, bool harmq, bool harmp, bool harmAngUI, bool harmAngI, bool harmAngU, bool harmAmpI, bool harmAmpU)
        {
            // Only revisions 3, 5 and 9 keep the requested harmonic count. Any other revision
            // forces Count50, and that value is used both for the sizes below and in the request
            // frame.
            switch (frameRevision)
            {
                case ConfigurationFrameRevisionEnum.Revision3:
                case ConfigurationFrameRevisionEnum.Revision5:
                case ConfigurationFrameRevisionEnum.Revision9:
                    break;
                default:
                    harmonicCount = HarmonicCountEnum.Count50;
                    break;
            }

            NumberOfBytesToRead = 4 + 2;

            // Sets the bytes in one harmonic table, 4 per harmonic; for example, Count40 gives
            // 160. An unknown count throws ArgumentOutOfRangeException before anything is sent.
            int countOfDots;
            switch (harmonicCount)
            {
                case HarmonicCountEnum.Count40:
                    countOfDots = 4 * 40;
                    break;
                case HarmonicCountEnum.Count50:
                    countOfDots = 4 * 50;
                    break;
                case HarmonicCountEnum.Count65:
                    countOfDots = 4 * 65;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The two iharm blocks each hold one value more (4 bytes); the tables take the first
            // countOfDots bytes of them, and the extra value is skipped before the next block.
            if (iharmi) NumberOfBytesToRead += countOfDots + 4;
            if (iharmu) NumberOfBytesToRead += countOfDots + 4;
            if (harmq) NumberOfBytesToRead += countOfDots;
            if (harmp) NumberOfBytesToRead += countOfDots;
            if (harmAngUI) NumberOfBytesToRead += countOfDots;
            if (harmAngI) NumberOfBytesToRead += countOfDots;
            if (harmAngU) NumberOfBytesToRead += countOfDots;
            if (harmAmpI) NumberOfBytesToRead += countOfDots;
            if (harmAmpU) NumberOfBytesToRead += countOfDots;

            // With Count40 and only harmAmpU and iharmi set, NumberOfBytesToRead is 6 + 160 + 164
            // = 330.
            var frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateReadHarmonicsFrame(frameRevision, harmonicCount, phase, iharmi, iharmu, harmq, harmp, harmAngUI, harmAngI, harmAngU, harmAmpI, harmAmpU));
            CheckComfirmation(frame);

            using (var ms = new MemoryStream())
            {
                var binaryReader = new BinaryReader(ms);
                var binaryWriter = new BinaryWriter(ms);

                binaryWriter.Write(frame);
                ms.Position = 4;
                Harmonic Uamplitudes = null;
                Harmonic Iamplitudes = null;
                Harmonic Uangles = null;
                Harmonic Iangles = null;
                Harmonic UIangles = null;
                Harmonic P = null;
                Harmonic Q = null;
                Harmonic Iharmu = null;
                Harmonic Iharmi = null;

                if (harmAmpU)
                    Uamplitudes = new Harmonic(binaryReader.ReadBytes(countOfDots), harmonicCount);
                else
                    Uamplitudes = new Harmonic(new byte[countOfDots], harmonicCount);

                if (harmAmpI)
                    Iamplitudes = new Harmonic(binaryReader.ReadBytes(countOfDots), harmonicCount);
                else
                    Iamplitudes = new Harmonic(new byte[countOfDots], harmonicCount);

                if (harmAngU)
                    Uangles = new Harmonic(binaryReader.ReadBytes(countOfDots), harmonicCount);
                else
                    Uangles = new Harmonic(new byte[countOfDots], harmonicCount);

                if (harmAngI)
                    Iangles = new Harmonic(binaryReader.ReadBytes(countOfDots), harmonicCount);
                else
                    Iangles = new Harmonic(new byte[countOfDots], harmonicCount);

                if (harmAngUI)
                    UIangles = new Harmonic(binaryReader.ReadBytes(countOfDots), harmonicCount);
                else
                    UIangles = new Harmonic(new byte[countOfDots], harmonicCount);

                if (harmp)
                    P = new Harmonic(binaryReader.ReadBytes(countOfDots), harmonicCount);
                else
                    P = new Harmonic(new byte[countOfDots], harmonicCount);

                if (harmq)
                    Q = new Harmonic(binaryReader.ReadBytes(countOfDots), harmonicCount);
                else
                    Q = new Harmonic(new byte[countOfDots], harmonicCount);

                if (iharmu)
                    Iharmu = new Harmonic(binaryReader.ReadBytes(countOfDots + 4), harmonicCount);
                else
                    Iharmu = new Harmonic(new byte[countOfDots], harmonicCount);

                // This is the last block read. Whatever follows it in the frame, including the
                // checksum, is left unread in the stream.
                if (iharmi)
                    Iharmi = new Harmonic(binaryReader.ReadBytes(countOfDots), harmonicCount);
                else
                    Iharmi = new Harmonic(new byte[countOfDots], harmonicCount);



                return new ReadHarmonicsResult(Iharmi, Iharmu, Q, P, UIangles, Iangles, Uangles, Iamplitudes, Uamplitudes);
            }
        }

        /// <summary>
        /// Получение информации о подключенных делителях 
        /// </summary>
        public ReadAccessoriesResult ReadAccessories()
        {
            // Expects 30 bytes; Accessories gets the 26 bytes after the header.
            NumberOfBytesToRead = 4 + 26;

            var frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateReadAccessories());
            CheckComfirmation(frame);

            using (var ms = new MemoryStream())
            {
                var binaryReader = new BinaryReader(ms);
                var binaryWriter = new BinaryWriter(ms);

                binaryWriter.Write(frame);
                ms.Position = 4;

                return new ReadAccessoriesResult(new Accessories(binaryReader.ReadBytes(26)));
            }
        }

        /// <summary>
        /// Получение точки конфигурации
        /// </summary>
        public virtual ConfigurationPoint GetConfigurationPoint(byte PointNumber)
        {
            // Asks for 4 + 2024 = 2028 bytes. The payload passed on below is sized from the bytes
            // actually received, not from this figure.
            NumberOfBytesToRead = 4 + 2024;

            var frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateGetConfigurationPointFrame(PointNumber));
            CheckComfirmation(frame);

            using (var ms = new MemoryStream())
            {
                var binaryReader = new BinaryReader(ms);
                var binaryWriter = new BinaryWriter(ms);

                binaryWriter.Write(frame);
                ms.Position = 4;

                // The payload length is the received count less the 4-byte header and the 2-byte
                // checksum; for example, 2028 received gives 2022 bytes.
                return new ConfigurationPoint(binaryReader.ReadBytes(BytesRead - 4 - 2));
            }
        }

        /// <summary>
        /// Получение статуса устройства
        /// </summary>
        public Status GetStatus()
        {
            NumberOfBytesToRead = 4 + 54;

            byte[] frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateCheckStatus());
            CheckComfirmation(frame);

            using (var ms = new MemoryStream())
            {
                var binaryReader = new BinaryReader(ms);
                var binaryWriter = new BinaryWriter(ms);

                binaryWriter.Write(frame);
                ms.Position = 4;

                // Uses the same sizing as GetConfigurationPoint: with all 4 + 54 = 58 bytes
                // received, Status gets 52 bytes.
                return new Status(binaryReader.ReadBytes(BytesRead - 4 - 2));
            }
        }

        /// <summary>
        /// Запись точки конфигурации
        /// </summary>
        public void SetConfigurationPoint(ConfigurationPoint configurationPoint)
        {
            NumberOfBytesToRead = 6;

            // The point's buffer becomes the request payload; the reply carries only the header
            // and checksum.
            var contentPoint = configurationPoint.GetBuffer();
            var frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateSetConfigurationPointFrame(contentPoint));

            CheckComfirmation(frame);
        }

        /// <summary>
        /// Включение/остановка регистрации 
        /// </summary>
        /// <param name="state">Требуемое состояние регистрации</param>
        public void ControlRegistrationState(byte PointNumber, RegistrationStateEnum state)
        {
            NumberOfBytesToRead = 6;

            var frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateControlRegistrationStateFrame(PointNumber, state));

            CheckComfirmation(frame);
        }

        /// <summary>
        /// Установка канала измеряемых параметров
        /// </summary>
        /// <param name="CalibrationChannel">Канал измерения</param>
        public void SetCalibrationChannel(byte CalibrationChannel)
        {
            NumberOfBytesToRead = 6;

            var frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateSetCalibrationChannelFrame(CalibrationChannel));

            CheckComfirmation(frame);
        }

        /// <summary>
        /// Измерить калибровочный параметр
        /// </summary>
        /// <param name="MeasureChannel">Канал измерения</param>
        /// <returns>Измеренный параметр</returns>
        public float MeasureCalibrationParameter(byte MeasureChannel)
        {
            // The reply is 10 bytes: the header, a 4-byte float and the checksum.
            NumberOfBytesToRead = 10;

            var frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureCalibrationParameterFrame(MeasureChannel));

            CheckComfirmation(frame);

            using (var ms = new MemoryStream())
            {
                var binaryReader = new BinaryReader(ms);
                var binaryWriter = new BinaryWriter(ms);

                binaryWriter.Write(frame);
                ms.Position = 4;

                // BinaryReader reads the float little-endian from bytes 4 to 7.
                return binaryReader.ReadSingle();
            }
        }

        /// <summary>
        /// Войти в режим калибровки
        /// </summary>
        public void EnterCalibration()
        {
            NumberOfBytesToRead = 6;

            var frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateEnterCalibrationFrame());

            CheckComfirmation(frame);
        }

        /// <summary>
        /// Обновить ПО с карты памяти
        /// </summary>
        public void SoftwareUpdateFromCard()
        {
            NumberOfBytesToRead = 6;

            var frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateSoftwareUpdateFromCardFrame());

            CheckComfirmation(frame);
        }

        /// <summary>
        /// Получение версии модуля WiFi 
        /// </summary> 
        public string ObtainVersionModuleWifi() 
        {
            // Expects 26 bytes: the header, 20 text bytes and the checksum. Like ObtainDeviceName,
            // this skips CheckComfirmation, so a NAK reply is still decoded.
            NumberOfBytesToRead = 6 + 20;

            var frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateCheckVersionWifiFrame());
            // Encoding.Default depends on the runtime and the system code page, so non-ASCII bytes
            // can decode differently from one machine to another.
            return Encoding.Default.GetString(frame, 4, 20);
        }

        /// <summary>
        /// Запись коэффициентов
        /// </summary>
        public void WriteCoefficients(byte[] Coefficients)
        {
            // The coefficient bytes travel in the request frame; the reply is only the header and
            // checksum.
            NumberOfBytesToRead = 4 + 2;

            var frame = CommunicateWithCrcConfirmation(FrameBuilder.CreateWriteCoefficientsFrame(Coefficients));
            CheckComfirmation(frame);
        }

        /// <summary>
        /// Проверка подтверждения корректности отправленного сообщения на устройство
        /// </summary>
        protected void CheckComfirmation(byte[] buffer)
        {
            // Byte 3 of the reply is the confirmation, and any value other than ACK (0x06), NAK
            // included, throws. The buffer must hold at least 4 bytes.
            if (buffer[3] != SignalAck)
                throw new AnswerIncorrectException(Device);
        }

        /// <summary>
        /// Коммуникация с проверкой crc
        /// </summary>
        /// <returns> Выходной буфер с crc</returns>
        protected byte[] CommunicateWithCrcConfirmation(byte[] initialFrame)
        {
            // Each pass is one port session. Only PortClosedException and PortOperationException
            // lead to another pass; every other exception leaves at once.
            for (var i = 0; i < RepairPortsAttempts; i++)
            {
                try
                {
                    if (initialFrame != null)
                    {
                        SerialPort.SetOutputBuffer(initialFrame);

                        // j counts down from CommunicationAttempts and is decremented before the
                        // write, so j == 0 marks the last try.
                        for (var j = CommunicationAttempts; j > 0; )
                        {
                            // Every try after the first busy-waits until TimeWriteDelay has passed
                            // since TimeOfLastSend.
                            if (j < CommunicationAttempts)
                            {
                                while (DateTime.Now - TimeWriteDelay < TimeOfLastSend)
                                {
                                    // skip
                                }
                            }

                            j--;
                            // A failed write or read throws PortOperationException. The catch
                            // below restarts the port and begins a new session with a full set of
                            // tries.
                            if (SerialPort.Write(initialFrame.Length))
                            {
                                if (SerialPort.Read(NumberOfBytesToRead + NumberOfBytesToReadCorrection, 0))
                                {
                                    // A read that yields zero usable bytes counts as a silent
                                    // reply and uses up one try.
                                    if (BytesRead > 0)
                                    {
                                        // The checksum covers every received byte except the last
                                        // two, which hold it high byte first. For example, a
                                        // 10-byte reply is checked over bytes 0 to 7 against bytes
                                        // 8 and 9.
                                        if (!PQMStandardCrcHelper.DataCorrect(OutputFrame, BytesRead - 2))
                                        {
                                            // A bad checksum on the last try throws
                                            // AnswerIncorrectException. The catches below do not
                                            // handle it, so no port restart follows.
                                            if (j == 0)
                                                throw new AnswerIncorrectException(Device);
                                            continue;
                                        }
                                            
                                        // Returns a new array holding exactly BytesRead bytes,
                                        // checksum included.
                                        var frame = new byte[BytesRead];
                                        Array.Copy(OutputFrame, frame, BytesRead);

                                        return frame;
                                    }
                                    continue;
                                }
                                throw new Telbetor.IO.SerialCommunication.PortOperationException();

                            }
                            throw new Telbetor.IO.SerialCommunication.PortOperationException();

                        }
                        // Reached only when every try in the session got zero bytes.
                        throw new NoResponseException(Device);
                    }
                    // A null request frame throws at once. ArgumentNullException is not caught, so
                    // no retry follows.
                    throw new ArgumentNullException("initialFrame");
                }
                catch (IO.SerialCommunication.PortClosedException)
                {
                    // On the last session the port error is rethrown. Otherwise the port is
                    // restarted and the whole exchange, with all its tries, starts again.
                    if (i == RepairPortsAttempts - 1)
                        throw;
                    
                    SerialPort.RestartPort();
                    continue;
                }
                catch (Telbetor.IO.SerialCommunication.PortOperationException)
                {
                    if (i == RepairPortsAttempts - 1)
                        throw;

                    SerialPort.RestartPort();
                    continue;
                }
                finally
                {
                    // Runs after every session, on return or on exception, so the next retry wait
                    // is measured from this point.
                    TimeOfLastSend = DateTime.Now;
                }
            }
            // Reached only when RepairPortsAttempts is zero or less, because each session returns
            // or throws and the last one rethrows.
            return new byte[0];
        }
    }
}
