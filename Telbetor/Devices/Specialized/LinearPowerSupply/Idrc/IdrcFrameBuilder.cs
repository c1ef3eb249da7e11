/*
 * Builds the byte frames for the Idrc power supply. Each builder method picks a fixed text
 * command, or formats a number into one, and CreateResultFrame wraps it with the address, a
 * SYST:REM; prefix and a CR LF terminator. IdrcSerialCommunication sends these frames and strips
 * the same two terminator bytes from replies.
 */
using System;
using System.Text;
using Telbetor.Devices.Communication;

namespace Telbetor.Devices.Specialized.LinearPowerSupply.Idrc
{
    /// <summary>
    /// Сборщик кадров для сериллайзеров того типа, который использовали для мосфетов, которые также использовались для мультиметра NPC502
    /// </summary>
    public class IdrcFrameBuilder : DeviceCommunicationFrameBuilder
    {
        /// <summary>
        /// Адресс устройства к которому относится данная команда для того случая, когда сериализатор подключен напрямую(без BUS-структуры)
        /// </summary>
        private readonly string m_ADDRESS = "A007";


        internal byte[] CreateIdnFrame()
        {
            return CreateResultFrame("*IDN?");
        }


        internal byte[] CreateSetOutputStateFrame(bool state)
        {
            string command;

            command ="OUTP ";

            command+= state ? "ON" : "OFF";

            return CreateResultFrame(command);
        }

        internal byte[] CreateMeasureFrame()
        {
            return CreateResultFrame("FETC?");
        }

        internal byte[] CreateSetVoltageFrame(double voltage)
        {
            // Five decimals and the en-US culture, with user overrides off, give a dot separator
            // on any machine: 12.5 becomes SOUR:VOLT 12.50000.
            return CreateResultFrame("SOUR:VOLT " + voltage.ToString("0.00000",new System.Globalization.CultureInfo("en-US",false)));
        }

        internal byte[] CreateSetCurrentFrame(double current)
        {
            return CreateResultFrame("SOUR:CURR "+ current.ToString("0.00000", new System.Globalization.CultureInfo("en-US", false)));
        }

        internal byte[] CreateCheckErrorFrame()
        {
            return CreateResultFrame("SYST:ERR?");
        }

        private byte[] CreateResultFrame(string frame)
        {

            // The address goes out twice, once before SYST:REM; and once before the command. For
            // *IDN? the text is A007SYST:REM;A007*IDN?, which is 22 characters and a 24-byte
            // frame.
            frame = m_ADDRESS + "SYST:REM;" + m_ADDRESS + frame;
            byte[] answer = Encoding.ASCII.GetBytes(frame);
            byte[] result = new byte[answer.Length + 2];
            Array.Copy(answer, result, answer.Length);
            result[result.Length - 2] = 0x0D;
            result[result.Length - 1] = 0x0A;
            return result;
        }
    }
}
