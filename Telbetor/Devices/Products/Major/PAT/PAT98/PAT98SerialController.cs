/*
 * Drives the whole PAT-98 over one serial port shared by five board objects: the PAT measurement
 * board, the charger USB board, the cross control board, a flash test board and the MPI
 * measurement board. The constructor builds each board with its own controller and hands every one
 * this controller's SerialPort. It then combines four boards' EMC controllers and creates a status
 * object over all five. Status, setup, events and adapters go through that status object. Opening,
 * naming, port setup and autodetection go through the PAT measurement board, while discovery,
 * bootloader checks and firmware update span all of the boards.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix.Enum;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98.MeasureBoardMpi;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR;
using Telbetor.Devices.Products.Communication.Eeprom.PAT.PAT98.IStatus;
using Telbetor.Devices.Products.Major.FT.FT01;
using Telbetor.Devices.Products.Major.MIC.MIC2511;
using Telbetor.Devices.Products.Major.PAT.PAT98.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.PAT.PAT98.MeasBoard;
using Telbetor.Devices.Products.Major.PAT.PAT98.MeasBoardMPI;
using Telbetor.Devices.Products.Major.PAT98.CrossControlBoard;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PAT.PAT98
{
    [ComponentDataStoragePlace("PAT98SerialController")]
    [ComponentDescription(@"CID_PAT98SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Response)]
    public class PAT98SerialController :
        SerialPortMultiDeviceController<PAT98SerialPortCommunication, SerialPortDeviceControllerSettings>,
        IControllerTestability, ISettingsAutodetection, IDiscoverableDeviceController, IStatus, ISetup, IAdapters,
        IFakeStatus
    {
        public PAT98SerialController()
        {
            // The settings take the port name before any board is created, so the settings and the
            // shared port start with the same name.
            ControllerSettings.PortName = SerialPort.PortName;

            // ReSharper disable once VirtualMemberCallInConstructor
            MB_PAT = new PAT98MeasBoard
            {
                Controller = new PAT98MeasBoardSerialController
                {
                    // Подключаем из дочернего объекта порт обмена к родительскому,
                    // чтобы получить возможность конфигурировать один и тот же порт обмена
                    SerialPort = SerialPort
                }
            };

            // ReSharper disable once VirtualMemberCallInConstructor
            CU = new PAT98ChargerUsbBoard
            {
                Controller = new PAT98ChargerUsbBoardSerialController
                {
                    // Подключаем из дочернего объекта порт обмена к родительскому,
                    // чтобы получить возможность конфигурировать один и тот же порт обмена
                    SerialPort = SerialPort
                }
            };

            // ReSharper disable once VirtualMemberCallInConstructor
            CC = new PAT98CrossControlBoard
            {
                Controller = new PAT98CrossControlBoardSerialController
                {
                    // Подключаем из дочернего объекта порт обмена к родительскому,
                    // чтобы получить возможность конфигурировать один и тот же порт обмена
                    SerialPort = SerialPort
                }
            };

            // ReSharper disable once VirtualMemberCallInConstructor
            FT = new FT01FlashTestBoard
            {
                Controller = new FT01FlashTestBoardSerialController
                {
                    // Подключаем из дочернего объекта порт обмена к родительскому,
                    // чтобы получить возможность конфигурировать один и тот же порт обмена
                    SerialPort = SerialPort
                }
            };

            // ReSharper disable once VirtualMemberCallInConstructor
            MB_MPI = new PAT98MPI
            {
                Controller = new PAT98MPISerialController
                {
                    // Подключаем из дочернего объекта порт обмена к родительскому,
                    // чтобы получить возможность конфигурировать один и тот же порт обмена
                    SerialPort = SerialPort
                }
            };

            // Each as-cast expects a board to expose the matching EMC controller type. If one does
            // not, null is passed on, because the ! operator only silences the compiler's null
            // warning. FT takes no part here, and the MPI board's EMC controller is read from the
            // board itself rather than from its Realizer.
            EmcController = new PAT98EmcController((MB_PAT.Realizer.EmcController as PAT9XRMeasBoardEmcController)!,
                (CU.Realizer.EmcController as PAT98ChargerUsbBoardEmcController)!,
                (CC.Realizer.EmcController as PAT97XCrossControlBoardEmcController)!,
                (MB_MPI.EmcController as PAT9XMPIEmcController)!);

            // Created last, once every board exists, because it receives all five boards.
            _status = new PAT98Status(MB_PAT, CU, CC, FT, MB_MPI);
        }

        /// <summary>
        /// Each board property is assigned only in the constructor.
        /// </summary>
        public PAT98MeasBoard MB_PAT { get; private set; }

        public PAT98ChargerUsbBoard CU { get; private set; }

        public PAT98CrossControlBoard CC { get; private set; }

        public FT01FlashTestBoard FT { get; private set; }

        public PAT98MPI MB_MPI { get; private set; }


        /// <summary>
        /// A new list is built on every read, in the order MB_PAT, CU, CC, MB_MPI, FT. The
        /// discovery arrays below use the same order, while the status object receives FT before
        /// MB_MPI.
        /// </summary>
        public override List<ControlledDevice> Devices => new()
            { MB_PAT, CU, CC, MB_MPI, FT };

        /// <summary>
        /// Backed by _updateProgress, which UpdateProcess passes by ref, so the shared update
        /// routine writes progress straight into this field.
        /// </summary>
        public decimal UpdateProgress
        {
            get => _updateProgress;
            private set => _updateProgress = value;
        }

        /// <summary>
        /// Initial port parameters and autodetection are delegated to the measurement board's
        /// controller, which works on the same SerialPort object as this one.
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            return MB_PAT.Realizer.ConfigureSerialPortInitialParameters();
        }

        public bool AutoDetectSettings(BackgroundWorker worker)
        {
            return MB_PAT.Realizer.AutoDetectSettings(worker);
        }

        /// <summary>
        /// All five boards take part, listed in the same order as Devices, and the measurement
        /// board's device name list is passed in as well.
        /// </summary>
        public override ControllerTestResult TestOpenedController()
        {
            return MultiDeviceDiscoveryHelper.TestOpenedController(new ICheckBootloaderMode[] { MB_PAT, CU, CC, MB_MPI, FT }, true,
                MB_PAT.Realizer.MeterDeviceNames);
        }

        /// <summary>
        /// Discovery covers the same five boards in the same order.
        /// </summary>
        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            return MultiDeviceDiscoveryHelper.ObtainDeviceDiscoveryParameters(new ICheckBootloaderMode[] { MB_PAT, CU, CC, MB_MPI, FT },
                true);
        }

        /// <summary>
        /// Получение имени устройства
        /// </summary>
        public string ObtainDeviceName()
        {
            // The name read from the measurement board stands for the whole tester.
            return MB_PAT.Realizer.ObtainDeviceName();
        }

        /// <summary>
        /// Only the measurement board is opened or closed. The other boards reach the port through
        /// the same SerialPort object.
        /// </summary>
        public bool Open()
        {
            return MB_PAT.Open();
        }

        public bool Close()
        {
            return MB_PAT.Close();
        }

        /// <summary>
        /// Status, events, test parameters and setup below all go through _status, which holds the
        /// five boards.
        /// </summary>
        public Status GetStatusInfo()
        {
            return _status.GetStatusInfo();
        }

        public void SetEvent(Event eventPat, TestParameters testParameters)
        {
            _status.SetEvent(eventPat, testParameters);
        }

        public List<TestParameters> GetAllTestParameters()
        {
            return _status.GetAllTestParameters();
        }

        public SetupContainerBase GetSetup()
        {
            return _status.GetSetup();
        }

        public bool CheckBootloaderMode()
        {
            // Returns true as soon as any board reports bootloader mode, because Exists stops at
            // the first match. Each entry of Devices is cast with as, so every board must
            // implement IUpgrade; otherwise the cast yields null and the call throws
            // NullReferenceException.
            return Devices.Exists(x => (x as IUpgrade).CheckBootloaderMode());
        }

        /// <summary>
        /// Процесс обновления ПО
        /// </summary>
        /// <param name="artifactsPath">путь к папке с файлами прошивок</param>
        public void UpdateProcess(string artifactsPath)
        {
            // The shared MIC2511 routine runs the update over every board in Devices. It writes
            // progress and the in-progress flag straight into this object's fields through ref.
            MIC2511SerialController.UpdateProcess(artifactsPath, Devices, ref _updateProgress, ref _updateInProgress);
        }

        public float FakeMeasurementRead(int measurementType, MeasureBoard measureBoard)
        {
            // Only MB_PAT, MB_MPI and FT have fake measurements, and any other MeasureBoard value
            // throws NotImplementedException.
            return measureBoard switch
            {
                MeasureBoard.MB_PAT => MB_PAT.Realizer.FakeMeasurementRead(measurementType),
                MeasureBoard.MB_MPI => MB_MPI.Realizer.FakeMeasurementRead(measurementType),
                MeasureBoard.FT => FT.Realizer.FakeMeasurementRead(measurementType),
                _ => throw new System.NotImplementedException()
            };
        }

        public void FakeMeasurementWrite(int measurementType, float measValue, MeasureBoard measureBoard)
        {
            // Uses the same routing as the read, so a write for any other board throws before
            // anything is sent.
            switch (measureBoard)
            {
                case MeasureBoard.MB_PAT:
                    MB_PAT.Realizer.FakeMeasurementWrite(measurementType, measValue);
                    break;
                case MeasureBoard.MB_MPI:
                    MB_MPI.Realizer.FakeMeasurementWrite(measurementType, measValue);
                    break;
                case MeasureBoard.FT:
                    FT.Realizer.FakeMeasurementWrite(measurementType, measValue);
                    break;
                default:
                    throw new System.NotImplementedException();
            }
        }

        public void WriteErrorsToFakeDevice(ushort programError, ushort systemErrors, ushort chargingErrors,
            ushort chargingFlags, uint resultsFlags, ushort statusFlags, ushort batteryState, ushort warnings,
            MeasureBoard measureBoard)
        {
            // The eight flag values go unchanged to the one chosen board. The routing, and the
            // exception for other boards, match the fake measurement methods.
            switch (measureBoard)
            {
                case MeasureBoard.MB_PAT:
                    MB_PAT.Realizer.WriteErrorsToFakeDevice(programError, systemErrors, chargingErrors, chargingFlags, resultsFlags,
                        statusFlags, batteryState, warnings);
                    break;
                case MeasureBoard.MB_MPI:
                    MB_MPI.Realizer.WriteErrorsToFakeDevice(programError, systemErrors, chargingErrors, chargingFlags, resultsFlags,
                        statusFlags, batteryState, warnings);
                    break;
                case MeasureBoard.FT:
                    FT.Realizer.WriteErrorsToFakeDevice(programError, systemErrors, chargingErrors, chargingFlags, resultsFlags,
                        statusFlags, batteryState, warnings);
                    break;
                default:
                    throw new System.NotImplementedException();
            }
        }

        public void SetDefaultProtocol()
        {
            // Only the two measurement boards get their protocol reset, MB_PAT first. CU, CC and
            // FT are left as they are.
            MB_PAT.Realizer.SetDefaultProtocol();
            MB_MPI.Realizer.SetDefaultProtocol();
        }


        /// <summary>
        /// The combined EMC controller built in the constructor from four boards' own EMC
        /// controllers.
        /// </summary>
        public IEmcOrders EmcController { get; private set; }

        public Dictionary<AdapterCode, AdapterStates> GetAdapters()
        {
            // Adapter states come from _status.
            return _status.GetAdapters();
        }

        #region Переопределения методов подсчета устройств

        ControllerTestResult IControllerTestability.TestClosedControllerInBackground()
        {
            // Calls made through IControllerTestability land here and run the base class version.
            return base.TestClosedControllerInBackground();
        }

        ControllerTestResult IControllerTestability.TestOpenedControllerInBackground()
        {
            return base.TestOpenedControllerInBackground();
        }

        /// <summary>
        /// Calls made through IDiscoverableDeviceController land here and run the base class
        /// version.
        /// </summary>
        DeviceDiscoveryResult IDiscoverableDeviceController.ObtainDeviceDiscoveryParametersInBackground()
        {
            return base.ObtainDeviceDiscoveryParametersInBackground();
        }

        #endregion

        /// <summary>
        /// Built once in the constructor from all five boards; status, setup, events and adapters
        /// are read through it.
        /// </summary>
        private readonly PAT98Status _status;
        /// <summary>
        /// Written only by the update routine, through the ref argument in UpdateProcess.
        /// </summary>
        private bool _updateInProgress;
        private decimal _updateProgress;
    }
}
