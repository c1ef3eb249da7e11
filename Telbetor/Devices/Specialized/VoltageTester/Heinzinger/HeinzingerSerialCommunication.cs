/*
 * Turns the frame builder's ASCII commands into serial exchanges with the tester and decodes the
 * text replies. Every request goes through one of two private helpers. CommunicateWithConfirmation
 * writes the frame, waits 200 ms, reads, and accepts the reply only if it ends in 0x0D, leaving it
 * in the port's input buffer. CommunicateWithOutConfirmation writes and then pauses 300 ms without
 * reading. A query must decode the input buffer right after its own exchange, before the next
 * command replaces it. GetTestResult samples current and voltage in a loop and switches the output
 * off before reducing the samples.
 */
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;

namespace Telbetor.Devices.Specialized.VoltageTester.Heinzinger
{
    public class HeinzingerSerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<HeinzingerFrameBuilder>
    {
        /// <summary>
        /// Запросить серийный номер прибора.
        /// </summary>
        /// <returns>Серийный номер.</returns>
        internal string GetSerialNumber()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateIdentificationFrame());

            // Takes the nine characters at index 19 of the whole decoded input buffer, not only
            // the BytesRead part, and trims spaces. Substring throws if the decoded buffer is
            // shorter than 28 characters.
            return Encoding.ASCII.GetString(SerialPort.GetInputBuffer()).Substring(19, 9).Trim(' ');
        }


        /// <summary>
        /// Запросить идентификацию прибора.
        /// </summary>
        /// <returns>Идентификация прибора.</returns>
        internal string CheckIdentification()
        {
            string retVal = string.Empty;
            // If the port properties cannot be applied, nothing is sent and the empty string comes
            // back, which TestOpenedController treats as a failed test.
            if (SerialPort.SetPortProperties())
            {
                CommunicateWithConfirmation(FrameBuilder.CreateIdentificationFrame());
                string frameData = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead);

                // Keeps the text before the first line feed. A reply with no 0x0A makes IndexOf
                // return -1, and Substring then throws ArgumentOutOfRangeException.
                retVal = frameData.Substring(0, frameData.IndexOf(Encoding.ASCII.GetString(new byte[] {0x0A}),
                    StringComparison.Ordinal));
            }

            return retVal;
        }

        /// <summary>
        /// Запуск тестирования. Используется для автоматного режима тестирования.
        /// </summary>
        internal void ExecuteTest()
        {
            CommunicateWithOutConfirmation(FrameBuilder.CreateTurnTestFrame(true));
        }

        /// <summary>
        /// Прерывание тестирования. Используется для автоматного режима тестирования.
        /// </summary>
        internal void AbortTest()
        {
            CommunicateWithOutConfirmation(FrameBuilder.CreateTurnTestFrame(false));
        }

        /// <summary>
        /// Сброс параметров на заводские установки.
        /// </summary>
        internal void ResetDevice()
        {
            // The output is switched off before the reset frame is sent, and each command is
            // followed by the 300 ms pause.
            AbortTest();
            Clear();
        }

        internal void Clear()
        {
            CommunicateWithOutConfirmation(FrameBuilder.CreateResetFrame());
        }

        /// <summary>
        /// Загрузить параметры тестирования.
        /// </summary>
        internal void SetTestDCW(double voltage, double currentLimitHigh, double currentLimitLow, double rampTime, double testTime)
        {
            // Current is programmed before voltage, and each frame checks its own range when it is
            // built. An out-of-range voltage therefore throws only after the current frame has
            // already gone out. The current check divides by 1000, so it accepts 0.001 to 20, and
            // voltage must lie between 100 and 30000.
            CommunicateWithOutConfirmation(FrameBuilder.CreateSetCurrentFrame(currentLimitHigh));
            CommunicateWithOutConfirmation(FrameBuilder.CreateSetVoltageFrame(voltage));
        }

        /// <summary>
        /// Запросить напряжение.
        /// </summary>
        /// <returns>Значение напряжения.</returns>
        internal double GetVoltage()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateGetVoltageFrame());

            string responseData = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead);
            if (responseData.Length == 0)
            {
                throw new AnswerIncorrectException(Device, "voltage");
            }

            // double.Parse with the invariant culture treats the trailing line feed and carriage
            // return as white space, so the terminator need not be stripped. Any other text in the
            // reply throws FormatException.
            return double.Parse(responseData, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Запросить результат тестирования.
        /// </summary>
        /// <param name="testVoltage">Напряжение тестирования.</param>
        /// <param name="testCurrent">Ток тестирвоания.</param>
        /// <param name="testTime">Время тестирования.</param>
        internal void GetTestResult(out double testVoltage, out double testCurrent, int testTime)
        {
            testVoltage = double.NaN;
            testCurrent = double.NaN;
            var allCurrents = new List<double>();
            var allVoltages = new List<double>();

            int singleMeasurementTime = 250;
            // Four cycles per second of testTime, so 5 gives 5 * 1000 / 250 = 20 cycles. Each
            // cycle also spends at least 200 ms in each of its two exchanges, so 20 cycles take at
            // least 20 * 650 ms = 13 s.
            int cyclesCount = testTime * 1000 / singleMeasurementTime;

            try
            {
                for (int i = 0; i < cyclesCount; i++)
                {
                    CommunicateWithConfirmation(FrameBuilder.CreateGetCurrentFrame());
                    string responseData1 = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead);
                    if (responseData1.Length == 0)
                    {
                        throw new AnswerIncorrectException(Device, "current");
                    }
                    double testCurrent1 = double.Parse(responseData1, CultureInfo.InvariantCulture);

                    CommunicateWithConfirmation(FrameBuilder.CreateGetVoltageFrame());
                    string responseData2 = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead);
                    if (responseData2.Length == 0)
                    {
                        throw new AnswerIncorrectException(Device, "voltage");
                    }
                    double testVoltage1 = double.Parse(responseData2, CultureInfo.InvariantCulture);

                    allCurrents.Add(testCurrent1);
                    allVoltages.Add(testVoltage1);
                    Thread.Sleep(singleMeasurementTime);
                }
            }
            finally
            {
                // The output is switched off after sampling, before the results are computed. A parse
                // or reply failure inside the loop still switches it off before the exception leaves.
                AbortTest();
            }

            // The reported voltage is the mean of all samples and the current is the peak;
            // currents of 0.2, 0.5 and 0.3 give 0.5. If testTime is zero or less, no cycle runs
            // and Average throws InvalidOperationException on the empty list, after the output is
            // already off.
            testVoltage = allVoltages.Average();
            testCurrent = allCurrents.Max();
        }

        /// <summary>
        /// Связь с подтверждением. Используется при запросе значения.
        /// </summary>
        /// <param name="initialFrame">Начальный байт-массив.</param>
        private void CommunicateWithConfirmation(byte[] initialFrame)
        {
            if (initialFrame != null)
            {
                SerialPort.SetOutputBuffer(initialFrame);
                if (SerialPort.Write(initialFrame.Length))
                {
                    Thread.Sleep(200);
                    if (SerialPort.Read(60, 0))
                    {
                        if (SerialPort.BytesRead > 0)
                        {
                            // A reply counts as complete only when its last byte is a carriage
                            // return. Bytes that end otherwise raise AnswerIncorrectException, and
                            // a failed read or zero bytes raise NoResponseException.
                            if (SerialPort.InputBufferBytes[SerialPort.BytesRead - 1] == 0x0D)
                            {
                                return;
                            }

                            throw new AnswerIncorrectException(Device);
                        }
                        throw new NoResponseException(Device);
                    }
                    throw new NoResponseException(Device);
                }
                throw new PortOperationException();
            }
            throw new ArgumentNullException("HeinzingerSerialController: initialFrame");
        }

        /// <summary>
        /// Связь без подтверждения. Используется в остальных случаях.
        /// </summary>
        /// <param name="initialFrame">Начальный байт-массив.</param>
        private void CommunicateWithOutConfirmation(byte[] initialFrame)
        {
            if (initialFrame != null)
            {
                SerialPort.SetOutputBuffer(initialFrame);
                if (SerialPort.Write(initialFrame.Length))
                {
                    // No reply is read, so this fixed pause is the only spacing between this
                    // command and the next one.
                    Thread.Sleep(300);
                    return;
                }
                throw new PortOperationException();
            }
            throw new ArgumentNullException("ManualVoltageTester: initialFrame");
        }
    }
}
