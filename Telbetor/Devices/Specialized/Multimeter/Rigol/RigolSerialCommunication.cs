using NationalInstruments.VisaNS;
using Telbetor.Devices.Communication;
using System;

namespace Telbetor.Devices.Specialized.Multimeter.Rigol
{
    /// <summary>
    /// Класс реализует обмен командами и данными с прибором Rigol.
    /// </summary>
    /// <seealso cref="Telbetor.Devices.Communication.VisaCommunicationWithFrameBuilder{F}" />
    public class RigolSerialCommunication : VisaCommunicationWithFrameBuilder<RigolFrameBuilder>
    {
        /// <summary>
        /// Запрашивает тип прибора. 
        /// </summary>
        /// <returns> Наименование прибора. </returns>
        internal string ObtainName()
        {
            // Short timeout for the identity query; the mode and filter calls below use longer
            // ones.
            Visa.Timeout = 500;
            Visa.Write("*IDN?");
            return Visa.ReadString();
        }

        /// <summary>
        /// Определяет режим работы прибора как DCV.
        /// </summary>
        internal void SetModeDCV()
        {
            // The current function is read first, so the mode command is sent only when the reply
            // lacks "DCV". Setting a mode the instrument is already in is therefore skipped.
            Visa.Timeout = 2000;
            Visa.Write(":FUNC?");
            var currentFunction = Visa.ReadString();
            if (!currentFunction.Contains("DCV"))
            {
                Visa.Write(":FUNC:VOLT:DC");
            }
        }

        /// <summary>
        /// Определяет режим работы прибора как ACV.
        /// </summary>
        internal void SetModeACV()
        {
            Visa.Timeout = 2000;
            Visa.Write(":FUNC?");
            var currentFunction = Visa.ReadString();
            if (!currentFunction.Contains("ACV"))
            {
                Visa.Write(":FUNC:VOLT:AC");
            }
        }

        /// <summary>
        /// Определяет режим работы прибора как ACV c использованием требуемой скорости измерений.
        /// </summary>
        /// <param name="rate"> Скорость измерений. </param>
        internal void SetModeACV(MeasurementRate rate)
        {
            // Mode is set before the filter, because the filter query and command belong to AC
            // voltage.
            SetModeACV();
            SetModeACFilter(rate);
        }

        /// <summary>
        /// Определяет режим работы прибора как ACA.
        /// </summary>
        internal void SetModeACCurrent()
        {
            // Switching to AC current gets a longer timeout (3000 ms) than the other modes.
            Visa.Timeout = 3000;
            Visa.Write(":FUNC?");
            var currentFunction = Visa.ReadString();
            if (!currentFunction.Contains("ACI"))
            {
                Visa.Write(":FUNC:CURR:AC");
            }
        }

        /// <summary>
        /// Определяет режим работы прибора как DCA.
        /// </summary>
        internal void SetModeDCCurrent()
        {
            Visa.Timeout = 2000;
            Visa.Write(":FUNC?");
            var currentFunction = Visa.ReadString();
            if (!currentFunction.Contains("DCI"))
            {
                Visa.Write(":FUNC:CURR:DC");
            }
        }

        /// <summary>
        /// Определяет режим работы прибора как сопротивление
        /// </summary>
        internal void SetModeResistance()
        {
            Visa.Timeout = 2000;
            Visa.Write(":FUNC?");
            var currentFunction = Visa.ReadString();
            if (!currentFunction.Contains("2WR"))
            {
                Visa.Write(":FUNC:RES");
            }
        }

        /// <summary>
        /// Получает измеренное значения переменного напряжения с использованием определенной скорости измерений
        /// </summary>
        /// <param name="rate"> Скорость измерений</param>
        /// <returns> Результат измерений </returns>
        internal double GetACVoltage(MeasurementRate rate)
        {
            // The mode is checked and set before each MEAS query, so one reading call is enough
            // from any prior mode.
            SetModeACV(rate);
            Visa.Write(":MEAS:VOLT:AC?");         
            return GetMeasure();
        }

        /// <summary>
        /// Получает измеренное значения переменного напряжения
        /// </summary>
        /// <returns> Результат измерений </returns>
        internal double GetACVoltage()
        {
            SetModeACV();
            Visa.Write(":MEAS:VOLT:AC?");
            return GetMeasure();
        }

        /// <summary>
        /// Получает измеренное значения постоянного напряжения
        /// </summary>
        /// <returns> Результат измерений </returns>
        internal double GetDCVoltage()
        {
            SetModeDCV();
            Visa.Write(":MEAS:VOLT:DC?");
            return GetMeasure();
        }

        /// <summary>
        /// Получает измерения переменного тока
        /// </summary>
        /// <returns> Результат измерений </returns>
        internal double GetACCurrent()
        {
            SetModeACCurrent();
            Visa.Write(":MEAS:CURR:AC?");
            return GetMeasure();
        }

        /// <summary>
        /// Получает измерения постоянного тока
        /// </summary>
        /// <returns> Результат измерений </returns>
        internal double GetDCCurrent()
        {
            SetModeDCCurrent();
            Visa.Write(":MEAS:CURR:DC?");
            return GetMeasure();
        }

        /// <summary>
        /// Получает измерение сопротивления
        /// </summary>
        /// <returns> Результат измерений </returns>
        internal double GetResistance()
        {
            SetModeResistance();
            Visa.Write(":MEAS:RES?");
            return GetMeasure();
        }

        /// <summary>
        /// Получает измерение частоты
        /// </summary>
        /// <returns> Результат измерений </returns>
        internal double GetFrequency()
        {
            SetModeFrequency();
            Visa.Write(":MEAS:FREQ?");
            return GetMeasure();
        }

        /// <summary>
        /// Получает результат измерений от прибора 
        /// </summary>
        /// <returns> Результат измерений </returns>
        internal double GetMeasure()
        {
            // The reply must contain "\n". If it does not, IndexOf returns -1 and Substring
            // throws. The text before the newline is parsed with the "." format, not the current
            // culture.
            var strTest = Visa.ReadString();
            var lineEnd = strTest.IndexOf("\n");
            return Convert.ToDouble(Convert.ToDouble(strTest.Substring(0, lineEnd), RigolFrameBuilder.Format.NumberFormatInfo));
        }

        /// <summary>
        /// Ochistka oshibok
        /// </summary>
        internal void ClearAllErrors()
        {
            Visa.Timeout = 500;
            Visa.Write("*CLS");
            // The status byte is read after *CLS so the command finishes before the next write.
            Visa.ReadStatusByte();
        }

        /// <summary>
        /// Устанавливает фильтр переменного напряжения в соответствии с требуемой скоростью измерений.
        /// </summary>
        /// <param name="rate"> Скорость измерений. </param>
        private void SetModeACFilter(MeasurementRate rate)
        {
            // The filter is queried once, and a filter command is sent only when the requested one
            // differs. Slower filters get longer timeouts: 10000 ms for SLOW, 3000 ms for MID and
            // 2000 ms for FAST.
            Visa.Write(":MEAS:VOLT:AC:FILT?");
            var currentFilter = Visa.ReadString();           
            switch (rate)
            {
                case MeasurementRate.Slow:
                    Visa.Timeout = 10000;
                    if (!currentFilter.Contains("SLOW"))
                    {
                        Visa.Write(":MEAS:VOLT:AC:FILT SLOW");
                        Visa.ReadStatusByte();
                    } break;
                case MeasurementRate.Medium:
                    Visa.Timeout = 3000;
                    if (!currentFilter.Contains("MID"))
                    {
                        Visa.Write(":MEAS:VOLT:AC:FILT MID");
                        Visa.ReadStatusByte();
                    } break;
                case MeasurementRate.Fast:
                    Visa.Timeout = 2000;
                    if (!currentFilter.Contains("FAST"))
                    {
                        Visa.Write(":MEAS:VOLT:AC:FILT FAST");
                        Visa.ReadStatusByte();
                    } break;
                // Any rate other than Slow, Medium or Fast throws after the filter query has
                // already been sent.
                default: throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Определяет режим работы прибора как FREQ.
        /// </summary>
        private void SetModeFrequency()
        {
            // Frequency mode uses a 5000 ms timeout, longer than the other mode switches.
            Visa.Timeout = 5000;
            Visa.Write(":FUNC?");
            var currentFunction = Visa.ReadString();
            if (!currentFunction.Contains("FREQ"))
            {
                Visa.Write(":FUNC:FREQ");
            }
        }

    }
}
