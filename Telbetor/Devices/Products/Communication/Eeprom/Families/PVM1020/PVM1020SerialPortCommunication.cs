/*
 * Sends PVM1020 command frames from TFrameBuilder over SerialPort and decodes the fixed-size
 * replies into counters, error sets, measurements and parameter codes. Each operation builds a
 * frame, calls one of the two communicate methods with the expected reply length, then reads the
 * port input buffer or uses ExtractReceivedSingle. Both communicate methods are overridden here,
 * so every operation gets one port restart and retry on NoResponseException or
 * PortOperationException. ObtainDeviceName replaces the port timeouts for the identification
 * exchange and puts the previous ones back.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Enum;
using Telbetor.IO.SerialCommunication;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020
{
    /// <summary>
    /// Этот класс отвечает за создание необходимых трансфер-фреймов, открытие-закрытие порта и 
    /// вызов транзакци по очереди + преобразование полученных фреймов в packets (отправка пакетов)
    /// </summary>
    /// <typeparam name="TFrameBuilder"></typeparam>
    public class PVM1020SerialPortCommunication<TFrameBuilder> : EepromDeviceSerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : PVM1020FrameBuilder, new()
    {
        /// <summary>
        /// 32 * 1024 = 32768, which fits in a ushort (maximum 65535).
        /// </summary>
        internal static readonly ushort s_EEPROMSize = 32*1024;

        #region Реализация интерфейса IEepromSerialPortCommunication

        public override ushort SerialNumberAddress
        {
            get { return 120; }
        }

        public override uint EepromSize
        {
            get { return s_EEPROMSize; }
        }

        public override MemoryValueRepresentation MemoryValueRepresentation
        {
            get { return MemoryValueRepresentation.LsbToMsb; }
        }

        protected ushort ServiceCountersNumberOf
        {
            get { return 10; }
        }

        protected ushort ServiceCountersFrameLength
        {
            // With 10 counters, 10 * 4 + 2 = 42 bytes are expected: 40 bytes of counter data plus
            // two more.
            get { return (ushort)(ServiceCountersNumberOf * 4 + 2); }
        }

        protected override int ObtaintDeviceNameReceiveLength
        {
            get { return 20; }
        }

        public override string ObtainDeviceName()
        {
            CommunicationTimeouts tout = new CommunicationTimeouts();
            CommunicationTimeouts oldTout = new CommunicationTimeouts();

            // The five current timeout fields are copied one by one so they can be restored after
            // the identification exchange.
            oldTout.ReadIntervalTimeout = SerialPort.Timeouts.ReadIntervalTimeout;
            oldTout.ReadTotalTimeoutConstant = SerialPort.Timeouts.ReadTotalTimeoutConstant;
            oldTout.ReadTotalTimeoutMultiplier = SerialPort.Timeouts.ReadTotalTimeoutMultiplier;
            oldTout.WriteTotalTimeoutConstant = SerialPort.Timeouts.WriteTotalTimeoutConstant;
            oldTout.WriteTotalTimeoutMultiplier = SerialPort.Timeouts.WriteTotalTimeoutMultiplier;

            tout.ReadIntervalTimeout = 0;
            tout.ReadTotalTimeoutConstant = 800;
            tout.ReadTotalTimeoutMultiplier = 10;
            tout.WriteTotalTimeoutConstant = 500;
            tout.WriteTotalTimeoutMultiplier = 10;

            // The temporary settings use an 800 read constant with multiplier 10 and take effect
            // only after SetPortProperties.
            SerialPort.SetTimeouts(tout, SerialPort.Delays);
            SerialPort.SetPortProperties();

            CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame(), ObtaintDeviceNameReceiveLength);

            SerialPort.SetTimeouts(oldTout, SerialPort.Delays);
            SerialPort.SetPortProperties();

            // The name starts at ObtaintDeviceNameIndexOfByteStart. Its length is the bytes
            // actually read minus FrameReceiveAdditionalsBytes minus 2, so a full 20-byte reply
            // gives 18 minus FrameReceiveAdditionalsBytes characters.
            return Encoding.ASCII.GetString(GetReceivedFrame, ObtaintDeviceNameIndexOfByteStart, SerialPort.BytesRead - FrameReceiveAdditionalsBytes - 2);
        }

        public override Collection<CrcInfo> InitCrcInfo()
        {
            // Returns a single CrcInfo entry.
            return new Collection<CrcInfo>{new CrcInfo(0, 145, 146)};
        }
        #endregion

        #region Public, internal functions and Private realization
        #region Специфические для этого контроллера функции
        public virtual void ClearAll()
        {
            SetChannel(0);
        }

        internal void ResetDiagnosticTimers()
        {
            // Expects a one-byte reply and does not check a CRC.
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateResetDiagnosticTimersFrame(), 1);

        }

        internal List<ServiceCountersContainer> ServiceCountersGet()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            BinaryReader br = new BinaryReader(ms);
            List<ServiceCountersContainer> list = new List<ServiceCountersContainer>();

            CommunicateWithCrcConfirmation(FrameBuilder.CreateReadServiceCountersFrame(), ServiceCountersFrameLength);

            // Only the first 40 bytes of the input buffer are copied. BinaryReader reads each
            // counter low byte first, so 01 00 00 00 gives 1.
            bw.Write(SerialPort.GetInputBuffer(), 0, ServiceCountersNumberOf * 4);
            ms.Position = 0;

            // Names are paired with counters by position. ServiceCountersDescriptions needs at
            // least 10 members, or the index throws ArgumentOutOfRangeException.
            var enumDesriptions =
                System.Enum.GetNames(typeof (ServiceCountersDescriptions)).ToList();

            for (ushort i = 0; i < ServiceCountersNumberOf; i++)
            {
                list.Add(new ServiceCountersContainer(enumDesriptions[i], br.ReadUInt32().ToString()));
            }

            return list;
        }

        internal void ResetCriticalErrors()
        {
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateClearCriticalErrorsFrame(), 1);
        }

        internal FatalErrors FatalErrorsGet()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            BinaryReader br = new BinaryReader(ms);

            // FatalErrors.Size is used both as the expected reply length and as the number of
            // buffer bytes passed to FatalErrors.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateReadCriticalErrorsFrame(), FatalErrors.Size);

            bw.Write(SerialPort.GetInputBuffer(), 0, FatalErrors.Size);
            ms.Position = 0;

            return new FatalErrors(br.ReadBytes(FatalErrors.Size));
        }

        internal int GetAdditionalParameters(AdditionalParameters additionalParameter)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            BinaryReader br = new BinaryReader(ms);

           
            //response will be
            //b1 == 0x6F;
            //b2, // configuration level of the additional unit
            //b3, // address LO
            //b4, // address HI
            //b5  // status
            //crc
            CommunicateWithCrcConfirmation(FrameBuilder.CreateReadAdditionalParameteresFrame((ushort)additionalParameter), 6);

            // Four bytes are copied, but only the first two are read, low byte first: for example,
            // 0x01, 0x00 gives 1.
            bw.Write(SerialPort.GetInputBuffer(), 0, 4);
            ms.Position = 0;

            return br.ReadUInt16();
        }

        internal RmsAvgResult MeasureScaleAvgRms(byte ranges)
        {
            RmsAvgResult res = new RmsAvgResult();
            // Waits with a read constant of 6000 for a 10-byte reply and then requires exactly
            // that length. The two floats are the average first and the RMS second.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureScaleFrame(ranges), 3000*2, 10);

            if (SerialPort.BytesRead != 10)
            {
                throw new AnswerIncorrectException(Device);
            }

            float[] values = ExtractReceivedSingle(2);

            res.Avg = values[0];
            res.Rms = values[1];
            return res;
        }
       
        internal float MeasureNoScaleAvg(byte ranges)
        {
            // Same as the scaled measure, but with a 6-byte reply holding one float.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureNoScaleFrame(ranges), 3000 * 2, 6);

            if (SerialPort.BytesRead != 6)
            {
                throw new AnswerIncorrectException(Device);
            }

            return ExtractReceivedSingle(1)[0];
        }

        /// <summary>
        /// The reply is taken without a CRC check, and CheckConfirmation then inspects the returned
        /// status.
        /// </summary>
        internal void SetChannel(byte channel)
        {
            // структура ответа: кол-во = 3, status, CRC

            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateSetChannelFrame(channel), 3);

            //status check
            CheckConfirmation();
        }

        internal void ResetSettings()
        {
            // Uses the base ReadTotalTimeoutConstant with a 3-byte reply, then checks the status
            // in the same way as SetChannel.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateResetSettingsFrame(), ReadTotalTimeoutConstant, 3);
            //status check
            CheckConfirmation();
        }

        #endregion
        #endregion

        /// <summary>
        /// данные методы переопределены исключительно для того, чтобы работал Restart
        /// </summary>
        #region "For restarting port"

        protected override void CommunicateWithCrcConfirmation(byte[] initialFrame, uint readTotalTimeoutConstant,
            int frameLength)
        {
            // The loop runs the exchange at most twice. The first NoResponseException or
            // PortOperationException restarts the port and repeats the same frame, and a second
            // one is rethrown. Any other exception leaves at once.
            bool IsFailed = false;
            while (true)
            {
                try
                {
                    base.CommunicateWithCrcConfirmation(initialFrame, readTotalTimeoutConstant, frameLength);
                }
                catch (Exception e) when (e is NoResponseException || e is PortOperationException)
                {
                    //restart port and call again
                    if ( IsFailed )
                        throw;
                    // The flag is set only after the restart, so a second failure skips restarting
                    // again and rethrows.
                    SerialPort.RestartPort();
                    IsFailed = true;
                    continue;
                }
                break;
            }

        }

        /// <summary>
        /// Applies the same single restart-and-retry as the CRC version to exchanges that do not
        /// check a CRC.
        /// </summary>
        protected override void CommunicateWithoutCrcConfirmation(byte[] initialFrame, int frameLength)
        {
            bool isFailed = false;
            while (true)
            {
                try
                {
                    base.CommunicateWithoutCrcConfirmation(initialFrame, frameLength);
                }
                catch (Exception e) when (e is NoResponseException || e is PortOperationException)
                {
                    if (isFailed)
                        throw;
                    //restart port and call again
                    SerialPort.RestartPort();
                    isFailed = true;
                    continue;
                }
                break;
            }
        }
        #endregion
    }
}
