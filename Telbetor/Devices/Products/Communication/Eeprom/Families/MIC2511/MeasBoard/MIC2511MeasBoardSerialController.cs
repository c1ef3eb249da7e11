using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Major.MIC.MIC2511;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard;

public abstract class MIC2511MeasBoardSerialController<TSerialPortCommunication, TFrameBuilder> : ElvaLixSerialController<TSerialPortCommunication, TFrameBuilder> where TSerialPortCommunication : MIC2511MeasBoardSerialPortCommunication<TFrameBuilder>, new() where TFrameBuilder : MIC2511MeasBoardFrameBuilder, new()
{
    /// <summary>
    /// Battery coefficients are not supported on this board and throw on access.
    /// </summary>
    public override string CoeffABattery => throw new NotImplementedException();
    public override string CoeffBBattery => throw new NotImplementedException();
    public List<string> MeterHwTypes => MIC2511SerialController.MeterHwTypes;

    /// <summary>
    /// Время в мс ожидания завершения отправки команды после получения последнего байта ответа.
    /// </summary>
    public override UInt32 ReadTotalTimeout => MIC2511CommunicationTimeouts.MIC2511MeasBoardCommunicationTimeout;

    /// <summary>
    /// Установить адрес MAC
    /// </summary>
    /// <param name="typeInterface">Тип интерфейса</param>
    /// <param name="macAddress">MAC адрес интерфейса</param>
    public void SetAddressMac(MacAddressInterfaceEnum typeInterface, string macAddress)
    {
        SerialCommunication.SetAddressMac(typeInterface, macAddress);
    }

    /// <summary>
    /// Получить адрес MAC
    /// </summary>
    /// <param name="typeInterface">Тип интерфейса</param>
    /// <returns></returns>
    public string GetAddressMac(MacAddressInterfaceEnum typeInterface)
    {
        return SerialCommunication.GetAddressMac(typeInterface);
    }

    /// <summary>
    /// Получить дату последней и очередной калибровки прибора
    /// </summary>
    /// <returns></returns>
    public CalibrationDateContainer GetCalibrationDateTime()
    {
        return SerialCommunication.GetCalibrationTime();
    }

    /// <summary>
    /// Получить дату последней поверки
    /// </summary>
    /// <returns></returns>
    public DateTime GetLastCalibrationDateTime()
    {
        return SerialCommunication.GetLastCalibrationTime();
    }

    /// <summary>
    /// Задать дату последней поверки
    /// </summary>
    /// <param name="lastCalibrationTime">Дата последней поверки</param>
    public void SetLastCalibrationDateTime(DateTime lastCalibrationTime)
    {
        SerialCommunication.SetLastCalibrationTime(lastCalibrationTime);
    }

    /// <summary>
    /// Получить дату очередной поверки
    /// </summary>
    /// <returns></returns>
    public DateTime GetNextCalibrationDateTime()
    {
        return SerialCommunication.GetNextCalibrationTime();
    }

    /// <summary>
    /// Задать дату очередной поверки
    /// </summary>
    /// <param name="nextCalibrationTime">Дата очередной поверки</param>
    public void SetNextCalibrationDateTime(DateTime nextCalibrationTime)
    {
        SerialCommunication.SetNextCalibrationTime(nextCalibrationTime);
    }

    public override double GetSupplyVoltageBit()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Задать ЦАП резистивного коэффициента по напряжению
    /// </summary>
    /// <param name="dacValue">Значение ЦАП резистивного коэффициента по напряжению</param>
    public void SetDacRisoU(UInt16 dacValue)
    {
        SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetDacU(dacValue));
    }

    /// <summary>
    /// Задать ЦАП резистивного коэффициента по току
    /// </summary>
    /// <param name="dacValue">Значение ЦАП резистивного коэффициента по току</param>
    public void SetDacRisoI(UInt16 dacValue)
    {
        SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetDacI(dacValue));
    }

    /// <summary>
    /// Switches off every generator with a single event.
    /// </summary>
    public void ResetAllGenerators()
    {
        SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetGeneratorOff());
    }

    /// <summary>
    /// Overload taking a predefined voltage step instead of a free value.
    /// </summary>
    public void SetRisoGenerator(MIC2511.MeasBoard.Enums.RisoVoltage voltage)
    {
        // The enum value is multiplied by ten before sending; an enum value of 25 is sent as 250.
        SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetGeneratorRisoOn((Byte)voltage * 10));
    }

    /// <summary>
    /// Задать генератор RISO и установленное напряжение
    /// </summary>
    /// <param name="voltage">Напряжение</param>
    public void SetRisoGenerator(Single voltage)
    {
        SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetGeneratorRisoOn(voltage));
    }

    /// <summary>
    /// Задать генератор Rx
    /// </summary>
    public void SetRxGenerator()
    {
        SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetGeneratorRxOn());
    }

    /// <summary>
    /// Задать генератор R-cont
    /// </summary>
    public void SetRContGenerator()
    {
        SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetGeneratorRcontOn());
    }

    /// <summary>
    /// Изменить состояние ключа
    /// </summary>
    /// <param name="relayId">Id ключа</param>
    /// <param name="state">Состояние ключа</param>
    public void SetRelay(MIC2511.MeasBoard.Enums.RelayId relayId, Boolean state)
    {
        SerialCommunication.SetRelay(relayId, state);
    }

    /// <summary>
    /// Изменить состояние бита ввода-вывода
    /// </summary>
    /// <param name="stateId">Id бита ввода-вывода</param>
    /// <param name="state">Состояние бита ввода-вывода</param>
    public void SetState(MIC2511.MeasBoard.Enums.StateId stateId, Boolean state)
    {
        SerialCommunication.SetState(stateId, state);
    }

    /// <summary>
    /// Проверяет установлен ли ключ
    /// </summary>
    /// <param name="relayId">Id ключа</param>
    /// <returns>true - ключ установлен, иначе - false</returns>
    public Boolean CheckRelay(MIC2511.MeasBoard.Enums.RelayId relayId)
    {
        return SerialCommunication.CheckRelay(relayId);
    }

    /// <summary>
    /// Проверяет установлен ли бит ввода-вывода
    /// </summary>
    /// <param name="stateId">Id бита ввода-вывода</param>
    /// <returns>true - бит установлен, иначе - false</returns>
    public Boolean CheckState(MIC2511.MeasBoard.Enums.StateId stateId)
    {
        return SerialCommunication.CheckState(stateId);
    }

    /// <summary>
    /// Sends the board-wide reset-all event.
    /// </summary>
    public void ClearAll()
    {
        SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetResetAll());
    }

    /// <summary>
    /// Проверить измерения среднеквадратического значения
    /// </summary>
    /// <param name="range">Предел измерения</param>
    /// <returns></returns>
    public RmsAvgResult CheckMeasureRmsAvg(MIC2511.MeasBoard.Enums.Ranges range)
    {
        return SerialCommunication.CheckMeasureRmsAvg(range);
    }

    /// <summary>
    /// Измерение среднеквадратического значения
    /// </summary>
    /// <param name="range">Предел измерения</param>
    /// <returns></returns>
    public RmsAvgResult MeasureNoScaleRmsAvg(MIC2511.MeasBoard.Enums.Ranges range)
    {
        return SerialCommunication.MeasureNoScaleRmsAvg(range);
    }

    /// <summary>
    /// Стирание памяти и перевод в режим Upgrade
    /// </summary>
    public void UpgradeEraseMemoryEnterCalibrationMode()
    {
        SerialCommunication.UpgradeEraseMemoryEnterCalibrationMode();
    }

    /// <summary>
    /// Отсылка страницы
    /// </summary>
    /// <param name="pageNumber">Номер страницы</param>
    /// <param name="quarterPage">Данные четверти страницы</param>
    public void UpgradeSendPage(UInt16 pageNumber, Byte[] quarterPage)
    {
        SerialCommunication.UpgradeSendPage(pageNumber, quarterPage);
    }

    /// <summary>
    /// Отсылка crc для сравнения
    /// и запуск прошивки прошивки
    /// </summary>
    /// <param name="crc"></param>
    public void UpgradeSendCrcAndComplete(UInt16 crc)
    {
        SerialCommunication.UpgradeSendCrcAndComplete(crc);
    }

    /// <summary>
    /// Считать состояние BOOTLOADER кнопки и
    /// проверить находится ли прибор в бутлоадере
    /// </summary>
    /// <returns></returns>
    public Boolean CheckBootloaderMode()
    {
        return SerialCommunication.CheckBootloaderMode();
    }

    public String ObtainDeviceType()
    {
        return SerialCommunication.ObtainDeviceType();
    }

    public SetupContainerBase GetSetup()
    {
        return SerialCommunication.GetSetup();
    }

    public void ResetDiagnosticTimers()
    {
        SerialCommunication.ResetDiagnosticTimers();
    }

    public void ResetAllSetup()
    {
        SerialCommunication.ResetAllSetup();
    }

    public void ResetSetupSettings()
    {
        SerialCommunication.ResetSetupSettings();
    }

    public void ClearMemory()
    {
        SerialCommunication.ClearMemory();
    }

    public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        DeviceDiscoveryResult result = new DeviceDiscoveryResult();
        try
        {
            String deviceName = SerialCommunication.ObtainDeviceName();
            // The name string must be at least 22 characters; a shorter reply makes Substring
            // throw, and the catch reports this as a failed discovery.
            result.DeviceName = deviceName.Substring(10, 3) + "-" + deviceName.Substring(13, 4);
            result.SerialNumber = deviceName.Substring(0, 6);
            // For example, '1' at position 6 and "05" at positions 7-8 give "1.05".
            result.SoftwareVersion = $"{deviceName[6]}.{deviceName.Substring(7, 2)}";
            // The tag is decoded from the raw character code at position 9, not from its text.
            result.SoftwareTagVersion = SoftwareTagVersionHelper.SoftwareTagVersion((Byte)deviceName[9]);
            result.HardwareVersion = deviceName.Substring(18, 4);

            result.OperationResult = true;
        }
        catch (Exception ex)
        {
            result.OperationResult = false;
            result.ErrorMessage = ex.Message;
        }
        return result;
    }

    public override ControllerTestResult TestOpenedController()
    {
        ControllerTestResult result = new ControllerTestResult();

        try
        {
            // проверяем по названию прибора
            String deviceName = SerialCommunication.ObtainDeviceName();
            // Positions 10-16 are the same seven characters that discovery splits into model
            // parts.
            String name = deviceName.Substring(10, 7);
            // The reply is accepted if any known meter name appears inside those seven characters,
            // so partial matches count.
            if (MeterDeviceNames.Where(device => name.Contains(device)).Count() == 0)
            {
                throw new AnswerIncorrectException(Device);
            }
            else
            {
                result.TestResult = true;
                result.TestMessage = $"{Telbetor.Devices.Properties.Resources.M_ConnectionSetWith} {name}";
            }
        }
        catch (Exception exceptionInfo)
        {
            result.TestMessage = exceptionInfo.Message;
            result.TestResult = false;
        }
        // The port is recorded with the test outcome whether the check passed or threw.
        SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);
        return result;
    }
}
