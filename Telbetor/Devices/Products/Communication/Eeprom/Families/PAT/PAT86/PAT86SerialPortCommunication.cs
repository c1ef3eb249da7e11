using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Utilities;

// ReSharper disable InconsistentNaming

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;

public class PAT86SerialPortCommunication<TFrameBuilder> : PAT10SerialPortCommunication<TFrameBuilder>
    where TFrameBuilder : PAT86FrameBuilder, new()
{
    /// <summary>
    /// Current Protocol Version in puller
    /// </summary>
    public virtual PatProtocolVersion PatProtocolVersion { get; set; } =
        PatProtocolVersion.V1;
        
    #region Members

    public override ushort SerialNumberAddress => 484;

    public override MemoryValueRepresentation MemoryValueRepresentation => MemoryValueRepresentation.LsbToMsb;

    /// <summary>
    /// Чтение всего кадра (в байтах) на upgrade с ожиданием чтения 2 с дополнительного снятия с устройства
    /// </summary>
    protected virtual uint UpgradeReadTotalTimeout => 2000;

    /// <summary>
    /// Three header bytes precede the payload: the order byte and a two-byte little-endian length.
    /// GetReceivedFrame strips exactly this many.
    /// </summary>
    protected override int FrameReceiveAdditionalsBytes => 3;

    /// <summary>
    /// Длинна ответного кадра РЕ2.0 при запросе на выполнение измерений.
    /// Необходимо для проведения тестов.
    /// </summary>
    protected int FrameSimpleReceiveLength => GetFrameReceiveLength(1);

    /// <summary>
    /// Получен ответный кадр
    /// </summary>
    protected override byte[] GetReceivedFrame
    {
        get
        {
            byte[] receivedFrame;
            // The first byte echoes the order type and bytes 1..2 hold the declared frame length,
            // low byte first. Example: 0x10 then 0x00 declares 16 bytes, and the frame is rejected
            // unless exactly 16 bytes were read.
            int declaredLength = SerialPort.InputBufferBytes[1] +
                                 (SerialPort.InputBufferBytes[2] << 8);
            // A length mismatch is checked before the order byte, so a truncated or overlong frame
            // is always reported as a length error even when its order byte is also wrong.
            if (declaredLength != SerialPort.BytesRead)
            {
                var message = "Received: " + SerialPort.BytesRead + " bytes. Order declare: " + declaredLength +
                              " bytes";
                throw new AnswerIncorrectException(Device, message);
            }

            if (SerialPort.InputBufferBytes[0] != FrameBuilder.OrderType)
            {
                var message = "Incorrect order received. Sent'" + FrameBuilder.OrderType + "'Received'" +
                              SerialPort.InputBufferBytes[0] + "'";
                throw new AnswerIncorrectException(Device, message);
            }

            // The three header bytes (order, length low, length high) are stripped, so callers
            // index the payload from zero. This must stay equal to FrameReceiveAdditionalsBytes or
            // every payload offset shifts.
            receivedFrame = new byte[SerialPort.GetInputBuffer().Length - FrameReceiveAdditionalsBytes];
            Array.Copy(SerialPort.GetInputBuffer(), FrameReceiveAdditionalsBytes, receivedFrame, 0,
                receivedFrame.Length);
            return receivedFrame;
        }
    }

    /// <summary>
    /// Длина ответа при запросе наименования прибора: строка 25 байт с заголовком и CRC
    /// </summary>
    protected override int ObtaintDeviceNameReceiveLength => GetFrameReceiveLength(25);
    
    #endregion
    #region Functions
    
    /// <inheritdoc />
    public override Collection<CrcInfo> InitCrcInfo()
    {
        // A single CRC region is checked: the range starting at 0 and ending at 509, with the CRC
        // stored at 510.
        return new Collection<CrcInfo> { new(0, 509, 510) };
    }
    /// <summary>
    /// *** Testing ***
    /// Перевод прибора в режим калибровки. Содержимое последней страницы не очищается.
    /// </summary>
    public override void UpgradeEraseMemoryEnterCalibrationMode()
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateUpgradeEraseMemoryEnterCalibrationModeFrame(),
            UpgradeReadTotalTimeout, FrameSimpleReceiveLength);
        // The erase step is checked against the explicit Success code, while the page and CRC
        // steps use the default confirmation check.
        CheckConfirmation((byte) PatUpgradeAnswerCodes.Success);
    }

    /// <summary>
    /// Передать страницу кадра на АЦП.
    /// </summary>
    /// <param name="pageNumber">Номер страницы</param>
    /// <param name="page">страница</param>
    public override void UpgradeSendPage(ushort pageNumber, byte[] page)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateUpgradeSendPageFrame(pageNumber, page),
            UpgradeReadTotalTimeout, FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    /// <summary>
    /// *** Testing ***
    /// Передать CRC на АЦП. Если CRC верный будет возвращено Кол-во мС стирания памяти для постановки флага переключения калибровки.
    /// </summary>
    /// <param name="crc">crc</param>
    public override void UpgradeSendCrcAndComplete(ushort crc)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateUpgradeSendCrcAndCompleteFrame(crc),
            UpgradeReadTotalTimeout, FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    /// <summary>
    /// Передать кадр с созданным заголовком в устройство, дождаться ответа.
    /// </summary>
    /// <param name="frame">Кадр с предустановленным заголовком, CRC посчитается внутри </param>
    /// <param name="answerLength">сколько байт ожидать ответ</param>
    public byte[] SendReceiveTypical(byte[] frame, int answerLength)
    {
        CommunicateWithCrcConfirmation(frame, answerLength);
        // The order byte is taken from the caller's frame so that GetReceivedFrame checks the
        // answer against the same order. The frame must not be empty.
        FrameBuilder.OrderType = frame[0];
        return GetReceivedFrameWithLength(answerLength);
    }

    /// <summary>
    /// Считывается в прибора в строке длиной 25 байт. состоящей из:
    /// PAT18-120RN-XCMRL-SZ-T-1.4  _ 8016  _ V4.17 3 f4 365\0\0,
    /// где 17..20 - 4 байта параметра КЗ для прибора
    /// </summary>
    /// <returns>4 байта параметра КЗ (символы 17..20)</returns>
    public string ObtainDeviceType()
    {
        // The device-type code is characters 17..20 of the 25-byte name string. A shorter name
        // makes Substring throw.
        return ObtainDeviceName().Substring(17, 4);
    }

    #endregion
    #region PAT86FrameBuilder Realization

    /// <summary>
    /// ЧЕРНОВИК
    /// </summary>
    internal byte[] GetDebugStatus()
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateGetDebugStatusFrame(),
            GetFrameReceiveLength(DebugCharging.Size + RtcTime.Size));
        return GetReceivedFrame;
    }

    /// <summary>
    /// Получение параметров всех тестов
    /// </summary>
    /// <returns>массив из массивов с параметрами каждого теста</returns>
    internal List<byte[]> GetAllTestParameters()
    {
        var testCount = GetTestCount();
        var allTestParameters = new List<byte[]>();
        // The byte counter matches the byte count the device returns, so it cannot overflow. A
        // count of zero gives an empty list without any parameter requests.
        for (byte i = 0; i < testCount; i++)
            allTestParameters.Add(GetTestParameter(i));
        return allTestParameters;
    }

    /// <summary>
    /// Получить информацию о состоянии прибора. 0x47
    /// </summary>
    /// <returns>8 байт, информация о состоянии, по документации</returns>
    internal override byte[] GetStatusInfo()
    {
        // The status frame length depends on PatProtocolVersion, so that property must be set to
        // the device's protocol before this call or the length check fails.
        var declaredFrameLength = Status.GetFrameLength(PatProtocolVersion);
        CommunicateWithCrcConfirmation(FrameBuilder.CreateGetStatusInfoFrame(),
            GetFrameReceiveLength(declaredFrameLength));
        return GetReceivedFrameWithLength(declaredFrameLength);
    }

    /// <summary>
    /// Передать событие с параметрами теста
    /// </summary>
    /// <param name="eventPat">Событие</param>
    /// <param name="testParameters">Параметры теста</param>
    internal void SetEvent(Event eventPat, TestParameters testParameters)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetEventFrame(eventPat, testParameters),
            FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    /// <summary>
    /// Получение разрешения\запрета включения пневмоольцов
    /// </summary>
    /// <param name="relayId"></param>
    /// <returns>true - открыто, false - закрыто</returns>
    internal bool CheckRelay(byte relayId)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateCheckRelayFrame(relayId), FrameSimpleReceiveLength);
        // Only 0 and 1 are valid answers. Any other byte is treated as a protocol error rather
        // than as true.
        if (GetReceivedFrame[0] == 0) return false;
        if (GetReceivedFrame[0] == 1) return true;
        throw new AnswerIncorrectException(Device);
    }

    /// <summary>
    /// Установить калиброванный генератор для RPE 200mA
    /// </summary>
    internal void SetRpe200mAGenerator()
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetRpe200mAGeneratorFrame(), FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    /// <summary>
    /// Установить калиброванный генератор для RPE 200mA
    /// </summary>
    internal void SetRpe200mASmallGenerator()
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetRpe200mASmallGeneratorFrame(), FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    /// <summary>
    /// РЕ 25А Установить генератор ток в диапазоне, в процентах значений от 0.0 до 100.0, 
    /// где 0 -- 25А, 100% -- 0А(провод отсоединили), 51% -- 13,7А, 94% -- 1,4А
    /// </summary>
    /// <param name="pwmValue"> Величина тока генератора</param>
    internal void SetRpe25AGenerator(float pwmValue)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetRpe25AGeneratorFrame(pwmValue), FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    /// <summary>
    /// Установить ток генератора
    /// </summary>
    /// <param name="pwmValue">Величина тока генератора, % от номинального</param>
    internal void SetWelderGenerator(float pwmValue)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetWelderGeneratorFrame(pwmValue), FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    /// <summary>
    /// Установить ток генератора, ограниченного дифавтоматом
    /// </summary>
    /// <param name="current">Номинальный ток дифа</param>
    /// <param name="rcdShape">Форма сигнала</param>
    internal void SetRcdGenerator(float current, RcdShape rcdShape)
    {
        // This uses an 8000 ms read timeout instead of the default, which leaves time for the
        // generator to settle before the device answers.
        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetRcdGeneratorFrame(current, rcdShape), 8000,
            FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    /// <summary>
    /// Установить ток генератора, ограниченного дифавтоматом
    /// </summary>
    /// <param name="current">Номинальный ток дифа</param>
    /// <param name="rcdShape">Форма сигнала</param>
    internal void SetPrcdGenerator(float current, RcdShape rcdShape)
    {            
        // This has the same 8000 ms timeout as the RCD generator.
        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetPrcdGeneratorFrame(current, rcdShape), 8000,
            FrameSimpleReceiveLength);
        CheckConfirmation();
    }


    /// <summary>
    /// Включить\выключить состояние прибора
    /// </summary>
    /// <param name="stateId">0-проверка коммуникатора, 1 - красный свет кнопок внешних на проверку заземления,
    /// 2 - красный свет кнопок внешних на проверку RISO 3 - красный свет кнопок внешних на проверку тока
    /// индикация S1, 4 -- срочный сброс (аварии) РLС, 5 - индикация S1, резерв2,
    /// 6 - норма (отключение диодов ±+ RPE - S1,7 - RPE-S1, 7 - RISO-S2, 8 - I-S3
    /// 00 - все разомкнуто, 01 - диоды ±,RPE/S1,10 - RPE/S1 , 11 - RISO/S2,12 - I/S3,13-оставить разомкнутым,
    /// 0x14 - подать на выход 220В, 0x15 - снять 220В-с выхода  Если State = 8 State клавиши наоборот.
    /// СтатусБИТ1 -- Была прошивка Старая или Новая - опрошено 23.11
    /// </param>
    /// <param name="state">вкл./выкл. состояние для 14 и 15 команд</param>
    internal void SetState(byte stateId, bool state)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetStateFrame(stateId, state), FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    /// <summary>
    /// ЧЕРНОВИК
    /// всего 7 типов измерений, 1 - тип получение всех данных, остальное похоже на измерения реальные. 
    /// </summary>
    /// <returns></returns>
    internal float FakeMeasurementRead(int measurementType)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateFakeMeasurementReadFrame(measurementType),
            FrameSimpleReceiveLength + 4);
        CheckConfirmation();
        // The float starts at payload offset 1 because byte 0 holds the confirmation code that
        // CheckConfirmation validates. The expected length is therefore the simple answer length
        // plus four.
        return BitConverter.ToSingle(GetReceivedFrame, 1);
    }

    /// <summary>
    /// ЧЕРНОВИК
    /// </summary>
    internal void FakeMeasurementWrite(int measurementType, float measValue)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateFakeMeasurementWriteFrame(measurementType, measValue),
            FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    /// <summary>
    /// ЧЕРНОВИК
    /// </summary>
    internal void WriteErrorsToFakeDevice(ushort programError, ushort systemErrors, ushort chargingErrors,
        ushort chargingFlags, uint resultsFlags, ushort statusFlags, ushort batteryState, ushort warnings)
    {
        CommunicateWithCrcConfirmation(
            FrameBuilder.CreateWriteErrorsToFakeDeviceFrame(programError, systemErrors, chargingErrors, chargingFlags,
                resultsFlags, statusFlags, batteryState, warnings),
            FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    /// <summary>
    /// Получение состояния
    /// </summary>
    /// <param name="relayId"></param>
    /// <returns>true - открыто, false - закрыто</returns>
    internal bool CheckState(byte relayId)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateCheckStateFrame(relayId), FrameSimpleReceiveLength);
        // Only 0 and 1 are valid answers. Any other byte is treated as a protocol error.
        if (GetReceivedFrame[0] == 0) return false;
        if (GetReceivedFrame[0] == 1) return true;
        throw new AnswerIncorrectException(Device);
    }

    internal DateTime GetNextCalibrationTime()
    {
        var startDate = new DateTime(2000, 1, 1);
        CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame(), ObtaintDeviceNameReceiveLength);
        // Bytes 21..22 of the identification answer hold the next calibration date as a
        // little-endian day count from 1 January 2000. Example: 0x10, 0x27 gives 10000 days, which
        // is 19 May 2027.
        var days = (ushort) (GetReceivedFrame[21] + (GetReceivedFrame[22] << 8));
        return startDate + new TimeSpan(days, 0, 0, 0);
    }

    internal void SetNextCalibrationTime(DateTime nextCalibrationTime)
    {
        var startDate = new DateTime(2000, 1, 1);
        // Dates before 2000 are clamped to day 0. The cast to ushort truncates fractional days,
        // and a count above 65535 does not fit the two-byte field.
        var days = (nextCalibrationTime - startDate).TotalDays;
        days = days < 0 ? 0 : days;
        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetNextCalibrationTimeFrame((ushort) days),
            FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    /// <summary>
    /// Обновить состояние тиража, длину кадра ответа установить после срезания байт статуса прошивки 
    /// </summary>
    /// <returns></returns>
    internal virtual SetupContainerBase GetSetup()
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateGetSetupFrame(),
            GetFrameReceiveLength(SetupContainerPat86.FrameLength));
        // The answer is trimmed to SetupContainerPat86.FrameLength before parsing, so any status
        // bytes added beyond that length are dropped.
        return new SetupContainerPat86(GetReceivedFrameWithLength(SetupContainerPat86.FrameLength));
    }
    /// <summary>
    /// Получение списка 
    /// </summary>
    /// <returns></returns>
    internal virtual List<ServiceCountersContainer> GetServiceCounters()
    {
        var storage = new List<ServiceCountersContainer>();
        // The as-cast yields null if an override of GetSetup returns another container type, and
        // the accesses below would then throw NullReferenceException.
        var pat86Container = GetSetup() as SetupContainerPat86;
        
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.Counters)}.{nameof(pat86Container.Counters.NumberOfPowersUp)}", pat86Container.Counters.NumberOfPowersUp.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.Counters)}.{nameof(pat86Container.Counters.NumberOfChargingStart)}", pat86Container.Counters.NumberOfChargingStart.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.Counters)}.{nameof(pat86Container.Counters.NumberOfChargingFull)}", pat86Container.Counters.NumberOfChargingFull.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.Counters)}.{nameof(pat86Container.Counters.NumberOfChargingErrors)}", pat86Container.Counters.NumberOfChargingErrors.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.Counters)}.{nameof(pat86Container.Counters.NumberOfMeasuresRLN)}", pat86Container.Counters.NumberOfMeasuresRLN.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.Counters)}.{nameof(pat86Container.Counters.NumberOfMeasuresRpe)}", pat86Container.Counters.NumberOfMeasuresRpe.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.Counters)}.{nameof(pat86Container.Counters.NumberOfMeasuresRiso)}", pat86Container.Counters.NumberOfMeasuresRiso.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.Counters)}.{nameof(pat86Container.Counters.NumberOfMeasuresISub)}", pat86Container.Counters.NumberOfMeasuresISub.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.Counters)}.{nameof(pat86Container.Counters.NumberOfMeasuresIleak)}", pat86Container.Counters.NumberOfMeasuresIleak.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.Counters)}.{nameof(pat86Container.Counters.NumberOfMeasuresPower)}", pat86Container.Counters.NumberOfMeasuresPower.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.Counters)}.{nameof(pat86Container.Counters.NumberOfMeasuresRcd)}", pat86Container.Counters.NumberOfMeasuresRcd.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.Counters)}.{nameof(pat86Container.Counters.NumberOfMeasuresWelder)}", pat86Container.Counters.NumberOfMeasuresWelder.ToString()));
        
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.TimeOfLastFullCharging)}.{nameof(pat86Container.TimeOfLastFullCharging.Second)}", pat86Container.TimeOfLastFullCharging.Second.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.TimeOfLastFullCharging)}.{nameof(pat86Container.TimeOfLastFullCharging.Minutes)}", pat86Container.TimeOfLastFullCharging.Minutes.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.TimeOfLastFullCharging)}.{nameof(pat86Container.TimeOfLastFullCharging.Hours)}", pat86Container.TimeOfLastFullCharging.Hours.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.TimeOfLastFullCharging)}.{nameof(pat86Container.TimeOfLastFullCharging.Day)}", pat86Container.TimeOfLastFullCharging.Day.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.TimeOfLastFullCharging)}.{nameof(pat86Container.TimeOfLastFullCharging.Date)}", pat86Container.TimeOfLastFullCharging.Date.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.TimeOfLastFullCharging)}.{nameof(pat86Container.TimeOfLastFullCharging.Month)}", pat86Container.TimeOfLastFullCharging.Month.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.TimeOfLastFullCharging)}.{nameof(pat86Container.TimeOfLastFullCharging.Years)}", pat86Container.TimeOfLastFullCharging.Years.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.TimeOfLastFullCharging)}.{nameof(pat86Container.TimeOfLastFullCharging.Control)}", pat86Container.TimeOfLastFullCharging.Control.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.TimeOfLastFullCharging)}.{nameof(pat86Container.TimeOfLastFullCharging.SecTime)}", pat86Container.TimeOfLastFullCharging.SecTime.ToString()));

        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.Flags)}", "0x" + pat86Container.Flags.ToString("X8")));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.TimeMeterWorkToFastCharge)}", pat86Container.TimeMeterWorkToFastCharge.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.TimeOfNextCalibrationDaysFrom2000)}", pat86Container.TimeOfNextCalibrationDaysFrom2000.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.AutoZeroRpeProbe200mA)}", pat86Container.AutoZeroRpeProbe200mA.TextValue.ToString()));
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.AutoZeroRpeProbe25A)}", pat86Container.AutoZeroRpeProbe25A.TextValue.ToString()));
        
        storage.Add(new ServiceCountersContainer($"{nameof(pat86Container.CRC)}", "0x" + pat86Container.CRC.ToString("X4")));
        storage.Add(new ServiceCountersContainer($"Rpe autozero enbale", pat86Container.RpeAutoZeroEnable? "ON": "OFF"));



        return storage;
    }

    internal float[] GetHarmonics(HarmonicsType harmonics)
    {
        var declaredArray = new float[64];

        // для отдачи пары байт гармоник, будет отсылаться размер всего кадра деленный на 4, в отличии от размерности 2
        CommunicateWithCrcConfirmation(FrameBuilder.CreateGetHarmonicsFrame(harmonics),
            GetFrameReceiveLength(256));

        for (var i = 0; i < 64; i++)
        {
            // HarmonicsType value 0 and Current are read as 64 four-byte floats, which uses the
            // whole 256-byte payload. The debug sample types are read as 64 two-byte signed
            // integers, which uses only the first 128 bytes. Any other type throws on the first
            // iteration, after the exchange has already taken place.
            if ((harmonics == 0) || (harmonics == HarmonicsType.Current))
            {
                // GetReceivedFrame is a property that copies the input buffer on each access, so
                // this loop rebuilds the payload array 64 times.
                declaredArray[i] = BitConverter.ToSingle(GetReceivedFrame, 4 * i);
            }
            else if ((harmonics == HarmonicsType.VoltageSamplesDebug) || (harmonics == HarmonicsType.CurrentSamplesDebug))
                declaredArray[i] = BitConverter.ToInt16(GetReceivedFrame, 2 * i);
            else throw new ArgumentOutOfRangeException();
        }
        return declaredArray; 
    }

    internal byte[] GetEmcAdditionalValues(int frameContainLength)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateGetEmcAdditionalValuesFrame(),
            GetFrameReceiveLength(frameContainLength));
        return GetReceivedFrame;
    }

    internal void SetAddressMac(MacAddressInterfaceEnum typeInterface, string macAddress)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetAddressMacFrame(typeInterface, macAddress),
            FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    internal string GetAddressMac(MacAddressInterfaceEnum typeInterface)
    {
        string result = string.Empty;

        CommunicateWithCrcConfirmation(FrameBuilder.CreateGetAddressMacFrame(typeInterface),
            GetFrameReceiveLength(6));

        // The six payload bytes are formatted as upper-case hex pairs joined by dashes. Example:
        // 00 1A 2B 3C 4D 5E becomes "00-1A-2B-3C-4D-5E". The builder may then rewrite the string
        // in place through ref.
        for (int i = 0; i < 6; i++)
        {
            result += $"{GetReceivedFrame[i]:X2}";
            if (i < 5)
            {
                result += "-";
            }
        }

        FrameBuilder.CheckMacAddress(ref result);

        return result;
    }

    internal void ResetSetupSettings()
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateResetSetupSettingsFrame(),
            FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    internal override void ClearMemory()
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateClearMemoryFrame(),
            FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    internal DateTime GetLastCalibrationTime()
    {
        return GetSetup().LastCalibration;
    }

    internal void SetLastCalibrationTime(DateTime lastCalibrationTime)
    {
        var startDate = new DateTime(2000, 1, 1);
        // Same encoding as the next calibration date: whole days since 1 January 2000, clamped at
        // zero and truncated to ushort.
        var days = (lastCalibrationTime - startDate).TotalDays;
        days = days < 0 ? 0 : days;
        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetLastCalibrationTimeFrame((ushort) days),
            FrameSimpleReceiveLength);
        CheckConfirmation();
    }

    internal CalibrationDateContainer GetCalibrationTime()
    {
        var setup = GetSetup();
        return new CalibrationDateContainer(setup.LastCalibration, setup.NextCalibration);
    }

    #endregion 
    #region TestWorkflow
    protected override void CommunicateWithoutCrcConfirmation(byte[] initialFrame, int frameLength)
    {
        var informationString = $"Order:'{(char)initialFrame[0]}'.";
        // Despite its name, this override still performs a CRC-confirmed exchange and then
        // requires the first payload byte to be ACK. A NACK and any other byte are both reported
        // as failures, each with its own message.
        CommunicateWithCrcConfirmation(initialFrame, ReadTotalTimeoutConstant, GetFrameReceiveLength(frameLength));
        if (GetReceivedFrame[0] == SignalAck)
            return;
        if (GetReceivedFrame[0] == SignalNAck)
        {
            informationString += "Received: NAck";
            throw new AnswerIncorrectException(Device, informationString);
        }
        informationString += "Received: Incorrect answer";
        throw new AnswerIncorrectException(Device, informationString);
    }
    #endregion
    #region PatSpecificFunctions
    /// <summary>
    /// Получить количество доступный тестов
    /// </summary>
    private byte GetTestCount()
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateGetTestCountFrame(),
            FrameSimpleReceiveLength);
        return GetReceivedFrame[0];
    }

    /// <summary>
    /// Получить параметры теста
    /// </summary>
    /// <param name="indexOfTest">индекс теста</param>
    /// <returns>массив с параметрами определенного теста</returns>
    private byte[] GetTestParameter(byte indexOfTest)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateGetTestParameterFrame(indexOfTest),
            GetFrameReceiveLength(TestParameters.FrameLength));
        // Each test parameter block is a fixed 40 bytes.
        return GetReceivedFrameWithLength(TestParameters.FrameLength);
    }

    #endregion
}
