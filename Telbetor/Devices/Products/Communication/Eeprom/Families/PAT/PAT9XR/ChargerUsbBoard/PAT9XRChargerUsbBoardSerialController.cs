/*
 * Specialises the charger USB board controller for the PAT9XR family. Event setting and
 * measurement reads each hand two branches to VirtualModuleExecutor together with this controller:
 * a real branch that uses the serial link or the base class, and a virtual branch that uses an
 * in-memory container preset with battery, key and power-down values. Device discovery queries the
 * name over the serial link and splits the reply by fixed character positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR.ChargerUsbBoard;

/// <summary>Serial controller dedicated for PAT9XR usb charger and its accessories.</summary>
public class PAT9XRChargerUsbBoardSerialController<TSerialPortCommunication, TFrameBuilder>
    : MIC2511ChargerUsbBoardSerialController<TSerialPortCommunication, TFrameBuilder>, IDebugService,
        IControllerTestability, IVirtualableModule
    where TSerialPortCommunication : MIC2511ChargerUsbBoardSerialPortCommunication<TFrameBuilder>, new()
    where TFrameBuilder : MIC2511ChargerUsbBoardFrameBuilder, new()
{
    #region Fields

    /// <summary>
    /// Created once per controller, so every virtual read returns the same container instance with
    /// its preset values.
    /// </summary>
    private readonly PAT9XRChargerUsbBoardVirtualMeasurementContainer _virtualMeasurementContainer = new();

    #endregion

    #region Properties

    /// <inheritdoc />
    public override List<string> MeterDeviceNames => PAT9XRConsts.Pat9xrMeterDeviceNames.ToList();

    /// <summary>
    /// Gets or sets a value indicating whether processing module should be virtual.
    /// </summary>
    public bool VirtualModule { get; set; }

    #endregion

    #region IControllerTestability members

    /// <inheritdoc/>
    public override void SetEvent(EventContainer eventContainer)
    {
        Telbetor.Devices.ElvaLix.VirtualableModuleExtension.VirtualModuleExecutor(this, () => { SerialCommunication.SetEvent(eventContainer); },
            () => { _virtualMeasurementContainer.SetEvent(eventContainer); });
    }

    /// <inheritdoc/>
    public override MeasurementsContainer GetMeasurmentsContainer()
    {
        // The virtual container is passed as a value, so it is read on every call even when the
        // real branch runs.
        return Telbetor.Devices.ElvaLix.VirtualableModuleExtension.VirtualModuleExecutor(this, () =>
            {
                return base.GetMeasurmentsContainer();
            },
            _virtualMeasurementContainer.MeasurementsContainer
        );
    }

    /// <inheritdoc />
    public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        var deviceDiscoveryResult = new DeviceDiscoveryResult();

        try
        {
            var deviceName = SerialCommunication.ObtainDeviceName();

            // The fixed slices need at least 17 characters: 0–5 give the serial number, 6 and 7–8
            // the version, and 10–16 the name, while 9 is skipped. For example, "2" at 6 and "05"
            // at 7–8 give version "2.05". A shorter reply makes Substring throw, and the catch
            // turns that into a failed result carrying the exception message.
            deviceDiscoveryResult.DeviceName = deviceName.Substring(10, 7);
            deviceDiscoveryResult.SerialNumber = deviceName.Substring(0, 6);
            deviceDiscoveryResult.SoftwareVersion =
                $"{deviceName[6]}.{deviceName.Substring(7, 2)}";

            deviceDiscoveryResult.OperationResult = true;
        }
        catch (Exception ex)
        {
            deviceDiscoveryResult.OperationResult = false;
            deviceDiscoveryResult.ErrorMessage = ex.Message;
        }

        return deviceDiscoveryResult;
    }

    #endregion
}
