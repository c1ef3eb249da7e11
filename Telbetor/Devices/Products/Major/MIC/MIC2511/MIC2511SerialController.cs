/*
 * Coordinates a measurement board, a charger/USB board and an auto-isolation board that all share
 * one serial port. The constructor hands the same SerialPort to each board controller.
 * GetMeasurements polls the measurement and charger boards and merges their values into a
 * dictionary that GetDoubleValue reads. It also refreshes the key, battery and error state.
 * SetEvent sends each event to a board chosen by its type. UpdateProcess flashes the devices on a
 * worker thread and publishes progress, and GetMeasurements does nothing while that flag is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.AUTOISO2511;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Major.MIC.MIC2511.AUTOISO2511;
using Telbetor.Devices.Products.Major.MIC.MIC2511.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.MIC.MIC2511.MeasBoard;
using Telbetor.Devices.Products.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MIC2511;

[ComponentDataStoragePlace("MIC2511SerialController")]
[ComponentDescription("CID_MIC2511SerialController")]
[SF.DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OpenControllerAfterSelfTest)]
public class MIC2511SerialController : SerialPortMultiDeviceController<MIC2511SerialPortCommunication, SerialPortDeviceControllerSettings>, IDeviceSource, IMeterEvent, IPowerKeyState,
    IControllerTestability, ISettingsAutodetection, IDiscoverableDeviceController, IStopButtonMode
{
    /// <summary>
    /// Set and cleared by the static UpdateProcess through a ref argument, so GetMeasurements can
    /// skip polling while flashing runs.
    /// </summary>
    private bool _updateInProgress;
    /// <summary>
    /// Backing field for UpdateProgress. It is a field rather than an auto-property because
    /// UpdateProcess writes it through a ref argument while its worker runs.
    /// </summary>
    private decimal _updateProgress;
    /// <summary>
    /// Identifiers whose values GetMeasurements reads from the measurement board as bytes, filled
    /// once in the constructor.
    /// </summary>
    private readonly List<IdValueEnum> _measureTypes;

    public MIC2511SerialController()
    {
        // The settings take the port name from SerialPort before the boards are built.
        ControllerSettings.PortName = SerialPort.PortName;
        // All three board controllers get the same SerialPort instance, so they talk over one
        // port.
        MeasBoard = new()
        {
            Controller = new MIC2511MeasBoardSerialController
            {
                SerialPort = SerialPort,
            }
        };

        ChargerUsbBoard = new()
        {
            Controller = new MIC2511ChargerUsbBoardSerialController
            {
                SerialPort = SerialPort
            }
        };

        Autoiso = new()
        {
            Controller = new Autoiso2511SerialController
            {
                SerialPort = SerialPort
            }
        };

        // The combined EMC controller wraps each board realizer's EMC controller. Each `as` cast
        // yields null if the realizer returns another type.
        EmcController =
            new MIC2511EmcController(
                MeasBoard.Realizer.EmcController as MIC2511MeasBoardEmcController,
                ChargerUsbBoard.Realizer.EmcController as MIC2511ChargerUsbBoardEmcController
                );

        // Starts empty. GetMeasurements clears and refills it on every successful poll.
        Errors = [];

        // Keeps the enum members whose integer value is at least MIC2511_MeasBoard_UAC and below
        // MIC2511_MeasBoard_ErrorExternalFaults. The lower bound is included and the upper one is
        // not.
        _measureTypes = Enum.GetValues(typeof(IdValueEnum)).Cast<IdValueEnum>().Where(x => (int)x >= (int)IdValueEnum.MIC2511_MeasBoard_UAC && (int)x < (int)IdValueEnum.MIC2511_MeasBoard_ErrorExternalFaults).ToList();
    }

    /// <summary>
    /// Плата измерителя
    /// </summary>
    public MIC2511MeasBoard MeasBoard { get; private set; }

    /// <summary>
    /// Плата зарядки и USB
    /// </summary>
    public MIC2511ChargerUsbBoard ChargerUsbBoard { get; private set; }

    /// <summary>
    /// Плата авто-изоляции
    /// </summary>
    public Autoiso2511 Autoiso { get; private set; }

    /// <summary>
    /// A new list is built on every access, with the charger board first. UpdateProcess flashes
    /// devices in this order and uses each device's index in it for progress. Autoiso is not in
    /// this list.
    /// </summary>
    public override List<ControlledDevice> Devices =>
        [
            ChargerUsbBoard,
            MeasBoard
        ];

    public IEmcOrders EmcController { get; private set; }

    /// <summary>
    /// Returns a new list on every call, so callers can change it without touching other callers.
    /// </summary>
    public static List<string> MeterHwTypes => new() {"2106"};

    /// <summary>
    /// Null until the first GetMeasurements call completes. After that it is replaced as a whole on
    /// each poll.
    /// </summary>
    private Dictionary<IdValueEnum, double>? ValuesDouble { get; set; }

    public PowerButtonDetectedMode PowerKeyState { get; private set; }
    public bool IsAutoisoConnected { get; private set; }
    public bool IsRAutozero { get; private set; }

    /// <summary>
    /// Состояние кнопки "Стоп"
    /// </summary>
    public bool IsStopKeyPressed { get; private set; }

    /// <summary>
    /// Прогресс перепрошивки
    /// </summary>
    public decimal UpdateProgress
    {
        get { return _updateProgress; }
        private set { _updateProgress = value; }
    }

    /// <summary>
    /// Контейнер состояния батареи
    /// </summary>
    public SmsContainerChargingStatus BatteryState { get; private set; }

    /// <summary>
    /// Содержит произошедшие ошибки
    /// </summary>
    public List<string> Errors { get; private set; }

    /// <summary>
    /// Открывает порт и устанавливает канал связи с устройством.
    /// </summary>
    /// <returns>True - успех, False - провал.</returns>
    public bool Open()
    {
        // Opening and closing go through the measurement board only.
        return MeasBoard.Open();
    }

    /// <summary>
    /// Закрывает связь со всеми платами и освобождает порт.
    /// </summary>
    /// <returns>True - успех, False - провал.</returns>
    public bool Close()
    {
        return MeasBoard.Close();
    }

    /// <summary>
    /// Настройка параметров порта
    /// </summary>
    /// <returns></returns>
    public override bool ConfigureSerialPortInitialParameters()
    {
        // Port configuration and auto-detection are delegated to the charger board's realizer.
        return ChargerUsbBoard.Realizer.ConfigureSerialPortInitialParameters();
    }

    /// <summary>
    /// Автонастройка параметров порта.
    /// </summary>
    /// <param name="worker">Объект фонового потока</param>
    /// <returns>True - успех, False - провал.</returns>
    public bool AutoDetectSettings(BackgroundWorker worker)
    {
        return ChargerUsbBoard.Realizer.AutoDetectSettings(worker);
    }

    /// <summary>
    /// Возвращает серийный номер прибора
    /// </summary>
    /// <returns></returns>
    public string ObtainDeviceName()
    {
        return MeasBoard.Realizer.ObtainDeviceName();
    }

    /// <summary>
    /// Читает, находится ли EEPROM в режиме перепрошивки
    /// (проверяет на всех платах)
    /// </summary>
    /// <returns>True - режим перепрошивки установлен.</returns>
    public bool CheckBootloaderMode()
    {
        // Each entry of Devices is cast to IUpgrade, so a device without that interface throws
        // InvalidCastException. Exists stops at the first board that reports bootloader mode.
        return Devices.Exists(x => ((IUpgrade) x).CheckBootloaderMode());
    }

    /// <summary>
    /// Читает текущие измерения со всех плат
    /// </summary>
    public void GetMeasurements()
    {
        // Polling while firmware is being written would share the port with the flashing thread,
        // so the last values stay in place instead.
        if (_updateInProgress)
        {
            return;
        }

        Dictionary<IdValueEnum, double> results = new();

        // Both containers are read before any processing, so a failure on the second board leaves
        // the previous values, flags and errors untouched.
        var measBoardResult = MeasBoard.Realizer.GetMeasurmentsContainer();
        var chargerUsbBoardResult = ChargerUsbBoard.Realizer.GetMeasurmentsContainer();

        // Only values boxed as float are copied in this loop. Dictionary.Add throws
        // ArgumentException if the same key was already added from the other board.
        foreach (IdValueEnum key in measBoardResult.ContainerResults.Keys)
        {
            if (measBoardResult.ContainerResults[key] is float)
            {
                results.Add(key, (float) measBoardResult.ContainerResults[key]);
            }
        }

        foreach (IdValueEnum key in chargerUsbBoardResult.ContainerResults.Keys)
        {
            if (chargerUsbBoardResult.ContainerResults[key] is float)
            {
                results.Add(key, (float) chargerUsbBoardResult.ContainerResults[key]);
            }
        }

        // The contact-resistance current comes from the charger container and is unboxed as sbyte,
        // so the boxed value must be exactly sbyte or the cast throws InvalidCastException.
        results.Add(IdValueEnum.MIC2511_MeasBoard_Rcont_current, (sbyte) chargerUsbBoardResult.ContainerResults[IdValueEnum.MIC2511_MeasBoard_Rcont_current]);

        // Adds the byte-valued identifiers from _measureTypes that the measurement container
        // holds. Missing identifiers are skipped silently.
        _measureTypes.ForEach(x => { TryAddByteToResults(x, measBoardResult, results); });

        // значения
        ValuesDouble = new(results);

        // Each status value is unboxed as byte first and only then converted. A boxed value of
        // another type throws here, after ValuesDouble has already been replaced.
        PowerKeyState = (PowerButtonDetectedMode) (byte) chargerUsbBoardResult.ContainerResults[IdValueEnum.MIC2511_ChargerUsbBoard_PowerButtonDetectedMode];
        // A byte value of 1 means true and any other value means false. This rule is the same for
        // the three flags below.
        IsAutoisoConnected = (byte) chargerUsbBoardResult.ContainerResults[IdValueEnum.MIC2511_MeasBoard_AutoisoConnectionState] == 1;
        IsRAutozero = (byte) measBoardResult.ContainerResults[IdValueEnum.MIC2511_MeasBoard_Rcont_autozero_mode] == 1;
        IsStopKeyPressed = (byte) measBoardResult.ContainerResults[IdValueEnum.MIC2511_MeasBoard_StopKeyStatus] == 1;
        BatteryState = (SmsContainerChargingStatus) (byte) chargerUsbBoardResult.ContainerResults[IdValueEnum.MIC2511_ChargerUsbBoard_BatteryChargerStatus];

        // The error list is rebuilt on every poll. Charger board messages come first, then
        // measurement board messages.
        Errors.Clear();
        Errors.AddRange(ErrorConverter.ConvertErrors(Telbetor.Devices.Products.Properties.Resources.C_ChargerUsbBoard, chargerUsbBoardResult, true));
        Errors.AddRange(ErrorConverter.ConvertErrors(Telbetor.Devices.Products.Properties.Resources.C_MeasBoard, measBoardResult, true));
    }

    /// <summary>
    /// Returns NaN both before the first poll and for an identifier the last poll did not produce,
    /// so callers cannot tell these cases apart.
    /// </summary>
    public double GetDoubleValue(IdValueEnum id)
    {
        if (ValuesDouble == null)
        {
            return double.NaN;
        }

        if (!ValuesDouble.TryGetValue(id, out var result))
        {
            return double.NaN;
        }

        return result;
    }

    /// <summary>
    /// Always returns an empty list.
    /// </summary>
    public List<double[]> GetDoubleArrayValues()
    {
        return new();
    }

    /// <summary>
    /// Сбросить состояние кнопки "Кнопка включения"
    /// </summary>
    public void ClearPowerKeyState()
    {
        // The local state is cleared before the board is told to reset. If SetEvent throws, the
        // property already reads NotPressed.
        PowerKeyState = PowerButtonDetectedMode.NotPressed;
        ChargerUsbBoard.SetEvent(new ResetKeyEventContainer(0));
    }

    /// <summary>
    /// Сбросить состояние кнопки "Стоп"
    /// </summary>
    public void ClearStopKeyState()
    {
        IsStopKeyPressed = false;
        MeasBoard.SetEvent(new ResetKeyEventContainer(0));
    }

    /// <summary>
    /// Передать событие в прибор
    /// </summary>
    /// <param name="eventContainer">Контейнер события</param>
    public void SetEvent(EventContainer eventContainer)
    {
        // Init events go to both boards, and auto-isolation relay events and the LED event go only
        // to the charger board. These three cases return early. A stop event first sends both
        // relay events with 0 to the measurement board, then falls through. Every other event goes
        // to the measurement board.
        switch (eventContainer)
        {
            case InitEventContainer:
            {
                SetInitEventToAll(eventContainer);
                return;
            }
            case Autoiso2511SetIsoPositiveRelaysEventContainer or Autoiso2511SetIsoNegativeRelaysEventContainer:
            {
                SetAutoIsoEvent(eventContainer);
                return;
            }
            case SetLedPcConnectionEventContainer:
            {
                ChargerUsbBoard.SetEvent(eventContainer);
                return;
            }
            case StopEventContainer:
            {
                // Before the stop event itself is forwarded, the measurement board receives both
                // relay events with argument 0.
                MeasBoard.SetEvent(new Autoiso2511SetIsoPositiveRelaysEventContainer(0));
                MeasBoard.SetEvent(new Autoiso2511SetIsoNegativeRelaysEventContainer(0));
                break;
            }
        }

        MeasBoard.SetEvent(eventContainer);
    }

    /// <summary>
    /// A NoResponseException marks the auto-isolation board as disconnected instead of propagating.
    /// Any other exception reaches the caller.
    /// </summary>
    private void SetAutoIsoEvent(EventContainer eventContainer)
    {
        try
        {
            ChargerUsbBoard.SetEvent(eventContainer);
        }
        catch (NoResponseException)
        {
            IsAutoisoConnected = false;
        }
    }

    /// <summary>
    /// Передать инициализирующее событие на все платы
    /// </summary>
    /// <param name="eventContainer">Контейнер события</param>
    private void SetInitEventToAll(EventContainer eventContainer)
    {
        // The charger board gets the event first. If that call throws, the measurement board does
        // not receive it.
        ChargerUsbBoard.SetEvent(eventContainer);
        MeasBoard.SetEvent(eventContainer);
    }

    /// <summary>
    /// Проверяет возможность обращения к файлу.
    /// </summary>
    /// <param name="directoryPath">Путь к папке с файлом</param>
    /// <param name="fileName">Название файла с расширением</param>
    /// <returns>True - есть возможность прочитать файл. False - нет возможности.</returns>
    private static bool IsAbilityToReadFile(string directoryPath, string fileName)
    {
        // Returns true or throws, so the false it starts with is never returned.
        string filePath = Path.Combine(directoryPath, fileName);
        bool result = false;

        if (!File.Exists(filePath))
        {
            // A missing file is reported as DirectoryNotFoundException, with the file name in the
            // message.
            throw new DirectoryNotFoundException(" (" + fileName + ") ");
        }

        try
        {
            using (File.Open(filePath, FileMode.Open, FileAccess.Read))
            {
                result = true;
            }
        }
        catch
        {
            // Any failure to open the file for reading is replaced by FieldAccessException, and
            // the original exception is dropped.
            throw new FieldAccessException("I can't open the file " + filePath + " ");
        }

        return result;
    }

    /// <summary>
    /// Only Intel HEX devices have their firmware file checked on disk. For the other two upgrade
    /// types the file name is computed but not checked. The check stops at the first device that
    /// fails. An empty list, or a device matching none of the three interfaces, gives false.
    /// </summary>
    private static bool CheckUpdateArtifacts(string artifactsPath, List<ControlledDevice> devices)
    {
        bool result = false;

        foreach (var currentDevice in devices)
        {
            if (currentDevice is IUpgradeIntelHex)
            {
                MICRSXUpgrade upgradeIntelHexMicRsx = new((IUpgradeIntelHex) currentDevice);
                var fileName = upgradeIntelHexMicRsx.GetFirmwareFileName();

                result = IsAbilityToReadFile(artifactsPath, fileName);
            }
            else if (currentDevice is IUpgrade)
            {
                PAT86Upgrade upgradePat86 = new((IUpgrade) currentDevice);
                upgradePat86.GetFirmwareFileName();

                result = true;
            }
            else if (currentDevice is ILightUpgrade)
            {
                LightUpgrade upgradeLightUpgrade = new((ILightUpgrade) currentDevice);
                upgradeLightUpgrade.GetFirmwareFileName();

                result = true;
            }

            if (!result)
            {
                break;
            }
        }

        return result;
    }

    public void UpdateProcess(string artifactsPath)
    {
        // Passes the instance fields by ref so the static method can update this controller's
        // progress and busy flag.
        UpdateProcess(artifactsPath, Devices, ref _updateProgress, ref _updateInProgress);
    }

    /// <summary>
    /// Перепрошить все платы прибора
    /// </summary>
    /// <param name="artifactsPath">Путь к папке обновлений</param>
    public static void UpdateProcess(string artifactsPath, List<ControlledDevice> devices, ref decimal updateProgress, ref bool updateInProgress)
    {
        // A failure on the worker thread is captured here and rethrown on the calling thread with
        // its original stack trace.
        ExceptionDispatchInfo ex = null;
        // These locals are shared with the worker thread. One of them is non-null while its
        // upgrade runs, and that tells the polling loop whose Progress to read.
        MICRSXUpgrade upgradeIntelHexMicRsx = null;
        PAT86Upgrade upgradePat86 = null;
        LightUpgrade upgradeLightUpgrade = null;
        var indexDevice = 0;

        // Set before the thread starts, so GetMeasurements stops polling before any firmware
        // traffic begins.
        updateInProgress = true;

        Thread flashing = new(() =>
        {
            try
            {
                // Files are checked before any device is flashed. A failed check ends the run with
                // DirectoryNotFoundException.
                if (!CheckUpdateArtifacts(artifactsPath, devices))
                {
                    throw new DirectoryNotFoundException();
                }

                // One counter covers all devices and grows after every attempt, successful or not.
                // A failing attempt is rethrown once the counter has reached 5. For example, if
                // the first device succeeds (count 1), the second device's failures at counts 1 to
                // 4 are retried, and its next failure at count 5 is thrown.
                int retries = 0;
                foreach (var device in devices)
                {
                    var isDone = false;

                    // Devices marked as virtual modules are skipped without being flashed.
                    if (device is IVirtualableModule { VirtualModule: true })
                    {
                        isDone = true;
                    }

                    while (!isDone)
                    {
                        try
                        {
                            // Waits 500 ms before every attempt, including the first.
                            Thread.Sleep(500);

                            // Read by the polling loop to give each device its own share of the
                            // overall progress.
                            indexDevice = devices.IndexOf(device);

                            if (device is IUpgradeIntelHex)
                            {
                                upgradeIntelHexMicRsx = new((IUpgradeIntelHex) device);
                                upgradeIntelHexMicRsx.UpgradeIntelHexFinalFirmware(artifactsPath);
                                // Cleared after a successful upgrade so the polling loop stops
                                // reading its progress. After an exception it stays set until the
                                // next attempt replaces it.
                                upgradeIntelHexMicRsx = null;
                            }
                            else if (device is IUpgrade)
                            {
                                upgradePat86 = new((IUpgrade) device);
                                upgradePat86.UpgradeFinalFirmware(artifactsPath);
                                upgradePat86 = null;
                            }
                            else if (device is ILightUpgrade)
                            {
                                upgradeLightUpgrade = new((ILightUpgrade) device);
                                upgradeLightUpgrade.UpgradeFirmware(artifactsPath);
                                upgradeLightUpgrade = null;
                            }

                            // Если выполнится до этого момента, а дальше Exception
                            isDone = true;
                        }
                        catch (Exception)
                        {
                            if (retries >= 5)
                            {
                                throw;
                            }
                        }

                        retries++;
                    }
                }
            }
            catch (Exception exception)
            {
                ex = ExceptionDispatchInfo.Capture(exception);
            }
        });

        // Names the worker thread after the first device, with a fixed fallback for an empty list.
        var name = (devices.Count > 0 ? devices[0].Name : "EmptyCollectionDevice_");
        flashing.Name = name + "_serial_upgrade";
        flashing.Start();

        // The calling thread is blocked here until flashing ends, and it updates progress about
        // every millisecond.
        while (flashing.IsAlive)
        {
            Thread.Sleep(1);

            if (upgradeIntelHexMicRsx is { } currentIntelHex)
            {
                // Each device counts as 100 units and the sum is divided by the device count. With
                // 2 devices and the second one at 40, the result is (40 + 100 × 1) / 2 = 70.
                updateProgress = (currentIntelHex.Progress + (100 * indexDevice)) / devices.Count;
            }

            if (upgradePat86 is { } currentPat86)
            {
                updateProgress = (currentPat86.Progress + (100 * indexDevice)) / devices.Count;
            }

            if (upgradeLightUpgrade is { } currentLightUpgrade)
            {
                updateProgress = (currentLightUpgrade.Progress + (100 * indexDevice)) / devices.Count;
            }
        }

        // Cleared on success and on failure, before any captured exception is rethrown.
        updateInProgress = false;

        if (ex != null)
        {
            ex.Throw();
        }
    }

    public override ControllerTestResult TestOpenedController()
    {
        // Both boards are passed for the bootloader check, together with the meter names from the
        // measurement board realizer.
        return MultiDeviceDiscoveryHelper.TestOpenedController(new ICheckBootloaderMode[] { MeasBoard, ChargerUsbBoard }, false, MeasBoard.Realizer.MeterDeviceNames);
    }

    public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        return MultiDeviceDiscoveryHelper.ObtainDeviceDiscoveryParameters(new ICheckBootloaderMode[] { MeasBoard, ChargerUsbBoard }, false);
    }

    public SetupContainerBase GetSetup()
    {
        return MeasBoard.GetSetup();
    }

    /// <summary>
    /// The stored value is unboxed as byte, so it must be boxed as exactly byte or the cast throws.
    /// </summary>
    private void TryAddByteToResults(IdValueEnum idValue, MeasurementsContainer measurementResult, Dictionary<IdValueEnum, double> doubleResults)
    {
        if (measurementResult.ContainerResults.ContainsKey(idValue))
        {
            doubleResults.Add(idValue, (byte) measurementResult.ContainerResults[idValue]);
        }
    }

    /// <summary>
    /// These explicit interface implementations forward to the inherited background test and
    /// discovery methods.
    /// </summary>
    ControllerTestResult IControllerTestability.TestClosedControllerInBackground()
    {
        return TestClosedControllerInBackground();
    }

    ControllerTestResult IControllerTestability.TestOpenedControllerInBackground()
    {
        return TestOpenedControllerInBackground();
    }

    DeviceDiscoveryResult IDiscoverableDeviceController.ObtainDeviceDiscoveryParametersInBackground()
    {
        return ObtainDeviceDiscoveryParametersInBackground();
    }
}
