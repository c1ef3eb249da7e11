/*
 * Drives a Fluke 418X infrared calibrator over a serial port with ASCII frames from the frame
 * builder. Reads go through CommunicateWithAnswer, which polls for up to 20 seconds and insists
 * that the reply ends in CR LF or CR. DataLength then trims that terminator before the text is
 * parsed. Setters go through CommunicateWithConfirmation. It treats frames that carry '?' three
 * bytes from the end as queries; other frames are sent blind and followed by an error-queue check.
 * SetTemperature first reads the identification to pick the allowed range for the model.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;

namespace Telbetor.Devices.Specialized.InfraredCalibrator.Fluke418X
{
    /// <summary>
    /// Serial driver for the Fluke 418X calibrators. Every read strips the line terminator
    /// from the reply, and every setter is confirmed by reading back the device error queue.
    /// </summary>
    public class Fluke418XSerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<Fluke418XFrameBuilder>
    {
        /// <summary>
        /// Проверка типа/идентификатора прибора
        /// </summary>
        internal string CheckIdentification()
        {
            CommunicateWithAnswer(FrameBuilder.CreateIdentificationFrame());
            // The terminator (CR LF or a lone CR) at the end of the reply is dropped.
            return Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, DataLength());
        }

        /// <summary>
        /// Returns the third comma-separated field of the identification. If the reply has fewer
        /// fields, the IndexOutOfRangeException is caught and an empty string comes back.
        /// Communication exceptions are not caught and still propagate.
        /// </summary>
        internal string CheckSerialNumber()
        {
            string ser = string.Empty;
            try
            {
                ser = CheckIdentification().Split(',')[2];
            }
            catch (ArgumentOutOfRangeException)
            {
            }
            catch (IndexOutOfRangeException)
            {
            }
            return ser;
        }

        /// <summary>
        /// Установка значения температуры
        /// </summary>
        /// <param name="temperature"></param>
        internal void SetTemperature(double temperature)
        {
            // Every call re-reads the identification, so each temperature change costs an extra
            // round trip. A reply with no comma fails at values[1] with IndexOutOfRangeException.
            var values = CheckIdentification().Split(',');
            // The limits are inclusive. On model 4180, -15 and 120 are accepted and 120.01 is
            // rejected. On model 4181 the range is 25 to 500. Any other model string is rejected
            // before anything is sent.
            if (values[1].Equals("4180"))
            {
                if ((temperature > 120) || (temperature < -15))
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            else if (values[1].Equals("4181"))
            {
                if ((temperature > 500) || (temperature < 25))
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }

            CommunicateWithConfirmation(FrameBuilder.SetTemperature(temperature));
        }

        /// <summary>
        /// Считывание заданной температуры
        /// </summary>
        internal double ReadTemperature()
        {
            CommunicateWithAnswer(FrameBuilder.ReadTemperature());
            // The TryParse result is ignored. A reply that does not parse leaves temperature at 0,
            // and 0 is returned.
            double.TryParse(Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, DataLength()),
                NumberStyles.Any, CultureInfo.InvariantCulture, out var temperature);
            return temperature;
        }

        /// <summary>
        /// Считывание установившейся температуры
        /// </summary>
        internal double ReadSettledTemperature()
        {
            CommunicateWithAnswer(FrameBuilder.GetSettledTemperature());
            // Same parsing as ReadTemperature: an unparseable reply reads as 0.
            double.TryParse(Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, DataLength()),
                NumberStyles.Any, CultureInfo.InvariantCulture, out var temperature);
            return temperature;
        }

        /// <summary>
        /// Установка значения излучательной способности
        /// </summary>
        /// <param name="emissivity"></param>
        internal void SetEmissivity(double emissivity)
        {
            // Inclusive range of 0.9 to 1. The check happens before the frame is built, so nothing
            // is sent for a value outside it.
            if ((emissivity > 1) || (emissivity < 0.9))
            {
                throw new ArgumentOutOfRangeException();
            }
            CommunicateWithConfirmation(FrameBuilder.SetEmissivity(emissivity));
        }

        /// <summary>
        /// Считывание установленного значения излучательной способности
        /// </summary>
        internal double ReadEmissivity()
        {
            CommunicateWithAnswer(FrameBuilder.ReadEmissivity());
            double.TryParse(Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, DataLength()),
                NumberStyles.Any, CultureInfo.InvariantCulture, out var emissivity);
            return emissivity;
        }

        /// <summary>
        /// Проверка состояния источника.
        /// </summary>
        /// <returns>Возвращает текущее состояние источника.</returns>
        internal Fluke418XDeviceStatusEnum ReadDeviceStatus()
        {
            CommunicateWithAnswer(FrameBuilder.ReadDeviceState());
            // int.Parse uses the current culture and throws FormatException on a reply that is not
            // an integer. An integer with no matching enum member is still cast without error.
            return (Fluke418XDeviceStatusEnum)int.Parse(
                    Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, DataLength())
                );
        }

        /// <summary>
        /// Проверка стабильности температуры источника.
        /// </summary>
        /// <returns>Возвращает true, если температура стабильна.</returns>
        internal bool ReadTemperatureStability()
        {
            CommunicateWithAnswer(FrameBuilder.ReadStabilityTest());
            // Only the first reply byte is checked. 49 is ASCII '1', so any other first character
            // reads as unstable.
            return SerialPort.GetInputBuffer()[0] == 49;
        }

        internal void ClearAllErrorFrame()
        {
            CommunicateWithConfirmation(FrameBuilder.CreateClearAllErrorFrame());
        }

        internal void SetEnable(bool enable)
        {
            CommunicateWithConfirmation(FrameBuilder.SetEnalbe(enable));
        }

        private int DataLength()
        {
            // Subtracts two when the reply ends in LF, assuming CR LF, and one otherwise, for a
            // lone CR. For example, a six-byte reply ending CR LF gives a data length of 4.
            return SerialPort.BytesRead - (SerialPort.InputBufferBytes[SerialPort.BytesRead - 1] == 0x0A ? 2 : 1);
        }

        #region Методы общения с прибором

        /// <summary>
        /// Метод используется для обмена информацией с прибором, прибор должен ответить
        /// </summary>
        /// <param name="initialFrame">Кадр данных на прибор</param>
        /// <param name="maxDataLength">Максимальная длина посылки для приема</param>
        private void CommunicateWithAnswer(byte[] initialFrame, int maxDataLength = 60)
        {
            // Failures are reported in a fixed order. A null frame gives ArgumentNullException, a
            // failed write gives PortOperationException, no data within the time limit gives
            // NoResponseException, and a reply without the expected terminator gives
            // AnswerIncorrectException.
            if (initialFrame != null)
            {
                SerialPort.SetOutputBuffer(initialFrame);

                if (SerialPort.Write(initialFrame.Length))
                {
                    bool breaking = false;
                    var startTime = DateTime.Now;
                    TimeSpan elapsedTime;
                    do
                    {
                        // The loop stops on the first read that returns any bytes. Only that one
                        // read's data is checked, so the device's reply must arrive in that read,
                        // ending with its terminator.
                        if (SerialPort.Read(maxDataLength, 0) && SerialPort.BytesRead > 0)
                        {
                            breaking = true;
                        }
                        // Elapsed time is measured from after the write. The loop keeps polling
                        // until more than 20 seconds have passed.
                        elapsedTime = DateTime.Now - startTime;
                    }
                    while ((breaking == false) && (elapsedTime.TotalSeconds <= 20));

                    if (breaking)
                    {
                        // The terminator may be either CR LF or a lone CR. DataLength depends on
                        // exactly these two forms.
                        if ((
                            (SerialPort.InputBufferBytes[SerialPort.BytesRead - 2] == 0x0D)
                            && (SerialPort.InputBufferBytes[SerialPort.BytesRead - 1] == 0x0A)
                            )
                            || (SerialPort.InputBufferBytes[SerialPort.BytesRead - 1] == 0x0D)
                          )
                        {
                            return;
                        }

                        throw new AnswerIncorrectException(Device);
                    }
                    throw new NoResponseException(Device);
                }
                throw new PortOperationException();
            }
            throw new ArgumentNullException(nameof(initialFrame));
        }

        /// <summary>
        /// Метод используется для обмена информацией с прибором, прибор не обязан отвечать что-либо
        /// </summary>
        /// <param name="initialFrame">Кадр данных на прибор</param>
        private void CommunicateWithoutAnswer(byte[] initialFrame)
        {
            // Used only for setter frames. The device's reply, if any, is not read here, so
            // CommunicateWithConfirmation queries the error state afterwards.
            if (initialFrame != null)
            {
                SerialPort.SetOutputBuffer(initialFrame);

                if (SerialPort.Write(initialFrame.Length))
                {
                    return;
                }

                throw new PortOperationException();
            }
            throw new ArgumentNullException(nameof(initialFrame));
        }

        /// <summary>
        /// Метод используется для обмена информацией с прибором с последующей проверкой ошибок прибора
        /// </summary>
        /// <param name="initialFrame">Кадр данных на прибор</param>
        private void CommunicateWithConfirmation(byte[] initialFrame)
        {
            if (initialFrame != null)
            {
                // 0x3f is ASCII '?'. A frame with '?' three bytes from its end is treated as a
                // query and simply read back. The frame must be at least three bytes long, or this
                // index throws.
                if (initialFrame[initialFrame.Length - 3] == 0x3f)
                {
                    CommunicateWithAnswer(initialFrame);
                }
                else
                {
                    CommunicateWithoutAnswer(initialFrame);

                    // The pause gives the device time to act on the command before its error state
                    // is queried.
                    Thread.Sleep(100);
                    CommunicateWithAnswer(FrameBuilder.CreateCheckErrorFrame());
                    // The whole reply is decoded here, terminator included, because only the part
                    // before the first comma is parsed.
                    string buf = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, SerialPort.BytesRead);
                    int pos = buf.IndexOf(",", StringComparison.Ordinal);
                    // If the reply has no comma, or starts with one, this block is skipped and the
                    // method returns without raising an error.
                    if (pos > 0)
                    {
                        // An error code of 0 means success. Any other code raises
                        // AnswerIncorrectException carrying the sent frame and the raw reply, so
                        // the message shows both sides. A code that is not numeric makes
                        // Convert.ToInt32 throw FormatException instead.
                        if (
                            Convert.ToInt32(Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, pos),
                                CultureInfo.InvariantCulture) == 0)
                        {
                            return;
                        }

                        var result = Encoding.ASCII.GetString(initialFrame, 0, initialFrame.Count());
                        throw new AnswerIncorrectException(Device, result + Environment.NewLine + buf);
                    }
                }
            }
            else
            {
                throw new ArgumentNullException(nameof(initialFrame));
            }
        }

        #endregion
    }
}
