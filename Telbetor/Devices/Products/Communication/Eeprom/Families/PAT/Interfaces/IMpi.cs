using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces
{
    /// <summary>
    /// Интерфейс МПИ (функции с промконтроллером)
    /// </summary>
    public interface IMpi :
        IStatus,
        ISetup,
        IAdapters,
        IResetAllSetup,
        ICalibrationDate,
        INextCalibrationDate,
        IResetSetupSettings,
        ISerialNumber,
        ISetMacAddress,
        IResetDiagnosticTimers
    {
        /// <summary>
        /// Запрос серийного номера
        /// </summary>
        /// <returns>cтрока с серийным номером</returns>
        string ObtainSerialNumber();

        /// <summary>
        /// Запрос имени устройства
        /// </summary>
        /// <returns>cтрока с именем устройства</returns>
        /// <remarks>следует заменить полностью эту функцию на функцию класса<see cref="Telbetor.Devices.Devices.Bases.DeviceBase.DeviceInfo"/> (была ранее в классе <see cref="Telbetor.Devices.Devices.Bases.DeviceBase.DeviceBase{T}"/>)</remarks>
        string GetDeviceName();

        /// <summary>
        /// The MAC address is handled as a string, one address for each MacAddressInterfaceEnum
        /// interface.
        /// </summary>
        string GetAddressMac(MacAddressInterfaceEnum typeInterface);

        void SetAddressMac(MacAddressInterfaceEnum typeInterface, string macAddress);

        IntMeasureResults GetIntResults();

        object GetDefaultCoeffsEvent(string deviceName);

        /// <summary>
        /// The voltage is typed object so each meter can pass its own enum. The same goes for the
        /// relay, state and range ids below.
        /// </summary>
        void SetRisoGenerator(object voltage);
        void SetsSpdGenerator(object voltage);
        void SetRxGenerator();
        void SetRContGenerator();
        void SetReGenerator(object generatorSettings);
        void SetRcdGenerator(float current, object rcdShape);
        void SetLoopBigForNextCalibrationMeasure();

        /// <summary>
        /// The DAC is driven directly by a raw ushort code from 0 to 65535, not by a physical
        /// value.
        /// </summary>
        void SetDacGenerator(ushort dacValue);

        void ResetAllGenerators();

        /// <summary>
        /// relayId must be the relay enum of the connected meter, since object allows any value to
        /// be passed.
        /// </summary>
        void SetRelay(object relayId, bool state);

        bool CheckRelay(object relayId);

        void SetState(object stateId, bool state);

        bool CheckState(object stateId);

        void ClearAll();

        /// <summary>
        /// rcdReRange is typed object, so the caller must supply the range type of the concrete
        /// meter.
        /// </summary>
        float RcdReCalibration(object rcdReRange);

        float RcdReScale(object rcdReRange);

        RmsAvgResult CheckMeasureRmsAvg(object range);

        RmsAvgResult MeasureNoScaleRmsAvg(object range);

        /// <summary>
        /// Очистка памяти (памяти не существует - НЕ РЕАЛИЗОВАНО)
        /// </summary>
        void ClearMemory();
    }
}
