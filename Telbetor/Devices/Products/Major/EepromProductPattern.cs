/*
 * Exposes an EEPROM-based product through discovery, controller-test, memory, CRC, serial-number
 * and supply interfaces by forwarding each concrete call to Realizer, the controller instance that
 * Product holds. The three type parameters are chained, so the serial controller, its port
 * communication and its frame builder all belong to the same EEPROM device family. Switching into
 * calibration or user mode and checking the current mode are left abstract, and each subclass must
 * supply them. Realizer is a cast of the inherited Controller, so every forwarding member needs
 * that controller set to a TSerialController first. Otherwise Realizer is null and the call throws
 * NullReferenceException.
 */
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;

namespace Telbetor.Devices.Products.Major;

/// <summary>
/// Each type argument needs a parameterless constructor; for TSerialController this also meets the
/// new() constraint that Product places on its controller type.
/// </summary>
public abstract class EepromProductPattern<TSerialController, TSerialPortCommunication, TFrameBuilder> 
    : Product<TSerialController>, IDiscoverableDeviceController, IControllerTestability,
        IMemoryDeviceParameter, IUpdateCRC, ICheckSupply, ISerialNumber, IAccess
    where TSerialController : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>, new()
    where TSerialPortCommunication : EepromDeviceSerialPortCommunication<TFrameBuilder>, new()
    where TFrameBuilder : EepromDeviceFrameBuilder, new()
{
    #region IDiscoverableDeviceController Members

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
    {
        return Realizer.ObtainDeviceDiscoveryParametersInBackground();
    }

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        return Realizer.ObtainDeviceDiscoveryParameters();
    }

    public string ObtainDeviceName()
    {
        return Realizer.ObtainDeviceName();
    }

    #endregion

    #region IControllerTestability Members

    public ControllerTestResult TestClosedController()
    {
        return Realizer.TestClosedController();
    }

    public ControllerTestResult TestOpenedController()
    {
        return Realizer.TestOpenedController();
    }

    public ControllerTestResult TestClosedControllerInBackground()
    {
        // This forwards to the background closed-controller test, like the other background
        // variants.
        return Realizer.TestClosedControllerInBackground();
    }

    public ControllerTestResult TestOpenedControllerInBackground()
    {
        return Realizer.TestOpenedControllerInBackground();
    }

    #endregion

    public byte ReadByte(ushort memoryAddress)
    {
        return Realizer.ReadByte(memoryAddress);
    }

    public void WriteDeviceParameterIntoMemory(double parameterValue, string parameterName,
        DeviceParameterValueType parameterValueType)
    {
        Realizer.WriteDeviceParameterIntoMemory(parameterValue, parameterName, parameterValueType);
    }

    public double ReadDeviceParameterFromMemory(string parameterName, DeviceParameterValueType parameterValueType)
    {
        return Realizer.ReadDeviceParameterFromMemory(parameterName, parameterValueType);
    }

    public ushort GetMemoryLocation(string parameterName)
    {
        return Realizer.GetMemoryLocation(parameterName);
    }

    public float ReadSingle(ushort memoryAddress)
    {
        return Realizer.ReadSingle(memoryAddress);
    }

    public void WriteUInt16(ushort memoryAddress, ushort memoryValue)
    {
        Realizer.WriteUInt16(memoryAddress, memoryValue);
    }

    public void WriteByte(ushort memoryAddress, byte memoryValue)
    {
        Realizer.WriteByte(memoryAddress, memoryValue);
    }

    public List<string> GetAllCoefficientsNames()
    {
        return Realizer.GetAllCoefficientsNames();
    }

    #region IEepromDevice

    /// <summary>
    /// The out list is filled by the controller; this layer neither reads nor changes it.
    /// </summary>
    public void UpdateCrc(out List<Tuple<CrcInfo, ushort>> listCrc)
    {
        Realizer.UpdateCrc(out listCrc);
    }

    /// <summary>
    /// Virtual, unlike the other forwarding members, so a subclass can add steps around setting the
    /// serial number.
    /// </summary>
    public virtual void SetSerialNumber(string serialNumber)
    {
        Realizer.SetSerialNumber(serialNumber);
    }

    /// <summary>
    /// Reads through the controller's ObtainSerialNumber; the getter name here and the one on the
    /// controller differ.
    /// </summary>
    public string GetSerialNumber()
    {
        return Realizer.ObtainSerialNumber();
    }

    #endregion

    public abstract void EnterCalibration();

    public abstract void EnterUserMode();

    public abstract bool CheckCalibrationMode();

    public abstract bool CheckCheckingMode();

    /// <summary>
    /// Open and Close act on the controller's SerialPort object directly, while
    /// InitializeSerialPort goes to the controller itself.
    /// </summary>
    public bool Open() => Realizer.SerialPort.Open();

    public bool Close() => Realizer.SerialPort.Close();

    public bool InitializeSerialPort() => Realizer.InitializeSerialPort();

    public CheckSupplyResult CheckSupply() => Realizer.CheckSupply();
}
