using Telbetor.Devices.Communication;
using System;
using System.Globalization;
using System.Text;

namespace Telbetor.Devices.Specialized.VoltageTester.Heinzinger
{
    /// <summary>
    /// Builds ASCII command frames for Heinzinger units. Every frame ends with LF then CR.
    /// </summary>
    public class HeinzingerFrameBuilder : DeviceCommunicationFrameBuilder
    {
        /// <summary>
        /// Сформировать request-кадр «Управлять испытаниями».
        /// </summary>
        /// <param name="testState">Состояние тестирования.</param>
        /// <returns>Бинарный массив-результат.</returns>
        internal byte[] CreateTurnTestFrame(bool testState)
        {
            string frameData = ((testState) ? ("OUTP ON") : ("OUTP OFF"));

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Сформировать request-кадр «Запрос идентификации».
        /// </summary>
        /// <returns>Бинарный массив-результат.</returns>
        internal byte[] CreateIdentificationFrame()
        {
            string frameData = "*IDN?";

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Сформировать request-кадр «Установка напряжения».
        /// </summary>
        /// <param name="voltage">Напряжение в Вольтах.</param>
        /// <returns>Бинарный массив-результат.</returns>
        internal byte[] CreateSetVoltageFrame(double voltage)
        {
            // The limits are in volts and inclusive. Values outside 100..30000 are rejected before
            // anything is sent.
            if (voltage < 100 || voltage > 30000)
            {
                throw new ArgumentOutOfRangeException(voltage.ToString());
            }

            // The voltage is sent as a whole number of volts with rounding. For example, 1500.6
            // becomes "VOLT 1501".
            string frameData = "VOLT " + voltage.ToString("0");

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Сформировать request-кадр «Установка предельного токовой ступени».
        /// </summary>
        /// <param name="currentLimitHigh">Текущий предел верхней токовой ступени</param>
        /// <returns>Бинарный массив-результат.</returns>
        internal byte[] CreateSetCurrentFrame(double currentLimitHigh)
        {
            // Dividing by 1000 and comparing against 1e-06..0.02 accepts 0.001..20 in the caller's
            // units. For example, 5 passes and 25 throws.
            if (currentLimitHigh/1000 < 1e-06 || currentLimitHigh/1000 > 0.02)
            {
                throw new ArgumentOutOfRangeException(currentLimitHigh.ToString());
            }

            // The value is sent unrounded in invariant format. For example, 5.6 becomes "CURR 5.6" and 0.4
            // becomes "CURR 0.4".
            string frameData = "CURR " + currentLimitHigh.ToString(CultureInfo.InvariantCulture);

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Сформировать request-кадр «Запрос тока».
        /// </summary>
        /// <returns>Бинарный массив-результат.</returns>
        internal byte[] CreateGetCurrentFrame()
        {
            string frameData = "MEAS:CURR?";

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Сформировать request-кадр «Запрос напряжения».
        /// </summary>
        /// <returns>Бинарный массив-результат.</returns>
        internal byte[] CreateGetVoltageFrame()
        {
            string frameData = "MEAS:VOLT?";

            return CreateCompleteFrame(frameData);
        }

        internal byte[] CreateResetFrame()
        {
            string frameData = "*RST";

            return CreateCompleteFrame(frameData);
        }

        private byte[] CreateCompleteFrame(string frameData)
        {
            // Two extra bytes are reserved for the terminator. For example, "*RST" gives 6 bytes.
            // Copying Length bytes relies on ASCII encoding giving one byte per character.
            byte[] retVal = new byte[frameData.Length + 2];
            Array.Copy(Encoding.ASCII.GetBytes(frameData), 0, retVal, 0, frameData.Length);
            retVal[retVal.Length - 2] = 0x0A;
            retVal[retVal.Length - 1] = 0x0D;

            return retVal;
        }
    }
}
