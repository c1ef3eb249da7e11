/*
 * Sends text commands over the inherited VISA session to set up a function generator channel and
 * to read its identity. Each setter builds one command line from the channel number and a value,
 * sets a 500 ms timeout and writes the line. It then reads the status byte and discards it,
 * swallowing any error from that read, so only errors from setting the timeout or writing
 * propagate. ObtainName is the only method that returns device data. None of the methods keeps
 * state of its own, so they can be called in any order.
 */
using NationalInstruments.VisaNS;
using Telbetor.Devices.Communication;
using System.Globalization;

namespace Telbetor.Devices.Specialized.FunctionGenerator.Tektronix
{
    public class AFG3000SerialCommunication : VisaCommunicationWithFrameBuilder<AFG3000FrameBuilder>
    {
        /// <summary>
        /// Получить идентификационную строку устройства
        /// </summary>
        /// <returns></returns>
        internal string ObtainName()
        {
            // Sends the *IDN? query and returns the reply exactly as read, without parsing it.
            Visa.Timeout = 500;
            Visa.Write("*IDN?");
            return Visa.ReadString();
        }

        internal void ClearAllErrors()
        {
            Visa.Timeout = 500;
            // *CLS is the IEEE 488.2 command that clears the instrument's status registers and
            // error queue.
            Visa.Write("*CLS");
            try
            {
                Visa.ReadStatusByte(); //зачисляем в пустоту
            }
            catch
            {
            }
        }

        internal void SetFunctionSpape(int source, Shapes shape)
        {
            Visa.Timeout = 500;
            // The enum is sent by its member name, so Shapes member names must match the
            // instrument's keywords; for source 1 the line is "SOURCE1:FUNCTION " followed by that
            // name.
            Visa.Write("SOURCE" + source.ToString() + ":FUNCTION " + shape.ToString());
            try
            {
                Visa.ReadStatusByte(); //зачисляем в пустоту
            }
            catch
            {
            }
        }

        internal void SetFrequency(int source, double frequency)
        {
            // en-US formatting keeps a period as the decimal separator whatever the machine's
            // culture; SetFrequency(1, 1000.5) sends "SOURCE1:FREQUENCY 1000.5".
            string freqString = $"SOURCE{source}:FREQUENCY {frequency.ToString(new CultureInfo("en-US"))}";

            Visa.Timeout = 500;
            Visa.Write(freqString);
            try
            {
                Visa.ReadStatusByte(); //зачисляем в пустоту
            }
            catch
            {
            }
        }

        internal void SetAmplitude(int source, double amplitude)
        {
            string amplString = $"SOURCE{source}:VOLTAGE:AMPLITUDE {amplitude.ToString(new CultureInfo("en-US"))}";

            Visa.Timeout = 500;
            Visa.Write(amplString);
            try
            {
                Visa.ReadStatusByte(); //зачисляем в пустоту
            }
            catch
            {
            }
        }

        internal void SetOffset(int source, double offset)
        {
            string offsetString = $"SOURCE{source}:VOLTAGE:OFFSET {offset.ToString(new CultureInfo("en-US"))}";

            Visa.Timeout = 500;
            Visa.Write(offsetString);
            try
            {
                Visa.ReadStatusByte(); //зачисляем в пустоту
            }
            catch
            {
            }
        }

        internal void SetPhase(int source, int phase)
        {
            Visa.Timeout = 500;

            // Phase is sent in whole degrees with a DEG suffix: SetPhase(2, 90) sends
            // "SOURCE2:PHASE:ADJUST 90DEG".
            string phaseString = $"SOURCE{source}:PHASE:ADJUST {phase.ToString(new CultureInfo("en-US"))}DEG";

            Visa.Write(phaseString);
            try
            {
                Visa.ReadStatusByte(); //зачисляем в пустоту
            }
            catch
            {
            }
        }

        internal void SetChannelEnable(int source, bool enable)
        {
            Visa.Timeout = 500;
            // SetChannelEnable(1, true) sends "OUTPUT1:STATE ON"; false sends OFF instead.
            Visa.Write("OUTPUT" + source.ToString() + ":STATE " + (enable ? "ON" : "OFF"));
            try
            {
                Visa.ReadStatusByte(); //зачисляем в пустоту
            }
            catch
            {
            }
        }

        internal void SetImpedance(int source, Impedances impedance)
        {
            Visa.Timeout = 500;
            // The culture argument does not change an enum's text, which is always its member
            // name; the same holds for SetUnit.
            Visa.Write("OUTPUT" + source.ToString() + ":IMPEDANCE " + impedance.ToString(CultureInfo.GetCultureInfo("en-US")));
            try
            {
                Visa.ReadStatusByte(); //зачисляем в пустоту
            }
            catch
            {
            }
        }

        internal void SetUnit(int source, GeneratorUnits unit)
        {
            Visa.Timeout = 500;
            Visa.Write("SOURCE" + source.ToString() + ":VOLTAGE:UNIT " + unit.ToString(CultureInfo.GetCultureInfo("en-US")));
            try
            {
                Visa.ReadStatusByte(); //зачисляем в пустоту
            }
            catch
            {
            }
        }
    }
}
