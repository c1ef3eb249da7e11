using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;
using System.Text;

namespace Telbetor.Devices.Specialized.Calibrator.Calmet;

/// <summary>
/// Представляет связь последовательного порта обмена данными с устройством.
/// </summary>
public class CalmetSerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<CalmetFrameBuilder>
{
    /// <summary>
    /// Устанавливает значения напряжения переменного тока для устройства.
    /// </summary>
    /// <param name="votlageScope">Диапазон выбирается автоматически</param>
    /// <param name="voltage">Значеиние напряжения.</param>
    /// <param name="calibratorFrequency">Код частоты переменного тока.</param>
    internal void SetACVoltage(ushort votlageScope, double voltage, CalibratorFrequency calibratorFrequency)
    {
        CommunicateWithConfirmation(FrameBuilder.CreateSetACVoltageFrame(votlageScope, voltage, calibratorFrequency), 1000);
    }

    /// <summary>
    /// Устанавливает значения напряжения переменного тока для устройства.
    /// </summary>
    /// <param name="votlageScope">Диапазон выбирается автоматически</param>
    /// <param name="voltage">Значеиние напряжения.</param>
    /// <param name="calibratorFrequency">Титульная частота переменного тока из ГОСТ.</param>
    internal void SetACVoltage(ushort votlageScope, double voltage, double calibratorFrequency)
    {
        CommunicateWithConfirmation(FrameBuilder.CreateSetACVoltageFrame(votlageScope, voltage, calibratorFrequency), 1000);
    }

    /// <summary>
    /// Устанавливает значения напряжения постоянного тока для устройства.
    /// </summary>
    /// <param name="votlageScope">Диапазон выбирается автоматически</param>
    /// <param name="voltage">Значеиние напряжения.</param>
    internal void SetDCVoltage(ushort votlageScope, double voltage)
    {
        CommunicateWithConfirmation(FrameBuilder.CreateSetDCVoltageFrame(votlageScope, voltage), 1000);
    }

    /// <summary>
    /// Устанавливает значения тока переменного тока для устройства.
    /// </summary>
    /// <param name="currentScope">Диапазон выбирается автоматически</param>
    /// <param name="current">Значеиние силы тока.</param>
    /// <param name="calibratorFrequency">Код частоты переменного тока.</param>
    internal void SetACCurrent(ushort currentScope, double current, CalibratorFrequency calibratorFrequency)
    {
        CommunicateWithConfirmation(FrameBuilder.CreateSetACCurrentFrame(currentScope, current, calibratorFrequency), 1000);
    }

    /// <summary>
    /// Устанавливает значения силы переменного тока для устройства.
    /// </summary>
    /// <param name="currentScope">Диапазон выбирается автоматически</param>
    /// <param name="current">Значеиние силы тока.</param>
    /// <param name="calibratorFrequency">Титульная частота переменного тока из ГОСТ.</param>
    internal void SetACCurrent(ushort currentScope, double current, double calibratorFrequency)
    {
        CommunicateWithConfirmation(FrameBuilder.CreateSetACCurrentFrame(currentScope, current, calibratorFrequency), 1000);
    }

    /// <summary>
    /// Устанавливает значения силы постоянного тока для устройства.
    /// </summary>
    /// <param name="currentScope">Диапазон выбирается автоматически</param>
    /// <param name="current">Значеиние силы тока.</param>
    internal void SetDCCurrent(ushort currentScope, double current)
    {
        // DC current is sent through the AC builder with the None frequency code.
        CommunicateWithConfirmation(FrameBuilder.CreateSetACCurrentFrame(currentScope, current, CalibratorFrequency.None), 1000);
    }

    /// <summary>
    /// Устанавливает диапазон прибора при задании силы тока для устройства.
    /// </summary>
    /// <param name="currentScope">Диаппазон.</param>
    internal void SetCurrentScope(ushort currentScope)
    {
        CommunicateWithConfirmation(FrameBuilder.CreateSetCurrentScopeFrame(currentScope), 1000);
    }

    /// <summary>
    /// Устанавливает значения силы тока.
    /// </summary>
    /// <param name="current">Значение силы тока.</param>
    internal void SetCurrent(double current)
    {
        CommunicateWithConfirmation(FrameBuilder.CreateSetCurrentFrame(current), 1000);
    }

    /// <summary>
    /// Устанавливает значения напряжения .
    /// </summary>
    /// <param name="voltage">Значение напряжения.</param>
    internal void SetVoltage(double voltage)
    {
        CommunicateWithConfirmation(FrameBuilder.CreateSetVoltageFrame(voltage), 1000);
    }

    /// <summary>
    /// Устанавливает диапазон прибора при задании напряжения для устройства.
    /// </summary>
    /// <param name="voltageScope">Диаппазон.</param>
    internal void SetVoltageScope(ushort voltageScope)
    {
        CommunicateWithConfirmation(FrameBuilder.CreateSetVoltageScopeFrame(voltageScope), 1000);
    }

    /// <summary>
    /// Устанавливает частоту переменного тока для устройства.
    /// </summary>
    /// <param name="frequency">Параметр частоты переменного тока</param>
    /// <param name="withInternalSynchro50Hz">Признак внутренней синхронизации 50 Гц</param>
    internal void SetFrequency(CalibratorFrequency frequency, bool withInternalSynchro50Hz)
    {
        if ((frequency == CalibratorFrequency.HZ50) && (withInternalSynchro50Hz == true))
        {
            SetFrequency(50);
        }
        else
        {
            CommunicateWithConfirmation(FrameBuilder.CreateSetFrequencyFrame(frequency), 1000);
        }
    }


    /// <summary>
    /// Устанавливает частоту переменного тока для устройства.
    /// </summary>
    /// <param name="frequency">Пользовательский параметр частоты переменного тока</param>
    internal void SetFrequency(double frequency)
    {
        // The mode switch to a user frequency is sent first, followed by a one-second pause and
        // then the value with a two-second wait argument.
        CommunicateWithConfirmation(FrameBuilder.CreateSetFrequencyFrame(CalibratorFrequency.SetByUser), 1000);
        // This pause adds to the one-second delay that is applied before every write without a
        // reply.
        Thread.Sleep(1000);
        CommunicateWithConfirmation(FrameBuilder.CreateSetFrequencyFrame(frequency), 2000);
    }

    /// <summary>
    /// Устанавливает значения режима ожидания для устройства.
    /// </summary>
    internal void SetStandbyMode()
    {
        CommunicateWithConfirmation(FrameBuilder.CreateSetStandbyFrame(), 1000);
    }

    /// <summary>
    /// Устанавливает значения режима операции (работы) для устройства.
    /// </summary>
    internal void SetOperateMode()
    {
        CommunicateWithConfirmation(FrameBuilder.CreateSetOperateFrame(), 1000);
    }

    /// <summary>
    /// Устанавливает прибор в исходное состояние для устройства.
    /// </summary>
    internal void Reset()
    {
        CommunicateWithConfirmation(FrameBuilder.CreateSetInitialSettingFrame(), 1000);
    }

    /// <summary>
    /// Очищает код ошибки для устройства.
    /// </summary>
    internal void ClearError()
    {
        CommunicateWithConfirmation(FrameBuilder.CreateClearErrorFrame(), 1000);
    }

    /// <summary>
    /// Запрашивает серийный номер для устройства.
    /// </summary>
    internal string GetSerialNumber()
    {
        CommunicateWithConfirmation(FrameBuilder.CreateGetSerialNumberFrame(), 1000);

        // The first and last bytes of the reply are the framing markers and are dropped; a reply
        // shorter than two bytes gives a negative count.
        return Encoding.ASCII.GetString(this.SerialPort.GetInputBuffer(), 1, this.SerialPort.BytesRead - 2);
    }

    /// <summary>
    /// Реализует информационный обмен с ожиданием ответа для устройства.
    /// </summary>
    private void CommunicateWithAnswer(byte[] initialFrame)
    {
        if (initialFrame is not null)
        {
            this.SerialPort.SetOutputBuffer(initialFrame);

            if (this.SerialPort.Write(initialFrame.Length))
            {
                // Only ten milliseconds are allowed for the reply.
                if (this.SerialPort.Read((int)TimeSpan.FromMilliseconds(10).TotalMilliseconds, 0))
                {
                    if (this.SerialPort.BytesRead > 0)
                    {
                        var byte0 = this.SerialPort.InputBufferBytes[0];
                        var byteEnd = this.SerialPort.InputBufferBytes[this.SerialPort.BytesRead - 1];

                        // A reply counts as correct only if it begins with 0x02 and ends with
                        // 0x03; the contents are not checked here.
                        if ((byte0 == 0x2) && (byteEnd == 0x3))
                        {
                            return;
                        }
                        else
                        {
                            throw new AnswerIncorrectException(Device);
                        }
                    }
                    else
                    {
                        throw new NoResponseException(Device);
                    }
                }
                else
                {
                    throw new NoResponseException(Device);
                }
            }
            else
            {
                throw new PortOperationException();
            }
        }
        else
        {
            throw new ArgumentNullException("Calmet: initialFrame");
        }
    }

    /// <summary>
    /// Реализует информационный обмен без ожидания ответа для устройства.
    /// </summary>
    private void CommunicateWithoutAnswer(byte[] initialFrame)
    {
        if (initialFrame is not null)
        {
            this.SerialPort.SetOutputBuffer(initialFrame);

            // Every frame without a reply is delayed one second before it is written, whatever
            // sleepTime the caller passed.
            Thread.Sleep(1000);

            if (this.SerialPort.Write(initialFrame.Length))
            {
                return;
            }
            else
            {
                throw new PortOperationException();
            }
        }
        else
        {
            throw new ArgumentNullException("Calmet: initialFrame");
        }
    }

    /// <summary>
    /// Конкретизирует информационный обмен.
    /// </summary>
    /// <param name="initialFrame">Данные для передачи.</param>
    /// <param name="sleepTime">Время ожидания.</param>
    private void CommunicateWithConfirmation(byte[] initialFrame, int sleepTime)
    {
        // sleepTime is not used in this method.
        if (initialFrame is not null)
        {
            // Byte 1 is the first payload byte after the 0x02 marker; only 'K' (clear error) and
            // 'Q' (serial number) wait for a reply, all other commands are written without one.
            if ((initialFrame[1] == 0x4b) || (initialFrame[1] == 0x51))
            {
                CommunicateWithAnswer(initialFrame);
            }
            else
            {
                CommunicateWithoutAnswer(initialFrame);
            }
        }
        else
        {
            throw new ArgumentNullException("Calmet: initialFrame");
        }
    }
}
