using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix.Enum;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using System.Collections.Generic;
using Telbetor.Devices.Products.Major.Properties;
using ControlledDevice = Telbetor.Devices.ControlledDevice;
using DeviceController = Telbetor.Devices.DeviceController;
using DeviceDiscoveryResult = Telbetor.Devices.DeviceDiscoveryResult;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MPI.MPI51X
{
    /// <summary>
    /// Паттерн MPI-516/415
    /// </summary>
    [ComponentDataStoragePlace("MPI51X")]
    public class MPI51XPattern<TSerialController> : Product<TSerialController>
        where TSerialController : MPI51XPatternSerialController, IControllerTestability, IDiscoverableDeviceController, IAccess, IUpdateProcess, IStatus, IResetSetupSettings, IFakeStatus, new()
    {
        /// <summary>
        /// Имя устройства
        /// </summary>
        public override string Name => Resources.MPI51X;

        /// <summary>
        /// Изображение распиновки разъемов
        /// </summary>
        public override System.Drawing.Image SchemaImage => ((Device)Realizer.MB).SchemaImage;

        /// <summary>
        /// Идентификатор устройства
        /// </summary>
        public override int DeviceSystemId => Realizer.MB.DeviceSystemId;

        /// <summary>
        /// Процент обновления прошивки
        /// </summary>
        public decimal UpdateProgress => Realizer.UpdateProgress;

        /// <summary>
        /// Получает строковое представление результата определения параметров устройства.
        /// </summary>
        /// <returns>Строковое представление параметров устройства, которые требуются для определения устройства.</returns>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters() => Realizer.ObtainDeviceDiscoveryParameters();

        /// <summary>
        /// Получает строковое представление результата определения параметров устройства в фоне.
        /// </summary>
        /// <returns>Строковое представление параметров устройства, которые требуются для определения устройства.</returns>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground() => Realizer.ObtainDeviceDiscoveryParametersInBackground();

        /// <summary>
        /// Проверка и формирование имени устройства
        /// </summary>
        public string ObtainDeviceName() => Realizer.ObtainDeviceName();
        
        /// <summary>
        /// Проверяет, закрыт ли контроллер устройства, и пытается диагностировать соответствующие проблемы.
        /// </summary>
        /// <returns>Результат диагностики закрытого контроллера устройства.</returns>
        public ControllerTestResult TestClosedController() => Realizer.TestClosedController();

        /// <summary>
        /// Проверяет, открыт ли контроллер устройства, и пытается диагностировать соответствующие проблемы.
        /// </summary>
        /// <returns>Результат диагностики открытого контроллера устройства.</returns>
        public ControllerTestResult TestOpenedController() => Realizer.TestOpenedController();

        /// <summary>
        /// Проверяет, закрыт ли контроллер устройства, и пытается диагностировать соответствующие проблемы в фоне.
        /// </summary>
        /// <returns>Результат диагностики закрытого контроллера устройства.</returns>
        public ControllerTestResult TestClosedControllerInBackground() => Realizer.TestClosedControllerInBackground();

        /// <summary>
        /// Проверяет, открыт ли контроллер устройства, и пытается диагностировать соответствующие проблемы в фоне.
        /// </summary>
        /// <returns>Результат диагностики открытого контроллера устройства.</returns>
        public ControllerTestResult TestOpenedControllerInBackground() => Realizer.TestOpenedControllerInBackground();

        /// <summary>
        /// Открывает контроллер устройства.
        /// </summary>
        /// <returns><see langword="true"/>, если операция прошла успешно, <see langword="false"/>, если операция не прошла.</returns>
        /// <exception cref="System.Exception">Ошибка при попытке открыть контроллер.</exception>
        public bool Open() => ((IAccess)Realizer).Open();

        /// <summary>
        /// Закрывает контроллер устройства.
        /// </summary>
        /// <returns><see langword="true"/>, если операция прошла успешно, <see langword="false"/>, если операция не прошла.</returns>
        /// <exception cref="System.Exception">Ошибка при попытке закрыть контроллер.</exception>
        public bool Close() => ((IAccess)Realizer).Close();

        /// <summary>
        /// Настраивает аппаратные ресурсы, необходимые для открытия и использования контроллера.
        /// </summary>
        /// <returns><see langword="true"/>, если ресурсы были настроены успешно, иначе <see langword="false"/>.</returns>
        public bool InitializeSerialPort() => ((IAccess)Realizer).InitializeSerialPort();

        /// <summary>
        /// Forwards straight to the measurement board, not through the controller's own
        /// EnterCalibration, so the controller's wrapper is bypassed here.
        /// </summary>
        public void EnterCalibration() => Realizer.MB.EnterCalibration();

        /// <summary>
        /// Like EnterCalibration, this goes straight to the measurement board rather than through
        /// the controller.
        /// </summary>
        public void EnterUserMode() => Realizer.MB.EnterUserMode();

        /// <summary>
        /// Asks the measurement board directly. The controller's CheckCalibrationMode always
        /// returns true, so callers of this pattern get the board's real answer instead of that
        /// constant.
        /// </summary>
        public bool CheckCalibrationMode() => Realizer.MB.CheckCalibrationMode();

        /// <summary>
        /// Also answers from the measurement board, not from the controller's CheckCheckingMode,
        /// which always returns true.
        /// </summary>
        public bool CheckCheckingMode() => Realizer.MB.CheckCheckingMode();
        /// <summary>
        /// Информация о статусе устройства
        /// </summary>
        public Status GetStatusInfo() => Realizer.GetStatusInfo();

        /// <summary>
        /// Установить событие
        /// </summary>
        /// <param name="eventPat">Событие</param>
        /// <param name="testParameters">Параметры тестов</param>
        public void SetEvent(Event eventPat, TestParameters testParameters) => Realizer.SetEvent(eventPat, testParameters);

        /// <summary>
        /// Получить параметры тестов
        /// </summary>
        /// <returns>Параметры тестов</returns>
        public List<TestParameters> GetAllTestParameters() => Realizer.GetAllTestParameters();

        /// <summary>
        /// Настройки устройства
        /// </summary>
        public SetupContainerBase GetSetup() => Realizer.GetSetup();

        /// <summary>
        /// Для проверки режима самозагрузки
        /// </summary>
        public bool CheckBootloaderMode() => Realizer.CheckBootloaderMode();

        /// <summary>
        /// Обновить прошивку
        /// </summary>
        /// <param name="path">Путь к файлу</param>
        public void UpdateProcess(string path) => Realizer.UpdateProcess(path);

        /// <summary>
        /// Resets setup settings on the measurement board only; the charger/USB board is not
        /// touched by this call.
        /// </summary>
        public void ResetSetupSettings() => Realizer.MB.ResetSetupSettings();

        /// <summary>
        /// Устанавливает значение измеренного параметра (тока, напряжения и т.д.) для эмулированного устройства.
        /// </summary>
        /// <param name="measurementType">Тип измерения.</param>
        /// <param name="measValue"> Значение измеренного параметра в соответствующих единицах измерения:
        /// Generator0 = A
        /// R, Rx, Riso = Ohm
        /// Ud, Uac, Udc = V
        /// I, Ilow, Ihigh, Idiff, Rcd = A, mA
        /// Freq = Hz
        /// Rpe = mOhm
        /// Fuse = A
        /// </param>
        /// <param name="mb">блок измерений</param>
        public float FakeMeasurementRead(int measurementType, MeasureBoard mb) => Realizer.FakeMeasurementRead(measurementType, mb);

        /// <summary>
        /// Записать результат измерения (для эмулятора)
        /// </summary>
        /// <param name="measurementType">Тип измерения, м. б. Uac, Udc, Idiff, Ilow, Ihigh, Rpe, It, Ri</param>
        /// <param name="measValue">Значение записанное в мкбрейку</param>
        /// <param name="mb">блок измерений</param>
        public void FakeMeasurementWrite(int measurementType, float measValue, MeasureBoard mb) => Realizer.FakeMeasurementWrite(measurementType, measValue, mb);

        /// <summary>
        /// Записать значение ошибки на устройство
        /// </summary>
        /// <param name="programError">ошибка программы</param>
        /// <param name="systemErrors">ошибка системы</param>
        /// <param name="chargingErrors">ошибка зарядного устройства</param>
        /// <param name="chargingFlags">флаги зарядного устройства</param>
        /// <param name="resultsFlags">флаги измерений</param>
        /// <param name="statusFlags">флаги состояния</param>
        /// <param name="batteryState">состояние батареи</param>
        /// <param name="warnings">предупреждения</param>
        /// <param name="mb">блок измерений</param>
        public void WriteErrorsToFakeDevice(ushort programError, ushort systemErrors, ushort chargingErrors, ushort chargingFlags, uint resultsFlags,
           ushort statusFlags, ushort batteryState, ushort warnings, MeasureBoard mb) => Realizer.WriteErrorsToFakeDevice(programError, systemErrors, chargingErrors, chargingFlags, resultsFlags, statusFlags, batteryState, warnings, mb);
        
        /// <summary>
        /// сбросить протокол передачи
        /// </summary>
        public void SetDefaultProtocol() => Realizer.SetDefaultProtocol();

    }
}
