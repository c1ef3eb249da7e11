/*
 * Gives the PVM1020-family products one abstract base in which nearly every interface member is a
 * one-line forward to Realizer, the controller given by TSerialController. Opening and closing the
 * port call Realizer.SerialPort directly, while InitializeSerialPort goes through Realizer itself.
 * Three members make no controller call: the clear-errors instruction and the progress texts come
 * from resources, and Uncertainty comes from the PVM1020 table. The class has no fields of its
 * own, so any state, such as whether the port is open, lives in the controller.
 */
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Enum;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Enums;
using Telbetor.Devices.Products.Major.Others.PVM.Interfaces;

namespace Telbetor.Devices.Products.Major.Others.PVM
{
    /// <summary>
    /// Шаблон устройств семейства PVM1020 (PVM1020, PVM1021): каждый член передаётся контроллеру Realizer.
    /// </summary>
    public abstract class PVMPattern<TSerialController> : Product<TSerialController>,
        IDiscoverableDeviceController, IControllerTestability, IMemoryDeviceParameter, ICheckSupply,
        IUpdateCRC, ISerialNumber, IAccess, IPVMCalibration, IClearCriticalErrors,
        IResetDiagnosticTimers, IServiceCounters, IUncertaintyOfMeasurement
        where TSerialController : PVM1020PatternSerialController, new()
    {
        #region IDiscoverableDeviceController, IControllerTestability

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters() => Realizer.ObtainDeviceDiscoveryParameters();

        /// <summary>
        /// Each background variant maps to its own Realizer method; the caller picks the variant.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground() => Realizer.ObtainDeviceDiscoveryParametersInBackground();

        public string ObtainDeviceName() => Realizer.ObtainDeviceName();

        /// <summary>
        /// None of the four tests opens or closes the port here; each maps to the Realizer method
        /// of the same name.
        /// </summary>
        public ControllerTestResult TestClosedController() => Realizer.TestClosedController();

        public ControllerTestResult TestOpenedController() => Realizer.TestOpenedController();

        public ControllerTestResult TestClosedControllerInBackground() => Realizer.TestClosedControllerInBackground();

        public ControllerTestResult TestOpenedControllerInBackground() => Realizer.TestOpenedControllerInBackground();

        #endregion

        #region IMemoryDeviceParameter, ICheckSupply, IUpdateCRC, ISerialNumber, IAccess

        /// <summary>
        /// The name and value type pass through unchanged, and the controller decides how to
        /// resolve and encode them.
        /// </summary>
        public void WriteDeviceParameterIntoMemory(double parameterValue, string parameterName, DeviceParameterValueType parameterValueType)
            => Realizer.WriteDeviceParameterIntoMemory(parameterValue, parameterName, parameterValueType);

        public double ReadDeviceParameterFromMemory(string parameterName, DeviceParameterValueType parameterValueType)
            => Realizer.ReadDeviceParameterFromMemory(parameterName, parameterValueType);

        /// <summary>
        /// Returns the address the controller holds for a name. ReadSingle, WriteUInt16, WriteByte
        /// and ReadByte take addresses directly, so they bypass the name lookup.
        /// </summary>
        public ushort GetMemoryLocation(string parameterName) => Realizer.GetMemoryLocation(parameterName);

        public float ReadSingle(ushort memoryAddress) => Realizer.ReadSingle(memoryAddress);

        public void WriteUInt16(ushort memoryAddress, ushort memoryValue) => Realizer.WriteUInt16(memoryAddress, memoryValue);

        public void WriteByte(ushort memoryAddress, byte memoryValue) => Realizer.WriteByte(memoryAddress, memoryValue);

        public byte ReadByte(ushort memoryAddress) => Realizer.ReadByte(memoryAddress);

        public List<string> GetAllCoefficientsNames() => Realizer.GetAllCoefficientsNames();

        public CheckSupplyResult CheckSupply() => Realizer.CheckSupply();

        /// <summary>
        /// The out list is assigned by the Realizer call, so callers get exactly what the
        /// controller fills in.
        /// </summary>
        public void UpdateCrc(out List<Tuple<CrcInfo, ushort>> listCrc) => Realizer.UpdateCrc(out listCrc);

        public void SetSerialNumber(string serialNumber) => Realizer.SetSerialNumber(serialNumber);

        /// <summary>
        /// This maps to ObtainSerialNumber, a controller method with a different name.
        /// </summary>
        public string GetSerialNumber() => Realizer.ObtainSerialNumber();

        /// <summary>
        /// Open and Close return the bool of the port object that Realizer exposes, not of a
        /// controller method.
        /// </summary>
        public bool Open() => Realizer.SerialPort.Open();

        public bool Close() => Realizer.SerialPort.Close();

        public bool InitializeSerialPort() => Realizer.InitializeSerialPort();

        #endregion

        #region IPVMCalibration

        public float MeasureNoScale(Ranges ranges) => Realizer.MeasureNoScale(ranges);

        public int GetAdditionalParameter(AdditionalParameters additionalParameter) => Realizer.GetAdditionalParameter(additionalParameter);

        public void SetChannel(Channel channel) => Realizer.SetChannel(channel);

        #endregion

        #region IClearCriticalErrors, IResetDiagnosticTimers, IServiceCounters

        public void ClearCriticalErrors() => Realizer.ClearCriticalErrors();

        /// <summary>
        /// Only the text is returned; the clearing itself is ClearCriticalErrors.
        /// </summary>
        public string GetInstructionForClearErrors() => Properties.Resources.m_instructionForClearErrors;

        /// <summary>
        /// Сообщения о ходе очистки ошибок, в порядке выполнения.
        /// </summary>
        public string[] GetAdditionalProgressInfo() => new[]
        {
            Properties.Resources.m_connectingToTheDevice, Properties.Resources.m_initializingSoftwareRepair,
            Properties.Resources.m_readingDeviceData, Properties.Resources.m_applyingFixes,
            Properties.Resources.m_verifyingChanges, Properties.Resources.m_repairComplete
        };

        /// <summary>
        /// Forwards to the controller.
        /// </summary>
        public void ResetDiagnosticTimers() => Realizer.ResetDiagnosticTimers();

        /// <summary>
        /// Returns the controller's list as it comes.
        /// </summary>
        public List<ServiceCountersContainer> ServiceCountersGet() => Realizer.ServiceCountersGet();

        #endregion

        /// <summary>
        /// It is not virtual, unlike the MPI502 base, so derived PVM products cannot override it
        /// and all use the PVM1020 table.
        /// </summary>
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
            => UncertaintyOfMeasurement.UncertaintyPVM1020(measurmentValue, measurementFunction);
    }
}
