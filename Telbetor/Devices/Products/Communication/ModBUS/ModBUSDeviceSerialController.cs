/*
 * Gives a Modbus meter's controller its port setup, named coefficient lookups, register access,
 * supply check and its test, discovery and autodetection entry points. Register calls go straight
 * to SerialCommunication with an explicit slave address. The float and double forms pass their
 * bytes through WireOrder after a read and before a write. Every name-based test and discovery
 * rests on the name the meter reports at SlaveAddress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using DevicesResources = Telbetor.Devices.Properties.Resources;

namespace Telbetor.Devices.Products.Communication.ModBUS;

/// <summary>
/// Controller of a meter answering Modbus RTU at SlaveAddress. Values wider than a register are
/// stored high word first: a float in two registers, a double in four.
/// </summary>
public abstract class ModBUSDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
    : SerialPortDeviceController<TSerialPortCommunication, TFrameBuilder, SerialPortDeviceControllerSettings>,
        IControllerTestability, ISettingsAutodetection, IDiscoverableDeviceController
    where TSerialPortCommunication : ModBUSDeviceSerialPortCommunication<TFrameBuilder>, new()
    where TFrameBuilder : ModBUSDeviceFrameBuilder, new()
{
    /// <summary>
    /// Only ObtainDeviceName uses this address here, so the name test, discovery and autodetection
    /// all query it; the register methods take the address as an argument instead.
    /// </summary>
    protected abstract byte SlaveAddress { get; }

    /// <summary>
    /// Coefficient name to its identifier in the meter.
    /// </summary>
    public Dictionary<string, ushort> DeviceParameterMemoryLocation { get; } = new Dictionary<string, ushort>();

    public virtual double MinimalSupplyVoltage => 4.2;

    public virtual double WarningSupplyVoltage => 4.5;

    public virtual double MaximalSupplyVoltage => 7;

    public abstract double GetSupplyVoltage();

    public abstract string GetSerialNumber();

    public abstract void SetSerialNumber(string serialNumber);

    public abstract float LoadCoefficient(string coefficientName, MPI530Registers coefficientAddress);

    /// <summary>
    /// 19200 baud, 8 data bits, even parity, one stop bit: the Modbus RTU default.
    /// </summary>
    public override bool ConfigureSerialPortInitialParameters()
    {
        // A port whose properties can't be read gives false and is left unchanged; only a failure
        // to commit the new settings at the end throws.
        if (!SerialPort.ImportPortProperties())
        {
            return false;
        }
        var dcb = SerialPort.DeviceControlBlock;
        var timeouts = SerialPort.Timeouts;
        dcb.BaudRate = Baudrate.Bauds19200;
        dcb.Parity = Parity.EvenParity;
        dcb.StopBits = StopBits.OneStopBit;
        dcb.ByteSize = 8;
        dcb.OutXCtsFlow = false;
        dcb.OutXDsrFlow = false;
        dcb.InX = false;
        dcb.OutX = false;
        // A zero interval and zero multiplier leave one fixed total of 1000 per read and per
        // write, whatever the length; when a read runs out, Communicate sends the request again up
        // to its attempt count.
        timeouts.ReadIntervalTimeout = 0;
        timeouts.ReadTotalTimeoutConstant = 1000;
        timeouts.ReadTotalTimeoutMultiplier = 0;
        timeouts.WriteTotalTimeoutConstant = 1000;
        timeouts.WriteTotalTimeoutMultiplier = 0;
        SerialPort.SetDeviceControlBlock(dcb);
        SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
        // The buffers are purged after the new settings are handed over, so no bytes left from
        // earlier traffic are taken as the start of an answer.
        SerialPort.Purge(true, true, true, true);
        if (!SerialPort.SetPortProperties())
        {
            throw new InvalidPortSettingsException();
        }
        return true;
    }

    public ushort GetMemoryLocation(string parameterName)
    {
        if (!TryGetMemoryLocation(parameterName, out ushort location))
        {
            throw new ArgumentException(DevicesResources.M_InvalidDeviceParameterName, parameterName);
        }
        return location;
    }

    public bool TryGetMemoryLocation(string parameterName, out ushort location)
    {
        // On a missing name, location is 0, so callers must check the return value; a null name
        // throws from the dictionary.
        return DeviceParameterMemoryLocation.TryGetValue(parameterName, out location);
    }

    #region Registers

    public byte[] ReadRegisters(byte slaveAddress, ushort registerAddress, ushort registerCount)
    {
        return SerialCommunication.ReadRegisters(slaveAddress, registerAddress, registerCount);
    }

    public float ReadRegisterFloat(byte slaveAddress, ushort registerAddress)
    {
        // Two registers give four bytes; for example 1.0f arrives as 3F 80 00 00 and is reversed
        // to 00 00 80 3F before BitConverter reads it on a little-endian machine.
        return BitConverter.ToSingle(WireOrder(ReadRegisters(slaveAddress, registerAddress, 2)), 0);
    }

    public double ReadRegisterDouble(byte slaveAddress, ushort registerAddress)
    {
        return BitConverter.ToDouble(WireOrder(ReadRegisters(slaveAddress, registerAddress, 4)), 0);
    }

    /// <summary>
    /// tableSize doubles stored one after another, four registers each.
    /// </summary>
    public double[] ReadRegisterTableDouble(byte slaveAddress, ushort registerAddress, ushort tableSize)
    {
        var result = new double[tableSize];
        for (int i = 0; i < tableSize; i++)
        {
            // Each value is a separate four-register request, and entry i starts at
            // registerAddress + 4i, for example 100, 104, 108; the ushort cast wraps past 65535. A
            // tableSize of 0 returns an empty array and sends nothing.
            result[i] = ReadRegisterDouble(slaveAddress, (ushort)(registerAddress + 4 * i));
        }
        return result;
    }

    public void WriteRegister(byte slaveAddress, ushort registerAddress, ushort registerValue)
    {
        SerialCommunication.WriteSingleRegister(slaveAddress, registerAddress, registerValue);
    }

    public void WriteRegisters(byte slaveAddress, ushort registerAddress, byte[] registersValues)
    {
        SerialCommunication.WriteMultipleRegisters(slaveAddress, registerAddress, registersValues);
    }

    public void WriteRegisterFloat(byte slaveAddress, ushort registerAddress, float value)
    {
        WriteRegisters(slaveAddress, registerAddress, WireOrder(BitConverter.GetBytes(value)));
    }

    public void WriteRegisterDouble(byte slaveAddress, ushort registerAddress, double value)
    {
        WriteRegisters(slaveAddress, registerAddress, WireOrder(BitConverter.GetBytes(value)));
    }

    /// <summary>
    /// Swaps between the wire order (most significant byte first) and the order of BitConverter
    /// (this machine's, little-endian); the swap is its own inverse.
    /// </summary>
    private static byte[] WireOrder(byte[] bytes)
    {
        // Reversing the whole array swaps both the word order and the bytes inside each register,
        // which high word first and high byte first together require.
        return BitConverter.IsLittleEndian ? Enumerable.Reverse(bytes).ToArray() : bytes;
    }

    #endregion

    /// <summary>
    /// NaN when the battery voltage is outside Minimal/3 .. 3 * Maximal.
    /// </summary>
    public virtual CheckSupplyResult CheckSupply()
    {
        double voltage = GetSupplyVoltage();
        // With the default thresholds the kept range is 4.2 / 3 = 1.4 to 3 × 7 = 21; for example
        // 0.5 becomes NaN, while 3.9 is kept even though it is below MinimalSupplyVoltage.
        if (voltage < MinimalSupplyVoltage / 3 || voltage > 3 * MaximalSupplyVoltage)
        {
            voltage = double.NaN;
        }
        return new CheckSupplyResult(MinimalSupplyVoltage, WarningSupplyVoltage, MaximalSupplyVoltage, voltage);
    }

    #region Test, discovery, autodetection

    /// <summary>
    /// TestOpenedController runs through TestClosedPort, the path used when the port is not open
    /// yet; AutoDetectSettings hands this same test to DetectPort.
    /// </summary>
    public virtual ControllerTestResult TestClosedController() => TestClosedPort(TestOpenedController);

    /// <summary>
    /// Passes when the name the meter reports contains Device.Name, both taken without dashes and
    /// in upper case.
    /// </summary>
    public virtual ControllerTestResult TestOpenedController()
    {
        // For example, a reported "MPI-530 1.02" becomes "MPI530 1.02", which contains "MPI530"
        // for a Device.Name of "MPI-530"; the version text after the name doesn't stop the match.
        var testResult = TestReportedName(ObtainDeviceName,
            deviceName => deviceName.Replace("-", string.Empty).ToUpper().Contains(Device.Name.Replace("-", string.Empty).ToUpper()));
        // The result is recorded for this device name and port whether the test passed or not.
        SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, testResult.TestResult);
        return testResult;
    }

    public ControllerTestResult TestClosedControllerInBackground() =>
        RunInBackground(TestClosedController, DevicesResources.M_TestingDeviceControllerSettings);

    public ControllerTestResult TestOpenedControllerInBackground() =>
        RunInBackground(TestOpenedController, DevicesResources.M_TestingDeviceControllerSettings);

    public string ObtainDeviceName()
    {
        return SerialCommunication.ObtainDeviceName(SlaveAddress);
    }

    /// <summary>
    /// Text after the first space of the reported name is the software version.
    /// </summary>
    public virtual DeviceDiscoveryResult ObtainDeviceDiscoveryParameters() => DiscoverByName(ObtainDeviceName, GetSerialNumber);

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground() =>
        RunInBackground(ObtainDeviceDiscoveryParameters, DevicesResources.M_GettingDeviceAdditionalInformations);

    public bool AutoDetectSettings(BackgroundWorker worker) => DetectPort(worker, TestClosedController);

    #endregion
}
