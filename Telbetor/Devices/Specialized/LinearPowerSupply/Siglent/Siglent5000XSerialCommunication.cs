/*
 * Sends text commands to channel 1 of a power supply over the VISA session provided by the base
 * class. Setters write a command, while measurements use Query and parse the reply. Each call
 * first sets a 500 ms timeout and then polls the status byte, discarding any error from that poll.
 * Numbers are written and parsed with the en-US culture, so the decimal point is a dot.
 */
using NationalInstruments.VisaNS;
using Telbetor.Devices.Communication;
using System;
using System.Globalization;

namespace Telbetor.Devices.Specialized.LinearPowerSupply.Siglent
{
    /// <summary>
    /// Реализация интерфейса связи USB для Siglent 5000X.
    /// </summary>
    public class Siglent5000XSerialCommunication : VisaCommunicationWithFrameBuilder<SiglentFrameBuilder>
    {
        #region Основные функции
        internal string ObtainName()
        {
            Visa.Timeout = 500;
            // *IDN? is the IEEE 488.2 identification query, and the reply is read back as a raw
            // string.
            Visa.Write("*IDN?");
            return Visa.ReadString(); ;
        }

        internal void ClearAllErrors()
        {
            Visa.Timeout = 500;
            Visa.Write("*CLS");
            try
            {
                // An exception from the status poll is ignored, so the command counts as done once
                // Write returns.
                Visa.ReadStatusByte();
            }
            catch
            {
            }
        }
        #endregion

        #region Управление выходом источника питания
        internal void SetVoltage(double voltage)
        {
            string command = string.Empty;
            // Uses the default double format; for example, 12.5 gives ":SOURce:VOLTage:SET
            // CH1,12.5".
            command = ":SOURce:VOLTage:SET CH1," + voltage.ToString(new CultureInfo("en-US"));
            Visa.Timeout = 500;
            Visa.Write(command);
            try
            {
                Visa.ReadStatusByte();
            }
            catch
            {
            }
        }
        internal void SetCurrent(double current)
        {
            string command = string.Empty;
            command = ":SOURce:CURRent:SET CH1," + current.ToString(new CultureInfo("en-US"));
            Visa.Timeout = 500;
            Visa.Write(command);
            try
            {
                Visa.ReadStatusByte();
            }
            catch
            {
            }
        }

        internal double GetMeasureCurrent()
        {
            Visa.Timeout = 500;
            // A reply that does not parse as a number throws here, before the status poll, and the
            // exception reaches the caller.
            double result = Convert.ToDouble( Visa.Query("MEASure:CURRent? CH1"), new CultureInfo("en-US"));
            try
            {
                Visa.ReadStatusByte();
            }
            catch
            {
            }
            return result;
        }

        internal double GetMeasureVoltage()
        {
            Visa.Timeout = 500;
            double result = Convert.ToDouble(Visa.Query("MEASure:VOLTage? CH1"), new CultureInfo("en-US"));
            try
            {
                Visa.ReadStatusByte();
            }
            catch
            {
            }
            return result;
        }


        internal void SetOutPutOn()
        {
            Visa.Timeout = 500;
            // The argument 1 switches the output on and 0 switches it off; the command names no
            // channel.
            Visa.Write("OUTPUT 1");
            try
            {
                Visa.ReadStatusByte();
            }
            catch
            {
            }
        }

        internal void SetOutPutOff()
        {
            Visa.Timeout = 500;
            Visa.Write("OUTPUT 0");
            try
            {
                Visa.ReadStatusByte();
            }
            catch
            {
            }
        }

        #endregion
    }
}
