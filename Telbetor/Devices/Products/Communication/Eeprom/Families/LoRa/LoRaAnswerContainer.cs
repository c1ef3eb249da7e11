using Telbetor.Core.LIFOQueue;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Eeprom.Containers;
using Telbetor.Devices.Communication.Exceptions;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa
{
    /// <summary>
    /// Holds the module's reply split into trimmed lines.
    /// </summary>
    public class LoRaAnswerContainer
    {

        public LoRaAnswerContainer(byte[] read, bool log)
        {
            Answer = CleanAnswer(read, log);
        }

        /// <summary>
        /// Keeps visible ASCII, splits on CRLF and trims each piece. An empty piece is kept for
        /// every CRLF, so a reply ending in CRLF produces an empty last line.
        /// </summary>
        private static string[] CleanAnswer(byte[] data, bool log)
        {
            var list = new LifoQueue<string>();

            try
            {
                var asciiData = VisibleAsciiBytesEncoding.VisibleAsciiByteToString(data);

                var stringAnswer = asciiData.Split(new[] { "\r\n" }, StringSplitOptions.None);

                for(int i = 0; i < stringAnswer.Length; i++)
                {
                    list.Enqueue(stringAnswer[i].Replace("\r\n", "").Trim());
                }

                if(log)
                {
                    Log(list);
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                throw new NoResponseException(null);
            }
            catch (IndexOutOfRangeException)
            {
                throw new NoResponseException(null);
            }
            catch (Exception ex)
            {
                throw new AnswerIncorrectException(null, "Błąd kodowania ramki odpowiedzi", ex);
            }

            return list.ToArray();
        }

        private static void Log(LifoQueue<string> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                System.Diagnostics.Debug.WriteLine(list[i]);
            }
        }

        public string[] Answer { get; private set; }

        /// <summary>
        /// True when the module confirmed the command with an "OK" line.
        /// </summary>
        public bool Result => Answer.Contains("OK");

        /// <summary>
        /// Hex text of each frame received over the air, one per "+EVT:" data line, in arrival order.
        /// </summary>
        public string[] TextReturnValue => Answer.Where(x => x.StartsWith(EventPrefix) && !x.StartsWith(SignalPrefix))
            .Select(x => x.Substring(EventPrefix.Length)).ToArray();

        /// <summary>
        /// RSSI and SNR of the received frames in turn (rssi0, snr0, rssi1, snr1, ...), taken from the
        /// "+EVT:RXP2P, RSSI -29, SNR 12" line that comes before each frame.
        /// </summary>
        public string[] TextReturnSignalParameters => Answer.Where(x => x.StartsWith(SignalPrefix))
            .SelectMany(x => x.Split(',').Skip(1).Select(p => p.Trim().Split(' ').Last())).ToArray();

        private const string EventPrefix = "+EVT:";
        private const string SignalPrefix = "+EVT:RXP2P";
    }

}
