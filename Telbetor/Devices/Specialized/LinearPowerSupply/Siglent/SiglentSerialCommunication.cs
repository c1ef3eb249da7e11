/*
 * Drives channel 1 of a power supply through the VISA session provided by the base class. Each
 * method sets a 500 ms timeout, then either writes a command or queries and parses a reply.
 * Afterwards it polls the status byte and ignores any exception from that poll. Values are written
 * and parsed with the en-US culture, so the decimal point is a dot.
 */
using NationalInstruments.VisaNS;
using Telbetor.Devices.Communication;
using System;
using System.Globalization;

namespace Telbetor.Devices.Specialized.LinearPowerSupply.Siglent
{
    /// <summary>
    /// Реализация интерфейса связи USB для Siglent.
    /// </summary>
    public class SiglentSerialCommunication : VisaCommunicationWithFrameBuilder<SiglentFrameBuilder>
    {
        #region Основные функции
        internal string ObtainName()
        {
            Visa.Timeout = 500;
            Visa.Write("*IDN?");
            // Write and ReadString are separate calls, so the name returned is whatever the device
            // sends next within the 500 ms timeout.
            return Visa.ReadString(); ;
        }

        internal void ClearAllErrors()
        {
            Visa.Timeout = 500;
            Visa.Write("*CLS");
            try
            {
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
            // For example, 12.5 V gives "CH1:VOLTage 12.5". The en-US culture keeps the dot even
            // where the thread culture uses a comma.
            command = "CH1:VOLTage " + voltage.ToString(new CultureInfo("en-US"));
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
            command = "CH1:CURRent " + current.ToString(new CultureInfo("en-US"));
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
            // Both channel and state are in the command text: "OUTPUT CH1,ON" here, and "OUTPUT
            // CH1,OFF" in SetOutPutOff.
            Visa.Write("OUTPUT CH1,ON");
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
            Visa.Write("OUTPUT CH1,OFF");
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
