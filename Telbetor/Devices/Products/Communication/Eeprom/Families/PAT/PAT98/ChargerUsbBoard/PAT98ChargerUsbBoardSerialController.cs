/*
 * Controller for the charger USB board, built on the MIC2511 charger USB board controller.
 * SetEvent and GetMeasurmentsContainer give VirtualModuleExecutor both the serial path and an
 * in-memory container whose preset values answer in virtual mode. Accepted device names come from
 * the PAT9X main-board list. Discovery parses fixed positions of the name string the board
 * reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98.ChargerUsbBoard;

public class PAT98ChargerUsbBoardSerialController<TSerialPortCommunication, TFrameBuilder> : Eeprom.Families.MIC2511.ChargerUsbBoard.MIC2511ChargerUsbBoardSerialController<TSerialPortCommunication, TFrameBuilder>, IDebugService, IControllerTestability, IVirtualableModule
    where TSerialPortCommunication : Eeprom.Families.MIC2511.ChargerUsbBoard.MIC2511ChargerUsbBoardSerialPortCommunication<TFrameBuilder>, new()
    where TFrameBuilder : Eeprom.Families.MIC2511.ChargerUsbBoard.MIC2511ChargerUsbBoardFrameBuilder, new()
{
    // virtual module
    private readonly PAT98ChargerUsbBoardVirtualMeasurementContainer _virtualMeasurementContainer = new PAT98ChargerUsbBoardVirtualMeasurementContainer();
    public bool VirtualModule { get; set; }

    // overrides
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
        return this.VirtualModuleExecutor(() => base.GetMeasurmentsContainer(), _virtualMeasurementContainer.MeasurementsContainer);
    }

    public override List<string> MeterDeviceNames => PAT9XConsts.Pat9xMbMeterDeviceNames.ToList();

    /// <summary>
    /// Characters 0–5 give the serial number, 6 and 7–8 the version, and 10–16 the device name,
    /// seven characters here with no bootloader check. Example: "123456205xPAT-98R" gives version
    /// 2.05 and name PAT-98R. A name shorter than 17 characters throws in Substring and is returned
    /// as OperationResult false with its message.
    /// </summary>
    public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        var deviceDiscoveryResult = new DeviceDiscoveryResult();
        try
        {
            var device_name = ((Telbetor.Devices.Eeprom.EepromDeviceSerialPortCommunication<TFrameBuilder>)SerialCommunication).ObtainDeviceName();
            deviceDiscoveryResult.DeviceName = device_name.Substring(10, 7);
            deviceDiscoveryResult.SerialNumber = device_name.Substring(0, 6);
            deviceDiscoveryResult.SoftwareVersion = device_name[6] + "." + device_name.Substring(7, 2);
            deviceDiscoveryResult.OperationResult = true;
        }
        catch (Exception e)
        {
            deviceDiscoveryResult.OperationResult = false;
            deviceDiscoveryResult.ErrorMessage = e.Message;
        }

        return deviceDiscoveryResult;
    }
}
