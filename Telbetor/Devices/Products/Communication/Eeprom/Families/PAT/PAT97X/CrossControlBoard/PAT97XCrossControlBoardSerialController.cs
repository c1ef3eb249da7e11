/*
 * Drives the cross-control board over its serial link. It adds relay and input/output commands,
 * firmware-upgrade commands and identification parsing to the shared ElvaLix controller. SetEvent,
 * GetMeasurmentsContainer and CheckBootloaderMode give VirtualModuleExecutor both a serial path
 * and a virtual path backed by an in-memory container. The relay, state and upgrade calls go
 * straight to SerialCommunication. Identification reads fixed character positions of the name
 * string the board returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard;

public abstract class PAT97XCrossControlBoardSerialController<TSerialPortCommunication, TFrameBuilder> : ElvaLixSerialController<TSerialPortCommunication, TFrameBuilder>, IVirtualableModule
    where TSerialPortCommunication : PAT97XCrossControlBoardSerialPortCommunication<TFrameBuilder>, new()
    where TFrameBuilder : PAT97XCrossControlBoardFrameBuilder, new()
{
    // virtual module
    private readonly PAT97XCrossControlBoardVirtualMeasurementContainer _virtualMeasurementContainer = new PAT97XCrossControlBoardVirtualMeasurementContainer();
    public bool VirtualModule { get; set; }

    public override void SetEvent(EventContainer eventContainer)
    {
        this.VirtualModuleExecutor(() =>
                {
                    SerialCommunication.SetEvent(eventContainer);
                },
                () =>
                {
                    _virtualMeasurementContainer.SetEvent(eventContainer);
                }
        );
    }

    public override MeasurementsContainer GetMeasurmentsContainer()
    {
        // The virtual path returns the container's fixed MeasurementsContainer, which is built
        // from an empty byte array and ignores events.
        return this.VirtualModuleExecutor(() => base.GetMeasurmentsContainer(), _virtualMeasurementContainer.MeasurementsContainer);
    }


    /// <summary>
    /// Copies the shared array into a new list on each read, so changes to the returned list leave
    /// the constants untouched.
    /// </summary>
    public override List<string> MeterDeviceNames => PAT97XCrossControlBoardConsts.PAT97XCCMeterDeviceNames.ToList();
    public List<string> MeterHwTypes => new() { "2403" };

    /// <summary>
    /// Режим калибровочного набора Реле включить отключить
    /// </summary>
    public void SetRelay(RelayId relayId, bool state)
    {
        SerialCommunication.SetRelay(relayId, state);
    }

    /// <summary>
    /// Очистка активного режима калибровочного набора
    /// </summary>
    public void ClearAll()
    {
        // Sent directly to SerialCommunication rather than through the overridden SetEvent, so the
        // virtual path never sees it.
        SerialCommunication.SetEvent(new ElvaLix.Containers.PredefinedEventContainer.AdjustmentSetResetAll());
    }

    /// <summary>
    /// Режим калибровочного набора Реле проверить выбрано ли это реле
    /// </summary>
    public bool CheckRelay(RelayId relayId)
    {
        return SerialCommunication.CheckRelay(relayId);
    }

    /// <summary>
    /// Режим калибровочного набора Состояние ввода вывода включить
    /// </summary>
    public void SetState(StateId stateId, bool state)
    {
        SerialCommunication.SetState(stateId, state);
    }

    /// <summary>
    /// Режим калибровочного набора Состояние ввода вывода проверить
    /// </summary>
    public bool CheckState(StateId stateId)
    {
        return SerialCommunication.CheckState(stateId);
    }

    /// <summary>
    /// Проверка идентификатора аттестационного набора
    /// </summary>
    /// <returns>Строка с идентификатором аттестационного набора</returns>
    /// <exception cref="PortCommunicationException">Ошибка интерфейсного порта</exception>
    /// <exception cref="AnswerTimeoutException">Ошибка О</exception>
    /// <exception cref="AnswerSynchronizeException">Ошибка В</exception>
    public string ObtainDeviceType()
    {
        return SerialCommunication.ObtainDeviceType();
    }

    /// <summary>
    ///     Перезагрузка устройства диагностики в загрузочный режим с очисткой памяти
    /// </summary>
    public void UpgradeEraseMemoryEnterCalibrationMode()
    {
        SerialCommunication.UpgradeEraseMemoryEnterCalibrationMode();
    }

    /// <summary>
    ///     Отправка контрольной суммы записанного ПО с последующим запуском обновленного устройства диагностики
    /// </summary>
    public void UpgradeSendCrcAndComplete(UInt16 crc)
    {
        SerialCommunication.UpgradeSendCrcAndComplete(crc);
    }

    public void UpgradeSendPage(UInt16 pageNumber, byte[] quarterPage)
    {
        SerialCommunication.UpgradeSendPage(pageNumber, quarterPage);
    }

    public bool CheckBootloaderMode()
    {
        // The virtual path answers false without using the port. Otherwise the name from
        // ObtainDeviceName is passed to PAT86Upgrade.CheckBootloaderMode.
        return this.VirtualModuleExecutor(() => PAT86Upgrade.CheckBootloaderMode(ObtainDeviceName()), false);
    }

    /// <summary>
    /// Characters 0–5 give the serial number, 6 and 7–8 the version, 9 the tag byte, 10–15 the
    /// device name and 17–20 the hardware version. Example: "1234561054PAT-97 2403" gives name
    /// PAT-97, version 1.05 and hardware 2403. A string shorter than 21 characters makes Substring
    /// throw, and that is returned as OperationResult false with the message.
    /// </summary>
    public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        var deviceDiscoveryResult = new DeviceDiscoveryResult();
        try
        {
            var device_name = ((Telbetor.Devices.Eeprom.EepromDeviceSerialPortCommunication<TFrameBuilder>)SerialCommunication).ObtainDeviceName();
            deviceDiscoveryResult.DeviceName = device_name.Substring(10, 6);
            // In bootloader mode the serial number is ElvaLixConsts.Update instead of the first
            // six characters.
            deviceDiscoveryResult.SerialNumber =  PAT86Upgrade.CheckBootloaderMode(device_name) ? ElvaLixConsts.Update : device_name.Substring(0, 6);
            deviceDiscoveryResult.SoftwareVersion = device_name[6] + "." + device_name.Substring(7, 2);
            deviceDiscoveryResult.SoftwareTagVersion = SoftwareTagVersionHelper.SoftwareTagVersion((byte)device_name[9]);
            deviceDiscoveryResult.HardwareVersion = device_name.Substring(17, 4);
            deviceDiscoveryResult.OperationResult = true;
        }
        catch (Exception e)
        {
            deviceDiscoveryResult.OperationResult = false;
            deviceDiscoveryResult.ErrorMessage = e.Message;
        }
        return deviceDiscoveryResult;
    }

    public override ControllerTestResult TestOpenedController()
    {
        var controllerTestResult = new ControllerTestResult();
        try
        {
            var device_name = ((Telbetor.Devices.Eeprom.EepromDeviceSerialPortCommunication<TFrameBuilder>)SerialCommunication).ObtainDeviceName();
            // Seven characters are read here, unlike the six used in discovery. Hyphens are
            // stripped on both sides before the containment test. Example: "pat-97r" becomes
            // "PAT97R", which contains "PAT97", so it passes.
            var deviceName = device_name.Substring(10, 7).ToUpper();
            // With no match, AnswerIncorrectException is raised. The catch turns it, like any
            // other exception, into a failed result with its message.
            if (MeterDeviceNames.Where(device => deviceName.Replace("-", "").Contains(device.Replace("-", "").ToUpper())).Count() == 0)
                throw new AnswerIncorrectException(Device);

            controllerTestResult.TestResult = true;
        }
        catch (Exception exp)
        {
            controllerTestResult.TestMessage = exp.Message;
            controllerTestResult.TestResult = false;
        }

        return controllerTestResult;
    }

    public IEmcOrders EmcController { get; }
}
