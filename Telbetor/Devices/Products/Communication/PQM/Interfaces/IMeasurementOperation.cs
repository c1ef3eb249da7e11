using Telbetor.Devices.Products.Communication.PQM.Containers;
using Telbetor.Devices.Products.Communication.PQM.Enums;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.PQM.Interfaces
{
    /// <summary>
    /// Интерфейс операций с измерениями
    /// </summary>
    public interface IMeasurementOperation
    {
        #region Methods
        /// <summary>
        /// Приостановка/возобновление работы режима 'REGISTRATION'. Начало разовой регистрации.
        /// </summary>
        /// <param name="PointNumber">Номер конфигурационной точки регистратора</param>
        /// <param name="state">Состояние режима регистратора</param>
        void ControlRegistrationState(byte PointNumber, RegistrationStateEnum state);

        /// <summary>
        /// Получить разовые результаты измерений
        /// </summary>
        /// <param name="phaseConnectors"></param>
        PQMMeasurementResult GetMeasure(PhaseConnectorsEnum phaseConnectors);

        /// <summary>
        /// Получить конфигурационную точку
        /// </summary>
        /// <param name="PointNumber">Номер конфигурационной точки</param>
        ConfigurationPoint GetConfigurationPoint(byte PointNumber);

        /// <summary>
        /// Записать конфигурационную точку
        /// </summary>
        /// <param name="configurationPoint">Конфигурационная точка</param>
        void SetConfigurationPoint(ConfigurationPoint configurationPoint);

        /// <summary>
        /// Запись конфигурационной точки
        /// </summary>
        void SetConfigurationPoint(float un, FrequencyTypeEnum frequency, ClampsTypeEnum clampsType);

        /// <summary>
        /// Чтение Гармоник
        /// </summary>
        ReadHarmonicsResult ReadHarmonics(PhaseConnectorsEnum phase,
                                                    HarmonicCountEnum harmonicCount,
                                                    bool iharmi,
                                                    bool iharmu,
                                                    bool harmq,
                                                    bool harmp,
                                                    bool harmAngUI,
                                                    bool harmAngI,
                                                    bool harmAngU,
                                                    bool harmAmpI,
                                                    bool harmAmpU);

        /// <summary>
        /// Чтение Фаз
        /// </summary>
        ReadPhasesResult ReadPhases(bool PhaseL1,
                                    bool PhaseL2,
                                    bool PhaseL3,
                                    bool PhaseNPe,
                                    bool aggregate);

        /// <summary>
        /// The same contract as ICalibrationOperation, so one class can implement both interfaces
        /// with one method.
        /// </summary>
        List<MeasureChannelEnum> GetListMeasureChannels();

        /// <summary>
        /// Shared with ICalibrationOperation, as above.
        /// </summary>
        bool ExistsPpSupplyType();
        #endregion
    }
}
