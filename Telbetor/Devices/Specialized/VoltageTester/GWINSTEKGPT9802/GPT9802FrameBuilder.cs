using Telbetor.Devices.Communication;
using System;
using System.Text;

namespace Telbetor.Devices.Specialized.VoltageTester.GWINSTEKGPT9802
{
    /// <summary>
    /// Создание кадров обмена данными с описателем
    /// </summary>
    public class GPT9802FrameBuilder : DeviceCommunicationFrameBuilder
    {
        /// <summary>
        /// Numbers are always written with '.' as the decimal separator, whatever the host culture.
        /// A new instance is built on every read.
        /// </summary>
        private System.Globalization.NumberFormatInfo Provider
        {
            get
            {
                var resultProvider = new System.Globalization.NumberFormatInfo
                {
                    NumberDecimalSeparator = ".",
                    NumberGroupSeparator = ",",
                };

                return resultProvider;
            }
        }

        /// <summary>
        /// Формирует кадр включения/выключения режима заданного испытния
        /// </summary>
        /// <param name="testState"></param>
        /// <returns></returns>
        internal byte[] CreateTurnTestFrame(bool testState)
        {
            // For example, true gives "FUNC:TEST ON", which is sent as those ASCII bytes followed
            // by CR LF.
            string frameData = "FUNC:TEST " + (testState ? "ON" : "OFF");

            var result = new byte[frameData.Length];
            // ASCII maps each character to one byte, so the string length equals the byte count.
            Array.Copy(Encoding.ASCII.GetBytes(frameData), 0, result, 0, frameData.Length);

            return CreateCompleteFrame(result);
        }

        /// <summary>
        /// Формирует кадр идентификации
        /// </summary>
        /// <returns></returns>
        internal byte[] CreateIdentificationFrame()
        {
            string frameData = "*IDN?";

            // The buffer is sized for the five characters of "*IDN?". Changing the query text
            // means changing this size too.
            var result = new byte[5];
            Array.Copy(Encoding.ASCII.GetBytes(frameData), 0, result, 0, frameData.Length);

            return CreateCompleteFrame(result);
        }

        /// <summary>
        /// Формирует кадр очистки состояния регистров
        /// </summary>
        /// <returns></returns>
        internal byte[] CreateClearRegistersFrame()
        {
            string frameData = "*CLS";

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Формирует кадр задания имени пункта ручного режима
        /// </summary>
        /// <param name="stepName"></param>
        /// <returns></returns>
        internal byte[] CreateSetStepNameFrame(string stepName)
        {
            // The name must be 1 to 10 characters long. A null name throws NullReferenceException
            // here, before the range check runs.
            if (stepName.Length < 1 || stepName.Length > 10)
            {
                throw new ArgumentOutOfRangeException();
            }

            string frameData = "MANU:NAME " + stepName.ToString();

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Формирует кадр задания номера пункта ручного режима
        /// </summary>
        /// <param name="stepIndex"></param>
        /// <returns></returns>
        internal byte[] CreateSetStepIndexFrame(byte stepIndex)
        {
            // The index must be 0 to 100. The byte type already rules out negative values.
            if (stepIndex > 100)
            {
                throw new ArgumentOutOfRangeException();
            }

            string frameData = "MANU:STEP " + stepIndex.ToString();

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Формирует кадр задания типа испытания ручного режима
        /// </summary>
        /// <param name="manualTestTypes"></param>
        /// <returns></returns>
        internal byte[] CreateSetManualTestTypeModeFrame(ManualTestTypes manualTestTypes)
        {
            if (manualTestTypes == ManualTestTypes.GB || manualTestTypes == ManualTestTypes.IR)
            {
                throw new ArgumentOutOfRangeException();
            }

            string frameData = "MANU:EDIT:MODE ";

            switch (manualTestTypes)
            {
                case ManualTestTypes.ACW:
                    frameData += "ACW";
                    break;

                case ManualTestTypes.DCW:
                    frameData += "DCW";
                    break;

                case ManualTestTypes.GB:
                    frameData += "IR";
                    break;

                case ManualTestTypes.IR:
                    frameData += "GB";
                    break;
            }

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Формирует кадр задания испытательного постоянного напряжения ручного режима
        /// </summary>
        /// <param name="voltage"></param>
        /// <returns></returns>
        internal byte[] CreateSetDCVoltageFrame(double voltage)
        {
            // Voltage is given in volts and must be 100 to 6100 inclusive.
            if (voltage < 100 || voltage > 6100)
            {
                throw new ArgumentOutOfRangeException();
            }

            // The value is sent in kilovolts with two decimals. For example, 1500 V becomes 1.5
            // and is sent as "1.50".
            voltage /= 1000;

            string frameData = "MANU:DCW:VOLTage " + voltage.ToString("F", Provider);

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Формирует кадр задания испытательного переменного напряжения ручного режима
        /// </summary>
        /// <param name="voltage"></param>
        /// <returns></returns>
        internal byte[] CreateSetACVoltageFrame(double voltage)
        {
            // Voltage is given in volts and must be 100 to 6100 inclusive, the same range as the
            // DC setting.
            if (voltage < 100 || voltage > 6100)
            {
                throw new ArgumentOutOfRangeException();
            }

            // The value is sent in kilovolts with two decimals. For example, 2500 V is sent as
            // "2.50".
            voltage /= 1000;

            string frameData = "MANU:ACW:VOLTage " + voltage.ToString("F", Provider);

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Формирует кадр задания датчика верхнего предела тока для постоянного напряжения
        /// </summary>
        /// <param name="currentLimitHigh"></param>
        /// <returns></returns>
        internal byte[] CreateSetDCCurrentLimitHighFrame(double currentLimitHigh)
        {
            // Current is given in amperes and must be 1 µA to 11 mA inclusive.
            if (currentLimitHigh < 0.000001 || currentLimitHigh > 0.011)
            {
                throw new ArgumentOutOfRangeException();
            }

            // The value is sent in milliamperes with three decimals. For example, 0.0005 A becomes
            // "0.500" and 0.000001 A becomes "0.001".
            currentLimitHigh *= 1000;

            string frameData = "MANU:DCW:CHISet " + currentLimitHigh.ToString("0.000", Provider);

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Формирует кадр задания датчика верхнего предела тока для переменного напряжения
        /// </summary>
        /// <param name="currentLimitHigh"></param>
        /// <returns></returns>
        internal byte[] CreateSetACCurrentLimitHighFrame(double currentLimitHigh)
        {
            // Current is given in amperes and must be 1 µA to 11 mA inclusive, the same range as
            // the DC upper limit.
            if (currentLimitHigh < 0.000001 || currentLimitHigh > 0.011)
            {
                throw new ArgumentOutOfRangeException();
            }

            currentLimitHigh *= 1000;

            string frameData = "MANU:ACW:CHISet " + currentLimitHigh.ToString("0.000", Provider);

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Формирует кадр задания датчика нижнего предела тока для постоянного напряжения
        /// </summary>
        /// <param name="currentLimitLow"></param>
        /// <returns></returns>
        internal byte[] CreateSetDCCurrentLimitLowFrame(double currentLimitLow)
        {
            // Zero is accepted as well as 1 µA to 10.9 mA. Zero is sent as "0.000".
            if (currentLimitLow < 0.000001 || currentLimitLow > 0.0109)
            {
                if (currentLimitLow != 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }

            // The value is sent in milliamperes with three decimals. For example, 0.0001 A is sent
            // as "0.100".
            currentLimitLow *= 1000;

            string frameData = "MANU:DCW:CLOS " + currentLimitLow.ToString("0.000", Provider);

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Формирует кадр задания датчика нижнего предела тока для переменного напряжения
        /// </summary>
        /// <param name="currentLimitLow"></param>
        /// <returns></returns>
        internal byte[] CreateSetACCurrentLimitLowFrame(double currentLimitLow)
        {
            // Zero is accepted as well as 1 µA to 10.9 mA, the same rule as the DC lower limit.
            if (currentLimitLow < 0.000001 || currentLimitLow > 0.0109)
            {
                if (currentLimitLow != 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }

            currentLimitLow *= 1000;

            string frameData = "MANU:ACW:CLOS " + currentLimitLow.ToString("0.000", Provider);

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Формирует кадр задания времени нарастания при плавном пуске
        /// </summary>
        /// <param name="rampTime"></param>
        /// <returns></returns>
        internal byte[] CreateSetRampTimeFrame(double rampTime)
        {
            // Ramp time is in seconds, from 0.1 to 999.9, and is sent with two decimals. For
            // example, 2.5 is sent as "2.50".
            if (rampTime < 0.1 || rampTime > 999.9)
            {
                throw new ArgumentOutOfRangeException();
            }

            string frameData = "MANU:RTIMe " + rampTime.ToString("F", Provider);

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Формирует кадр задания ввремени выдержки при постоянном напряжении
        /// </summary>
        /// <param name="testTime"></param>
        /// <returns></returns>
        internal byte[] CreateSetDCTestTimeFrame(double testTime)
        {
            // Dwell time is in seconds, from 0.5 to 999.9, and is sent with two decimals.
            if (testTime < 0.5 || testTime > 999.9)
            {
                throw new ArgumentOutOfRangeException();
            }

            string frameData = "MANU:DCW:TTIMe " + testTime.ToString("F", Provider);

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Формирует кадр задания ввремени выдержки при переменном напряжении
        /// </summary>
        /// <param name="testTime"></param>
        /// <returns></returns>
        internal byte[] CreateSetACTestTimeFrame(double testTime)
        {
            // Dwell time is in seconds, from 0.5 to 999.9, and is sent with two decimals.
            if (testTime < 0.5 || testTime > 999.9)
            {
                throw new ArgumentOutOfRangeException();
            }

            string frameData = "MANU:ACW:TTIMe " + testTime.ToString("F", Provider);

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Формирует кадр задания частоты тестирующего напряжения при переменном напряжении
        /// </summary>
        /// <param name="frequency"></param>
        /// <returns></returns>
        internal byte[] CreateSetACFrequencyFrame(double frequency)
        {
            if (frequency != 50 && frequency != 60)
            {
                throw new ArgumentOutOfRangeException();
            }

            // The cast sends the value as a whole number, so 50 is sent as "50".
            string frameData = "MANU:ACW:FREQ " + ((int)frequency).ToString("D", Provider);

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Формирует кадр запроса результата испытания
        /// </summary>
        /// <returns></returns>
        internal byte[] CreateGetTestResultFrame()
        {
            string frameData = "MEAS?";

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Формирует кадр запроса ошибки
        /// </summary>
        /// <returns></returns>
        internal byte[] CreateGetErrorFrame()
        {
            string frameData = "SYSTem:ERRor ?";

            return CreateCompleteFrame(frameData);
        }

        /// <summary>
        /// Создает законченный кадр
        /// </summary>
        /// <param name="frameData"></param>
        /// <returns></returns>
        private byte[] CreateCompleteFrame(string frameData)
        {
            // Non-ASCII characters are encoded as '?', so the byte count still equals the string
            // length.
            var result = new byte[frameData.Length];
            Array.Copy(Encoding.ASCII.GetBytes(frameData), 0, result, 0, frameData.Length);

            return CreateCompleteFrame(result);
        }

        /// <summary>
        /// Создает законченный кадр
        /// </summary>
        /// <param name="frameData"></param>
        /// <returns></returns>
        private byte[] CreateCompleteFrame(byte[] frameData)
        {
            // Every frame ends in CR LF. Confirmed reads also require the reply to end in LF.
            var result = new byte[frameData.Length + 2];

            Array.Copy(frameData, 0, result, 0, frameData.Length );

            result[result.Length - 2] = 0x0D;   //CR
            result[result.Length - 1] = 0x0A;   //LF

            return result;
        }
    }
}
