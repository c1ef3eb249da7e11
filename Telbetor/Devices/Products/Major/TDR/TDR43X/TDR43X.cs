/*
 * Presents a TDR43X device as a product served by two objects behind one TDR43XSerialController.
 * Identity (name, schema image, system id), EEPROM memory access, calibration mode and dates, CRC
 * and serial number are served by the controller's MeasBoard. Discovery, controller tests, port
 * open and close, key and battery states, events, measurements, the update process and setup go to
 * the controller itself. No member keeps state of its own: every property reads the controller
 * each time it is accessed. Unlike EepromProductPattern, calibration and user mode are implemented
 * here by forwarding rather than left abstract.
 */
using System.Drawing;
using Telbetor.ComponentModel;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;

namespace Telbetor.Devices.Products.Major.TDR.TDR43X;

[ComponentDataStoragePlace("TDR43X")]
public class TDR43X : Product<TDR43XSerialController>, IDiscoverableDeviceController, IControllerTestability, IMemoryDeviceParameter, IAccess,
    IUpdateCRC, ISerialNumber, IUpdateProcess, ISetup
{
    #region Properties

    /// <summary>
    /// Name, SchemaImage and the abstract DeviceSystemId from Product all come from the measurement
    /// board, so the product reports that board's identity.
    /// </summary>
    public override string Name => Realizer.MeasBoard.Name;

    public override Image SchemaImage => Realizer.MeasBoard.SchemaImage;

    public override int DeviceSystemId => Realizer.MeasBoard.DeviceSystemId;

    /// <summary>
    /// Status flags are read from the controller on each access; this class keeps no copy, so
    /// successive reads can differ.
    /// </summary>
    public SmsContainerChargingStatus BatteryState => Realizer.BatteryState;

    public PowerButtonDetectedMode PowerKeyState => Realizer.PowerKeyState;

    public bool IsAutoIsoConnected => Realizer.IsAutoisoConnected;

    public bool IsRAutozero => Realizer.IsRAutozero;

    public bool IsStopKeyPressed => Realizer.IsStopKeyPressed;

    /// <summary>
    /// UpdateProgress is a decimal taken straight from the controller at each read.
    /// </summary>
    public decimal UpdateProgress => Realizer.UpdateProgress;

    #endregion

    #region IDiscoverableDeviceController Members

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
        return Realizer.TestClosedControllerInBackground();
    }

    public ControllerTestResult TestOpenedControllerInBackground()
    {
        return Realizer.TestOpenedControllerInBackground();
    }

    #endregion

    /// <summary>
    /// Parameter names are resolved by the measurement board, the same object that lists them in
    /// GetAllCoefficientsNames.
    /// </summary>
    public void WriteDeviceParameterIntoMemory(double parameterValue, string parameterName,
        DeviceParameterValueType parameterValueType)
    {
        Realizer.MeasBoard.WriteDeviceParameterIntoMemory(parameterValue, parameterName, parameterValueType);
    }

    public double ReadDeviceParameterFromMemory(string parameterName, DeviceParameterValueType parameterValueType)
    {
        return Realizer.MeasBoard.ReadDeviceParameterFromMemory(parameterName, parameterValueType);
    }

    public ushort GetMemoryLocation(string parameterName)
    {
        return Realizer.MeasBoard.GetMemoryLocation(parameterName);
    }

    /// <summary>
    /// Raw reads and writes by address also go to the measurement board; GetMemoryLocation gives
    /// the address for a parameter name.
    /// </summary>
    public float ReadSingle(ushort memoryAddress)
    {
        return Realizer.MeasBoard.ReadSingle(memoryAddress);
    }

    public void WriteUInt16(ushort memoryAddress, ushort memoryValue)
    {
        Realizer.MeasBoard.WriteUInt16(memoryAddress, memoryValue);
    }

    public void WriteByte(ushort memoryAddress, byte memoryValue)
    {
        Realizer.MeasBoard.WriteByte(memoryAddress, memoryValue);
    }

    public byte ReadByte(ushort memoryAddress)
    {
        return Realizer.MeasBoard.ReadByte(memoryAddress);
    }

    /// <summary>
    /// Open and Close forward to the controller itself, unlike EepromProductPattern, which calls
    /// the controller's SerialPort.
    /// </summary>
    public bool Open() => Realizer.Open();

    public bool Close() => Realizer.Close();

    public bool InitializeSerialPort() => Realizer.InitializeSerialPort();

    public void SetEvent(EventContainer eventContainer)
    {
        Realizer.SetEvent(eventContainer);
    }

    /// <summary>
    /// Forwards to the controller, the same object whose PowerKeyState and IsStopKeyPressed the
    /// properties above read.
    /// </summary>
    public void ClearPowerKeyState()
    {
        Realizer.ClearPowerKeyState();
    }

    public void ClearStopKeyState()
    {
        Realizer.ClearStopKeyState();
    }

    public double GetDoubleValue(IdValueEnum id)
    {
        return Realizer.GetDoubleValue(id);
    }

    public List<double[]> GetDoubleArrayValues()
    {
        return Realizer.GetDoubleArrayValues();
    }

    /// <summary>
    /// Returns nothing; this class exposes measured values only through GetDoubleValue and
    /// GetDoubleArrayValues, which both read from the controller.
    /// </summary>
    public void GetMeasurements()
    {
        Realizer.GetMeasurements();
    }

    public List<string> GetAllCoefficientsNames()
    {
        return Realizer.MeasBoard.GetAllCoefficientsNames();
    }

    /// <summary>
    /// Calibration and user mode switching and the mode checks are forwarded to the measurement
    /// board.
    /// </summary>
    public void EnterCalibration()
    {
        Realizer.MeasBoard.EnterCalibration();
    }

    public void EnterUserMode()
    {
        Realizer.MeasBoard.EnterUserMode();
    }

    public bool CheckCalibrationMode()
    {
        return Realizer.MeasBoard.CheckCalibrationMode();
    }

    public bool CheckCheckingMode()
    {
        return Realizer.MeasBoard.CheckCheckingMode();
    }

    /// <summary>
    /// Calibration dates are written to and read from the measurement board; GetCalibrationTime and
    /// GetCalibrationTimeStartAddress are served by the same board.
    /// </summary>
    public void SetLastCalibrationDateTime(DateTime lastCalibrationDate)
    {
        Realizer.MeasBoard.SetLastCalibrationDateTime(lastCalibrationDate);
    }

    public DateTime GetLastCalibrationDateTime()
    {
        return Realizer.MeasBoard.GetLastCalibrationDateTime();
    }

    public void SetNextCalibrationDateTime(DateTime nextCalibrationDate)
    {
        Realizer.MeasBoard.SetNextCalibrationDateTime(nextCalibrationDate);
    }

    public DateTime GetNextCalibrationDateTime()
    {
        return Realizer.MeasBoard.GetNextCalibrationDateTime();
    }

    public CalibrationDateContainer GetCalibrationTime()
    {
        return Realizer.MeasBoard.GetCalibrationTime();
    }

    public ushort GetCalibrationTimeStartAddress()
    {
        return Realizer.MeasBoard.GetCalibrationTimeStartAddress();
    }

    public void ResetDiagnosticTimers()
    {
        Realizer.MeasBoard.ResetDiagnosticTimers();
    }

    /// <summary>
    /// The out list is filled by the measurement board and passed back unchanged.
    /// </summary>
    public void UpdateCrc(out List<Tuple<CrcInfo, ushort>> listCrc)
    {
        Realizer.MeasBoard.UpdateCrc(out listCrc);
    }

    public void SetSerialNumber(string serialNumber)
    {
        Realizer.MeasBoard.SetSerialNumber(serialNumber);
    }

    /// <summary>
    /// Serial number reads use the board's GetSerialNumber, not the controller's ObtainSerialNumber
    /// used by EepromProductPattern.
    /// </summary>
    public string GetSerialNumber()
    {
        return Realizer.MeasBoard.GetSerialNumber();
    }

    /// <summary>
    /// The bootloader check and the update from a path go to the controller, not the measurement
    /// board.
    /// </summary>
    public bool CheckBootloaderMode() => Realizer.CheckBootloaderMode();

    public void UpdateProcess(string path) => Realizer.UpdateProcess(path);

    /// <summary>
    /// Returns the controller's setup container typed as SetupContainerBase.
    /// </summary>
    public SetupContainerBase GetSetup()
    {
        return Realizer.GetSetup();
    }
}
