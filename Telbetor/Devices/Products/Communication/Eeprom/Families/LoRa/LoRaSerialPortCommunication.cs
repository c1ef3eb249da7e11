/*
 * Talks to a LoRa radio module with AT text commands over a serial port. Each method builds a
 * command with FrameBuilder and hands it to CommunicateWithAnswer. That method writes the command,
 * reads until the expected number of CR LF terminated lines has arrived, and wraps the bytes in a
 * LoRaAnswerContainer. Most set commands are read as two answer lines. SendLoRaP2P chains three
 * exchanges: it stops receiving, sends the packet and waits out its airtime, then listens again
 * under a temporary read timeout.
 */
using Telbetor.Core.LIFOQueue;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;

using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa.Enums;
using Telbetor.IO.SerialCommunication;

using System.Text;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa
{
    public class LoRaSerialPortCommunication<TFrameBuilder> : SerialPortDeviceCommunicationWithFrameBuilder<TFrameBuilder> where TFrameBuilder : LoRaFrameBuilder, new()
    {
        #region General methods

        internal LoRaAnswerContainer ResetToDefaultConfiguration()
        {
            byte[] data = FrameBuilder.CommandFrameCreator("ATR");

            return CommunicateWithAnswer(data, linesCount: 2);
        }

        internal LoRaAnswerContainer ResetDevice()
        {
            byte[] data = FrameBuilder.CommandFrameCreator("ATZ");

            // The answer to the device reset is read as eleven lines before the method returns.
            return CommunicateWithAnswer(data, linesCount: 11);
        }


        /// <summary>
        /// Like the RSSI and SNR queries below, this answer is read as two lines rather than three.
        /// </summary>
        internal LoRaAnswerContainer GetBaudRateSettin()
        {
            byte[] data = FrameBuilder.CommandFrameCreator("AT+BAUD=?");

            return CommunicateWithAnswer(data, linesCount: 2);
        }

        internal LoRaAnswerContainer GetLastPacketRSSI()
        {
            byte[] data = FrameBuilder.CommandFrameCreator("AT+RSSI=?");

            return CommunicateWithAnswer(data, linesCount: 2);
        }

        internal LoRaAnswerContainer GetLastPacketSNR()
        {
            byte[] data = FrameBuilder.CommandFrameCreator("AT+SNR=?");

            return CommunicateWithAnswer(data, linesCount: 2);
        }

        internal LoRaAnswerContainer GetFirmwareVersion()
        {
            byte[] data = FrameBuilder.CommandFrameCreator("AT+VER=?");

            return CommunicateWithAnswer(data, linesCount: 3);
        }

        internal LoRaAnswerContainer GetSerialNumber()
        {
            byte[] data = FrameBuilder.CommandFrameCreator("AT+SN=?");

            return CommunicateWithAnswer(data, linesCount: 3);
        }
        #endregion

        #region Configuration methods
        internal LoRaAnswerContainer GetDeviceWorkmode()
        {
            byte[] data = FrameBuilder.CommandFrameCreator("AT+NWM=?");

            return CommunicateWithAnswer(data, linesCount: 3);
        }

        internal LoRaAnswerContainer SetDeviceWorkmode(uint mode)
        {
            byte[] data = FrameBuilder.CommandFrameCreator($"AT+NWM={mode}");

            return CommunicateWithAnswer(data, linesCount: 2);
        }

        internal LoRaAnswerContainer SetLoRaP2PFrequency(uint freq)
        {
            byte[] data = FrameBuilder.CommandFrameCreator($"AT+PFREQ={freq}");

            return CommunicateWithAnswer(data, linesCount: 2);
        }

        internal LoRaAnswerContainer GetLoRaP2PFrequency()
        {
            byte[] data = FrameBuilder.CommandFrameCreator("AT+PFREQ=?");

            return CommunicateWithAnswer(data, linesCount: 3);
        }

        internal LoRaAnswerContainer SetLoRaP2PSprendingFactor(uint factor)
        {
            byte[] data = FrameBuilder.CommandFrameCreator($"AT+PSF={factor}");

            return CommunicateWithAnswer(data, linesCount: 2);
        }

        internal LoRaAnswerContainer GetLoRaP2PSprendingFactor()
        {
            byte[] data = FrameBuilder.CommandFrameCreator("AT+PSF=?");

            return CommunicateWithAnswer(data, linesCount: 3);
        }

        internal LoRaAnswerContainer SetLoRaP2PBandwith(uint bandwith)
        {
            byte[] data = FrameBuilder.CommandFrameCreator($"AT+PBW={bandwith}");

            return CommunicateWithAnswer(data, linesCount: 2);
        }

        internal LoRaAnswerContainer GetLoRaP2PBandwith()
        {
            byte[] data = FrameBuilder.CommandFrameCreator("AT+PBW=?");

            return CommunicateWithAnswer(data, linesCount: 3);
        }

        internal LoRaAnswerContainer SetLoRaP2PCodeRate(uint codeRate)
        {
            byte[] data = FrameBuilder.CommandFrameCreator($"AT+PCR={codeRate}");

            return CommunicateWithAnswer(data, linesCount: 2);
        }

        internal LoRaAnswerContainer GetLoRaP2PCodeRate()
        {
            byte[] data = FrameBuilder.CommandFrameCreator("AT+PCR=?");

            return CommunicateWithAnswer(data, linesCount: 3);
        }

        internal LoRaAnswerContainer SetLoRaP2PPreambleLength(uint pramble)
        {
            byte[] data = FrameBuilder.CommandFrameCreator($"AT+PPL={pramble}");

            return CommunicateWithAnswer(data, linesCount: 2);
        }

        internal LoRaAnswerContainer GetLoRaP2PPreambleLength()
        {
            byte[] data = FrameBuilder.CommandFrameCreator("AT+PPL=?");

            return CommunicateWithAnswer(data, linesCount: 3);
        }

        internal LoRaAnswerContainer SetLoRaP2PTxPower(uint power)
        {
            byte[] data = FrameBuilder.CommandFrameCreator($"AT+PTP={power}");

            return CommunicateWithAnswer(data, linesCount: 2);
        }

        internal LoRaAnswerContainer GetLoRaP2PTxPower()
        {
            byte[] data = FrameBuilder.CommandFrameCreator("AT+PTP=?");

            return CommunicateWithAnswer(data, linesCount: 3);
        }

        internal LoRaAnswerContainer SetLoRaP2PConfigutation(uint freq, uint spreadFactor, uint bandwith, uint codeRate, uint preamble, uint power)
        {
            // Sends all six P2P settings in one command, separated by colons in this order. The
            // answer is read as two lines.
            byte[] data = FrameBuilder.CommandFrameCreator($"AT+P2P={freq}:{spreadFactor}:{bandwith}:{codeRate}:{preamble}:{power}");

            return CommunicateWithAnswer(data, linesCount: 2);
        }

        internal LoRaAnswerContainer GetLoRaP2PConfigutation()
        {
            byte[] data = FrameBuilder.CommandFrameCreator("AT+P2P=?");

            return CommunicateWithAnswer(data, linesCount: 3);
        }

        /// <summary>
        /// Turns receive off, sends the packet and waits for its airtime, then reopens receive in
        /// the mode held by Timeout. The send answer is discarded, and the answer returned is the
        /// one from the final receive call.
        /// </summary>
        public LoRaAnswerContainer SendLoRaP2P(string packet, uint timeoutRead = 1000)
        {
            SetLoRaP2PRxMode(P2PRXMode.Timeout_Non);

            _ = SendLoRaP2PPacket(packet);

            // timeoutRead becomes the port's read timeout only for this exchange: 1000 ms by
            // default here, against 300 ms for a plain SetLoRaP2PRxMode call.
            return SetLoRaP2PRxMode(Timeout, timeoutRead: timeoutRead);
        }

        internal LoRaAnswerContainer SendLoRaP2PPacket(string packet)
        {
            var frame = FrameBuilder.CommandFrameCreator($"AT+PSEND={packet}");

            var answer = CommunicateWithAnswer(frame, linesCount: 2);

            // Sleeps for the estimated airtime of the whole AT frame, prefix included. It uses
            // fixed settings (SF7, bandwidth 250, rate 4/5) rather than querying the module, and
            // truncates the double to whole milliseconds.
            Thread.Sleep((int)LoRaDelayCalculator.DELAY(frame.Length, P2PFreq.Freq_Default, P2PSpreadingFactor.Factor_7, P2PBandwidth.Bandwidth_250, P2PCodeRate.CodeRate_4Per5, P2PPreambleLength.Length_Default));

            return answer;
        }

        /// <summary>
        /// The receive mode that SendLoRaP2P switches to after sending. It is continuous by
        /// default.
        /// </summary>
        internal P2PRXMode Timeout { get; set; } = P2PRXMode.Timeout_Continous;

        internal LoRaAnswerContainer SetLoRaP2PRxMode(P2PRXMode timeout, uint timeoutRead = 300)
        {
            var frame = FrameBuilder.CommandFrameCreator($"AT+PRECV={(uint)timeout}");

            // Turning receive off expects two lines. Any other mode asks for int.MaxValue lines, a
            // count that cannot be reached, so the temporary read timeout is what ends the read.
            return CommunicateWithAnswer(frame, timeoutRead, linesCount: timeout == P2PRXMode.Timeout_Non ? 2 : int.MaxValue);
        }

        internal LoRaAnswerContainer GetLoRaP2PRxMode()
        {
            byte[] data = FrameBuilder.CommandFrameCreator("AT+PRECV=?");

            // Like the other "=?" queries, the answer is read as three lines (value plus status).
            return CommunicateWithAnswer(data, linesCount: 3);
        }

        /// <summary>
        /// Applies a new ReadTotalTimeoutConstant to the port and returns the previous value so the
        /// caller can restore it. The change reaches the port through SetTimeouts and then
        /// SetPortProperties.
        /// </summary>
        public uint SetTimeoutSerialPortProperties(uint readTotalTimeoutConstant)
        {
            var time = SerialPort.Timeouts.ReadTotalTimeoutConstant;
            var timeout = SerialPort.Timeouts;

            timeout.ReadTotalTimeoutConstant = readTotalTimeoutConstant;

            SerialPort.SetTimeouts(timeout, SerialPort.Delays);

            SerialPort.SetPortProperties();

            return time;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Sends one frame and collects its answer. The predicate counts a line each time the data
        /// it receives ends in CR LF, and it stops the read once linesCount lines have been
        /// counted.
        /// </summary>
        private LoRaAnswerContainer CommunicateWithAnswer(byte[] initialFrame, int linesCount = 2)
        {
            if (initialFrame == null)
                throw new ArgumentNullException(nameof(initialFrame));

            // The frame is placed in the port's output buffer and Write sends that many bytes. A
            // false result becomes PortOperationException.
            SerialPort.SetOutputBuffer(initialFrame);

            if(!SerialPort.Write(initialFrame.Length))
            {
                throw new PortOperationException();
            }

            int currentLines = 0;

            byte[] lineEnd = Encoding.UTF8.GetBytes("\r\n");

            SerialPort.ReadTo(data =>
           {
               if (data.Length >= lineEnd.Length && data.Skip(data.Length - lineEnd.Length).SequenceEqual(lineEnd))
               {
                   currentLines++;
               }

               return currentLines >= linesCount;
           }, 0);

            // Zero bytes read means no answer came back. A partial answer is still returned and
            // parsed.
            if (SerialPort.BytesRead == 0)
                throw new NoResponseException(Device);

            // Only the first BytesRead bytes of the input buffer are decoded.
            return new LoRaAnswerContainer(SerialPort.GetInputBuffer().Take(SerialPort.BytesRead).ToArray(), LogToFile);
        }

        /// <summary>
        /// Runs one exchange with a temporary read timeout. The finally block restores the previous
        /// value even when the exchange throws.
        /// </summary>
        private LoRaAnswerContainer CommunicateWithAnswer(byte[] initialFrame, uint readTotalTimeoutConstant, int linesCount = 2)
        {
            var current = SetTimeoutSerialPortProperties(readTotalTimeoutConstant);

            try
            {
                return CommunicateWithAnswer(initialFrame, linesCount);
            }
            finally
            {
                _ = SetTimeoutSerialPortProperties(current);
            }
        }
        #endregion

        /// <summary>
        /// When true, each answer line is passed to Debug.WriteLine as the answer container is
        /// built.
        /// </summary>
        public bool LogToFile { get; set; } = false;
    }
}
