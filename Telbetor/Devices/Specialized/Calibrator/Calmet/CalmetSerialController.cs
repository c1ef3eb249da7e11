/*
 * Drives a Calmet calibrator over a serial port: it sets current and voltage outputs, turns them
 * off or puts the unit in standby, and tests, discovers and auto-detects the port. Each output
 * method first picks a range code and output connector and scales the value to the unit that range
 * takes. It then queues a background procedure that resets the unit, waits 1 s, sends the setting,
 * waits 2 s and switches to operate mode. If any step fails, SafeClearErrorReset clears the error
 * and resets the unit, and if that also fails the caller gets DeviceUnsecuredException. The field
 * m_CalibratorConnectors records which connector the last call selected. SecureDevice turns all
 * outputs off first and then puts the unit in standby.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Telbetor.IO.SerialCommunication;
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.Calibrator.Calmet
{
    /// <summary>
    /// Контроллер  калибратора Calmet.
    /// </summary>
    [DeviceControllerOpenAccessTime(SF.DeviceControllerOpenAccessTime.ApplicationStart)]
    [ComponentDataStoragePlace("Calmet")]
    [ComponentDescription("CID_CalmetSerialController")]
    public class CalmetSerialController : SerialPortDeviceController<CalmetSerialCommunication, CalmetFrameBuilder, NetSynchronizationControllerSettings>,
        ICalibratorFunctionality,
        IControllerTestability,
        ISettingsAutodetection,
        IDiscoverableDeviceController, IUncertaintyOfMeasurement, ISecureDevice
    {

        #region ***   DEFINES

        /// <summary>
        /// Milliseconds to wait after Reset before the new setting is sent; every output method
        /// waits this long.
        /// </summary>
        private readonly int SleepTimeAfterReset = 1000;

        /// <summary>
        /// Milliseconds to wait after the setting is sent before SetOperateMode, so each output
        /// call blocks its background procedure for at least 3 s in total.
        /// </summary>
        private readonly int SleepTimeBeforeOperate = 2000;

        #endregion ***


        #region ***   FIELDS

        /// <summary>
        /// Connector chosen by the most recent output or off call: ConnectorVA for low ranges,
        /// Connector1kV for ranges above Scope10V, ConnectorNA after SetAllCalibratorOutputsOff.
        /// Some methods write it before the background procedure runs and others write it from
        /// inside the procedure.
        /// </summary>
        private CalibratorConnectors m_CalibratorConnectors;

        #endregion


        #region *** CONSTRUCTORS

        public CalmetSerialController()
        {
            SchemaImage = Resources.I_CalmetSchemaImage;
        }

        #endregion


        #region *** PROPERTIES

        /// <summary>
        /// Reads the connector recorded by the last set or off call; nothing here queries the
        /// device.
        /// </summary>
        public CalibratorConnectors GetCalibratorConnectors
        {
            get
            {
                return m_CalibratorConnectors;
            }
        }

        #endregion


        #region *** PUBLIC METHODS

        /// <summary>
        /// Настройка выходного переменного тока при 50 Гц для Calmet
        /// </summary>
        /// <param name="current"> значение; scope 0  значение в мА</param>
        /// <param name="scope"> scope 0 - 1А, 1 - 0.1А, 2 - 0.01А </param>
        public void SetACCurrent(double current, CalibratorScope scope)
        {
            // The connector is recorded at once, before the queued procedure runs or can fail.
            m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;

            // The lambda runs as a background procedure titled with the operating message and this
            // controller's name; it returns null because there is no result to report.
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    // Each of the three listed scopes multiplies the value by 1000, so 0.05 with
                    // Scope01A is sent as 50; any other scope sends the value unchanged.
                    switch (scope)
                    {
                        case CalibratorScope.Scope01A:
                            current *= 1000;
                            break;

                        case CalibratorScope.Scope001A:
                            current *= 1000;
                            break;

                        case CalibratorScope.Scope0001A:
                            current *= 1000;
                            break;
                    }

                    //сброс в начальное состояние
                    SerialCommunication.Reset();
                    // Gives the unit time to settle after Reset before it receives the new
                    // setting.
                    System.Threading.Thread.Sleep(SleepTimeAfterReset);

                    //настройка
                    SerialCommunication.SetACCurrent((ushort)scope, current, CalibratorFrequency.HZ50);
                    // Waits after configuring, then switches the output on; the order is reset,
                    // configure, operate.
                    System.Threading.Thread.Sleep(SleepTimeBeforeOperate);

                    //начало работы
                    SerialCommunication.SetOperateMode();
                }
                catch (Exception)
                {
                    // Tries to put the unit back into a known state. If that fails too, its
                    // DeviceUnsecuredException propagates and the throw below is not reached.
                    SafeClearErrorReset();
                    // Rethrows the original failure with its stack once cleanup has succeeded.
                    throw;
                }

                return null;
            }), Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Переключение калибратора в режим выдачи переменного тока (действующее значение в амперах и его частота)
        /// </summary>
        /// <param name="current"></param>
        /// <param name="frequency"></param>
        public void SetACCurrent(double current, CalibratorFrequency frequency)
        {
            m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    // Range starts at Scope1000V and the ladder below narrows it by amps. Example:
                    // 0.005 A is above 0.001 but not above 0.01, so it is sent as 5 with
                    // Scope10mA. Values up to 0.2 A are converted to mA for the three milliamp
                    // ranges.
                    ushort range = (ushort)CalibratorScope.Scope1000V;
                    //выдаваемый ток в Амперах
                    if (current <= 0.001)
                    {
                        current *= 1000;
                        range = (ushort)CalibratorScope.Scope1mA;
                    }
                    else if (current <= 0.01)
                    {
                        current *= 1000;
                        range = (ushort)CalibratorScope.Scope10mA;

                    }
                    else if (current <= 0.2)
                    {
                        current *= 1000;
                        range = (ushort)CalibratorScope.Scope200mA;

                    }
                    else if (current < 0.95)
                    {
                        // From 0.2 A up to but not including 0.95 A the value stays in amps on
                        // Scope1A; exactly 0.95 fails this strict test and falls to Scope20A.
                        current *= 1;
                        range = (ushort)CalibratorScope.Scope1A;

                    }
                    else if (current <= 20.5)
                    {
                        // Values from 0.95 A up to 20.5 A stay in amps and use Scope20A.
                        range = (ushort)CalibratorScope.Scope20A;
                    }

                    //сброс в начальное состояние
                    SerialCommunication.Reset();
                    System.Threading.Thread.Sleep(SleepTimeAfterReset);

                    //настройка
                    SerialCommunication.SetACCurrent(range, current, frequency);
                    // Same settle delay as the scope-based overload before output is enabled.
                    System.Threading.Thread.Sleep(SleepTimeBeforeOperate);

                    //начало работы
                    SerialCommunication.SetOperateMode();
                }
                catch (Exception)
                {
                    // Same cleanup as the other output methods; DeviceUnsecuredException replaces
                    // the original error if cleanup fails.
                    SafeClearErrorReset();
                    throw;
                }

                return null;
            }), Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Переключение калибратора в режим выдачи переменного тока (действующее значение в амперах, частота по умолианию 50Гц)
        /// </summary>
        /// <param name="current"></param>
        public void SetACCurrent(double current)
        {
            // Uses the frequency-based overload with a 50 Hz enum value, so range selection by
            // amps applies.
            SetACCurrent(current, CalibratorFrequency.HZ50);
        }

        /// <summary>
        /// Переключение  калибратора в режим выдачи постоянного тока (среднее значение в амперах)
        /// </summary>
        /// <param name="current"></param>
        public void SetDCCurrent(double current)
        {
            // The connector is set before queuing, as in the AC current methods.
            m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    // Same amp ladder as the AC overload. Example: 0.15 A is above 0.01 but not
                    // above 0.2, so it is sent as 150 with Scope200mA.
                    ushort range = (ushort)CalibratorScope.Scope1000V;
                    //выдаваемый ток в Амперах
                    if (current <= 0.001)
                    {
                        current *= 1000;
                        range = (ushort)CalibratorScope.Scope1mA;
                    }
                    else if (current <= 0.01)
                    {
                        current *= 1000;
                        range = (ushort)CalibratorScope.Scope10mA;

                    }
                    else if (current <= 0.2)
                    {
                        current *= 1000;
                        range = (ushort)CalibratorScope.Scope200mA;

                    }
                    else if (current < 0.95)
                    {
                        current *= 1;
                        range = (ushort)CalibratorScope.Scope1A;

                    }
                    else if (current <= 20.5)
                    {
                        // 0.95 A to 20.5 A is sent unchanged in amps with Scope20A.
                        range = (ushort)CalibratorScope.Scope20A;
                    }

                    //сброс в начальное состояние
                    SerialCommunication.Reset();
                    System.Threading.Thread.Sleep(SleepTimeAfterReset);

                    //настройка
                    SerialCommunication.SetDCCurrent(range, current);
                    System.Threading.Thread.Sleep(SleepTimeBeforeOperate);

                    //начало работы
                    SerialCommunication.SetOperateMode();
                }
                catch (Exception)
                {
                    // The cleanup failure, if any, replaces the original exception; otherwise the
                    // original is rethrown.
                    SafeClearErrorReset();
                    throw;
                }

                return null;
            }), Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Переключение калибратора в режим выдачи переменного напряжения (действующее значение в вольтах, частота по умолианию 50Гц)
        /// </summary>
        /// <param name="voltage"></param>
        public void SetACVoltage(double voltage)
        {
            // The connector is chosen inside the procedure, together with the range, so the field
            // changes only when the procedure runs.
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    //Выдаваемое напряжение в Вольтах
                    ushort range = (ushort)CalibratorScope.Scope1000V;

                    // Ladder by volts. Example: 0.05 V is not above 0.1, so it is sent as 50 with
                    // Scope100mV on ConnectorVA. Values from above 0.1 V to 10 V stay in volts on
                    // the 1 V or 10 V range.
                    if (voltage <= 0.1)
                    {
                        m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;
                        voltage *= 1000;
                        range = (ushort)CalibratorScope.Scope100mV;
                    }

                    else if (voltage <= 1)
                    {
                        m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;
                        range = (ushort)CalibratorScope.Scope1V;
                    }
                    else if (voltage <= 10)
                    {
                        m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;
                        range = (ushort)CalibratorScope.Scope10V;
                    }
                    else if (voltage < 205)
                    {
                        // Above 10 V and below 205 V the unit uses Scope300V on the 1 kV
                        // connector; exactly 205 V goes to Scope1000V instead.
                        m_CalibratorConnectors = CalibratorConnectors.Connector1kV;
                        range = (ushort)CalibratorScope.Scope300V;
                    }
                    else if (voltage <= 1000)
                    { 
                        m_CalibratorConnectors = CalibratorConnectors.Connector1kV;
                        range = (ushort)CalibratorScope.Scope1000V;
                    }

                    //сброс в начальное состояние
                    SerialCommunication.Reset();
                    System.Threading.Thread.Sleep(SleepTimeAfterReset);

                    //настройка
                    SerialCommunication.SetACVoltage(range, voltage, CalibratorFrequency.HZ50);
                    System.Threading.Thread.Sleep(SleepTimeBeforeOperate);

                    //начало работы
                    SerialCommunication.SetOperateMode();
                }
                catch (Exception)
                {
                    SafeClearErrorReset();
                    throw;
                }

                return null;
            }), Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Y641 - Выдача выходного напряжения переменнного тока
        /// </summary>
        /// <param name="voltage"> Действующее значение в вольтах </param>
        /// <param name="scope"> Вид коннектора и соответствующий ему диапазон измеряемых выходных действующих значений напряжения переменного тока</param>
        public void SetACVoltage(double voltage, CalibratorScope scope)
        {
            // Any scope whose enum value is greater than Scope10V's selects the 1 kV connector,
            // and all others select the VA connector; the connector is recorded before the
            // procedure is queued.
            if ((int)CalibratorScope.Scope10V < (int)scope)
            {
                m_CalibratorConnectors = CalibratorConnectors.Connector1kV;
            }
            else
            {
                m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;
            }

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    // Only the scope whose underlying value is 0 has its value multiplied by 1000
                    // (0.05 becomes 50); all other scopes send volts unchanged.
                    if (0 == (int)scope)
                    {
                        voltage *= 1000;
                    }

                    //сброс в начальное состояние
                    SerialCommunication.Reset();
                    System.Threading.Thread.Sleep(SleepTimeAfterReset);

                    //настройка
                    SerialCommunication.SetACVoltage((ushort)scope, voltage, CalibratorFrequency.HZ50);
                    // Settle delay between sending the range and value and enabling the output.
                    System.Threading.Thread.Sleep(SleepTimeBeforeOperate);

                    //начало работы
                    SerialCommunication.SetOperateMode();
                }
                catch (Exception)
                {
                    SafeClearErrorReset();
                    throw;
                }

                return null;
            }), Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Y61 - Выдача напряжения переменного тока, находящегося в пределах соответствующего диапазона 50 или 60 Гц
        /// </summary>
        /// <param name="voltage"> Действующее значение в вольтах </param>
        /// <param name="frequency"> Частота сигнала в Hz в одном из двух срединных диапазонов </param>
        /// <param name="scope"> Вид коннектора и соответствующий ему диапазон измеряемых выходных действующих значений напряжения переменного тока</param>
        public void SetACVoltage(double voltage, CalibratorFrequency frequency, CalibratorScope scope)
        {
            // Same connector rule as the scope-only overload, but the caller's frequency enum is
            // passed through instead of 50 Hz.
            if ((int)CalibratorScope.Scope10V < (int)scope)
            {
                m_CalibratorConnectors = CalibratorConnectors.Connector1kV;
            }
            else
            {
                m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;
            }

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    // Scaling applies only to the scope with underlying value 0, as in the other
                    // scope-based voltage methods.
                    if (0 == (int)scope)
                    {
                        voltage *= 1000;
                    }

                    //сброс в начальное состояние
                    SerialCommunication.Reset();
                    System.Threading.Thread.Sleep(SleepTimeAfterReset);

                    //настройка
                    SerialCommunication.SetACVoltage((ushort)scope, voltage, frequency);
                    System.Threading.Thread.Sleep(SleepTimeBeforeOperate);

                    //начало работы
                    SerialCommunication.SetOperateMode();
                }
                catch (Exception)
                {
                    // Failure handling matches the other output methods.
                    SafeClearErrorReset();
                    throw;
                }

                return null;
            }), Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Y62 - Выдача напряжения переменного тока, частота которого находится в пределах диапазонов 45-65 Гц, 65-440 Гц, 440-999 Гц
        /// </summary>
        /// <param name="voltage">Действующее значение в вольтах</param>
        /// <param name="frequency">Частота в Герцах</param>
        /// <param name="scope">Вид коннектора и соответствующий ему диапазон измеряемых выходных действующих значений напряжения переменного тока </param>
        public void SetACVoltage(double voltage, double frequency, CalibratorScope scope)
        {
            // Same connector rule, with the frequency given as a number in hertz instead of an
            // enum.
            if ((int)CalibratorScope.Scope10V < (int)scope)
            {
                m_CalibratorConnectors = CalibratorConnectors.Connector1kV;
            }
            else
            {
                m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;
            }

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    // The value for the scope with underlying value 0 is multiplied by 1000; the
                    // frequency passes unchanged.
                    if (0 == (int)scope)
                    {
                        voltage *= 1000;
                    }

                    //сброс в начальное состояние
                    SerialCommunication.Reset();
                    System.Threading.Thread.Sleep(SleepTimeAfterReset);

                    //настройка
                    SerialCommunication.SetACVoltage((ushort)scope, voltage, frequency);
                    System.Threading.Thread.Sleep(SleepTimeBeforeOperate);

                    //начало работы
                    SerialCommunication.SetOperateMode();
                }
                catch (Exception)
                {
                    // Cleanup, then either rethrow or DeviceUnsecuredException.
                    SafeClearErrorReset();
                    throw;
                }

                return null;
            }), Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Переключение калибратора в режим выдачи переменного напряжения (действующее значение в вольтах)
        /// </summary>
        /// <param name="voltage"></param>
        /// <param name="frequency"></param>
        public void SetACVoltage(double voltage, CalibratorFrequency frequency)
        {
            // Same volt ladder as the single-argument overload, but the caller's frequency enum is
            // sent instead of 50 Hz.
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    //Выдаваемое напряжение в Вольтах
                    ushort range = (ushort)CalibratorScope.Scope1000V;

                    // Example: 0.8 V is above 0.1 but not above 1, so it is sent unchanged as 0.8
                    // with Scope1V on ConnectorVA.
                    if (voltage <= 0.1)
                    {
                        m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;
                        voltage *= 1000;
                        range = (ushort)CalibratorScope.Scope100mV;
                    }

                    else if (voltage <= 1)
                    {
                        m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;
                        range = (ushort)CalibratorScope.Scope1V;
                    }
                    else if (voltage <= 10)
                    {
                        m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;
                        range = (ushort)CalibratorScope.Scope10V;
                    }
                    else if (voltage < 205)
                    {
                        // 10 V to just under 205 V uses the 300 V range on the 1 kV connector.
                        m_CalibratorConnectors = CalibratorConnectors.Connector1kV;
                        range = (ushort)CalibratorScope.Scope300V;
                    }
                    else if (voltage <= 1000)
                    {
                        m_CalibratorConnectors = CalibratorConnectors.Connector1kV;
                        range = (ushort)CalibratorScope.Scope1000V;
                    }

                    //сброс в начальное состояние
                    SerialCommunication.Reset();
                    System.Threading.Thread.Sleep(SleepTimeAfterReset);

                    //настройка
                    SerialCommunication.SetACVoltage(range, voltage, frequency);
                    System.Threading.Thread.Sleep(SleepTimeBeforeOperate);

                    //начало работы
                    SerialCommunication.SetOperateMode();
                }
                catch (Exception)
                {
                    SafeClearErrorReset();
                    throw;
                }

                return null;
            }), Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Переключение калибратора в режим выдачи переменного напряжения (действующее значение в вольтах)
        /// </summary>
        /// <param name="voltage"></param>
        /// <param name="frequency"></param>
        public void SetACVoltage(double voltage, double frequency)
        {
            // Same ladder again, with a numeric frequency in hertz passed to the device.
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    //Выдаваемое напряжение в Вольтах
                    ushort range = (ushort)CalibratorScope.Scope1000V;

                    // Example: 5 V is above 1 but not above 10, so it is sent unchanged with
                    // Scope10V on ConnectorVA.
                    if (voltage <= 0.1)
                    {
                        m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;
                        voltage *= 1000;
                        range = (ushort)CalibratorScope.Scope100mV;
                    }

                    else if (voltage <= 1)
                    {
                        m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;
                        range = (ushort)CalibratorScope.Scope1V;
                    }
                    else if (voltage <= 10)
                    {
                        m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;
                        range = (ushort)CalibratorScope.Scope10V;
                    }
                    else if (voltage < 205)
                    {
                        m_CalibratorConnectors = CalibratorConnectors.Connector1kV;
                        range = (ushort)CalibratorScope.Scope300V;
                    }
                    else if (voltage <= 1000)
                    {
                        // 205 V to 1000 V uses the 1000 V range on the 1 kV connector.
                        m_CalibratorConnectors = CalibratorConnectors.Connector1kV;
                        range = (ushort)CalibratorScope.Scope1000V;
                    }

                    //сброс в начальное состояние
                    SerialCommunication.Reset();
                    System.Threading.Thread.Sleep(SleepTimeAfterReset);

                    //настройка
                    SerialCommunication.SetACVoltage(range, voltage, frequency);
                    System.Threading.Thread.Sleep(SleepTimeBeforeOperate);

                    //начало работы
                    SerialCommunication.SetOperateMode();
                }
                catch (Exception)
                {
                    SafeClearErrorReset();
                    throw;
                }

                return null;
            }), Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Переключение калибратора в режим выдачи постоянного напряжения (среднее значение в вольтах)
        /// </summary>
        /// <param name="voltage"></param>
        public void SetDCVoltage(double voltage)
        {
            // DC version of the volt ladder; the connector is chosen inside the procedure.
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    //Выдаваемое напряжение в Вольтах
                    ushort range = (ushort)CalibratorScope.Scope1000V;

                    // Example: 230 V is not below 205 but not above 1000, so it is sent unchanged
                    // with Scope1000V on Connector1kV. 0.02 V would be sent as 20 with Scope100mV.
                    if (voltage <= 0.1)
                    {
                        m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;
                        voltage *= 1000;
                        range = (ushort)CalibratorScope.Scope100mV;
                    }

                    else if (voltage <= 1)
                    {
                        m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;
                        range = (ushort)CalibratorScope.Scope1V;
                    }
                    else if (voltage <= 10)
                    {
                        m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;
                        range = (ushort)CalibratorScope.Scope10V;
                    }
                    else if (voltage < 205)
                    {
                        m_CalibratorConnectors = CalibratorConnectors.Connector1kV;
                        range = (ushort)CalibratorScope.Scope300V;
                    }
                    else if (voltage <= 1000)
                    {
                        m_CalibratorConnectors = CalibratorConnectors.Connector1kV;
                        range = (ushort)CalibratorScope.Scope1000V;
                    }

                    //сброс в начальное состояние
                    SerialCommunication.Reset();
                    System.Threading.Thread.Sleep(SleepTimeAfterReset);

                    //настройка
                    SerialCommunication.SetDCVoltage(range, voltage);
                    System.Threading.Thread.Sleep(SleepTimeBeforeOperate);

                    //начало работы
                    SerialCommunication.SetOperateMode();
                }
                catch (Exception)
                {
                    SafeClearErrorReset();
                    throw;
                }

                return null;
            }), Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Y42 - Выдача выходного напряжения постоянного тока
        /// </summary>
        /// <param name="voltage"> Действующее значение в вольтах </param>
        /// <param name="scope"> Вид коннектора и соответствующий ему диапазон выходных действующих значений напряжений постоянного тока </param>
        public void SetDCVoltage(double voltage, CalibratorScope scope)
        {
            // The connector follows the same enum comparison as the scope-based AC voltage
            // methods.
            if ((int)CalibratorScope.Scope10V < (int)scope)
            {
                m_CalibratorConnectors = CalibratorConnectors.Connector1kV;
            }
            else
            {
                m_CalibratorConnectors = CalibratorConnectors.ConnectorVA;
            }

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    // As in the AC variants, only the scope with underlying value 0 is scaled by
                    // 1000 before sending.
                    if (0 == (int)scope)
                    {
                        voltage *= 1000;
                    }

                    //сброс в начальное состояние
                    SerialCommunication.Reset();
                    System.Threading.Thread.Sleep(SleepTimeAfterReset);

                    //настройка
                    SerialCommunication.SetDCVoltage((ushort)scope, voltage);
                    System.Threading.Thread.Sleep(SleepTimeBeforeOperate);

                    //начало работы
                    SerialCommunication.SetOperateMode();
                }
                catch (Exception)
                {
                    SafeClearErrorReset();
                    throw;
                }

                return null;
            }), Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Выключает оба коннектора
        /// </summary>
        public void SetAllCalibratorOutputsOff()
        {
            // Marks no connector as active immediately, before the reset is queued.
            m_CalibratorConnectors = CalibratorConnectors.ConnectorNA;

            // Only Reset is sent; there is no settle delay or operate step here.
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                try
                {
                    //сброс в начальное состояние
                    SerialCommunication.Reset();
                }
                catch (Exception)
                {
                    // Any Reset failure is reported as DeviceUnsecuredException; the original
                    // exception is discarded.
                    throw new DeviceUnsecuredException((Device)Device);
                }

                return null;
            }), Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Перевод калибратора в состояние готовности
        /// </summary>
        /// <param name="state"></param>
        public void SetCalibratorStandby(bool state)
        {
            // true puts the unit in standby and wraps any failure in DeviceUnsecuredException;
            // false switches to operate mode and lets failures propagate unchanged.
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                if (state)
                {
                    try
                    {
                        //перевод в состояние Standby 
                        SerialCommunication.SetStandbyMode();
                    }
                    catch (Exception)
                    {
                        // A failed switch to standby means the output may still be live, so it is
                        // reported as an unsecured device.
                        throw new DeviceUnsecuredException((Device)Device);
                    }
                }
                else
                {
                    // Operate mode is not wrapped, so its exceptions reach the background
                    // controller as they are.
                    SerialCommunication.SetOperateMode();
                }
                    
                return null;
            }), Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// This calibrator has no harmonics output, so the request is refused.
        /// </summary>
        public void SetHarmonic(int number, double voltage1, double voltage2, double frequency, double phase, Fluke5502A.Fluke5502AHarmonicWaveTypeEnum waveType1, Fluke5502A.Fluke5502AHarmonicWaveTypeEnum waveType2, Fluke5502A.Fluke5502AHarmonicOutputTerminal output)
        {
            // Each call throws, with the device name and an out-of-range message formatted in
            // invariant culture; no command is sent.
            throw new NotImplementedException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0}]{1}", Device.Name, Resources.E_DeviceOutOfRange));
        }

        #endregion


        #region *** INTERFACE METHODS
        /// <summary>
        /// The calibrator reports no name of its own, only a serial number, so the name is the one
        /// discovery reports.
        /// </summary>
        public string ObtainDeviceName()
        {
            // Returns a fixed resource string without any port traffic.
            return Resources.C_Calmet;
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            // OperationResult is set to true before the serial number is read, and the catch turns
            // it back to false. The device name stays filled in either way.
            DeviceDiscoveryResult operationResult = new DeviceDiscoveryResult();

            try
            {
                operationResult.OperationResult = true;
                operationResult.DeviceName = Resources.C_Calmet;
                // The only exchange with the device; a failure here puts its message into
                // ErrorMessage.
                operationResult.SerialNumber = SerialCommunication.GetSerialNumber();
            }
            catch (Exception ex)
            {
                operationResult.OperationResult = false;
                operationResult.ErrorMessage = ex.Message;
            }

            return operationResult;
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            DeviceDiscoveryResult operationResult = new DeviceDiscoveryResult();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // The lambda replaces the captured local; the value returned below is whatever
                // that local holds when Run returns.
                operationResult = ObtainDeviceDiscoveryParameters();
                return null;
            }), Properties.Resources.M_GettingDeviceAdditionalInformations);

            // If Run has not yet run the procedure, this is still the empty result created above.
            return operationResult;
        }

        public ControllerTestResult TestOpenedController()
        {
            ControllerTestResult testResult = new ControllerTestResult();

            try
            {
                // A null serial number makes the Length check throw, and the catch reports that as
                // a failed test.
                string serialNumber = SerialCommunication.GetSerialNumber();

                // Only a non-empty serial number clears errors, resets the unit and marks success.
                // Otherwise TestResult keeps its initial value from ControllerTestResult.
                if (serialNumber.Length > 0)
                {
                    SerialCommunication.ClearError();

                    SerialCommunication.Reset();

                    testResult.TestResult = true;
                }
            }

            catch (Exception ex)
            {
                // A failure is recorded as a message with TestResult false.
                testResult.TestMessage = ex.Message;
                testResult.TestResult = false;
            }

            // Records the port against this device's name with the test outcome;
            // AutoDetectSettings later reads these records to order its scan.
            SerialPort.SetBusyPortName(((Device)Device).Name, SerialPort.PortName, testResult.TestResult);

            return testResult;
        }

        public ControllerTestResult TestClosedController()
        {
            ControllerTestResult testResult = new ControllerTestResult();

            try
            {
                // The port name is taken from settings, so AutoDetectSettings can test a port by
                // writing it into ControllerSettings first.
                SerialPort.PortName = ControllerSettings.PortName;
                // Opens and configures the port; if this returns false, no command is sent and the
                // result stays false.
                testResult.TestResult = InitializeSerialPort();

                if (testResult.TestResult)
                {
                    string serialNumber = SerialCommunication.GetSerialNumber();

                    if (serialNumber.Length > 0)
                    {
                        SerialCommunication.ClearError();

                        SerialCommunication.Reset();

                        // Success gets a "connection set with" message naming the calibrator;
                        // TestResult stays true from InitializeSerialPort.
                        testResult.TestMessage = string.Format("{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, Specialized.Properties.Resources.C_Calmet);
                    }
                    else
                    {
                        // An empty serial number counts as failure even though the port opened.
                        testResult.TestResult = false;
                    }
                }
            }

            catch (Exception ex)
            {
                testResult.TestMessage = ex.Message;
                testResult.TestResult = false;
            }

            // The port is closed whatever the outcome, so a closed-controller test never leaves it
            // open.
            if (SerialPort.IsOpen)
            {
                SerialPort.Close();
            }

            // The busy-port record is updated with the outcome, including on failure.
            SerialPort.SetBusyPortName(((Device)Device).Name, SerialPort.PortName, testResult.TestResult);

            return testResult;
        }

        /// <summary>
        /// Метод, возвращающий флаг успешности определения настроек контроллера и саму структуру настроек.
        /// </summary>
        /// <returns></returns>
        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            // If closing an open port fails, result is false and the scan below is skipped, so
            // false is returned at once.
            bool result = true;

            if (SerialPort.IsOpen)
            {
                result = SerialPort.Close();
            }

            int currentPortCounter = 1;

            // Used only for progress; because the loop enumerates port names again, this count and
            // the loop can disagree if ports change in between.
            int portsCount = global::SerialPortHelpers.GetPortNames().Count();

            if (result)
            {
                string currentPortName = ControllerSettings.PortName;

                result = false;

                // The port already recorded for this device's name is kept out of the busy list,
                // so it is not pushed to the end.
                string occupiedPortName = SerialPort.GetBusyPortsName(((Device)Device).Name);

                List<string> busyPortNames = SerialPort.GetBusyPortsNames().Where(port => port != currentPortName && port != occupiedPortName).ToList();

                // Scan order: the configured port first (key 0), then free ports (1), then ports
                // recorded as busy for other devices (2). OrderBy is stable, so ties keep the
                // enumeration order.
                foreach (var port in global::SerialPortHelpers.GetPortNames().OrderBy(x => x == currentPortName ? 0 : busyPortNames.Contains(x) ? 2 : 1))
                {
                    if (!worker.CancellationPending)
                    {
                        // Integer percent: with 3 ports the reports are 33, 66 and 100. An empty
                        // port list never enters the loop, so there is no division by zero.
                        worker.ReportProgress(currentPortCounter * 100 / portsCount, $"{port}, [{currentPortCounter}/{portsCount}]");
                        currentPortCounter++;

                        try
                        {
                            // TestClosedController reads the port name from settings, so it must
                            // be written before each test.
                            ControllerSettings.PortName = port;

                            // Each test opens and then closes the port; the first port that
                            // answers with a serial number ends the scan.
                            result = TestClosedController().TestResult;

                            if (result)
                            {
                                break;
                            }
                        }
                        catch (Exception)
                        {
                            // An exception while testing one port only marks it failed; the scan
                            // goes on to the next port.
                            result = false;
                        }
                    }
                    else
                    {
                        // Cancellation ends the scan with failure, and the original port name is
                        // restored below.
                        result = false;
                        break;
                    }
                }

                if (result)
                {
                    // SerialPort.PortName was set from settings by the last successful test, so
                    // this keeps the detected port.
                    ControllerSettings.PortName = SerialPort.PortName;
                }
                else
                {
                    // On failure or cancel the settings go back to the port configured before the
                    // scan.
                    ControllerSettings.PortName = currentPortName;
                }
            }

            return result;
        }

        /// <summary>
        /// Прототип метода установки начальных параметров последовательного порта.
        /// </summary>
        /// <returns></returns>
        public override bool ConfigureSerialPortInitialParameters()
        {
            // If the current port properties cannot be read, it returns false rather than
            // throwing.
            if (false == SerialPort.ImportPortProperties())
            {
                return false;
            }

            DeviceControlBlock deviceControlBlock = SerialPort.DeviceControlBlock;
            CommunicationTimeouts communicationTimeouts = SerialPort.Timeouts;

            // 4800 baud, 8 data bits, no parity, one stop bit, with RTS and DTR held off.
            deviceControlBlock.BaudRate = Advanced.Baudrate.Bauds4800;
            deviceControlBlock.Parity = Advanced.Parity.None;
            deviceControlBlock.StopBits = Advanced.StopBits.One;
            deviceControlBlock.ByteSize = 8;
            deviceControlBlock.EofCharacter = 200;
            deviceControlBlock.RtsControl = Advanced.RtsControl.Disable;
            deviceControlBlock.DtrControl = Advanced.DtrControl.Disable;


            SerialPort.SetDeviceControlBlock(deviceControlBlock);

            // In COMMTIMEOUTS terms, a read may wait 30 ms between bytes and up to 1000 + 30 per
            // byte in total, so 10 bytes allow 1300 ms; writes use the same formula.
            communicationTimeouts.ReadIntervalTimeout = 30;
            communicationTimeouts.ReadTotalTimeoutConstant = 1000;
            communicationTimeouts.ReadTotalTimeoutMultiplier = 30;
            communicationTimeouts.WriteTotalTimeoutConstant = 1000;
            communicationTimeouts.WriteTotalTimeoutMultiplier = 30;

            SerialPort.SetTimeouts(communicationTimeouts, SerialPort.Delays);
            // Clears pending data and aborts outstanding operations before the settings are
            // applied.
            SerialPort.Purge(true, true, true, true);

            // Unlike the import step, a failure to apply the settings throws
            // InvalidPortSettingsException.
            if (false == SerialPort.SetPortProperties())
            {
                throw new InvalidPortSettingsException();
            }

            return true;
        }

        /// <summary>
        /// Метод, вычисляющий неопределенность измерения для всех величин, которая способна выдать модель.
        /// </summary>
        /// <param name="measurmentValue">Величина.</param>
        /// <param name="measurementFunction">Функция (например, ~V или =A\dc)</param>
        public Measurements.UncertaintyOfMeasurementResult Uncertainty(double measurmentValue,  Measurments.Enums.MeasurementFunction measurementFunction)
        {
            // Delegates the whole computation to UncertaintyOfMeasurement with the value and
            // function unchanged.
            return UncertaintyOfMeasurement.UncertaintyOfCalmetC101(measurmentValue, measurementFunction);
        }
        #endregion

        public ControllerTestResult TestClosedControllerInBackground()
        {
            ControllerTestResult testResult = new ControllerTestResult();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
                {
                    // Same pattern as discovery: the returned object is the local as it stands
                    // when Run returns.
                    testResult = TestClosedController();
                    return null;
                }),
                Properties.Resources.M_TestingDeviceControllerSettings);

            return testResult;
        }

        public ControllerTestResult TestOpenedControllerInBackground()
        {
            ControllerTestResult testResult = new ControllerTestResult();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
                {
                    // Runs the open-port test inside a background procedure and hands back the
                    // captured result.
                    testResult = TestOpenedController();
                    return null;
                }),
                Properties.Resources.M_TestingDeviceControllerSettings);

            return testResult;
        }

        /// <summary>
        /// Метод проверки выбора внутренней синхронизации.
        /// </summary>
        /// <returns></returns>
        private bool CheckInternalSynchronization()
        {
            // True only when the selected synchronization string compares equal to the
            // internal-synchronization resource string.
            if (ControllerSettings.NetSynchronization.CompareTo(Resources.C_NetInternalSynchro) == 0)
                return true;
            else
                return false;
        }

        // Метод очистки ошибок и Reset
        private void SafeClearErrorReset()
        {
            // Both steps are tried independently, so a failed ClearError still attempts Reset. One
            // exception is thrown at the end if either failed.
            const bool hasError = true;
            bool resultError = false;
            try
            {
                SerialCommunication.ClearError();
            }
            catch (Exception)
            {
                resultError|=hasError;
            }
            try
            {
                SerialCommunication.Reset();
            }
            catch (Exception)
            {
                resultError |= hasError;
            }
            if(resultError)
            {
                // Any failure in either step means the output state is unknown, so it is reported
                // as an unsecured device.
                throw new DeviceUnsecuredException((Device)Device);
            }           

        }
       
        public void SecureDevice()
        {
            // Both calls queue background procedures: outputs are reset before standby is
            // requested. A failure in either surfaces as DeviceUnsecuredException.
            SetAllCalibratorOutputsOff();
            SetCalibratorStandby(true);
        }
        

    }
}
