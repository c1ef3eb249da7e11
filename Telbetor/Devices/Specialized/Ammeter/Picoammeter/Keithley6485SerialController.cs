namespace Telbetor.Devices.Specialized.Ammeter.Picoammeter
{
    #region Using


    using Telbetor.Devices;
    using Telbetor.Devices.Communication;
    using Telbetor.Devices.Measurements;
    using Telbetor.Devices.Specialized.Ammeter.Picoammeter.Keithley6485;
    using Telbetor.Devices.Specialized.Ammeter.Picoammeter.Keithley6485.Enum;
    using Telbetor.Utilities;
    using Properties;
    using System;
    using System.Linq;
    using Telbetor.SF;



    #endregion Using




    /// <summary>
    /// Контроллер амперметра Keithley6485.
    /// </summary>
    [Telbetor.ComponentModel.ComponentDataStoragePlaceAttribute("Keithley6485")]
    [Telbetor.ComponentModel.ComponentDescription("CID_Keithley6485SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Test)]
    public partial class Keithley6485SerialController :
        VisaController<Keithley6485SerialCommunication, Keithley6485FrameBuilder>,
        ISettingsAutodetection,
        IControllerTestability,
        IDiscoverableDeviceController,
        IAmmeterFunctionality,
        ISecureDevice
    {
        #region Constructors

        /// <summary>
        /// Конструктор контроллера
        /// </summary>
        public Keithley6485SerialController()
        {
            // There is no schema image for this controller.
            SchemaImage = null;
        }

        #endregion Constructors


        #region Public Methods

        /// <summary>
        /// Получение битового профиля идентификации прибора.
        /// </summary>
        /// <returns>Битовый профиль идентификации прибора.</returns>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            DeviceDiscoveryResult DDR = new DeviceDiscoveryResult();

            try
            {
                // The identity reply is split on commas. The first two fields form the name, and
                // the third and fourth are the serial number and the software version; a shorter
                // reply throws and is reported through the catch block.
                string[] READ_ALL = System.Text.RegularExpressions.Regex.Split(VisaCommunication.ObtainName(), ",");
                DDR.DeviceName = READ_ALL[0] + " " + READ_ALL[1];
                DDR.SerialNumber = READ_ALL[2];
                DDR.SoftwareVersion = READ_ALL[3];

                DDR.ErrorMessage = "[" + Device.Name + "]" + Resources.M_OperationComplete;
                DDR.OperationResult = true;
            }
            catch (Exception ex)
            {
                DDR.OperationResult = false;
                // Failures are returned in the result rather than thrown, so the discovery callers
                // never see an exception.
                DDR.ErrorMessage = "[" + Device.Name + "]" + ex.Message + Environment.NewLine + "(" + System.Reflection.MethodBase.GetCurrentMethod()?.ToString() + ") - (" + ex.TargetSite.Name + ")";
            }
            return DDR;
        }

        /// <summary>
        /// Получение битового профиля идентификации прибора в фоне.
        /// </summary>
        /// <returns>Битовый профиль идентификации прибора.</returns>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();
            // The result is assigned inside the lambda, so this relies on Run returning only after
            // the procedure has finished.
            BackgroundProcedureController.Run(() =>
            {
                result = ObtainDeviceDiscoveryParameters();
                return null;
            },
            Telbetor.Devices.Specialized.Properties.Resources.M_GettingDeviceAdditionalInformations);
            return result;
        }

        /// <summary>
        /// Извлекает параметр имя устройства.
        /// </summary>
        /// <returns>Имя устройства.</returns>
        public string ObtainDeviceName()
        {
            return VisaCommunication.ObtainName();
        }

        /// <summary>
        /// Проверяет обеспечение связи с устройством в закрытом состоянии.
        /// </summary>
        /// <returns>ControllerTestResult.</returns>
        public ControllerTestResult TestClosedController()
        {
            ControllerTestResult result = new ControllerTestResult();
            try
            {
                // The connection is opened only for this test and closed again, also when the
                // query throws. Identification requires the full "MODEL 6485" text.
                InitializeVisaConnection();
                string name = VisaCommunication.ObtainName();
                if (name.Contains("MODEL 6485"))
                {
                    result.TestResult = true;
                    result.TestMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, name);
                }
                else
                {
                    result.TestResult = false;
                    result.TestMessage = "[" + Device.Name + "]" + Telbetor.Devices.Properties.Resources.M_ConnectionSetWith + name;
                }
                CloseVisaConnection();
            }
            catch (Exception ex)
            {
                CloseVisaConnection();
                result.TestResult = false;
                result.TestMessage = "[" + Device.Name + "]" + ex.Message + Environment.NewLine + "(" + System.Reflection.MethodBase.GetCurrentMethod()?.ToString() + ") - (" + ex.TargetSite.Name + ")";
            }
            return result;
        }

        /// <summary>
        /// Проверяет обеспечение связи с устройством в открытом состоянии.
        /// </summary>
        /// <returns>ControllerTestResult.</returns>
        public ControllerTestResult TestOpenedController()
        {
            ControllerTestResult result = new ControllerTestResult();
            try
            {
                string name = VisaCommunication.ObtainName();
                // With the session already open, a looser match on "6485" is enough.
                if (name.Contains("6485"))
                {
                    result.TestResult = true;
                    result.TestMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, name);
                }
                else
                {
                    result.TestResult = false;
                    result.TestMessage = "[" + Device.Name + "]" + Telbetor.Devices.Properties.Resources.M_ConnectionSetWith + name;
                }
            }
            catch (Exception ex)
            {
                result.TestResult = false;
                result.TestMessage = "[" + Device.Name + "]" + ex.Message + Environment.NewLine + "(" + System.Reflection.MethodBase.GetCurrentMethod()?.ToString() + ") - (" + ex.TargetSite.Name + ")";
            }
            return result;
        }

        /// <summary>
        /// Проверяет обеспечение связи с устройством в закрытом состоянии в фоне.
        /// </summary>
        /// <returns>ControllerTestResult.</returns>
        public ControllerTestResult TestClosedControllerInBackground()
        {
            ControllerTestResult result = new ControllerTestResult();
            BackgroundProcedureController.Run(() =>
            {
                result = TestClosedController();
                return null;
            },
            Telbetor.Devices.Specialized.Properties.Resources.M_TestingDeviceControllerSettings);
            return result;
        }

        /// <summary>
        /// Проверяет обеспечение связи с устройством в открытом состоянии.
        /// </summary>
        /// <returns>ControllerTestResult.</returns>
        public ControllerTestResult TestOpenedControllerInBackground()
        {
            ControllerTestResult result = new ControllerTestResult();
            BackgroundProcedureController.Run(() =>
            {
                result = TestOpenedController();
                return null;
            },
            Telbetor.Devices.Specialized.Properties.Resources.M_TestingDeviceControllerSettings);
            return result;
        }


        /// <summary>
        /// Производит автоопределение параметров контроллера
        /// </summary>
        /// <param name="worker">BackgroundWorker</param>
        public bool AutoDetectSettings(System.ComponentModel.BackgroundWorker worker)
        {
            bool answer = true;

            if (answer == true)
            {
                // Lists the GPIB instrument resources found by the local VISA resource manager.
                string[] Devs = NationalInstruments.VisaNS.ResourceManager.GetLocalManager().FindResources("(GPIB)?*INSTR");

                int i = 1;
                int total = Devs.Count();
                answer = false;
                foreach (string device in Devs)
                {
                    if (worker.CancellationPending == false)
                    {
                        // Progress is reported as a percentage; for example, the 3rd of 4
                        // resources gives 3*100/4 = 75.
                        worker.ReportProgress((i * 100 / total), device + ", [" + i.ToString() + '/' + total.ToString() + ']');
                        i++;
                        try
                        {
                            // Each candidate is written into the settings before testing, because
                            // TestClosedController connects through VisaIdentityPath.
                            ControllerSettings.VisaIdentityPath = device;
                            answer = TestClosedController().TestResult;
                            if (answer == true)
                                break;
                        }
                        catch (Exception ex)
                        {
                            // A failing resource does not stop the scan; the loop moves on to the
                            // next one.
                            answer = false;
                        }
                    }
                    else
                    {
                        answer = false;
                        break;
                    }
                }
                if (answer == false)
                {
                    // When no resource matches, or the scan is cancelled, the path is cleared so a
                    // stale candidate is not left behind.
                    ControllerSettings.VisaIdentityPath = string.Empty;
                }
            }
            return answer;
        }

        /// <summary>
        /// Возвращает ток постоянного тока в данной точке отображения
        /// </summary>
        /// <returns>Ток постоянного тока в данной точке отображения</returns>
        public double GetCurrentDC()
        {
            // Auto range is turned on and zero check turned off before each reading. Without this,
            // a reading taken after zero correction or buffering, which leave zero check on, would
            // not measure the input.
            VisaCommunication.SetAutoRange(true);//Присоединение автоматического выбора диапазона
            VisaCommunication.SetZeroCheck(false);//Отключение обнуления
            double answer;
            VisaCommunication.GetOneReading(out answer);//Получение единственного измерения
            return answer;
        }

        /// <summary>
        /// Выполняет коррекцию нуля на заданном диапазоне измерения.
        /// </summary>
        public void SetZerroCorrection(AmmeterCurrentRangeDecoder range)
        {
            // The order matters: zero check is turned on and the range is set before the
            // correction value is acquired, and correction is switched on only after acquisition.
            BackgroundProcedureController.Run(() =>
            {
                // The reset discards any filter and buffer setup from an earlier call to
                // GetTableCurrentDC.
                VisaCommunication.Reset();//Сброс значений всего канала на умолчания
                VisaCommunication.ClearAllErrors();//Очистка очереди ошибок канала
                VisaCommunication.SetDisplayResolution(7);//Установка разрядности разешения отображения
                VisaCommunication.SetZeroCheck(true);//Включение проверки нуля
                VisaCommunication.SetRange(range.Index);//Установка диапазона измерения
                VisaCommunication.StartTriggerReadings();//Запуск буфера
                VisaCommunication.SetAcquireZeroCorrect();//Автоматическое снятие значения обнуления 
                VisaCommunication.SetZeroCorrect(true);//Включение обнуления
                return null;
            },
           Telbetor.Devices.Specialized.Properties.Resources.M_Operating + " : " +
                        Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Возвращает таблицу с результатами измерений тока постоянного тока
        /// </summary>
        /// <param name="range">Диапазон измеряемого тока</param>
        /// <param name="medianFilter">Медианный фильтр</param>
        /// <param name="digitalFilter">Цифровой фильтр</param>
        /// <param name="rate">Cкорость измерения</param>
        /// <param name="averCount">Количество выборок для фильтра</param>
        /// <param name="bufferSize">Количество измерений в буфере</param>
        /// <returns>Таблица с результатами измерений тока постоянного тока</returns>
        public MeasurmentDataResult GetTableCurrentDC(AmmeterCurrentRangeDecoder range, 
            AmmeterMedianFilterDecoder medianFilter, 
            AmmeterControlDigitalFilterDecoder digitalFilter,
            byte rate, byte averCount, ushort bufferSize)
        {
            var result = new MeasurmentDataResult();
            var measurmentValue = new System.Collections.Generic.List<double>();
            var timeStamp = new System.Collections.Generic.List<double>();
            BackgroundProcedureController.Run(() =>
            {
                VisaCommunication.ClearAllErrors();//Очистка очереди ошибок канала
                VisaCommunication.SetDisplayResolution(7);//Установка разрядности разешения измерений
                VisaCommunication.SetRange(range.Index);//Установка диапазона измерения

                // Rate is clamped to 1..50; for example, 0 becomes 1 and 60 becomes 50.
                rate = rate > 50 ? (byte)50 : rate;//не больше 50
                rate = rate < 1 ? (byte)1 : rate;//не меньше 1

                VisaCommunication.SetRate(rate);//Скорость измерения
                // Filter count is clamped to 2..100, so 1 becomes 2.
                averCount = averCount > 100 ? (byte)100 : averCount;//не больше 100
                averCount = averCount < 2 ? (byte)2 : averCount;//не меньше 2
                VisaCommunication.SetCountForDigitalFilter(averCount);//Установка количества выборок для фильтра
                VisaCommunication.SetControlDigitalFilter(digitalFilter.Index);//Контроль фильтра
                VisaCommunication.SetDigitalFilter(true);//Активация фильтра
                VisaCommunication.ClearReadingsFromBuffer();//Очистка буфера измерений
                // Buffer size is clamped to 1..2500, and the same number is used as the trigger
                // count so that exactly one buffer is filled.
                bufferSize = bufferSize > 2500 ? (ushort)2500 : bufferSize;//Не больше 2500
                bufferSize = bufferSize < 1 ? (ushort)1 : bufferSize;//не меньше 1
                VisaCommunication.SetBufferSize(bufferSize);//Количество измерений в буфере
                VisaCommunication.SetTriggerToTakeReadings(bufferSize);//Установка #задержки(кол-во событий)
                VisaCommunication.SetSensBuffer();//Выбор доступных детекторов
                VisaCommunication.SetStorageControlToStartOnNextReading();//Установка управления буфера в режим запищи каждого измерения
                VisaCommunication.SetAbsTimestamp();//Установка абсолютной временной отметки
                VisaCommunication.SetListOfElements();//Установка списка элементов для запоминания
                VisaCommunication.SetEnableFullMeasurmentEvent();//Перезаписываемое событие
                VisaCommunication.SetEnableSrqOnFullMeasurmentEvent();//Формирование запроса обслуживания при заполнении буффера измерений
                VisaCommunication.OperationCompleteQuery();//Подтверждение операции выполнения
                // Zero check is turned off only after the whole setup, right before the trigger
                // starts, so the input is measured only during acquisition.
                VisaCommunication.SetZeroCheck(false);//Отключение обнуления
                VisaCommunication.StartTriggerReadings();//Запуск буфера
                VisaCommunication.GetAllStoredReadings(out measurmentValue, out timeStamp);//Получить все сохраненные показания
                // Zero check is turned back on after reading, which leaves the input in the same
                // state that SecureDevice and the other paths expect.
                VisaCommunication.SetZeroCheck(true);//Включение проверки нуля
                System.Threading.Thread.Sleep(3000);
                //Запись в представленный лист
                for (int i = 0; i < measurmentValue.Count; i++)
                {
                    var measurmentPair = new MeasurmentPair();
                    measurmentPair.MeasurementValue1 = measurmentValue[i];
                    measurmentPair.MeasurementValue2 = timeStamp[i];
                    result.MeasurmentDataValue.Add(measurmentPair);
                }
                return null;
            },
           Telbetor.Devices.Specialized.Properties.Resources.M_Operating + " : " +
                        Device.GetControllerName(GetType()));
            return result;
        }

        /// <summary>
        /// Безопасно подключает устройчтво к клемме расчетного сопротивления(шунта)
        /// </summary>
        public void SecureDevice()
        {
            // A reset returns the instrument to its defaults, which is the state used here to
            // leave it safely connected to the shunt terminal.
            VisaCommunication.Reset();//Сброс значений всего канала на умолчания
        }

        #endregion Public Methods
    }
}
