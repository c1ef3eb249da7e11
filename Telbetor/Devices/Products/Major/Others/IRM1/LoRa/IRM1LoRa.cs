/*
 * Wraps an IRM1 LoRa controller (the Realizer) as a product. Discovery, name lookup, controller
 * tests, serial port setup and LoRa log switching are passed straight to the controller. Incoming
 * events and measurement lookups instead go through one SMS converter, which the constructor
 * builds with a reference back to this product, so events given to SetEvent and the containers
 * returned by the lookups meet in that same converter. While the controller's virtual module flag
 * is set, opening and closing the port report success without touching it.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.Lora;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Major.Properties;
using System.Collections;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Major.Others.IRM1.LoRa;

/// <summary>
/// <para>CID_IRM1LoRa</para>
/// </summary>
[ComponentDataStoragePlace("IRM1")]
public class IRM1LoRa : Product<IRM1LoRaSerialController>, IControllerTestability, IDiscoverableDeviceController,
    IVirtualableModule, IRadioDeviceMeasurementsContainers, IMeterEvent, IAccess, IUpdateProcess
{
    /// <summary>
    /// Built once per instance in the constructor and never replaced, so every event and
    /// measurement call shares it.
    /// </summary>
    private readonly IRM1LoRaSmsConverter _smsConverter;
    public IRM1LoRa()
        : base()
    {
        _smsConverter = new IRM1LoRaSmsConverter(this);
    }

    public override int DeviceSystemId => 97;

    public override string Name => Resources.IRM1;

    /// <inheritdoc />
    public bool VirtualModule
    {
        // The flag lives on the controller, so setting it here changes what Open and Close see.
        get => Realizer.VirtualModule;
        set => Realizer.VirtualModule = value;
    }

    public decimal UpdateProgress => throw new System.NotImplementedException();

    public void SetLogToFileLoraData(bool set)
    {
        Realizer.SetLogToFileLoraData(set);
    }

    public Dictionary<string, MeasurementsContainer> GetMeasurmentsDictionary()
    {
        return _smsConverter.GetMeasurmentsDictionary();
    }

    public Hashtable TryGetContainer(string receiver)
    {
        // A receiver not in the dictionary gives null from GetValueOrDefault, the null-conditional
        // skips the clone, and null is returned. Otherwise the stored Hashtable is cloned as a
        // shallow copy, so a caller adding or removing keys does not alter the converter's
        // results.
        return (Hashtable)GetMeasurmentsDictionary().GetValueOrDefault(receiver)?.ContainerResults.Clone();
    }

    #region access

    public bool Open()
    {
        // Short-circuits: with the virtual flag set the port is never opened and true is returned;
        // otherwise the port's own result is passed on.
        return VirtualModule || Realizer.SerialPort.Open();
    }

    public bool Close()
    {
        // Same short-circuit as Open: in virtual mode the port is left alone and true is returned.
        return VirtualModule || Realizer.SerialPort.Close();
    }
    #endregion

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        return Realizer.ObtainDeviceDiscoveryParameters();
    }

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
    {
        return Realizer.ObtainDeviceDiscoveryParametersInBackground();
    }

    public string ObtainDeviceName()
    {
        return Realizer.ObtainDeviceName();
    }

    public virtual void SetEvent(EventContainer eventContainer)
    {
        _smsConverter.SetEvent(eventContainer);
    }

    public ControllerTestResult TestClosedController()
    {
        return Realizer.TestClosedController();
    }

    public ControllerTestResult TestClosedControllerInBackground()
    {
        return Realizer.TestClosedControllerInBackground();
    }

    public ControllerTestResult TestOpenedController()
    {
        return Realizer.TestOpenedController();
    }

    public ControllerTestResult TestOpenedControllerInBackground()
    {
        return Realizer.TestOpenedControllerInBackground();
    }

    public bool InitializeSerialPort()
    {
        return Realizer.InitializeSerialPort();
    }

    public void EnterCalibration()
    {
        throw new System.NotImplementedException();
    }

    public void EnterUserMode()
    {
        throw new System.NotImplementedException();
    }

    public bool CheckCalibrationMode()
    {
        throw new System.NotImplementedException();
    }

    public bool CheckCheckingMode()
    {
        throw new System.NotImplementedException();
    }

    public void UpdateProcess(string path)
    {
        throw new System.NotImplementedException();
    }

    public bool CheckBootloaderMode()
    {
        return false;
    }
}
