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

                var stringAnswer = asciiData.Split("\r\n");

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
                throw new DeviceException("Błąd kodowania ramki odpowiedzi", ex);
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
    }

}
