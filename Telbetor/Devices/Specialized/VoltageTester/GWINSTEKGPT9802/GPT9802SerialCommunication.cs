using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Telbetor.Devices.Specialized.VoltageTester.GWINSTEKGPT9802
{
    /// <summary>
    /// Класс обеспечения обмена данными с устройством по протоколу "Manual_Voltage_Tester_1_0" через последовательный порт
    /// </summary>
    public class GPT9802SerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<GPT9802FrameBuilder>
    {
        /// <summary>
        /// Replies are always parsed with '.' as the decimal separator, whatever the host culture.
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
        /// Читает серийный номер устройства
        /// </summary>
        /// <returns></returns>
        internal string GetSerialNumber()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateIdentificationFrame());
            // This takes 12 characters starting at offset 10 of the whole input buffer and trims
            // trailing spaces. A buffer shorter than 22 characters makes Substring throw.
            return System.Text.Encoding.ASCII.GetString(SerialPort.GetInputBuffer()).Substring(10, 12).TrimEnd(' ');

        }

        /// <summary>
        /// проверяет связь
        /// </summary>
        /// <returns></returns>
        internal string CheckIdentification()
        {
            string dec = string.Empty;

            // If the port properties cannot be applied, nothing is sent and an empty string is
            // returned.
            if (SerialPort.SetPortProperties())
            {
                CommunicateWithConfirmation(FrameBuilder.CreateIdentificationFrame());
                var strPlusOffset = System.Text.Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead);
                // Only the text before the first LF is kept. A confirmed reply always ends in LF,
                // so IndexOf finds one.
                dec = strPlusOffset.Substring(0, strPlusOffset.IndexOf(System.Text.Encoding.ASCII.GetString([10]), StringComparison.Ordinal));
            }
            return dec;
        }

        /// <summary>
        /// Включает режим заданного испытния
        /// Испытание производится автоматически в процессе общей работы прибора
        /// </summary>
        internal void ExecuteTest()
        {
            // The start command is sent without waiting for a reply, so any error shows up only
            // through CheckError.
            CommunicateWithOutConfirmation(FrameBuilder.CreateTurnTestFrame(true));
        }

        /// <summary>
        /// Выключает режим заданного испытния
        /// Испытание производится автоматически в процессе общей работы прибора
        /// </summary>
        internal void AbortTest()
        {
            CommunicateWithOutConfirmation(FrameBuilder.CreateTurnTestFrame(false));
        }

        /// <summary>
        /// Сбрасывает устройство в исходное состояние
        /// </summary>
        internal void ResetDevice()
        {
            // The test is stopped before the registers are cleared.
            AbortTest();
            Clear();
        }

        /// <summary>
        /// Очищает состояние регистров
        /// </summary>
        internal void Clear()
        {
            CommunicateWithOutConfirmation(FrameBuilder.CreateClearRegistersFrame());
        }

        /// <summary>
        /// Задает условия испытания DCW
        /// </summary>
        /// <param name="voltage"></param>
        /// <param name="currentLimitHigh"></param>
        /// <param name="currentLimitLow"></param>
        /// <param name="rampTime"></param>
        /// <param name="testTime"></param>
        internal void SetTestDCW(double voltage, double currentLimitHigh, double currentLimitLow, double rampTime, double testTime)
        {
            // Step 1 is selected and named before its parameters are written, so every later
            // setting goes to that step. An out-of-range argument throws while its frame is built,
            // after the earlier commands have already been sent.
            CommunicateWithOutConfirmation(FrameBuilder.CreateSetStepIndexFrame(1));
            CommunicateWithOutConfirmation(FrameBuilder.CreateSetStepNameFrame("TEST"));
            CommunicateWithOutConfirmation(FrameBuilder.CreateSetManualTestTypeModeFrame(ManualTestTypes.DCW));
            CommunicateWithOutConfirmation(FrameBuilder.CreateSetDCVoltageFrame(voltage));
            CommunicateWithOutConfirmation(FrameBuilder.CreateSetDCCurrentLimitHighFrame(currentLimitHigh));
            CommunicateWithOutConfirmation(FrameBuilder.CreateSetDCCurrentLimitLowFrame(currentLimitLow));
            CommunicateWithOutConfirmation(FrameBuilder.CreateSetRampTimeFrame(rampTime));
            CommunicateWithOutConfirmation(FrameBuilder.CreateSetDCTestTimeFrame(testTime));
        }

        /// <summary>
        /// Задает условия испытания ACW
        /// </summary>
        /// <param name="voltage"></param>
        /// <param name="currentLimitHigh"></param>
        /// <param name="currentLimitLow"></param>
        /// <param name="rampTime"></param>
        /// <param name="testTime"></param>
        /// <param name="frequency"></param>
        internal void SetTestACW(double voltage, double currentLimitHigh, double currentLimitLow, double rampTime, double testTime, int frequency)
        {
            // The order is the same as for DCW. The frequency is sent last, after the dwell time.
            CommunicateWithOutConfirmation(FrameBuilder.CreateSetStepIndexFrame(1));
            CommunicateWithOutConfirmation(FrameBuilder.CreateSetStepNameFrame("TEST"));
            CommunicateWithOutConfirmation(FrameBuilder.CreateSetManualTestTypeModeFrame(ManualTestTypes.ACW));
            CommunicateWithOutConfirmation(FrameBuilder.CreateSetACVoltageFrame(voltage));
            CommunicateWithOutConfirmation(FrameBuilder.CreateSetACCurrentLimitHighFrame(currentLimitHigh));
            CommunicateWithOutConfirmation(FrameBuilder.CreateSetACCurrentLimitLowFrame(currentLimitLow));
            CommunicateWithOutConfirmation(FrameBuilder.CreateSetRampTimeFrame(rampTime));
            CommunicateWithOutConfirmation(FrameBuilder.CreateSetACTestTimeFrame(testTime));
            CommunicateWithOutConfirmation(FrameBuilder.CreateSetACFrequencyFrame(frequency));
        }

        /// <summary>
        /// Получает результаты испытания
        /// Ответ: 
        ///     ACW,Pass,6.10kV,0.000mA,T0.5S   или
        ///     DCW,Pass,6.16kV,0.000mA,T0.5S
        /// - тип условия
        /// - результат анализа: Pass(целевой режим достигнут),
        ///                      Fail(целевой режим не достигнут),
        ///                      Stop(во время теста нажата кнопка Stop)
        /// - получаемое напряжение в данными в киловольтах
        /// - получаемый ток в данными в миллиамперах
        /// - время выдержки в секундах с указанием это реальное время испытания или время выдержки 
        ///         R - реальное время испытания
        ///         T - время выдержки испытания
        /// </summary>
        /// <param name="manualTestType">Тип испытания DCW/ACW</param>
        /// <param name="testResult">Результат испытания Pass(целевой режим достигнут)/Fail(целевой режим не достигнут)/Stop(во время теста нажата кнопка Stop)</param>
        /// <param name="testVoltage">Измеренное значение испытательного напряжения</param>
        /// <param name="testCurrent">Измеренное значение испытательного тока</param>
        /// <param name="testTime">Фактическое время испытания</param>
        internal void GetTestResult(out ManualTestTypes manualTestType, out bool testResult, out double testVoltage, out double testCurrent, out double testTime)
        {
            manualTestType = ManualTestTypes.DCW;
            testResult = false;
            testVoltage = double.NaN;
            testCurrent = double.NaN;
            testTime = double.NaN;

            // The test is always stopped before its result is queried.
            AbortTest();

            CommunicateWithConfirmation(FrameBuilder.CreateGetTestResultFrame());

            var strPlusOffset = System.Text.Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead);
            // An empty reply is rejected before any field is read, because the parsing below
            // indexes the first characters.
            if (strPlusOffset.Length == 0)
            {
                throw new AnswerIncorrectException(Device);
            }

            //Определение типа испытания
            if (strPlusOffset.Substring(0, 3).Contains("ACW"))
            {
                manualTestType = ManualTestTypes.ACW;
            }
            else if (strPlusOffset.Substring(0, 3).Contains("DCW")) 
            {
                manualTestType = ManualTestTypes.DCW;
            }
            else if (strPlusOffset.Substring(0, 2).Contains("IR"))
            {
                manualTestType = ManualTestTypes.IR;
            }
            else if (strPlusOffset.Substring(0, 2).Contains("GB"))
            {
                manualTestType = ManualTestTypes.GB;
            }
            else
            {
                throw new AnswerIncorrectException(Device);
            }

            //Удаление типа испытания
            strPlusOffset = strPlusOffset.Remove(0, strPlusOffset.IndexOf(',') + 1);

            //Определение результата
            if (strPlusOffset.Substring(0, 4).Contains("PASS"))
            {
                testResult = true;
            }
            else if (strPlusOffset.Substring(0, 4).Contains("FAIL") ||
                     strPlusOffset.Substring(0, 4).Contains("VIEW") ||
                     strPlusOffset.Substring(0, 4).Contains("STOP"))
            {
                testResult = false;
            }
            else
            {
                throw new AnswerIncorrectException(Device);
            }
            
            //Удаление результата
            strPlusOffset = strPlusOffset.Remove(0, strPlusOffset.IndexOf(',') + 1);

            //Определение напряжения
            testVoltage = Convert.ToDouble(strPlusOffset.Substring(0, strPlusOffset.IndexOf("kV", 0)), Provider);
            // The reading is converted from kilovolts to volts. For example, "6.10kV" becomes
            // 6100.
            testVoltage = testVoltage * 1000;

            //Удаление напряжения
            strPlusOffset = strPlusOffset.Remove(0, strPlusOffset.IndexOf(',') + 1);

            //Определение тока
            testCurrent = Convert.ToDouble(strPlusOffset.Substring(0, strPlusOffset.IndexOf("mA", 0)), Provider);
            // The reading is converted from milliamperes to amperes. For example, "0.500mA"
            // becomes 0.0005.
            testCurrent = testCurrent / 1000;

            //Удаление тока
            strPlusOffset = strPlusOffset.Remove(0, strPlusOffset.IndexOf(',') + 1);

            //Определение времени
            if (strPlusOffset[0] != 'R' && strPlusOffset[0] != 'T')
            {
                throw new AnswerIncorrectException(Device);
            }
            // One character is removed before parsing. For example, "T0.5S" becomes "0.5S", which
            // parses as 0.5 seconds.
            strPlusOffset = strPlusOffset.Remove(0, 1);
            testTime = Convert.ToDouble(strPlusOffset.Substring(0, strPlusOffset.IndexOf("S", 0)), Provider);
        }

        /// <summary>
        /// This queries the instrument's error state. The reply starts with an error number
        /// followed by a comma. A non-zero number throws, with a message made of the text from that
        /// comma onward.
        /// </summary>
        internal void CheckError()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateGetErrorFrame());
            var strPlusOffset = System.Text.Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead);
            if (strPlusOffset.Length == 0)
            {
                throw new AnswerIncorrectException(Device);
            }

            //Определение номера ошибки
            int errorNumber = Convert.ToInt32(strPlusOffset.Substring(0, strPlusOffset.IndexOf(",", 0)));
            if (errorNumber != 0)
            {
                throw new Exception(strPlusOffset.Remove(0, strPlusOffset.IndexOf(',')));
            }
        }

        /// <summary>
        /// Коммуникация с подверждением
        /// </summary>
        /// <param name="initialFrame"></param>
        private void CommunicateWithConfirmation(byte[] initialFrame)
        {
            if (initialFrame != null)
            {
                SerialPort.SetOutputBuffer(initialFrame);

                if (SerialPort.Write(initialFrame.Length))
                {
                    // A reply is accepted only if bytes arrived and the last one is LF. An empty
                    // read gives NoResponseException, and a wrong last byte gives
                    // AnswerIncorrectException.
                    if (SerialPort.Read(60, 0))
                    {
                        if (SerialPort.BytesRead > 0)
                        {
                            //Проверяем чтобы последний байт ответа был LF
                            if (SerialPort.InputBufferBytes[SerialPort.BytesRead - 1] == 0x0A)
                            {
                                return;
                            }

                            throw new AnswerIncorrectException(Device);
                        }

                        throw new NoResponseException(Device);
                    }

                    throw new NoResponseException(Device);
                }

                throw new IO.SerialCommunication.PortOperationException();
            }

            throw new ArgumentNullException("ManualVoltageTester: initialFrame");
        }

        /// <summary>
        /// Коммуникация без подтверждения
        /// </summary>
        /// <param name="initialFrame"></param>
        private void CommunicateWithOutConfirmation(byte[] initialFrame)
        {
            if (initialFrame != null)
            {
                SerialPort.SetOutputBuffer(initialFrame);

                if (SerialPort.Write(initialFrame.Length))
                {
                    // Each command sent without a reply is followed by a 50 ms pause before the
                    // next command can be written.
                    System.Threading.Thread.Sleep(50);
                    return;
                }
                throw new IO.SerialCommunication.PortOperationException();
            }

            throw new ArgumentNullException("ManualVoltageTester: initialFrame");
        }
    }
}
