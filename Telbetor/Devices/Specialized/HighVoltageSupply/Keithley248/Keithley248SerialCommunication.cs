/*
 * Sends text commands to the Keithley 248 high-voltage supply over VISA. Each method sets a
 * timeout and then either queries or writes. After a write, or after a query of a set value, it
 * reads the status byte so that the device's reply does not linger into the next exchange. Numbers
 * are written and parsed with en-US culture, so the decimal separator is always a dot whatever the
 * machine locale. The methods share the one Visa session and overwrite its timeout on each call,
 * so no timeout carries over between calls.
 */
using System;
using System.Globalization;
using Telbetor.Devices.Communication;
using Telbetor.IO.SerialCommunication;

namespace Telbetor.Devices.Specialized.HighVoltageSupply.Keithley248
{
    public class Keithley248SerialCommunication : VisaCommunicationWithFrameBuilder<Keithley248FrameBuilder>
    {
        #region Методы общения с прибором

        internal string ObtainName()
        {
            // The identification query gets a longer timeout than the set and limit commands.
            Visa.Timeout = 1000;
            return Visa.Query("*IDN?");
        }

        internal void SetOutPutOn()
        {
            Visa.Timeout = 500;
            Visa.Write("HVON");
            Visa.ReadStatusByte(); //Читаем ответный байт прибора
        }

        internal void SetOutPutOff()
        {
            Visa.Timeout = 500;
            Visa.Write("HVOF");
            Visa.ReadStatusByte(); //Читаем ответный байт прибора
        }

        internal void ClearAllErrors()
        {
            Visa.Timeout = 500;
            Visa.Write("*CLS");
            Visa.ReadStatusByte(); //Читаем ответный байт прибора
        }

        internal void SetVoltage(double voltage)
        {
            string boofer = string.Empty;

            // en-US formatting keeps a dot separator. For example, 1500.5 becomes "VSET1500.5",
            // with no space between the command and the value.
            boofer = "VSET" + voltage.ToString(new CultureInfo("en-US"));

            Visa.Timeout = 500;
            Visa.Write(boofer);
            Visa.ReadStatusByte(); //Читаем ответный байт прибора
        }

        internal double GetMeasureVoltage()
        {
            double measureVoltage = 0;
            Visa.Timeout = 1000;
            Visa.Write("VOUT?");
            // Reads replies until one parses as a float, so lines that are not numeric are
            // discarded. The loop has no exit other than a successful parse or an exception thrown
            // by the read, such as a timeout.
            while (!double.TryParse(Visa.ReadString(), NumberStyles.Float, new CultureInfo("en-US"),
                out measureVoltage)) { }

            return measureVoltage;
        }

        internal double GetSettingVoltage()
        {
            Visa.Timeout = 500;
            Double settingVoltage = Convert.ToDouble(Visa.Query("VSET?"), new CultureInfo("en-US"));
            Visa.ReadStatusByte(); //Читаем ответный байт прибора

            return settingVoltage;
        }

        internal void SetVoltageLimit(double voltage)
        {
            string boofer = string.Empty;

            // Built the same way as the VSET command: the value follows the command name directly,
            // written with a dot separator.
            boofer = "VLIM" + voltage.ToString(new CultureInfo("en-US"));

            Visa.Timeout = 500;
            Visa.Write(boofer);
            Visa.ReadStatusByte(); //Читаем ответный байт прибора
        }

        internal double GetVoltageLimit()
        {
            Visa.Timeout = 500;
            Double settingVoltage = Convert.ToDouble(Visa.Query("VLIM?"), new CultureInfo("en-US"));
            Visa.ReadStatusByte(); //Читаем ответный байт прибора

            return settingVoltage;
        }

        internal void SetCurrentLimit(double current)
            {
            string boofer = string.Empty;

            // For example, 0.005 becomes "ILIM0.005".
            boofer = "ILIM" + current.ToString(new CultureInfo("en-US"));

            Visa.Timeout = 500;
            Visa.Write(boofer);
            Visa.ReadStatusByte(); //Читаем ответный байт прибора
        }

        internal double GetCurrentLimit()
        {
            Visa.Timeout = 500;
            Double currentLimit = Convert.ToDouble(Visa.Query("ILIM?"), new CultureInfo("en-US"));
            Visa.ReadStatusByte(); //Читаем ответный байт прибора

            return currentLimit;
        }
        #endregion
    }
}
