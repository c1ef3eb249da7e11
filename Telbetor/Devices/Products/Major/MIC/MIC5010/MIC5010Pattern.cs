/*
 * Forwards each MIC-5010 family operation (channel selection, voltage/current and resistance
 * measurements, high voltage, relays, the Rcont generator, temperature, RAM coefficient reload,
 * and service counters and their reset) to the device by casting the inherited Realizer to
 * MIC5010SerialController and passing arguments and results through unchanged. The generic
 * constraints require TSerialController, TSerialPortCommunication and TFrameBuilder to derive from
 * the matching MIC5010 types. The mode-entry overrides are empty, both mode checks come down to a
 * device discovery call, and measurement uncertainty comes from the shared
 * UncertaintyOfMeasurement helper.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Major.MIC.MIC5010
{
    /// <summary>
    /// Pattern's descendants - MIC-5010, MIC-5010.С, MIC-5010.SD, MIC-5010.DX, MIC-5010.MP, MIC-5010.МР1, MIC-5010.SМ.
    /// </summary>
    public abstract class MIC5010Pattern<TSerialController, TSerialPortCommunication, TFrameBuilder>
        : EepromProductPattern<TSerialController,TSerialPortCommunication,TFrameBuilder>
        , IMeasurements  
        , IRamOperations // Оперативная память 
        , IUncertaintyOfMeasurement
        , IServiceCounters // Счётчик
        , IResetDiagnosticTimers
        where TSerialController : MIC5010SerialController<TSerialPortCommunication,TFrameBuilder>, new()
        where TSerialPortCommunication : MIC5010SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : MIC5010FrameBuilder, new()
    {
        #region Измерения
        /// <summary>
        /// Only the MIC-15k1 keeps a voltage range in its memory; the other models have nothing to
        /// set here.
        /// </summary>
        public virtual void SetMeasureVoltageRange(byte range)
        {
        }

        /// <summary>
        /// Range and track go to the controller as given; this layer neither checks nor stores
        /// them.
        /// </summary>
        public void SetMeasureVoltageChannel(byte range, byte track)
        {
             ((MIC5010SerialController<TSerialPortCommunication, TFrameBuilder>)Realizer).SetMeasureVoltageChannel(range, track);
        }

        /// <summary>
        /// Like the voltage channel call, the current channel's range and track reach the
        /// controller without any check.
        /// </summary>
        public void SetMeasureCurrentChannel(byte range, byte track)
        {
             ((MIC5010SerialController<TSerialPortCommunication, TFrameBuilder>)Realizer).SetMeasureCurrentChannel(range, track);
        }

        /// <summary>
        /// Each call asks the controller for a new result and hands back the same object; nothing
        /// is cached here. The resistance method below follows the same pattern.
        /// </summary>
        public MakeMeasuresVoltageCurrentMeasurementResult MakeMeasuresVoltageCurrent()
        {
            return ((MIC5010SerialController<TSerialPortCommunication, TFrameBuilder>)Realizer).MakeMeasuresVoltageCurrent();
        }

        public MakeMeasuresResistanceMeasurementResult MakeMeasuresResistance()
        {
            return ((MIC5010SerialController<TSerialPortCommunication, TFrameBuilder>)Realizer).MakeMeasuresResistance();
        }
        #endregion

        /// <summary>
        /// Voltage and trim are forwarded unchanged, and this class puts no limit on the ushort
        /// voltage.
        /// </summary>
        public void SetHV(ushort voltage, bool trim)
        {
            ((MIC5010SerialController<TSerialPortCommunication, TFrameBuilder>)Realizer).SetHV(voltage, trim);
        }

        /// <summary>
        /// Сброс всех реле.
        /// </summary>
        public void ResetRelays()
        {
            ((MIC5010SerialController<TSerialPortCommunication, TFrameBuilder>)Realizer).ResetRelays();
        }

        /// <summary>
        /// Управление ШИМ генератора, добавочное 2Hz поддерживается
        /// <para>
        /// state - состояние 
        /// </para>
        /// </summary>
        public void SetRcontGenerator(byte state)
        {
            ((MIC5010SerialController<TSerialPortCommunication, TFrameBuilder>)Realizer).SetRcontGenerator(state);
        }
        
        /// <summary>
        /// Температура кристалла АЦП
        /// </summary>
        public double GetTemperatureFromSupplyBoard()
        {
            // The controller's value is returned as is, with no unit conversion or range check in
            // this class.
            return ((MIC5010SerialController<TSerialPortCommunication, TFrameBuilder>)Realizer).GetTemperatureFromSupplyBoard();
        }

        /// <summary>
        /// Перезагружаем в ОЗУ существующие параметры, если вдруг в памяти параметры уже отличны от тех, что в памяти устройства.
        /// </summary>
        public void ReloadCoefficientsInRAM()
        {
            ((MIC5010SerialController<TSerialPortCommunication, TFrameBuilder>)Realizer).ReloadCoefficientsInRAM();
        }

        #region Hardware profile procedures
        /// <summary>
        /// Neither mode-entry override sends anything, so a caller that switches mode before
        /// calibrating leaves the device as it was.
        /// </summary>
        public override void EnterCalibration()
        {
        }

        public override void EnterUserMode()
        {
        }

        /// <summary>
        /// Calibration mode counts as present whenever device discovery succeeds, because the
        /// OperationResult of ObtainDeviceDiscoveryParameters is returned directly.
        /// </summary>
        public override bool CheckCalibrationMode()
        {
            return ObtainDeviceDiscoveryParameters().OperationResult;
        }

        public override bool CheckCheckingMode()
        {
            // The checking mode test reuses the calibration check, so both always give the same
            // answer, and each one triggers its own discovery call.
            return CheckCalibrationMode();
        }
        #endregion

        #region Measurment uncertainty
        /// <summary>
        /// This method is virtual so a derived model can supply its own uncertainty. The base
        /// passes the value and function unchanged to UncertaintyMIC5010.
        /// </summary>
        public virtual UncertaintyOfMeasurementResult Uncertainty(double measurementValue, MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintyMIC5010(measurementValue, measurementFunction);
        } 
        #endregion

        #region Реализация интерфейса IServiceCounters
        /// <summary>
        /// Считывание значений диагностических счетчиков
        /// </summary>
        /// <returns>Список счетчиков</returns>
        public virtual List<ServiceCountersContainer> ServiceCountersGet()
        {
            // The list comes straight from the controller. The method is virtual, unlike
            // ResetDiagnosticTimers, so a derived model can change how counters are read while the
            // reset stays shared.
            return ((MIC5010SerialController<TSerialPortCommunication, TFrameBuilder>)Realizer).ServiceCountersGet();
        }
        #endregion

        #region Реализация интерфейса IResetDiagnosticTimers
        /// <summary>
        /// Прибор в режиме диагностики
        /// Обнуление диагностических счетчиков
        /// </summary>
        public void ResetDiagnosticTimers()
        {
             ((MIC5010SerialController<TSerialPortCommunication, TFrameBuilder>)Realizer).ResetDiagnosticTimers();
        }
        #endregion
    }    
}
