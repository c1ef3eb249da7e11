namespace Telbetor.Devices.Specialized.DeepLearningComputerVision.Jetson
{
    using System.Linq;
    using System.Text;
    using Telbetor.Devices.Communication;
    using Telbetor.Devices.Communication.Exceptions;
    using Telbetor.IO.SerialCommunication;

    public class JetsonSerialPortCommunications : SerialPortDeviceCommunicationWithFrameBuilder<JetsonFrameBuilder>
    {
        const string StartText = "<?xm";
        const string EndText = "</a>";
        internal string GetXML()
        {
            // Input is purged first so that the result comes from a transmission that starts after
            // the request.
            base.SerialPort!.Purge(true, true, true, true);
            string xml = string.Empty;
            
            // A start index of 0 makes the helper search from the end, so the most recent header
            // is found.
            int startindex = SerialPortReadUntilCharacter(ref xml, 0, StartText);
            int lastindex = SerialPortReadUntilCharacter(ref xml, startindex, EndText);
            // After reading, the slice is the last complete document: the last header before the
            // last closing tag, up to that tag. This skips any partial document before or after it.
            startindex = xml.LastIndexOf(StartText, xml.LastIndexOf(EndText));
            lastindex = xml.IndexOf(EndText, startindex);

            // The length includes the closing tag itself, so the slice ends exactly after "</a>".
            xml = xml.Substring(startindex, lastindex - startindex + EndText.Length);
            return xml;
        }

        private int SerialPortReadUntilCharacter(ref string xml, int startIndex, string specialCharacter)
        {
            var charIndex = -1;
            while(true)
            {
                if (startIndex == 0)
                {
                    charIndex = xml.LastIndexOf(specialCharacter);
                }
                else
                {
                    charIndex = xml.IndexOf(specialCharacter, startIndex);
                }
                
                if (charIndex >= 0)
                {
                    break;
                }

                // Up to 2048 bytes (the port's input buffer) are appended per read, until the marker
                // appears. A read that returns no data throws rather than looping forever.
                if (!this.SerialPort!.Read(2048, 0))
                {
                    throw new PortOperationException();
                }
                
                if (this.SerialPort.BytesRead == 0)
                {
                    throw new NoResponseException(this.Device!);
                }

                xml += Encoding.UTF8.GetString(this.SerialPort.GetInputBuffer().Take(this.SerialPort.BytesRead).ToArray());
            }

            return charIndex;
        }
    }
}
