/*
 * Drives a PAT86-family tester over a serial link: it configures the port, identifies the device
 * from the fixed-layout name string it returns, and forwards generator, relay, calibration, setup
 * and upgrade commands to SerialCommunication. Manual measurements share one path:
 * StartManualMeasurment picks and edits an entry of the cached m_ConfigurationMeasurment list and
 * sends a Start event, then ReadMeasurment polls status until the meter leaves the Measure state
 * and builds the result. Only ReloadConfiguratioMeasurment fills that cache, so it must run before
 * any start. UpdateProcess flashes firmware on a worker thread, and the shared _updateInProgress
 * flag meanwhile keeps GetStatusInfo off the device.
 */
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Properties;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86
{
    /// <summary>
    /// Контроллер для работы с устройством типа PAT86 по последовательному протоколу
    /// </summary>
    /// <typeparam name="TSerialPortCommunication">Тип реализации интерфейса IEepromDeviceSerialPortCommunication</typeparam>
    /// <typeparam name="TFrameBuilder">Тип конструктора кадров</typeparam>
    public abstract class PAT86SerialController<TSerialPortCommunication, TFrameBuilder> : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>, IPatMeasurmentResult
        where TSerialPortCommunication : PAT86SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : PAT86FrameBuilder, new ()
    {
        /// <summary>
        /// TestOpenedController accepts a device when its name contains any of these entries, after
        /// hyphens are removed from both sides and both are upper-cased. For example, "PAT-8x" is
        /// compared as "PAT8X" and "iPAT2" as "IPAT2". The match is a substring test, so one entry
        /// can match several names. The getter is virtual and builds a new list on every read, so a
        /// caller that changes the returned list does not affect later reads.
        /// </summary>
        public virtual List<string> MeterDeviceNames => new List<string> { "PAT-80", "PAT-85", "PAT-86", "PAT-8x", "iPAT2", "iPAT3", "PAT-9x", "PAT-90", "PAT-95", "PAT-96" };
        /// <summary>
        /// Built anew on every access, like MeterDeviceNames, so changes made through a returned
        /// list are not kept.
        /// </summary>
        public List<String> MeterHwTypes => new List<String> { "1817", "1944", "2303", "FAKE" };

        public override string CoeffABattery => "Battery_A";

        public override string CoeffBBattery => "Battery_B";

        /// <summary>
        /// The three supply thresholds are in the same units as GetSupplyVoltageBit returns, and
        /// the values keep the order minimal 6.2 &lt; warning 6.6 &lt; maximal 13.
        /// </summary>
        public override double MinimalSupplyVoltage => 6.2;

        public override double WarningSupplyVoltage => 6.6;

        public override double MaximalSupplyVoltage => 13;

        /// <summary>
        /// Конфигурация замеров
        /// </summary>
        private List<TestParameters> m_ConfigurationMeasurment = new List<TestParameters>();
        /// <summary>
        /// Written only by UpdateProcess, which copies PAT86Upgrade.Progress into it while the
        /// upgrade thread is alive. Between upgrades it keeps the last value copied.
        /// </summary>
        public decimal UpdateProgress { get; private set; }
        /// <summary>
        /// Set to true by the upgrade worker thread for the whole retry loop and cleared in its
        /// finally block. GetStatusInfo reads it, possibly from another thread, to avoid querying
        /// the device during flashing.
        /// </summary>
        private bool _updateInProgress;
        #region Переопределенные методы Eeprom.EepromDeviceSerialController

        /// <summary>
        /// Конфигурирование параметров последовательного порта комуникации с устройством. Скорость 115200
        /// </summary>
        /// <returns>Результат операции</returns>
        public override bool ConfigureSerialPortInitialParameters()
        {
            // The current settings are read first so that every field not set below keeps its
            // existing value. If the read fails, the method returns false before changing the
            // port.
            Boolean operationResult = SerialPort.ImportPortProperties();

            if (!operationResult)
            {
                return false;
            }

            // These two objects are edited locally. The port changes only when
            // SetDeviceControlBlock, SetTimeouts and SetPortProperties run below.
            IO.SerialCommunication.DeviceControlBlock deviceControlBlock = SerialPort.DeviceControlBlock;

            IO.SerialCommunication.CommunicationTimeouts communicationsTimeouts = SerialPort.Timeouts;

            // The line format is 8 data bits, even parity and one stop bit (8E1) at 115200 baud.
            // The device side must use the same format, or frames will not parse.
            deviceControlBlock.BaudRate = IO.SerialCommunication.Advanced.Baudrate.Bauds115200;
            deviceControlBlock.Parity = IO.SerialCommunication.Advanced.Parity.EvenParity;
            deviceControlBlock.StopBits = IO.SerialCommunication.Advanced.StopBits.OneStopBit;
            deviceControlBlock.ByteSize = 8;

            deviceControlBlock.EofCharacter = 0xC8;

            // RTS is held enabled and DTR disabled, and all hardware and XON/XOFF flow control is
            // turned off by the next four assignments.
            deviceControlBlock.RtsControl = IO.SerialCommunication.Advanced.RtsControl.Enabled;
            deviceControlBlock.DtrControl = IO.SerialCommunication.Advanced.DtrControl.Disabled;

            deviceControlBlock.OutXCtsFlow = false;
            deviceControlBlock.OutXDsrFlow = false;

            deviceControlBlock.InX = false;
            deviceControlBlock.OutX = false;

            // This follows the COMMTIMEOUTS rule: total time = constant + multiplier × byte count,
            // and an interval of 0 disables the gap timeout between bytes. For example, a 100-byte
            // read may take up to 1500 + 100 × 1 = 1600 ms, and a 64-byte write up to 500 + 64 × 2
            // = 628 ms.
            communicationsTimeouts.ReadIntervalTimeout = 0;
            communicationsTimeouts.ReadTotalTimeoutConstant = 1500;
            communicationsTimeouts.ReadTotalTimeoutMultiplier = 1;
            communicationsTimeouts.WriteTotalTimeoutConstant = 500;
            communicationsTimeouts.WriteTotalTimeoutMultiplier = 2;

            SerialPort.SetDeviceControlBlock(deviceControlBlock);
            SerialPort.SetTimeouts(communicationsTimeouts, SerialPort.Delays);
            // Purge is called with every option enabled before the settings are committed, so
            // bytes queued under the old configuration are not carried into the new one.
            SerialPort.Purge(true, true, true, true);

            // A failed commit throws, unlike a failed import, which only returns false.
            if (!SerialPort.SetPortProperties())
            {
                throw new IO.SerialCommunication.InvalidPortSettingsException();
            }

            return true;
        }

        /// <summary>
        /// Получение значения напряжения питания АКБ (тестер включается от АКБ)
        /// В случае, когда прибор работает от внещнего источника, необходимо предусмотреть,
        /// чтобы не произошел переход в режим сна при вызове функции
        /// </summary>
        /// <returns>Значение напряжения</returns>
        public override double GetSupplyVoltageBit()
        {
            // The battery voltage is read on the RANGE_U_ACU channel through the unscaled
            // measurement command.
            return VoltageNoScaleMeasure(Ranges.RANGE_U_ACU);
        }
        public Boolean VirtualModule { get; set; }
        /// <summary>
        /// While an upgrade is running, this returns a Status built from nulls without touching the
        /// serial line. Otherwise it wraps the device's raw status, always tagged as PAT9X.
        /// ReadMeasurment and StartManualMeasurment both depend on this method.
        /// </summary>
        public Status GetStatusInfo()
        {
            if (_updateInProgress)
            {
                return new Status(null, null);
            }
            return new Status(SerialCommunication.GetStatusInfo(), MeterTypeDeciPat.PAT9X);
        }


        /// <summary>
        /// FinishPremeasure events are dropped here and never reach the device. All other events
        /// are forwarded with their parameters. Subclasses can override this filter.
        /// </summary>
        public virtual void SetEvent(Event eventPat, TestParameters testParameters)
        {
            if (eventPat == Event.FinishPremeasure)
            {
                return;
            }

            SerialCommunication.SetEvent(eventPat, testParameters);
        }
        /// <summary>
        /// ObtainDeviceDiscoveryParameters is called first and its result is discarded. The raw
        /// entries are then wrapped one by one in TestParameters, in device order. An empty device
        /// list gives an empty result.
        /// </summary>
        public List<TestParameters> GetAllTestParameters()
        {
            this.ObtainDeviceDiscoveryParameters();
            var dataTestArray = SerialCommunication.GetAllTestParameters();

            List<TestParameters> results = new List<TestParameters>();

            dataTestArray.ForEach(test =>
            {
                results.Add(new TestParameters(test));
            });

            return results;
        }
        /// <summary>
        /// The raw debug status is wrapped without any change.
        /// </summary>
        public DebugStatus GetDebugStatus()
        {
            return new DebugStatus(SerialCommunication.GetDebugStatus());
        }
        #endregion Переопределенные методы Eeprom.EepromDeviceSerialController

        #region Обертки для функций GoldenMeters

        /// <summary>
        /// Enum arguments such as the generator voltage, relay id and state id are sent as their
        /// numeric value cast to a byte.
        /// </summary>
        public void SetRisoGenerator(Families.PAT.Enums.RisoGeneratorVoltage voltage)
        {
            SerialCommunication.SetRisoGenerator((byte)voltage);
        }
        public void SetRpe200mAGenerator()
        {
            SerialCommunication.SetRpe200mAGenerator();
        }
        public void SetRpe200mASmallGenerator()
        {
            SerialCommunication.SetRpe200mASmallGenerator();
        }
        public void SetRpe25AGenerator(float pwmValue)
        {
            SerialCommunication.SetRpe25AGenerator(pwmValue);
        }
        public void SetWelderGenerator(float pwmValue)
        {
            SerialCommunication.SetWelderGenerator(pwmValue);
        }
        public void SetIsubGenerator()
        {
            SerialCommunication.SetIsubGenerator();
        }
        /// <summary>
        /// When no shape is given, the RCD and PRCD generators default to a positive sine.
        /// </summary>
        public void SetRcdGenerator(float current, RcdShape rcdShape = RcdShape.RcdSinPositive)
        {
            SerialCommunication.SetRcdGenerator(current, rcdShape);
        }
        public void SetPrcdGenerator(float current, RcdShape rcdShape = RcdShape.RcdSinPositive)
        {
            SerialCommunication.SetPrcdGenerator(current, rcdShape);
        }
        public void ResetAllGenerators()
        {
            SerialCommunication.ResetAllGenerators();
        }

        public void SetRelay(RelayId relayId, bool state)
        {
            SerialCommunication.SetRelay((byte)relayId, state);
        }
        public bool CheckRelay(RelayId relayId)
        {
            return SerialCommunication.CheckRelay((byte)relayId);
        }
        public void SetState(StateId stateId, bool state)
        {
            SerialCommunication.SetState((byte)stateId, state);
        }
        public bool CheckState(StateId stateId)
        {
            return SerialCommunication.CheckState((byte)stateId);
        }
        /// <summary>
        /// The fake-measurement commands address a value by an integer type code. Read and write
        /// use the same code space.
        /// </summary>
        public float FakeMeasurementRead(Int32 measurementType)
        {
            return SerialCommunication.FakeMeasurementRead(measurementType);
        }
        public void FakeMeasurementWrite(Int32 measurementType, float measValue)
        {
            SerialCommunication.FakeMeasurementWrite(measurementType, measValue);
        }

        /// <summary>
        /// Loads the fake device's default protocol profile: fake measurement 67 set to 94.
        /// </summary>
        public virtual void SetDefaultProtocol()
        {
            SerialCommunication.FakeMeasurementWrite(67, 94.0f);
        }

        /// <summary>
        /// All eight error and flag words are passed to the device unchanged and in this order.
        /// </summary>
        public void WriteErrorsToFakeDevice(ushort programError, ushort systemErrors, ushort chargingErrors, ushort chargingFlags, uint resultsFlags, ushort statusFlags, ushort batteryState, ushort warnings)
        {
            SerialCommunication.WriteErrorsToFakeDevice(programError, systemErrors, chargingErrors, chargingFlags,
                                                        resultsFlags, statusFlags, batteryState, warnings);
        }
        public void ClearAll()
        {
            SerialCommunication.ClearAll();
        }
        /// <summary>
        /// The Ranges value is sent as a byte channel number. CheckMeasure uses the same mapping.
        /// </summary>
        public float VoltageNoScaleMeasure(Ranges channel)
        {
            return SerialCommunication.VoltageNoScaleMeasure((Byte)channel);
        }
        public float CheckMeasure(Ranges channel)
        {
            return SerialCommunication.CheckMeasure((Byte)channel);
        }
        #endregion Обертки для функций GoldenMeters

        #region Обертки для функций Device

        public void UpgradeEraseMemoryEnterCalibrationMode()
        {
            SerialCommunication.UpgradeEraseMemoryEnterCalibrationMode();
        }
        /// <summary>
        /// A page number and a block of bytes are forwarded unchanged. This class does not check
        /// the block length.
        /// </summary>
        public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)
        {
            SerialCommunication.UpgradeSendPage(pageNumber, quarterPage);
        }
        public void UpgradeSendCrcAndComplete(ushort crc)
        {
            SerialCommunication.UpgradeSendCrcAndComplete(crc);
        }
        /// <summary>
        /// The calibration dates are read and written through separate commands for the next and
        /// the last calibration. GetCalibrationTime returns them together as one container.
        /// </summary>
        public DateTime GetNextCalibrationDateTime()
        {
            return SerialCommunication.GetNextCalibrationTime();
        }
        public void SetNextCalibrationDateTime(DateTime nextCalibrationTime)
        {
            SerialCommunication.SetNextCalibrationTime(nextCalibrationTime);
        }
        public DateTime GetLastCalibrationDateTime()
        {
            return SerialCommunication.GetLastCalibrationTime();
        }
        public void SetLastCalibrationDateTime(System.DateTime lastCalibrationTime)
        {
            SerialCommunication.SetLastCalibrationTime(lastCalibrationTime);
        }
        public CalibrationDateContainer GetCalibrationTime()
        {
            return SerialCommunication.GetCalibrationTime();
        }
        public SetupContainerBase GetSetup()
        {
            return SerialCommunication.GetSetup();
        }
        public List<ServiceCountersContainer> GetServiceCounters()
        {
            return SerialCommunication.GetServiceCounters();
        }
        public float[] GetHarmonics(HarmonicsType harmonics)
        {
            return SerialCommunication.GetHarmonics(harmonics);
        }
        /// <summary>
        /// Rescales the array in place so that its elements sum to rms. The sum S of all elements
        /// is found first, then rms is reused as the factor rms / S. For example, {2, 1, 1} with
        /// rms 8 gives S = 4 and factor 2, which yields {4, 2, 2}. If S is 0, for example with an
        /// empty or all-zero array, the factor becomes infinite or NaN.
        /// </summary>
        public void HarmonicAmplitudeCorrection(ref float[] harmonics, float rms)
        {
            float VHRMSmeasured = 0;
            for (int i = 0; i < harmonics.Length; i++)
                VHRMSmeasured += harmonics[i];
            rms /= VHRMSmeasured;
            for (int i = 0; i < harmonics.Length; i++)
                harmonics[i] *= rms;
        }
        /// <summary>
        /// Requests 12 bytes and decodes three 4-byte floats at offsets 0, 4 and 8 as battery
        /// voltage, supply voltage and battery temperature. BitConverter uses the host's byte
        /// order. A reply shorter than 12 bytes makes ToSingle throw.
        /// </summary>
        public Pat86EmcAdditionalResults GetEmcAdditionalValues()
        {
            Pat86EmcAdditionalResults values = new Pat86EmcAdditionalResults();
            Byte[] result = SerialCommunication.GetEmcAdditionalValues(12);
            values.AcuVoltage = BitConverter.ToSingle(result, 0);
            values.SupplyVoltage = BitConverter.ToSingle(result, 4);
            values.AcuTemperature = BitConverter.ToSingle(result, 8);
            return values;
        }
        /// <summary>
        /// The MAC string is passed through as given. Its format is not checked here.
        /// </summary>
        public void SetMacAddress(MacAddressInterfaceEnum typeInterface, String macAddress)
        {
            SerialCommunication.SetAddressMac(typeInterface, macAddress);
        }
        public String GetMacAddress(MacAddressInterfaceEnum typeInterface)
        {
            return SerialCommunication.GetAddressMac(typeInterface);
        }
        /// <summary>
        /// Decided from the device name string alone. ObtainDeviceDiscoveryParameters uses the same
        /// test to replace the serial number.
        /// </summary>
        public bool CheckBootloaderMode()
        {
            return PAT86Upgrade.CheckBootloaderMode(ObtainDeviceName());
        }
        public void ResetDiagnosticTimers()
        {
            SerialCommunication.ResetDiagnosticTimers();
        }
        /// <summary>
        /// Sends ResetSettings, a different command from the one ResetSetupSettings sends.
        /// </summary>
        public void ResetAllSetup()
        {
            SerialCommunication.ResetSettings();
        }

        public String ObtainDeviceType()
        {
            return SerialCommunication.ObtainDeviceType();
        }

        public void ResetSetupSettings()
        {
            SerialCommunication.ResetSetupSettings();
        }

        public void ClearMemory()
        {
            SerialCommunication.ClearMemory();
        }
        #endregion Обертки для функций Device

        /// <summary>
        /// Reads the device name and takes its characters 10 to 16, upper-cased, as the product
        /// name. It succeeds only if that name, with hyphens removed, contains an entry of
        /// MeterDeviceNames. For example, "PAT-86 " becomes "PAT86 " and matches "PAT86". A name
        /// shorter than 17 characters throws inside the try. Every failure, including a failed
        /// match, ends up as TestResult false, with the exception message as TestMessage.
        /// </summary>
        public override ControllerTestResult TestOpenedController()
        {
            ControllerTestResult operationResult = new ControllerTestResult();

            try
            {
                var deviceName = SerialCommunication.ObtainDeviceName();

                // Тип изделия
                deviceName.Substring(14, 2);
                // Наименование изделия
                var name = deviceName.Substring(10, 7).ToUpper();

                // Count() == 0 means that no entry of MeterDeviceNames matched the name.
                if (MeterDeviceNames.Where(device => name.Replace("-", "").Contains(device.Replace("-", "").ToUpper())).Count() == 0)
                {
                    // Thrown only to reach the catch below, which turns it into a failed result
                    // message.
                    throw new AnswerIncorrectException((Device)Device);
                }

                operationResult.TestResult = true;
                // The success message is formatted with the invariant culture and ends with the
                // upper-cased name.
                operationResult.TestMessage = String.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.M_ConnectionSetWith, name);
            }
            catch (Exception exception)
            {
                operationResult.TestMessage = exception.Message;
                operationResult.TestResult = false;
            }

            return operationResult;
        }

        /// <summary>
        /// Получение дополнительных данных устройства
        /// </summary>
        /// <returns>Данные устройства</returns>
        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            DeviceDiscoveryResult deviceDiscoveryResult = new DeviceDiscoveryResult();

            try
            {
                var deviceName = SerialCommunication.ObtainDeviceName();
                // Only trailing spaces are removed from the name, so the 7-character field
                // becomes, for example, "PAT-86".
                deviceDiscoveryResult.DeviceName = deviceName.Substring(10, 7).TrimEnd(' ');

                // In bootloader mode the serial number is replaced by ElvaLixConsts.Update instead
                // of characters 0–5.
                deviceDiscoveryResult.SerialNumber = PAT86Upgrade.CheckBootloaderMode(deviceName) ? ElvaLixConsts.Update : deviceName.Substring(0, 6);

                deviceDiscoveryResult.SoftwareVersion = string.Concat(deviceName[6], '.', deviceName.Substring(7, 2));

                deviceDiscoveryResult.HardwareVersion = deviceName.Substring(17, 4);
                deviceDiscoveryResult.OperationResult = true;
            }
            catch (Exception exception)
            {
                deviceDiscoveryResult.OperationResult = false;
                deviceDiscoveryResult.ErrorMessage = exception.Message;
            }

            return deviceDiscoveryResult;
        }
        /// <summary>
        /// Напряжение разомкнутый цепи гнезда
        /// </summary>
        public WelderVoltageMeasureResult WelderVoltage(WelderVoltageMeasureInput welderVoltageMeasureInput)
        {
            // The empty result created here is used by ReadMeasurment only for its runtime type.
            // ReadMeasurment replaces it through ref with the object built from the device's
            // measure. The other measurement wrappers below follow the same pattern.
            WelderVoltageMeasureResult result = new WelderVoltageMeasureResult();
            ManualMeasurment(welderVoltageMeasureInput, ref result);
            return result;
        }
        /// <summary>
        /// Ток утечки
        /// </summary>
        public IlMeasureResult Il(IlMeasureInput ilMeasureInput)
        {
            IlMeasureResult result = new IlMeasureResult();
            ManualMeasurment(ilMeasureInput, ref result);
            return result;
        }
        /// <summary>
        /// Запуск измерения тока утечки
        /// </summary>
        public void IlStart(IlMeasureInput ilMeasureInput)
        {
            // Returns right after the Start event. IlReadResult must be called later and blocks
            // until the meter leaves the Measure state.
            StartManualMeasurment(ilMeasureInput);
        }
        /// <summary>
        /// Чтение результата измерения тока утечки
        /// </summary>
        public IlMeasureResult IlReadResult()
        {
            IlMeasureResult  result = new IlMeasureResult();
            ReadMeasurment(ref result);
            return result;
        }

        public void StopMeasure()
        {
            // Stop is sent with a freshly constructed TestParameters and does not use the cached
            // configuration.
            SetEvent(Event.Stop, new TestParameters());
        }
        /// <summary>
        /// Прединспекционные напряжения
        /// </summary>
        public PreVoltageMeasureResult PreVoltage()
        {
            // Nothing is started here. It waits on the current measurement, if any, and then
            // returns the mains L-N and N-PE voltages from the status.
            PreVoltageMeasureResult result = new PreVoltageMeasureResult();
            ReadMeasurment(ref result);
            return result;
        }
        /// <summary>
        /// Запуск измерения сопротивления защитного заземления
        /// </summary>
        public void RpeStart(RpeMeasureInput rpeMeasureInput)
        {
            StartManualMeasurment(rpeMeasureInput);
        }
        /// <summary>
        /// Чтение результата измерения сопротивления защитного заземления
        /// </summary>
        public RpeMeasureResult RpeReadResult()
        {
            RpeMeasureResult result = new RpeMeasureResult();
            ReadMeasurment(ref result);

            return result;
        }
        /// <summary>
        /// Сопротивления защитного заземления
        /// </summary>
        public RpeMeasureResult Rpe(RpeMeasureInput rpeMeasureInput)
        {
            RpeMeasureResult result = new RpeMeasureResult();
            ManualMeasurment(rpeMeasureInput, ref result);
            return result;
        }
        /// <summary>
        /// Автокалибровка Rpe
        /// </summary>
        public RpeAutoZeroMeasureResult RpeAutoZero(RpeAutoZeroMeasureInput rpeMeasureAutoZeroInput)
        {
            RpeAutoZeroMeasureResult result = new RpeAutoZeroMeasureResult();
            ManualMeasurment(rpeMeasureAutoZeroInput, ref result);
            return result;
        }
        /// <summary>
        /// Запуск измерения сопротивления изоляции
        /// </summary>
        public void RisoVoltageEfficient(RisoMeasureInput risoMeasureInput)
        {
            // Only starts the insulation measurement. ReadRisoVoltageEfficitResult must be called
            // afterwards to wait for it and collect the result.
            StartManualMeasurment(risoMeasureInput);
        }
        /// <summary>
        /// Чтение результата измерения сопротивления изоляции
        /// </summary>
        public RisoMeasureResult ReadRisoVoltageEfficitResult()
        {
            RisoMeasureResult result = new RisoMeasureResult();
            ReadMeasurment(ref result);
            return result;
        }
        /// <summary>
        /// Сопротивления изоляции
        /// </summary>
        public RisoMeasureResult Riso(RisoMeasureInput risoMeasureInput)
        {
            RisoMeasureResult result = new RisoMeasureResult();
            ManualMeasurment(risoMeasureInput, ref result);
            return result;
        }
        /// <summary>
        /// Ток подставки
        /// </summary>
        public IsubMeasureResult Isub(IsubMeasureInput isubMeasureInput)
        {
            IsubMeasureResult result = new IsubMeasureResult();
            ManualMeasurment(isubMeasureInput, ref result);
            return result;
        }
        /// <summary>
        /// Ток через PE от L и N соответственно
        /// </summary>
        public IdeltaMeasureResult Idelta(IdeltaMeasureInput ideltaMeasureInput)
        {
            IdeltaMeasureResult result = new IdeltaMeasureResult();
            ManualMeasurment(ideltaMeasureInput, ref result);
            return result;
        }
        /// <summary>
        /// Ток касания
        /// </summary>
        public ItouchMeasureResult Itouch(ItouchMeasureInput itouchMeasureInput)
        {
            ItouchMeasureResult result = new ItouchMeasureResult();
            ManualMeasurment(itouchMeasureInput, ref result);
            return result;
        }
        /// <summary>
        /// Запуск измерения тока касания
        /// </summary>
        public void ItouchStart(ItouchMeasureInput itouchMeasureInput)
        {
            StartManualMeasurment(itouchMeasureInput);
        }
        /// <summary>
        /// Чтение результата измерения тока касания
        /// </summary>
        public ItouchMeasureResult ItouchReadResult()
        {
            ItouchMeasureResult result = new ItouchMeasureResult();
            ReadMeasurment(ref result);
            return result;
        }
        /// <summary>
        /// Измерение сопротивления цепи
        /// </summary>
        public RlnMeasureResult Rln(RlnMeasureInput rlnMeasureInput)
        {
            RlnMeasureResult result = new RlnMeasureResult();
            ManualMeasurment(rlnMeasureInput, ref result);
            return result;
        }
        /// <summary>
        /// Измерение силы защитных контактов
        /// </summary>
        public IpeMeasureResult Ipe(IpeMeasureInput ipeMeasureInput)
        {
            IpeMeasureResult result = new IpeMeasureResult();
            ManualMeasurment(ipeMeasureInput, ref result);
            return result;
        }
        /// <summary>
        /// Измерение потребляемой мощности
        /// </summary>
        public PowerMeasureResult Power(PowerMeasureInput powerMeasureInput)
        {
            PowerMeasureResult result = new PowerMeasureResult();
            ManualMeasurment(powerMeasureInput, ref result);
            return result;
        }
        /// <summary>
        /// Запуск измерения потребляемой мощности
        /// </summary>
        public void PowerStart(PowerMeasureInput powerMeasureInput)
        {
            StartManualMeasurment(powerMeasureInput);
        }
        /// <summary>
        /// Чтение результата измерения потребляемой мощности
        /// </summary>
        public PowerMeasureResult PowerResult()
        {
            PowerMeasureResult result = new PowerMeasureResult();
            ReadMeasurment(ref result);
            return result;
        }
        /// <summary>
        /// Измерение IEC
        /// </summary>
        public IecMeasureResult Iec(IecMeasureInput iecMeasureInput)
        {
            IecMeasureResult result = new IecMeasureResult();
            ManualMeasurment(iecMeasureInput, ref result);
            return result;
        }
        /// <summary>
        /// Тест На срабатыание аппарата защитного отключения
        /// </summary>
        public void RcdCurrentTest(RcdCurrentTestInput rcdCurrentTestInput)
        {
            float rcdCurrent;
            switch (rcdCurrentTestInput.CurrentRcd)
            {
                case Families.PAT.Enums.CurrentRcd.Value10mA: rcdCurrent = 0.01f; break;
                case Families.PAT.Enums.CurrentRcd.Value15mA: rcdCurrent = 0.015f; break;
                case Families.PAT.Enums.CurrentRcd.Value30mA: rcdCurrent = 0.03f; break;
                case Families.PAT.Enums.CurrentRcd.Value100mA: rcdCurrent = 0.1f; break;
                case Families.PAT.Enums.CurrentRcd.Value150mA: rcdCurrent = 0.15f; break;
                default:
                    throw new NotImplementedException();
            }

            rcdCurrent *= 1.04f;

            if (rcdCurrentTestInput.MeasureMethod == Families.PAT.Enums.MeasureMethod.IEC)
            {
                SetPrcdGenerator(rcdCurrent, RcdShape.RcdSinPositive);
            }
            else
            {
                SetRcdGenerator(rcdCurrent, RcdShape.RcdSinPositive);
            }
        }
        /// <summary>
        /// Максимальный ток генератора на время измерения RPE
        /// </summary>
        public double GetMaxCurrentForRpeMeasure(Families.PAT.Enums.RpeCurrent rpeCurrent, double resistance)
        {
            double max = 0;

            double maxByVoltage;
            double maxByPower;
            switch (rpeCurrent)
            {
                case Families.PAT.Enums.RpeCurrent.I200mA:
                    return 0.2;

                case Families.PAT.Enums.RpeCurrent.I10A:
                    max = 10;
                    break;
                case Families.PAT.Enums.RpeCurrent.I25A:
                    max = 25;
                    break;

                case Families.PAT.Enums.RpeCurrent.None:
                    return double.MaxValue;
            }

            const double maxVol = 120;
            const double maxPower = 10; //Сущ.мощность - 10ВА

            maxByVoltage = Math.Sqrt(maxVol / resistance);
            maxByPower = maxPower / resistance;

            return Math.Min(max, Math.Min(maxByVoltage, maxByPower));
        }

        /// <summary>
        /// Replaces the whole cache with a fresh read from the device. Any flag or time edits that
        /// StartManualMeasurment made to the old entries are lost.
        /// </summary>
        public void ReloadConfiguratioMeasurment()
        {
            m_ConfigurationMeasurment = this.GetAllTestParameters();
        }

        /// <summary>
        /// Старт и чтение результата для мененьшей спецификации
        /// </summary>
        void ManualMeasurment<TmeasureResult>(Object measureInput, ref TmeasureResult measureResult)
        {
            // Blocks until the measurement started here finishes or fails, because ReadMeasurment
            // polls without a timeout.
            StartManualMeasurment(measureInput);
            ReadMeasurment(ref measureResult);
        }
        /// <summary>
        /// Старт для мененьшей спецификации
        /// </summary>
        void StartManualMeasurment(Object measureInput)
        {
            // Refuses to start while the meter reports Udet, the same state that ReadMeasurment
            // maps to VoltageOnConnectorsException.
            if (GetStatusInfo().MeterState == MeterState.Udet)
            {
                throw new VoltageOnConnectorsException();
            }

            // Entries are edited in place and stay edited in the cache for later starts.
            // Precondition: some cached entry must match the input. Otherwise testParameters stays
            // null and the calls after the loop throw NullReferenceException.
            TestParameters testParameters = null;
            foreach (TestParameters test in this.m_ConfigurationMeasurment)
            {
                //Напряжение разомкнутый цепи гнезда
                if (measureInput is WelderVoltageMeasureInput && test.MeasureType == MeasureType.WeldU)
                {
                    testParameters = test;
                    // The two dummy-load flags exclude each other: setting one clears the other,
                    // so the cached entry holds only the flag of the latest start.
                    testParameters.FlagsType |= (UInt64)(((WelderVoltageMeasureInput)measureInput).NoLoad ? MeasureFlagsType.U0DummyLoadNo : MeasureFlagsType.U0DummyLoad100mA);
                    testParameters.FlagsType &= ~(UInt64)(((WelderVoltageMeasureInput)measureInput).NoLoad ? MeasureFlagsType.U0DummyLoad100mA : MeasureFlagsType.U0DummyLoadNo);
                    break;
                }
                //Измерение сопротивления цепи
                if (measureInput is RlnMeasureInput && test.MeasureType == MeasureType.RLN)
                {
                    testParameters = test;
                    break;
                }
                //Ток утечки
                if (measureInput is IlMeasureInput)
                {
                    // There is no break in this branch, so the scan goes on: every IL entry gets
                    // the W1/W2 flags and the settle time, and the last one in list order is used.
                    // Any other method throws NotImplementedException on the first entry scanned.
                    switch (((IlMeasureInput)measureInput).MeasureMethod)
                    {
                        case Families.PAT.Enums.MeasureMethod.SocketToW1:
                            if (test.MeasureType == MeasureType.IL)
                            {
                                testParameters = test;
                                testParameters.FlagsType |= (UInt64)MeasureFlagsType.ILW1Only;
                                testParameters.FlagsType &= ~(UInt64)MeasureFlagsType.ILW2Only;
                                testParameters.TimeSetled = Convert.ToUInt16(((IlMeasureInput)measureInput).Time);
                            }
                            break;
                        case Families.PAT.Enums.MeasureMethod.SocketToW2:
                            if (test.MeasureType == MeasureType.IL)
                            {
                                testParameters = test;
                                testParameters.FlagsType |= (UInt64)MeasureFlagsType.ILW2Only;
                                testParameters.FlagsType &= ~(UInt64)MeasureFlagsType.ILW1Only;
                                testParameters.TimeSetled = Convert.ToUInt16(((IlMeasureInput)measureInput).Time);
                            }
                            break;
                        default:
                            throw new NotImplementedException();
                    }
                }
                //Ток через PE от L и N соответственно
                if (measureInput is IdeltaMeasureInput)
                {
                    // The clamp choice picks an IDelta entry with or without the IleakClamps flag.
                    // Without clamps, PRCD entries are excluded too. As with IL, there is no
                    // break, so the last matching entry wins.
                    switch (((IdeltaMeasureInput)measureInput).UseClamps)
                    {
                        case Families.PAT.Enums.UseClamps.Yes:
                            if (test.MeasureType == MeasureType.IDelta && test.Is(MeasureFlagsType.IleakClamps))
                            {
                                testParameters = test;
                                testParameters.TimeSetled = Convert.ToUInt16(((IdeltaMeasureInput)measureInput).Time);
                            }
                            break;
                        case Families.PAT.Enums.UseClamps.No:
                            if (test.MeasureType == MeasureType.IDelta && !test.Is(MeasureFlagsType.IleakClamps) && !test.Is(MeasureFlagsType.IleakPrcd))
                            {
                                testParameters = test;
                                testParameters.TimeSetled = Convert.ToUInt16(((IdeltaMeasureInput)measureInput).Time);
                            }
                            break;
                        default:
                            throw new NotImplementedException();
                    }
                }
                //Ток подставки
                if (measureInput is IsubMeasureInput)
                {
                    if (test.MeasureType == MeasureType.ISub)
                    {
                        testParameters = test;
                        testParameters.TimeSetled = Convert.ToUInt16(((IsubMeasureInput)measureInput).Time);
                        break;
                    }
                }
                //Измерение IEC
                if (measureInput is IecMeasureInput)
                {
                    if (test.MeasureType == MeasureType.Iec)
                    {
                        testParameters = test;
                        break;
                    }
                }
                //Измерение силы защитных контактов
                if (measureInput is IpeMeasureInput)
                {
                    if (test.MeasureType == MeasureType.IPe && !test.Is(MeasureFlagsType.IleakClamps))
                    {
                        testParameters = test;
                        testParameters.TimeSetled = Convert.ToUInt16(((IpeMeasureInput)measureInput).Time);
                        break;
                    }
                }
                //Ток касания
                if (measureInput is ItouchMeasureInput)
                {
                    if (test.MeasureType == MeasureType.IT)
                    {
                        testParameters = test;
                        testParameters.TimeSetled = Convert.ToUInt16(((ItouchMeasureInput)measureInput).Time);
                        break;
                    }
                }
                //Сопротивление изоляции
                if (measureInput is RisoMeasureInput)
                {
                    // An entry is chosen only when both the connection method and the generator
                    // voltage match the same entry, for example SocketPeToW with Riso500V needs a
                    // RisoWelderPeW entry that has the Riso500V flag. Socket and ProbeToSocket
                    // both select RisoLNPe entries.
                    Boolean measureMethodEqual = false;
                    Boolean riso1000VEqual = false;

                    switch (((RisoMeasureInput)measureInput).MeasureMethod)
                    {
                        case Families.PAT.Enums.MeasureMethod.SocketLnToW:
                            measureMethodEqual = test.MeasureType == MeasureType.RisoWelderLNW;
                            break;

                        case Families.PAT.Enums.MeasureMethod.SocketPeToW:
                            measureMethodEqual = test.MeasureType == MeasureType.RisoWelderPeW;
                            break;

                        case Families.PAT.Enums.MeasureMethod.ProbeToProbe:
                            measureMethodEqual = test.MeasureType == MeasureType.Riso && test.Is(MeasureFlagsType.RisoProbeProbe);
                            break;

                        case Families.PAT.Enums.MeasureMethod.Socket:
                        case Families.PAT.Enums.MeasureMethod.ProbeToSocket:
                            measureMethodEqual = test.MeasureType == MeasureType.Riso && test.Is(MeasureFlagsType.RisoLNPe);
                            break;

                        case Families.PAT.Enums.MeasureMethod.IEC:
                            measureMethodEqual = test.MeasureType == MeasureType.Riso && test.Is(MeasureFlagsType.RisoIec);
                            break;

                        default:
                            throw new NotImplementedException();
                    }

                    switch (((RisoMeasureInput)measureInput).RisoUn)
                    {
                        case Families.PAT.Enums.RisoGeneratorVoltage.Riso100V:
                            riso1000VEqual = ((test.MeasureType == MeasureType.Riso) || (test.MeasureType == MeasureType.RisoWelderLNW) || (test.MeasureType == MeasureType.RisoWelderPeW)) && test.Is(MeasureFlagsType.Riso100V);
                            break;

                        case Families.PAT.Enums.RisoGeneratorVoltage.Riso250V:
                            riso1000VEqual = ((test.MeasureType == MeasureType.Riso) || (test.MeasureType == MeasureType.RisoWelderLNW) || (test.MeasureType == MeasureType.RisoWelderPeW)) && test.Is(MeasureFlagsType.Riso250V);
                            break;

                        case Families.PAT.Enums.RisoGeneratorVoltage.Riso500V:
                            riso1000VEqual = ((test.MeasureType == MeasureType.Riso) || (test.MeasureType == MeasureType.RisoWelderLNW) || (test.MeasureType == MeasureType.RisoWelderPeW)) && test.Is(MeasureFlagsType.Riso500V);
                            break;

                        case Families.PAT.Enums.RisoGeneratorVoltage.Riso1000V:
                            riso1000VEqual = ((test.MeasureType == MeasureType.Riso) || (test.MeasureType == MeasureType.RisoWelderLNW) || (test.MeasureType == MeasureType.RisoWelderPeW)) && test.Is(MeasureFlagsType.Riso1000V);
                            break;

                        default:
                            throw new NotImplementedException();
                    }

                    if (riso1000VEqual & measureMethodEqual)
                    {
                        testParameters = test;
                        testParameters.TimeSetled = Convert.ToUInt16(((RisoMeasureInput)measureInput).Time);
                        break;
                    }
                }
                //Сопротивления защитного заземления
                if (measureInput is RpeMeasureInput)
                {
                    // Method and test current must both match the same Rpe entry. IEC additionally
                    // excludes entries with the RcdPrcd or RcdPrcdS flags. A current outside 200
                    // mA, 10 A and 25 A matches nothing and throws nothing here.
                    Boolean measureMethodEqual = false;
                    Boolean rpeAmountEqual = false;

                    switch (((RpeMeasureInput)measureInput).MeasureMethod)
                    {
                        case Families.PAT.Enums.MeasureMethod.ProbeToProbe:
                            measureMethodEqual = test.MeasureType == MeasureType.Rpe && test.Is(MeasureFlagsType.RpeProbeProbe);
                            break;

                        case Families.PAT.Enums.MeasureMethod.ProbeToSocket:
                            measureMethodEqual = test.MeasureType == MeasureType.Rpe && test.Is(MeasureFlagsType.RpeProbe);
                            break;

                        case Families.PAT.Enums.MeasureMethod.IEC:
                            measureMethodEqual = test.MeasureType == MeasureType.Rpe && test.Is(MeasureFlagsType.RpeIec) && !test.Is(MeasureFlagsType.RcdPrcd) && !test.Is(MeasureFlagsType.RcdPrcdS);
                            break;

                        default:
                            throw new NotImplementedException();
                    }


                    switch (((RpeMeasureInput)measureInput).RpeCurrent)
                    {
                        case Families.PAT.Enums.RpeCurrent.I200mA:
                            rpeAmountEqual = test.MeasureType == MeasureType.Rpe && test.Is(MeasureFlagsType.Rpe200mA);
                            break;

                        case Families.PAT.Enums.RpeCurrent.I10A:
                            rpeAmountEqual = test.MeasureType == MeasureType.Rpe && test.Is(MeasureFlagsType.Rpe10A);
                            break;

                        case Families.PAT.Enums.RpeCurrent.I25A:
                            rpeAmountEqual = test.MeasureType == MeasureType.Rpe && test.Is(MeasureFlagsType.Rpe25A);
                            break;
                    }

                    if (rpeAmountEqual & measureMethodEqual)
                    {
                        testParameters = test;
                        testParameters.TimeSetled = Convert.ToUInt16(((RpeMeasureInput)measureInput).Time);
                        break;
                    }
                }
                //Автокалибровка Rpe
                if (measureInput is RpeAutoZeroMeasureInput)
                {
                    if (test.MeasureType == MeasureType.RpeAutozero)
                    {
                        testParameters = test;
                        break;
                    }
                }
                if (measureInput is PowerMeasureInput)
                {
                    // With the auxiliary current input, the plain IDelta entry (no PRCD, no
                    // clamps) is used and IleakLNInvert is cleared on it. ReadMeasurment then
                    // receives an IdeltaMeasure and fills only the IN field of the power result.
                    // That flag change persists for later Idelta starts on the same entry.
                    if (((PowerMeasureInput)measureInput).UseCurrentAux == Families.PAT.Enums.UseCurrentAux.Yes)
                    {
                        if (test.MeasureType == MeasureType.IDelta && !test.Is(MeasureFlagsType.IleakPrcd) && !test.Is(MeasureFlagsType.IleakClamps))
                        {
                            testParameters = test;
                            testParameters.TimeSetled = Convert.ToUInt16(((PowerMeasureInput)measureInput).Time);
                            testParameters.FlagsType &= ~(UInt64)MeasureFlagsType.IleakLNInvert;
                        }
                    }
                    else
                    {
                        // With clamps, a Power entry must have both PowerClamps and PowerVoltT1.
                        // Without clamps, it must have neither IleakClamps nor PowerVoltT1.
                        switch (((PowerMeasureInput)measureInput).UseClamps)
                        {
                            case Families.PAT.Enums.UseClamps.Yes:
                                if (test.MeasureType == MeasureType.Power && test.Is(MeasureFlagsType.PowerClamps) && test.Is(MeasureFlagsType.PowerVoltT1))
                                {
                                    testParameters = test;
                                    testParameters.TimeSetled = Convert.ToUInt16(((PowerMeasureInput)measureInput).Time);
                                }
                                break;
                            case Families.PAT.Enums.UseClamps.No:
                                if (test.MeasureType == MeasureType.Power && !test.Is(MeasureFlagsType.IleakClamps) && !test.Is(MeasureFlagsType.PowerVoltT1))
                                {
                                    testParameters = test;
                                    testParameters.TimeSetled = Convert.ToUInt16(((PowerMeasureInput)measureInput).Time);
                                }
                                break;
                            default:
                                throw new NotImplementedException();
                        }
                    }
                }
            }

            // Every start forces the Un230V mains setting and clears the 60 Hz option, overriding
            // whatever the chosen entry held.
            testParameters.SetMainsVoltage(MainsVoltages.Un230V);
            testParameters.SetMainsFrequency60Hz(false);

            SetEvent(Event.Start, testParameters);
        }
        /// <summary>
        ///Чтение результата 
        /// </summary>
        void ReadMeasurment<TmeasureResult>(ref TmeasureResult measureResult)
        {
            // Polls in a tight loop with no delay or overall timeout, as long as the meter reports
            // Measure. Each pass is one serial status query.
            Status status = GetStatusInfo();
            do
            {
                status = GetStatusInfo();
            } while (status.MeterState == MeterState.Measure);

            // A nonzero main error is reported before the meter state is looked at, even if the
            // state is Idle.
            if (status.MainError != 0)
            {
                throw new Exception(status.MainErrorText);
            }

            // Only Idle produces a result. Udet and NoMains get their own exception types, and any
            // other state throws with the enum name as its message.
            switch (status.MeterState)
            {
                case MeterState.Idle:

                    // Any failure while converting, such as a measure of an unexpected type or a
                    // missing value, is replaced by the generic M_NoResults message, and the
                    // original exception is discarded.
                    try
                    {
                        if (measureResult is IlMeasureResult)
                        {
                            // The result type is chosen by testing the caller's placeholder.
                            // Fields that this device does not report are filled with double.NaN
                            // or false. Leakage is read from the same IT value that the
                            // touch-current result uses.
                            measureResult = (TmeasureResult)(Object)new IlMeasureResult(((ITMeasure)status.Measure).IT.Value, double.NaN);
                        }
                        if (measureResult is IecMeasureResult)
                        {
                            // The IEC result carries only the IecLnInv flag. Its Rpe and Riso
                            // parts are empty results.
                            measureResult = (TmeasureResult)(Object)new IecMeasureResult(new RpeMeasureResult(),
                                                                                               new RisoMeasureResult(), ((IecMeasure)status.Measure).Is(ResultsFlags.IecLnInv));
                        }
                        if (measureResult is PreVoltageMeasureResult)
                        {
                            measureResult = (TmeasureResult)(Object)new PreVoltageMeasureResult(status.UMainsLN.Value, status.UMainsNPe.Value);
                        }
                        if (measureResult is RisoMeasureResult)
                        {
                            measureResult = (TmeasureResult)(Object)new RisoMeasureResult(((RisoMeasure)status.Measure).RisoR.Value, ((RisoMeasure)status.Measure).RisoU.Value,
                                                                                               ((RisoMeasure)status.Measure).RisoI.Value, double.NaN, false);
                        }
                        if (measureResult is IdeltaMeasureResult)
                        {
                            measureResult = (TmeasureResult)(Object)new IdeltaMeasureResult(((IdeltaMeasure)status.Measure).Idelta.Value,
                                                                                                 double.NaN);
                        }
                        if (measureResult is IsubMeasureResult)
                        {
                            measureResult = (TmeasureResult)(Object)new IsubMeasureResult(((ISubMeasure)status.Measure).ISub.Value,
                                                                                               double.NaN);
                        }
                        if (measureResult is ItouchMeasureResult)
                        {
                            measureResult = (TmeasureResult)(Object)new ItouchMeasureResult(((ITMeasure)status.Measure).IT.Value,
                                                                                                 double.NaN, false);
                        }
                        if (measureResult is RpeMeasureResult)
                        {
                            measureResult = (TmeasureResult)(Object)new RpeMeasureResult(((RpeMeasure)status.Measure).RpeR.Value,
                                                                                              double.NaN);
                        }
                        if (measureResult is RpeAutoZeroMeasureResult)
                        {
                            measureResult = (TmeasureResult)(Object)new RpeAutoZeroMeasureResult(((RpeMeasure)status.Measure).Rpe200mAAutoZero.Value,
                                                                                                      ((RpeMeasure)status.Measure).Rpe25AAutoZero.Value,
                                                                                                      ((RpeMeasure)status.Measure).Rpe25AAutoZero.Value);
                        }
                        if (measureResult is RlnMeasureResult)
                        {
                            measureResult = (TmeasureResult)(Object)new RlnMeasureResult(((RLNMeasure)status.Measure).RLN.Value,
                                                                                              false);
                        }
                        if (measureResult is IpeMeasureResult)
                        {
                            measureResult = (TmeasureResult)(Object)new IpeMeasureResult(((IPeMeasure)status.Measure).IPe.Value,
                                                                                              double.NaN);
                        }
                        //Измерение потребляемой мощности 
                        if (measureResult is PowerMeasureResult)
                        {
                            // A PowerMeasure fills apparent power, active power, power factor,
                            // current and voltage. An IdeltaMeasure, which the auxiliary-current
                            // start produces, fills only IN. Any other measure leaves the caller's
                            // empty placeholder in place.
                            if (status.Measure is PowerMeasure)
                            {
                                measureResult = (TmeasureResult)(Object)new PowerMeasureResult(((PowerMeasure)status.Measure).PowerS.Value, ((PowerMeasure)status.Measure).PowerP.Value,
                                                                                              ((PowerMeasure)status.Measure).PF.Value, ((PowerMeasure)status.Measure).I.Value,
                                                                                              double.NaN, ((PowerMeasure)status.Measure).U.Value);
                            }
                            else if (status.Measure is IdeltaMeasure)
                            {
                                measureResult = (TmeasureResult)(Object)new PowerMeasureResult(double.NaN,
                                                                                              double.NaN, double.NaN, double.NaN,
                                                                                              ((IdeltaMeasure)status.Measure).IN.Value, double.NaN);
                            }
                        }
                        if (measureResult is WelderVoltageMeasureResult)
                        {
                            measureResult = (TmeasureResult)(Object)new WelderVoltageMeasureResult(((U0Measure)status.Measure).Urms.Value, ((U0Measure)status.Measure).Upeak.Value, double.NaN);
                        }
                    }
                    catch
                    {
                        throw new Exception(Properties.Resources.M_NoResults);
                    }

                    break;
                case MeterState.Udet:
                    throw new VoltageOnConnectorsException();
                case MeterState.NoMains:
                    throw new NoMainsException();
                case MeterState.Error:
                    throw new Exception(status.MainErrorText);
                default:
                    throw new Exception(Enum.GetName(typeof(MeterState), status.MeterState));

            }
        }

        /// <summary>
        /// Обновление ПО с заменой вектора прерывания, грузчика и самого ПО
        /// </summary>
        /// <param name="artifactsPath">Путь к файлам обновления</param>
        public void UpdateProcess(string artifactsPath)
        {
            ExceptionDispatchInfo exInfo = null;
            PAT86Upgrade patUpdate = null;

            var thread = new Thread(() =>
            {
                try
                {
                    _updateInProgress = true;
                    // Counts failed attempts. Failures 1 to 5 lead to a retry, and the sixth
                    // failure is rethrown to the outer catch.
                    int failured = 0;
                    while (true)
                    {
                        try
                        {
                            Thread.Sleep(500);
                            patUpdate = new PAT86Upgrade(Device as Interfaces.IUpgrade);
                            patUpdate.UpgradeFinalFirmware(artifactsPath);
                            break;
                        }
                        catch (Exception)
                        {
                            if (failured >= 5)
                            {
                                throw;
                            }
                        }
                        failured++;
                    }
                }
                catch (Exception ex)
                {
                    // The exception is captured here because an exception thrown on a worker
                    // thread cannot reach the caller directly. UpdateProcess rethrows it after the
                    // thread ends.
                    exInfo = ExceptionDispatchInfo.Capture(ex);
                }
                finally
                {
                    _updateInProgress = false;
                }
            })
            { Name = "Pat9x_serial_upgrade" };
            thread.Start();
            while (thread.IsAlive)
            {
                Thread.Sleep(1);
                // patUpdate is replaced on each attempt, so the progress reported is that of the
                // current attempt. It stays null until the first attempt has started.
                if (patUpdate != null)
                {
                    UpdateProgress = patUpdate.Progress;
                }
            }

            // Rethrows the captured exception with its original stack trace. Nothing is thrown if
            // the upgrade succeeded.
            exInfo?.Throw();
        }

        public Dictionary<AdapterCode, AdapterStates> GetAdapters()
        {
            // Always returns a new, empty dictionary, so no adapter is ever reported.
            return new Dictionary<AdapterCode, AdapterStates>();
        }
    }
}
