/*
 * Exposes a PVM1530 measurement board over a serial link by forwarding each call to
 * SerialCommunication: firmware upgrade steps, relay and state switching, DAC and generator
 * adjustment, calibration dates, MAC addresses, setup reset and reading, and snapshot arrays.
 * Adjustment commands are wrapped in predefined event containers and all go through the single
 * SetEvent call. Device discovery and the connection test both read one device-name string and cut
 * fixed character positions out of it. Discovery fills a result record, while the test matches the
 * model part against MeterDeviceNames and then updates the port's busy status. Both turn
 * exceptions into failure results instead of letting them propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.ElvaLix.Containers.SnapShot;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard.Enums;
using Telbetor.Devices.Products.Major.PVM.PVM1530;
using Telbetor.Devices.Properties;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard
{
    /// <summary>
    /// Класс контроллера-компаньона PVM1530
    /// </summary>
    public abstract class PVM1530MeasBoardSerialController<TSerialPortCommunication, TFrameBuilder> : ElvaLixSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : PVM1530MeasBoardSerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : PVM1530MeasBoardFrameBuilder, new()
    {
        #region Implementation of IElvalixSerialController

        /// <summary>
        /// Имя счётчика
        /// </summary>
        public override List<string> MeterDeviceNames => PVM1530Consts.PvmMeterDeviceNames.ToList();

        /// <summary>
        /// Варианты исполнения счётчика
        /// </summary>
        public List<string> MeterHwTypes => PVM1530SerialController.MeterHwTypes;

        /// <summary>
        /// Полное время выполнения команды
        /// </summary>
        public override uint ReadTotalTimeout => PVM1530CommunicationTimeouts
            .PVM1530MeasBoardCommunicationTimeout;

        #endregion

        #region Methods

        /// <summary>
        /// Загрузиться в режиме обновления
        /// </summary>
        public void EnterUpgradeMode()
        {
            SerialCommunication.UpgradeEraseMemoryEnterCalibrationMode();
        }

        /// <summary>
        /// Отправить на устройство данные об обновлении ПО
        /// </summary>
        /// <param name="pageNumber">Идентификатор посылки</param>
        /// <param name="packet">Тело посылки</param>
        public void SendUpgradePacket(ushort pageNumber, byte[] packet)
        {
            // No size, order or range check is made here; the page number and body reach the
            // communication layer exactly as given.
            SerialCommunication.UpgradeSendPage(pageNumber, packet);
        }

        /// <summary>
        /// Перезагрузка микроконтроллера после обновления ПО
        /// </summary>
        public void ReloadFirmwareAfterUpgrade()
        {
            SerialCommunication.ReloadFirmwareAfterUpgrade();
        }

        /// <summary>
        /// Откатиться к предыдущей версии ПО
        /// </summary>
        public void RevertToPreviousFirmware()
        {
            SerialCommunication.RevertToPreviousFirmware();
        }

        /// <summary>
        /// Установить реле
        /// </summary>
        /// <param name="relayId">Номер реле</param>
        /// <param name="state">Состояние реле</param>
        public void SetRelay(RelayId relayId, bool state)
        {
            SerialCommunication.SetRelay(relayId, state);
        }

        /// <summary>
        /// Sends the raw DAC code as an AdjustmentSetDacI event; the ushort type limits it to
        /// 0..65535, and nothing here narrows that further.
        /// </summary>
        public void SetDacI(ushort dacValue)
        {
            SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetDacI(dacValue));
        }

        /// <summary>
        /// Same path as SetDacI, but the code travels in an AdjustmentSetDacU event.
        /// </summary>
        public void SetDacU(ushort dacValue)
        {
            SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetDacU(dacValue));
        }

        /// <summary>
        /// Switches on the Rx generator through a parameterless event, so every setting for it
        /// comes from the event type alone.
        /// </summary>
        public void SetRxGenerator()
        {
            SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetGeneratorRxOn());
        }

        public void SetRContGenerator()
        {
            SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetGeneratorRcontOn());
        }

        /// <summary>
        /// Получить дату и время последней калибровки
        /// </summary>
        public CalibrationDateContainer GetCalibrationDateTime()
        {
            return SerialCommunication.GetCalibrationTime();
        }

        /// <summary>
        /// Прочитать дату последней калибровки
        /// </summary>
        public DateTime GetLastCalibrationDateTime()
        {
            return SerialCommunication.GetLastCalibrationTime();
        }

        /// <summary>
        /// Записать дату последней калибровки
        /// </summary>
        /// <param name="lastCalibrationTime">Дата последней калибровки</param>
        public void SetLastCalibrationDateTime(DateTime lastCalibrationTime)
        {
            SerialCommunication.SetLastCalibrationTime(lastCalibrationTime);
        }

        /// <summary>
        /// Прочитать дату следующей калибровки
        /// </summary>
        public DateTime GetNextCalibrationDateTime()
        {
            return SerialCommunication.GetNextCalibrationTime();
        }

        /// <summary>
        /// Записать дату следующей калибровки
        /// </summary>
        /// <param name="nextCalibrationTime">Дата следующей калибровки</param>
        public void SetNextCalibrationDateTime(DateTime nextCalibrationTime)
        {
            SerialCommunication.SetNextCalibrationTime(nextCalibrationTime);
        }

        /// <summary>
        /// Turns generators off with a single event rather than one call per generator.
        /// </summary>
        public void ResetAllGenerators()
        {
            SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetGeneratorOff());
        }

        /// <summary>
        /// The float voltage is passed into the event unchanged; the RisoVoltage overload below
        /// offers a fixed set of values instead.
        /// </summary>
        public void SetRisoGenerator(float voltage)
        {
            SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetGeneratorRisoOn(voltage));
        }

        public RmsAvgResult CheckMeasureRmsAvg(Ranges range)
        {
            return SerialCommunication.CheckMeasureRmsAvg(range);
        }

        public RmsAvgResult MeasureNoScaleRmsAvg(Ranges range)
        {
            return SerialCommunication.MeasureNoScaleRmsAvg(range);
        }

        /// <summary>
        /// Both the trigger setup byte and the measuring time are forwarded unchanged and
        /// interpreted only on the communication side.
        /// </summary>
        public IUTriggerResult CheckTriggerIUMeasure(byte triggerSetup, float measureTimeMin)
        {
            return SerialCommunication.CheckTriggerIUMeasure(triggerSetup, measureTimeMin);
        }

        public float CheckFuseBurnTimeMesaure()
        {
            return SerialCommunication.CheckFuseBurnTimeMesaure();
        }

        public bool CheckState(StateId stateId)
        {
            return SerialCommunication.CheckState(stateId);
        }

        public bool CheckRelay(RelayId relayId)
        {
            return SerialCommunication.CheckRelay(relayId);
        }

        public bool CheckFactoryTest(byte testId)
        {
            return SerialCommunication.CheckFactoryTest(testId);
        }

        /// <summary>
        /// Resets through the AdjustmentSetResetAll event, which is a different route from
        /// ResetAllSetup and ResetSetupSettings, both of which call dedicated communication
        /// methods.
        /// </summary>
        public void ClearAll()
        {
            SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetResetAll());
        }

        public void SetRisoGenerator(RisoVoltage voltage)
        {
            // The enum is cast to int, so the event receives the member's underlying number rather
            // than a float the caller chose.
            SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetGeneratorRisoOn((int)voltage));
        }

        public void SetState(StateId stateId, bool state)
        {
            SerialCommunication.SetState(stateId, state);
        }

        public bool CheckBootloaderMode()
        {
            return SerialCommunication.CheckBootloaderMode();
        }

        /// <summary>
        /// Записать mac аддрес интерфейса
        /// </summary>
        public void SetAddressMac(MacAddressInterfaceEnum typeInterface, string macAddress)
        {
            // The MAC string is not parsed or checked here; the interface type picks which address
            // the communication layer writes.
            SerialCommunication.SetAddressMac(typeInterface, macAddress);
        }

        /// <summary>
        /// Получить строку mac адреса интерфейса
        /// </summary>
        public string GetAddressMac(MacAddressInterfaceEnum typeInterface)
        {
            return SerialCommunication.GetAddressMac(typeInterface);
        }

        public void ResetDiagnosticTimers()
        {
            SerialCommunication.ResetDiagnosticTimers();
        }

        public void ResetAllSetup()
        {
            SerialCommunication.ResetAllSetup();
        }

        public void ResetSetupSettings()
        {
            SerialCommunication.ResetSetupSettings();
        }

        public SetupContainerBase GetSetup()
        {
            return SerialCommunication.GetSetup();
        }

        /// <summary>
        /// Процедура опознания устройства, подключенного к последовательному порту
        /// </summary>
        /// <returns>Результат работы процедуры опознания</returns>
        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            // The result object is created before the try block, so a failure still returns a
            // populated record instead of null.
            var deviceDiscoveryResult = new DeviceDiscoveryResult();

            try
            {
                string deviceName = SerialCommunication.ObtainDeviceName();
                
                // Characters 10–12 and 13–16 are joined with a dash, so a name whose characters
                // 10–16 are "ABC1234" gives "ABC-1234"; character 17 is skipped.
                deviceDiscoveryResult.DeviceName = String.Concat(deviceName.Substring(10, 3), "-", deviceName.Substring(13, 4));
                deviceDiscoveryResult.SerialNumber = deviceName.Substring(0, 6);
                // Character 6 is concatenated with a string, which makes the whole expression a
                // string, so '2' with characters 7–8 "05" gives "2.05".
                deviceDiscoveryResult.SoftwareVersion =
                    deviceName[6] + "." + deviceName.Substring(7, 2);
                // The cast keeps only the low 8 bits of the UTF-16 code of character 9 before the
                // helper maps it.
                deviceDiscoveryResult.SoftwareTagVersion = SoftwareTagVersionHelper.SoftwareTagVersion((byte)deviceName[9]);
                // This takes characters 18–21, so the device name must be at least 22 characters
                // long. A shorter reply throws ArgumentOutOfRangeException, which the catch below
                // handles.
                deviceDiscoveryResult.HardwareVersion = deviceName.Substring(18, 4);
                deviceDiscoveryResult.OperationResult = true;
            }
            catch (Exception ex)
            {
                // This catches communication failures and short replies alike. Fields set before
                // the failing line keep their values, so a failed result can still hold a partial
                // serial number or name.
                deviceDiscoveryResult.OperationResult = false;
                deviceDiscoveryResult.ErrorMessage = ex.Message;
            }

            return deviceDiscoveryResult;
        }

        /// <summary>
        /// Процедура обработки передачи и получения проверочного ответа
        /// </summary>
        public override ControllerTestResult TestOpenedController()
        {
            var controllerTestResult = new ControllerTestResult();

            try
            {
                string deviceName = SerialCommunication.ObtainDeviceName();
                // Characters 10–16 are kept, which are the same seven characters discovery splits
                // into its dashed DeviceName, so the reply must be at least 17 characters long.
                deviceName = deviceName.Substring(10, 7);

                // The test passes when any entry of MeterDeviceNames occurs inside those seven
                // characters. A name list with no entries always fails.
                if (MeterDeviceNames
                    .Where(device => deviceName.Contains(device))
                    .Count() == 0)
                {
                    // Throwing here reuses the catch block, so a wrong device and a transport
                    // error produce the same kind of failure result, differing only in the
                    // message.
                    throw new AnswerIncorrectException(Device);
                }

                controllerTestResult.TestResult = true;
                controllerTestResult.TestMessage = $"{Resources.M_ConnectionSetWith} {deviceName}";
            }
            catch (Exception ex)
            {
                controllerTestResult.TestMessage = ex.Message;
                controllerTestResult.TestResult = false;
            }

            // This runs after both success and failure, so the port's busy record for this device
            // is updated with whichever test result was reached.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, controllerTestResult.TestResult);

            return controllerTestResult;
        }

        #endregion

        public List<SnapShotDataEntry> GetSnapShotArray(IdVarEnum idVarType, ushort arrayLength,
            ushort arrayBufferSize, byte columnCount)
        {
            // All sizing values are forwarded unchanged; how the length, buffer size and column
            // count shape the returned entries is decided in the communication layer.
            return SerialCommunication.GetSnapShotArray(idVarType, arrayLength, arrayBufferSize, columnCount);
        }
    }
}
