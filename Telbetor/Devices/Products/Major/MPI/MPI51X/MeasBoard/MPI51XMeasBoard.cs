namespace Telbetor.Devices.Products.Major.MPI.MPI51X.MeasBoard
{
    using Telbetor.ComponentModel;
    using Telbetor.Devices.Products.Communication;
    using Telbetor.Devices.Products.Communication.Eeprom.Families;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
    using Telbetor.Devices.Products.Major.MPI.MPIMP1;
    using Telbetor.Devices.Products.Major.Properties;
    using Telbetor.SF;

    [ComponentDataStoragePlace("MPI51XMB")]
    public class MPI51XMeasBoard : MPIMP1Pattern<MPI51XMeasBoardSerialController, Communication.Eeprom.Families.Mpi.MPI51X.MPI51XSerialPortCommunication<MPI51XMBFrameBuilder>, MPI51XMBFrameBuilder>, IMpi, IStatus, ISetup, IAdapters, IResetAllSetup, ICalibrationDate, INextCalibrationDate, IResetSetupSettings, ISerialNumber, ISetMacAddress, IResetDiagnosticTimers
    {
        #region Public Methods
        /// <summary>
        /// System identifier of the MPI-51X; the charger board reports the same one.
        /// </summary>
        public override int DeviceSystemId => 148;

        /// <inheritdoc cref="IDiscoverableDeviceController.Name"/>
        public override string Name { get => Resources.MPI51XMB; }

        /// <inheritdoc cref="Device.GetFirmwareFileName"/>
        public override string GetFirmwareFileName(string deviceType)
        {
            // Any device type other than the fake one gets the real firmware file, so an unknown
            // or empty type also selects the real image.
            return deviceType != ElvaLix.Containers.ElvaLixConsts.Fake ? "MPI-51X_MB_Firmware.hex" : "MPI-51X_MB_Firmware_FAKE.hex";
        }

        /// <summary>
        /// Matching is case-insensitive and by substring, so any device name that contains the
        /// MPI516 name gets the MPI516 default coefficients and every other name the MPI515 ones. A
        /// null name throws.
        /// </summary>
        public override object GetDefaultCoeffsEvent(string deviceName) => (deviceName.ToUpper().Contains(Resources.MPI516.ToUpper())) ? Event.SaveDefaultCoeffMPI516 : Event.SaveDefaultCoeffMPI515;

        public void SetsSpdGenerator(object voltage) => this.Realizer.SetsSpdGenerator(voltage);
        #endregion

    }
}
