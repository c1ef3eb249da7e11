/*
 * Drives a PAT-family meter over a serial link by configuring the port and relaying single
 * commands to SerialCommunication. These commands cover generators, relays, settings, memory and
 * firmware pages, with enum arguments sent as bytes. Measurements run through polling loops that
 * call GetStatusInfo about every 100 ms. Each start first reads settings and test parameters from
 * the meter, adjusts them and writes them back, then presses Stop and Start for the chosen
 * function. Results come from measurement memory page 255/255 once bit 28 or 29 of its Results
 * word is set, taken from the last entries of MeasuresArray. Blocking, start-only and read-only
 * variants share these steps, so a start-only call is meant to be followed by the matching read
 * call.
 */
using System;
using System.Linq;
using Telbetor.IO;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers.MeasureMemoryContainers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10
{
    /// <summary>
    /// The PAT10SerialController class provides functions that allow controlling measurements with the PAT1000 instrument.
    /// It uses PAT10SerialPortCommunication for data exchange with the instrument.
    /// </summary>
    public abstract class PAT10SerialController<TSerialPortCommunication, TFrameBuilder> :
                          EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>,
                          ISettingsAutodetection,
                          IPatMeasurmentResult,
                          IDiscoverableDeviceController
        where TSerialPortCommunication : PAT10SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : PAT10FrameBuilder, new()
    {

        #region EepromDeviceController overrides

        /// <summary>
        /// The name of coefficient for the power supply unit
        /// </summary>
        public override string CoeffABattery
        { get { return @"BATTERY_A"; } }

        /// <summary>
        /// The name of coefficient for the power supply unit
        /// </summary>
        public override string CoeffBBattery
        { get { return @"BATTERY_B"; } }

        /// <summary>
        /// Minimal power supply voltage of the instrument - in volts.
        /// </summary>
        public override double MinimalSupplyVoltage
        {
            // The three supply limits are ordered 6.2 < 6.6 < 13.0 V, so a voltage between the
            // minimal and warning values is still in range but in the warning band.
            get { return 6.2; }
        }

        /// <summary>
        /// Warning power supply voltage of the instrument - in volts.
        /// </summary>
        public override double WarningSupplyVoltage
        {
            get { return 6.6; }
        }

        /// <summary>
        /// Maximal power supply voltage of the instrument - in volts.
        /// </summary>
        public override double MaximalSupplyVoltage
        {
            get { return 13.0; }
        }

        /// <summary>
        /// Stores the date as whole seconds since 2000-01-01 00:00 in an unsigned 32-bit value. For
        /// example, 2000-01-02 12:00:30 gives 129630. The double-to-UInt32 cast drops any fraction
        /// of a second, and the DateTime Kind plays no part in the subtraction.
        /// </summary>
        public void SetCheckingTime(DateTime dateTime)
        {
            // This epoch must stay identical to the one in ReadCheckingTime, or a value written
            // here is read back shifted.
            DateTime conformityCharacteristicsDate = new DateTime(2000, 1, 1, 0, 0, 0);
            TimeSpan timeSpan = dateTime - conformityCharacteristicsDate;
            SerialCommunication.WriteNextCalibrationDateInSec((UInt32)timeSpan.TotalSeconds);
        }

        /// <summary>
        /// Inverse of SetCheckingTime. The stored seconds are added to 2000-01-01 00:00, so 129630
        /// reads back as 2000-01-02 12:00:30. A round trip loses only the sub-second part.
        /// </summary>
        public DateTime ReadCheckingTime()
        {
            uint seconds = SerialCommunication.ReadNextCalibrationDateInSec();
            DateTime conformityCharacteristicsDate = new DateTime(2000, 1, 1, 0, 0, 0);
            return conformityCharacteristicsDate.AddSeconds(seconds);
        }

        /// <summary>
        /// Returns false only when the current port properties cannot be imported. After a
        /// successful import, the control block and timeouts are edited, applied and purged, and
        /// the port properties are written. A failure at that final step throws instead of
        /// returning false, so a caller sees a false result only for the import step.
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters()
        {
            if (!SerialPort.ImportPortProperties())
                return false;

            // The control block and timeouts are fetched from the port, edited below and handed
            // back through SetDeviceControlBlock and SetTimeouts, so edits have no effect until
            // those calls.
            var deviceControlBlock = SerialPort.DeviceControlBlock;
            var communicationTimeouts = SerialPort.Timeouts;

            // Together these fields set 115200 baud, 8 data bits, no parity and one stop bit, with
            // hardware CTS/DSR handshaking and XON/XOFF flow control all switched off.
            deviceControlBlock.BaudRate = Baudrate.Bauds115200;    // ustawienie docelowego baudrate 
            deviceControlBlock.Parity = Parity.NoParity;          // ustawienie bitu parity
            deviceControlBlock.StopBits = IO.SerialCommunication.Advanced.StopBits.OneStopBit;  // ustawienie bitów stopu
            deviceControlBlock.ByteSize = 8;                      // ustawienie długości ramki
            deviceControlBlock.EofCharacter = 0xC8;               // jak dostaniemy ten znak to kończymy doczyt do naszego bufora
            deviceControlBlock.RtsControl = RtsControl.Enable;    // enable = 1
            deviceControlBlock.DtrControl = DtrControl.Disable;   // disable= 0
            deviceControlBlock.OutXCtsFlow = false;               // odbieranie bitu informującego o gotowości Chrl RFR
            deviceControlBlock.OutXDsrFlow = false;               // odbiernie bitu informującego... Clr DSR
            deviceControlBlock.InX = false;                       // przesył danych gdy nadmiarX CTRL S / CLTR Q
            deviceControlBlock.OutX = false;                      // odbieranie danych gdy nadmiarX 

            // ustawienie Timeout na doczytywanie danych
            communicationTimeouts.ReadIntervalTimeout = 0;         // maksymalny czas pomiędzy dochodzącymi znakami
            // With these read values, a request for 264 bytes may wait up to 300 + 264 × 1 = 564
            // ms before the read gives up.
            communicationTimeouts.ReadTotalTimeoutConstant = 300;  // stała określająca ile czasu chcemy czekac na nowe dane w ms
            communicationTimeouts.ReadTotalTimeoutMultiplier = 1;  // stała określająca dla danej ilości bajtów ile czasu będziemy czekać na nowe dane w ms liczony jest ze wzoru ReadTotalTimeoutConstant + ileBajtow x tO multiply
            // By the same pattern, writing 10 bytes allows 100 + 10 × 2 = 120 ms.
            communicationTimeouts.WriteTotalTimeoutConstant = 100; // stała określająca przez ile czasu Wysyłam - w zaimplementowanym sterowniku nie korzystam z niej bo piszę bez sprawdzania czy bufer jest pusty
            communicationTimeouts.WriteTotalTimeoutMultiplier = 2; // stała j.w tylko dla wysyłania - w zaimplementowanym sterowniku nie korzystam z niej bo piszę bez sprawdzania czy bufer jest pusty

            // The block and the timeouts are applied before the purge, so bytes left from earlier
            // settings are discarded under the new configuration.
            SerialPort.SetDeviceControlBlock(deviceControlBlock);
            SerialPort.SetTimeouts(communicationTimeouts, SerialPort.Delays);

            // Discarding pending input and output keeps stale bytes from being taken as the first
            // reply after configuration.
            SerialPort.Purge(true, true, true, true);	// clear input and output buffer

            if(!SerialPort.SetPortProperties())
                throw new InvalidPortSettingsException();
            return true;
        }
        #endregion
        #region Functions

        /// <summary>
        /// The Ranges value is sent to the meter as a single byte channel number. The result is an
        /// unscaled float reading of that channel.
        /// </summary>
        public float VoltageNoScaleMeasure(Ranges channel)
        {
            return SerialCommunication.VoltageNoScaleMeasure((byte)channel);
        }

        public float CheckMeasure(Ranges channel)
        {
            return SerialCommunication.CheckMeasure((byte)channel);
        }

        /// <summary>
        /// Returns the float value the communication layer reports after setting the RCD generator.
        /// The current enum is sent as one byte.
        /// </summary>
        public float SetRcdGenerator(RcdGeneratorCurrent current)
        {
            return SerialCommunication.SetRcdGenerator((byte)current);
        }

        /// <summary>
        /// The Riso generator voltage enum is sent as one byte, the same mapping that
        /// ManualMeasurment and StartMeasurment use to pick the 250 V or 500 V functions.
        /// </summary>
        public void SetRisoGenerator(RisoGeneratorVoltage voltage)
        {
            SerialCommunication.SetRisoGenerator((byte)voltage);
        }

        public void SetRpe200maRpe10aGenerator()
        {
            SerialCommunication.SetRpe200maRpe10aGenerator();
        }

        public void SetIsubGenerator()
        {
            SerialCommunication.SetIsubGenerator();
        }

        public void ResetAllGenerators()
        {
            SerialCommunication.ResetAllGenerators();
        }

        /// <summary>
        /// The relay is addressed by the RelayId value cast to one byte, and state selects on or
        /// off.
        /// </summary>
        public void SetRelay(RelayId relayId, bool state)
        {
            SerialCommunication.SetRelay((byte)relayId, state);
        }

        /// <summary>
        /// Blokada pomiarów. Resetuje timery od ostatniego wykonanego pomiaru.
        /// </summary>
        public void ResetDiagnosticTimers()
        {
            SerialCommunication.ResetDiagnosticTimers();
        }

        /// <summary>
        /// The function reads the currently battery supply voltage.
        /// </summary>
        /// <returns>Battery supply voltage value in hardware units.</returns>
        public override double GetSupplyVoltageBit()
        {
            // Reads the battery channel RANGE_U_ACU without scaling. The float is widened to
            // double, so the value stays in hardware units rather than volts.
            return VoltageNoScaleMeasure(Ranges.RANGE_U_ACU);
        }

        public void ResetSetupSettings()
        {
            SerialCommunication.ResetSettings();
        }

        public void ClearMemory()
        {
            SerialCommunication.ClearMemory();
        }

        /// <summary>
        /// These three forwarders make up a firmware upgrade exchange: erase and enter calibration
        /// mode, send pages by number with a quarter-page buffer each, then send the CRC. Nothing
        /// in this class enforces that order or checks page numbering.
        /// </summary>
        public void UpgradeEraseMemoryEnterCalibrationMode()
        {
            SerialCommunication.UpgradeEraseMemoryEnterCalibrationMode();
        }

        public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)
        {
            SerialCommunication.UpgradeSendPage(pageNumber, quarterPage);
        }

        public void UpgradeSendCrcAndComplete(ushort crc)
        {
            SerialCommunication.UpgradeSendCrcAndComplete(crc);
        }

        /// <summary>
        /// The same boot loader check as the PAT-86, on the device name.
        /// </summary>
        public bool CheckBootloaderMode()
        {
            return PAT86.PAT86Upgrade.CheckBootloaderMode(ObtainDeviceName());
        }

        public MeasureMemoryResultContainer ReadMeasureMemoryPage(byte bank, byte cell)
        {
            // The bank and cell select the memory page, and 264 is passed to the communication
            // layer as the third argument. The measurement loops always call this with bank 255
            // and cell 255 and then check that the container reports that same address.
            return new MeasureMemoryResultContainer(SerialCommunication.ReadMeasureMemoryPage(bank, cell, 264));
        }

        public TestParametersContainer ReadTestParameters(TestTypeEnum testType)
        {
            // The raw parameter block for the given test type is wrapped in a container.
            // ManualMeasurment and StartMeasurment change its Measures entries and send it back
            // through WriteTestParamters, which transmits the container's Buffer.
            return new TestParametersContainer(SerialCommunication.ReadTestParameters(testType));
        }

        public void WriteTestParamters(TestParametersContainer testParameters)
        {
            // Only testParameters.Buffer is sent, so any change must be present in Buffer when
            // this is called.
            SerialCommunication.WriteTestParameters(testParameters.Buffer);
        }

        public SettingsContainer ReadSettings()
        {
            // Settings follow the same read, modify and write pattern: the measurement routines
            // read them here, change Un, auto-zero and RLn fields, and send Buffer back with
            // WriteSettings.
            return new SettingsContainer(SerialCommunication.ReadSettings());
        }

        public void WriteSettings(SettingsContainer settings)
        {
            SerialCommunication.WriteSettings(settings.Buffer);
        }

        public GetStatusInfoResult GetStatusInfo()
        {

            // Every polling loop calls this once per pass. The returned object carries MainError,
            // Udet, BatteryState, MeterState and the mains voltages used by ReadPreVoltage.
            return new GetStatusInfoResult(SerialCommunication.GetStatusInfo());
        }

        public void SetFunctionKey(FunctionTypeEnum function, KeysOrderEnum key)
        {
            SerialCommunication.SetFunctionKey(function, key);
        }

        public bool CheckCalibrationMode()
        {
            return SerialCommunication.CheckCalibrationMode();
        }

        public void ClearAll()
        {
            SerialCommunication.ClearAll();
        }

        #endregion

        #region IPatMeasurment

        public WelderVoltageMeasureResult WelderVoltage(WelderVoltageMeasureInput welderVoltageMeasureInput)
        {
            throw new NotImplementedException();
        }

        public IlMeasureResult Il(IlMeasureInput ilMeasureInput)
        {
            throw new NotImplementedException();
        }

        public void IlStart(IlMeasureInput ilMeasureInput)
        {
            throw new NotImplementedException();
        }

        public IlMeasureResult IlReadResult()
        {
            throw new NotImplementedException();
        }

        public RpeAutoZeroMeasureResult RpeAutoZero(RpeAutoZeroMeasureInput rpeMeasureAutoZeroInput)
        {
            throw new NotImplementedException();
        }

        public void StopMeasure()
        {
            throw new NotImplementedException();
        }

        public PreVoltageMeasureResult PreVoltage()
        {
            // Takes one status snapshot through ReadPreVoltage. No measurement is started and the
            // meter is not polled in a loop.
            PreVoltageMeasureResult measureResult = new PreVoltageMeasureResult();
            ReadPreVoltage(ref measureResult);
            return measureResult;
        }

        public void RpeStart(RpeMeasureInput rpeMeasureInput)
        {
            // Only configures and starts the Rpe measurement, returning once the Start key has
            // been sent. The result must be collected afterwards with RpeReadResult.
            StartMeasurment(rpeMeasureInput);
        }

        public RpeMeasureResult RpeReadResult()
        {
            // The empty instance only tells ReadMeasurment which result type to build. It is
            // replaced by a filled one when the meter reports a finished result. This wait has no
            // deadline.
            RpeMeasureResult measureResult = new RpeMeasureResult();
            ReadMeasurment(ref measureResult);
            return measureResult;
        }

        public RpeMeasureResult Rpe(RpeMeasureInput rpeMeasureInput)
        {
            RpeMeasureResult measureResult = new RpeMeasureResult();
            // Blocking form: ManualMeasurment configures, starts and waits for the result. It
            // throws TimeoutException once the Rpe time plus 30 seconds has passed.
            ManualMeasurment(rpeMeasureInput, ref measureResult);
            return measureResult;
        }

        /// <summary>
        /// Start-only Riso counterpart of RpeStart; ReadRisoVoltageEfficitResult then collects the
        /// value.
        /// </summary>
        public void RisoVoltageEfficient(RisoMeasureInput risoMeasureInput)
        {
            StartMeasurment(risoMeasureInput);
        }

        public RisoMeasureResult ReadRisoVoltageEfficitResult()
        {
            RisoMeasureResult measureResult = new RisoMeasureResult();
            ReadMeasurment(ref measureResult);
            return measureResult;
        }

        public RisoMeasureResult Riso(RisoMeasureInput risoMeasureInput)
        {
            RisoMeasureResult measureResult = new RisoMeasureResult();
            ManualMeasurment(risoMeasureInput, ref measureResult);
            return measureResult;
        }

        /// <summary>
        /// Isub, Idelta, Itouch, Rln and Iec use the same blocking pattern. The fresh result object
        /// passed in selects which branch of ManualMeasurment fills it.
        /// </summary>
        public IsubMeasureResult Isub(IsubMeasureInput isubMeasureInput)
        {
            IsubMeasureResult measureResult = new IsubMeasureResult();
            ManualMeasurment(isubMeasureInput, ref measureResult);
            return measureResult;
        }
        public IdeltaMeasureResult Idelta(IdeltaMeasureInput ideltaMeasureInput)
        {
            IdeltaMeasureResult measureResult = new IdeltaMeasureResult();
            ManualMeasurment(ideltaMeasureInput, ref measureResult);
            return measureResult;
        }

        public ItouchMeasureResult Itouch(ItouchMeasureInput itouchMeasureInput)
        {
            ItouchMeasureResult measureResult = new ItouchMeasureResult();
            ManualMeasurment(itouchMeasureInput, ref measureResult);
            return measureResult;
        }

        public void ItouchStart(ItouchMeasureInput itouchMeasureInput)
        {
            StartMeasurment(itouchMeasureInput);
        }

        public ItouchMeasureResult ItouchReadResult()
        {
            ItouchMeasureResult measureResult = new ItouchMeasureResult();
            ReadMeasurment(ref measureResult);
            return measureResult;
        }

        public RlnMeasureResult Rln(RlnMeasureInput rlnMeasureInput)
        {
            // Rln has no time field of its own, so ManualMeasurment leaves the measure time at 0
            // and the deadline becomes 30 seconds.
            RlnMeasureResult measureResult = new RlnMeasureResult();
            ManualMeasurment(rlnMeasureInput, ref measureResult);
            return measureResult;
        }

        public IpeMeasureResult Ipe(IpeMeasureInput ipeMeasureInput)
        {
            throw new NotImplementedException();
        }

        public PowerMeasureResult Power(PowerMeasureInput powerMeasureInput)
        {
            throw new NotImplementedException();
        }

        public void PowerStart(PowerMeasureInput powerMeasureInput)
        {
            throw new NotImplementedException();
        }

        public PowerMeasureResult PowerResult()
        {
            throw new NotImplementedException();
        }

        public IecMeasureResult Iec(IecMeasureInput iecMeasureInput)
        {
            // Iec is handled only by ManualMeasurment, which sets up two measure slots and returns
            // both results in one object.
            IecMeasureResult measureResult = new IecMeasureResult();
            ManualMeasurment(iecMeasureInput, ref measureResult);
            return measureResult;
        }

        public void RcdCurrentTest(RcdCurrentTestInput rcdCurrentTestInput)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the smallest of three limits: the nominal current, the square root of 120
        /// divided by resistance, and 10 divided by resistance. For 10 A and 0.1 Ω, min(10, 34.64,
        /// 100) gives 10. For 25 A and 2 Ω, min(25, 7.75, 5) gives 5. For 25 A and 0.5 Ω, min(25,
        /// 15.49, 20) gives 15.49. The 200 mA and None cases return before any division.
        /// </summary>
        public double GetMaxCurrentForRpeMeasure(RpeCurrent rpeCurrent, double resistance)
        {
            const double the10ACoefficient = 10.0;
            const double the25ACoefficient = 25.0;
            const double theInVAlimit = 120.0;
            const double theImax10Alimit = 10.0;

            // Stays 0 for an RpeCurrent value that no case matches. For any positive resistance
            // the method then returns 0.
            double iMaxLimitForI = 0;

            switch (rpeCurrent)
            {
                case RpeCurrent.I200mA:
                    return 0.200;

                case RpeCurrent.I10A:
                    iMaxLimitForI = the10ACoefficient;
                    break;

                case RpeCurrent.I25A:
                    iMaxLimitForI = the25ACoefficient;
                    break;

                case RpeCurrent.None:
                    return double.MaxValue;
            }

            // Derived from P = I²R, this is the current that keeps I²R at 120. A resistance of 0
            // makes both divisions +Infinity, so the nominal current is returned. A negative
            // resistance makes the square root NaN, and Math.Min then returns NaN.
            double iMaxBasedOnU = Math.Sqrt(theInVAlimit / resistance); //-V3155
            // Current limit as 10 divided by the resistance. It falls below 10 only when the
            // resistance exceeds 1 Ω.
            double iMaxBasedOnImax = theImax10Alimit / resistance;

            return Math.Min(iMaxLimitForI, Math.Min(iMaxBasedOnU, iMaxBasedOnImax));
        }

        /// <summary>
        /// A generalized manual measurement function is a short date/time routine that:
        /// - Initializes the start of the measurement (activates the corresponding instrument button, SET/FN+).
        /// - Cyclically tests whether the result of that measurement has already been generated - i.e., whether the result exists in the "Fast measurement results" memory.
        /// 
        /// - By design, the approach of this function should automatically exclude the need to start the instrument when the 
        /// application is to obtain only the measurement results (e.g., the measurement has already been independently carried out by the user).
        /// </summary>
        private void ManualMeasurment<TmeasureResult>(object measureInput, ref TmeasureResult measureResult)
        {
            // Loop flags: measureStarted stays true until the Stop key has been sent,
            // isSheduledStart is true while a Start key is pending, and startMeasure keeps the
            // loop running until a result is taken.
            bool isSheduledStart = false;
            bool startMeasure = true;
            bool measureStarted = true;
            // Sum of the configured measure times in seconds. It sets the deadline of measureTime
            // + 30 seconds.
            double measureTime = 0.0;
            TestTypeEnum testType = TestTypeEnum.Manual;
            FunctionTypeEnum funcionType = FunctionTypeEnum.FunctionRiso250V;
            // The current settings are read first so that only the fields changed below differ
            // from what the meter already holds. Un is forced to 230 on every call.
            SettingsContainer settings = ReadSettings();
            settings.Un = 230;

            // One AutoZero value from the input goes into all four auto-zero fields, for 200 mA
            // and 10 A and for their Iec variants, converted to float.
            if (measureInput is RpeMeasureInput)
            {
                settings.RpeAutoZero = true;
                settings.AutoZeroRpe10A = (float)((RpeMeasureInput)measureInput).AutoZero;
                settings.AutoZeroRpe200mA = (float)((RpeMeasureInput)measureInput).AutoZero;
                settings.AutoZeroRpe10AIec = (float)((RpeMeasureInput)measureInput).AutoZero;
                settings.AutoZeroRpe200mAIec = (float)((RpeMeasureInput)measureInput).AutoZero;
            }

            if (measureInput is RlnMeasureInput)
            {
                settings.RLnEnable = true;
            }

            // Iec also enables RLn and switches the test type. The parameter block read next
            // therefore belongs to the Iec test rather than the manual one.
            if (measureInput is IecMeasureInput)
            {
                settings.RLnEnable = true;
                testType = TestTypeEnum.Iec;
            }

            // Settings are written before the test parameters are read, so a failure after this
            // point leaves the new settings on the meter.
            WriteSettings(settings);

            TestParametersContainer testParameters = ReadTestParameters(testType);
            // Selects the Measures slot from the Ranges value of the chosen function. Rln sets it
            // but writes no time there, and Iec uses the fixed slots 1 and 2 instead.
            int index = 0;

            if (measureInput is RlnMeasureInput)
            {
                funcionType = FunctionTypeEnum.FunctionRLNVisual;
                index = (int)Ranges.RANGE_RLN;
            }

            if (measureInput is IdeltaMeasureInput)
            {
                funcionType = FunctionTypeEnum.FunctionIDelta;
                index = (int)Ranges.RANGE_IDELTA;
                // Convert.ToUInt16 throws OverflowException for a negative value or one above
                // 65535, and it rounds a fractional value. Such a failure happens after the
                // settings have already been written.
                testParameters.Measures[index].Time = Convert.ToUInt16(((IdeltaMeasureInput)measureInput).Time);
                measureTime = Convert.ToUInt16(((IdeltaMeasureInput)measureInput).Time);
            }

            if (measureInput is IsubMeasureInput)
            {
                funcionType = FunctionTypeEnum.FunctionISub;
                index = (int)Ranges.RANGE_ISUB;
                testParameters.Measures[index].Time = Convert.ToUInt16(((IsubMeasureInput)measureInput).Time);
                measureTime = Convert.ToUInt16(((IsubMeasureInput)measureInput).Time);
            }

            if (measureInput is ItouchMeasureInput)
            {
                funcionType = FunctionTypeEnum.FunctionIT;
                index = (int)Ranges.RANGE_ITOUCH;
                testParameters.Measures[index].Time = Convert.ToUInt16(((ItouchMeasureInput)measureInput).Time);
                measureTime = Convert.ToUInt16(((ItouchMeasureInput)measureInput).Time);
            }

            if (measureInput is RisoMeasureInput)
            {
                switch (((RisoMeasureInput)measureInput).RisoUn)
                {
                    case RisoGeneratorVoltage.Riso250V:
                        {
                            index = (int)Ranges.RANGE_RISOLOW;
                            funcionType = FunctionTypeEnum.FunctionRiso250V;
                        }
                        break;

                    case RisoGeneratorVoltage.Riso500V:
                        {
                            index = (int)Ranges.RANGE_RISOHIGH;
                            funcionType = FunctionTypeEnum.FunctionRiso500V;
                        }
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("Incorrect Riso voltage");
                }

                // Any voltage other than 250 V or 500 V has no function on this meter and is
                // refused.
                testParameters.Measures[index].Time = Convert.ToUInt16(((RisoMeasureInput)measureInput).Time);
                measureTime = Convert.ToUInt16(((RisoMeasureInput)measureInput).Time);
            }

            if (measureInput is RpeMeasureInput)
            {
                switch (((RpeMeasureInput)measureInput).RpeCurrent)
                {
                    case RpeCurrent.I200mA:
                        {
                            index = (int)Ranges.RANGE_RPE200mA;
                            funcionType = FunctionTypeEnum.FunctionRpe200mA;
                        }
                        break;

                    case RpeCurrent.I10A:
                        {
                            index = (int)Ranges.RANGE_RPE10A;
                            funcionType = FunctionTypeEnum.FunctionRpe10A;
                        }
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("Incorrect Rpe current");
                }

                // Any current other than 200 mA or 10 A, such as 25 A, has no function on this
                // meter and is refused.
                testParameters.Measures[index].Time = Convert.ToUInt16(((RpeMeasureInput)measureInput).Time);
                measureTime = Convert.ToUInt16(((RpeMeasureInput)measureInput).Time);
            }

            // Iec always uses slot 1 for the Rpe step and slot 2 for the Riso step, whatever the
            // Ranges values are.
            if (measureInput is IecMeasureInput)
            {
                int rpeindex = 1;
                int risoindex = 2;

                funcionType = FunctionTypeEnum.FunctionIEC;
                // Visual is set first and stays only when the Rpe current is neither 200 mA nor 10
                // A. For 25 A, for example, slot 1 remains a visual step.
                testParameters.Measures[rpeindex].MeasureType = MemoryMeasureType.Visual;        // muszą zostać ustawione zgodnie z double close
                switch (((IecMeasureInput)measureInput).RpeMeasureInput.RpeCurrent)
                {
                    case RpeCurrent.I200mA:
                        testParameters.Measures[rpeindex].MeasureType = MemoryMeasureType.Rpe200mA;
                        break;

                    case RpeCurrent.I10A:
                        testParameters.Measures[rpeindex].MeasureType = MemoryMeasureType.Rpe10A;
                        break;
                }

                testParameters.Measures[rpeindex].Time = Convert.ToUInt16(((IecMeasureInput)measureInput).RpeMeasureInput.Time);
                measureTime = Convert.ToUInt16(((IecMeasureInput)measureInput).RpeMeasureInput.Time);
                // A Riso voltage other than 250 V or 500 V leaves slot 2 with the MeasureType it
                // was read with; only its time is overwritten.
                switch (((IecMeasureInput)measureInput).RisoMeasureInput.RisoUn)
                {
                    case RisoGeneratorVoltage.Riso250V:
                        testParameters.Measures[risoindex].MeasureType = MemoryMeasureType.Riso250V;
                        break;

                    case RisoGeneratorVoltage.Riso500V:
                        testParameters.Measures[risoindex].MeasureType = MemoryMeasureType.Riso500V;
                        break;

                    default:
                        break;
                }
                testParameters.Measures[risoindex].Time = Convert.ToUInt16(((IecMeasureInput)measureInput).RisoMeasureInput.Time);
                // The deadline covers both steps. An Rpe time of 5 and a Riso time of 10 give 15
                // seconds, so the loop gives up after 45 seconds.
                measureTime += Convert.ToUInt16(((IecMeasureInput)measureInput).RisoMeasureInput.Time);
            }

            // Start test cofing

            WriteTestParamters(testParameters);

            // Start scheduled measure

            var timoutDateTime = DateTime.Now.AddSeconds(measureTime + 30);

            // Each pass reads status, aborts on an error state, handles the key sequence, tries to
            // take a result and sleeps. The loop ends only by taking a result or by an exception.
            while (startMeasure)
            {
                // The deadline is checked only at the top of a pass, so the loop can run past it
                // by up to one pass, including the 1-second wait in the Measure branch.
                if (DateTime.Compare(timoutDateTime, DateTime.Now) < 0)
                {
                    throw new System.TimeoutException();
                }

                var infoResult = GetStatusInfo();

                // The checks run in this order before any key is pressed: main error, voltage on
                // the connectors, a battery state that prevents measuring, then a meter waiting
                // for a key or for the PRCD.
                if (infoResult.MainError > 0)
                    throw new Exception(@"Main error: " + infoResult.MainError.ToString());

                // Only the manual and start-only loops refuse to go on when voltage is detected on
                // the connectors; ReadMeasurment does not check Udet.
                if (infoResult.Udet)
                    throw new Telbetor.Devices.Communication.Exceptions.VoltageOnConnectorsException();

                if (infoResult.BatteryState == BatteryStateEnum.BatteryDead ||
                    infoResult.BatteryState == BatteryStateEnum.BatteryDisconnected ||
                    infoResult.BatteryState == BatteryStateEnum.BatteryError ||
                    infoResult.BatteryState == BatteryStateEnum.BatteryWait ||
                    infoResult.BatteryState == BatteryStateEnum.BatteryDead)             
                    throw new Exception(@"Battery sate: " + Enum.GetName(typeof(BatteryStateEnum), infoResult.BatteryState));

                if (infoResult.MeterState == MeterStateEnum.WaitForKey ||
                    infoResult.MeterState == MeterStateEnum.WaitForTuronOnPrcd)
                    throw new Exception(@"Meter sate: " + Enum.GetName(typeof(MeterStateEnum), infoResult.MeterState));

                // On the first pass that sees WaitForMeasure, the Stop key is sent for the
                // function and Start is scheduled.
                if (infoResult.MeterState == MeterStateEnum.WaitForMeasure && measureStarted)
                {
                    SetFunctionKey(funcionType, KeysOrderEnum.Stop);
                    measureStarted = false;
                    isSheduledStart = true;
                    startMeasure = true;
                    System.Threading.Thread.Sleep(100);
                }

                // Runs in the same pass as the Stop block because infoResult is not read again.
                // Start therefore follows Stop after about 100 ms, and the result check below also
                // sees that same status.
                if (infoResult.MeterState == MeterStateEnum.WaitForMeasure && isSheduledStart)
                {
                    SetFunctionKey(funcionType, KeysOrderEnum.Start);
                    isSheduledStart = false;
                    startMeasure = true;
                    System.Threading.Thread.Sleep(100);
                }

                if (infoResult.MeterState == MeterStateEnum.WaitForMeasure)
                {
                    // The page is accepted only if the container reports bank 255 and cell 255 and
                    // bit 28 or 29 of Results is set. Otherwise the loop polls again.
                    MeasureMemoryResultContainer memoryResultContainer = ReadMeasureMemoryPage(255, 255);
                    // Counter is used as the number of entries, so the newest result sits at count
                    // - 1.
                    byte count = memoryResultContainer.Counter;
                    
                    if (memoryResultContainer.Bank == 255 && memoryResultContainer.Cell == 255)
                    {
                        if ((memoryResultContainer.Results & (1 << 28)) != 0 || (memoryResultContainer.Results & (1 << 29)) != 0)
                        {
                            // The runtime type of the caller's empty result object chooses the
                            // branch, and a new filled object replaces it through the ref
                            // parameter.
                            if (measureResult is RisoMeasureResult)
                            {
                                // Limits are converted to base units. LimitkOhm × 1000 turns 2 kΩ
                                // into 2000 Ω, LimituA × 0.000001 turns 30 µA into 0.00003 A, and
                                // LimitmOhm × 0.001 turns 300 mΩ into 0.3 Ω.
                                measureResult = (TmeasureResult)(object)new RisoMeasureResult
                                    (((RisoMeasureType)memoryResultContainer.MeasuresArray[count - 1]).RisoR,
                                    ((RisoMeasureType)memoryResultContainer.MeasuresArray[count - 1]).RisoU, //-V3085
                                    ((RisoMeasureType)memoryResultContainer.MeasuresArray[count - 1]).RisoI,
                                    ((RisoMeasureType)memoryResultContainer.MeasuresArray[count - 1]).LimitkOhm * 1000, false);
                            }

                            if (measureResult is IdeltaMeasureResult)
                            {
                                measureResult = (TmeasureResult)(object)new IdeltaMeasureResult
                                    (((IDeltaMeasureType)memoryResultContainer.MeasuresArray[count - 1]).IDelta,
                                    ((IDeltaMeasureType)memoryResultContainer.MeasuresArray[count - 1]).LimituA * 0.000001);
                            }

                            if (measureResult is IsubMeasureResult)
                            {
                                measureResult = (TmeasureResult)(object)new IsubMeasureResult
                                    (((ISubMeasureType)memoryResultContainer.MeasuresArray[count - 1]).ISub,
                                    ((ISubMeasureType)memoryResultContainer.MeasuresArray[count - 1]).LimituA * 0.000001);
                            }

                            if (measureResult is ItouchMeasureResult)
                            {
                                measureResult = (TmeasureResult)(object)new ItouchMeasureResult
                                    (((ITMeasureType)memoryResultContainer.MeasuresArray[count - 1]).IT,
                                    ((ITMeasureType)memoryResultContainer.MeasuresArray[count - 1]).LimituA * 0.000001, false);
                            }

                            if (measureResult is RpeMeasureResult)
                            {
                                measureResult = (TmeasureResult)(object)new RpeMeasureResult
                                    (((RpeMeasureType)memoryResultContainer.MeasuresArray[count - 1]).RpeR,
                                    ((RpeMeasureType)memoryResultContainer.MeasuresArray[count - 1]).LimitmOhm * 0.001);
                            }

                            if (measureResult is RlnMeasureResult)
                            {
                                // Rln reads RLNhidden from the newest entry, which is cast to
                                // VisualMeasureType.
                                measureResult = (TmeasureResult)(object)new RlnMeasureResult
                                    (((VisualMeasureType)memoryResultContainer.MeasuresArray[count - 1]).RLNhidden, false);
                            }

                            if (measureResult is IecMeasureResult)
                            {
                                bool rpeLow = false;

                                // Bit 20 of Results is reported as the Rpe low flag of the Iec
                                // result.
                                if (((memoryResultContainer.Results & (1 << 20))) != 0)
                                {
                                    rpeLow = true;
                                }

                                // With both steps timed, the Rpe entry is taken from count - 3 and
                                // the Riso entry from count - 2. For Counter 5 that means entries
                                // 2 and 3, and entry 4 is not read here.
                                if (((IecMeasureInput)measureInput).RpeMeasureInput.Time > 0 && ((IecMeasureInput)measureInput).RisoMeasureInput.Time > 0)
                                {
                                    measureResult = (TmeasureResult)(object)new IecMeasureResult
                                                                            (
                                                                                new RpeMeasureResult(((RpeMeasureType)memoryResultContainer.MeasuresArray[count - 3]).RpeR,
                                                                                                     ((RpeMeasureType)memoryResultContainer.MeasuresArray[count - 3]).LimitmOhm * 0.001), // R [Ohm]
                                                                                new RisoMeasureResult(((RisoMeasureType)memoryResultContainer.MeasuresArray[count - 2]).RisoR, // R [kOhm]
                                                                                                      ((RisoMeasureType)memoryResultContainer.MeasuresArray[count - 2]).RisoU, // U [V]
                                                                                                      ((RisoMeasureType)memoryResultContainer.MeasuresArray[count - 2]).RisoI, // I [mA]
                                                                                                      ((RisoMeasureType)memoryResultContainer.MeasuresArray[count - 2]).LimitkOhm * 1000, // Rlim [Ohm]
                                                                                                      false), // isLimitExceeded
                                                                                rpeLow
                                                                            );
                                }

                                // With no Rpe step, the Riso entry is still read from count - 2
                                // and an empty Rpe result is returned.
                                if (((IecMeasureInput)measureInput).RpeMeasureInput.Time == 0)
                                {
                                    measureResult = (TmeasureResult)(object)new IecMeasureResult
                                    (
                                        new RpeMeasureResult(),
                                        new RisoMeasureResult(((RisoMeasureType)memoryResultContainer.MeasuresArray[count - 2]).RisoR, // R [kOhm]
                                                              ((RisoMeasureType)memoryResultContainer.MeasuresArray[count - 2]).RisoU, // U [V]
                                                              ((RisoMeasureType)memoryResultContainer.MeasuresArray[count - 2]).RisoI, // I [mA]
                                                              ((RisoMeasureType)memoryResultContainer.MeasuresArray[count - 2]).LimitkOhm * 1000, // Rlim [Ohm]
                                                              false), // isLimitExceeded
                                        rpeLow
                                    );
                                }

                                // With no Riso step, the Rpe entry is read from count - 2. If both
                                // times are 0, both branches match and this later one sets the
                                // result.
                                if (((IecMeasureInput)measureInput).RisoMeasureInput.Time == 0)
                                {
                                    measureResult = (TmeasureResult)(object)new IecMeasureResult
                                    (
                                        new RpeMeasureResult(((RpeMeasureType)memoryResultContainer.MeasuresArray[count - 2]).RpeR,
                                                             ((RpeMeasureType)memoryResultContainer.MeasuresArray[count - 2]).LimitmOhm * 0.001), // R [Ohm]
                                        new RisoMeasureResult(), // R [kOhm]
                                        rpeLow
                                    );
                                }
                            }
                            // Cleared only after a result has been built, so a page without bit 28
                            // or 29 keeps the loop polling.
                            startMeasure = false;
                        }
                    }
                }

                // While a measurement runs, the in-progress entry is at index count, not count -
                // 1.
                if (infoResult.MeterState == MeterStateEnum.Measure)
                {
                    MeasureMemoryResultContainer memoryResultContainer = ReadMeasureMemoryPage(255, 255);
                    byte count = memoryResultContainer.Counter;

                    CheckMeasureType checkMeasureType = memoryResultContainer.MeasuresArray[count];

                    // Visual steps are confirmed automatically: after a one-second wait the Pass
                    // key is sent, so the sequence can continue without the user.
                    if (checkMeasureType is RLNVisualMeasureType || checkMeasureType is VisualMeasureType)
                    {
                        System.Threading.Thread.Sleep(1000);
                        SetFunctionKey(funcionType, KeysOrderEnum.Pass);
                    }
                }

                // Sets the polling rate to about ten status reads per second, plus any sleeps
                // taken by the key sequences.
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Same settings and test-parameter setup as ManualMeasurment for Rpe, Riso, Idelta, Isub
        /// and Itouch, but without the Rln and Iec handling and without a deadline. It returns
        /// right after the Start key is sent.
        /// </summary>
        private void StartMeasurment(object measureInput)
        {
            bool isSheduledStart = false;
            bool startMeasure = true;
            bool measureStarted = true;
            TestTypeEnum testType = TestTypeEnum.Manual;
            FunctionTypeEnum funcionType = FunctionTypeEnum.FunctionRiso250V;
            SettingsContainer settings = ReadSettings();
            settings.Un = 230;

            if (measureInput is RpeMeasureInput)
            {
                settings.RpeAutoZero = true;
                settings.AutoZeroRpe10A = (float)((RpeMeasureInput)measureInput).AutoZero;
                settings.AutoZeroRpe200mA = (float)((RpeMeasureInput)measureInput).AutoZero;
                settings.AutoZeroRpe10AIec = (float)((RpeMeasureInput)measureInput).AutoZero;
                settings.AutoZeroRpe200mAIec = (float)((RpeMeasureInput)measureInput).AutoZero;
            }

            WriteSettings(settings);

            // Always the manual test parameter block, since this path never switches to Iec.
            TestParametersContainer testParameters = ReadTestParameters(testType);
            int index = 0;

            if (measureInput is IdeltaMeasureInput)
            {
                funcionType = FunctionTypeEnum.FunctionIDelta;
                index = (int)Ranges.RANGE_IDELTA;
                testParameters.Measures[index].Time = Convert.ToUInt16(((IdeltaMeasureInput)measureInput).Time);
            }

            if (measureInput is IsubMeasureInput)
            {
                funcionType = FunctionTypeEnum.FunctionISub;
                index = (int)Ranges.RANGE_ISUB;
                testParameters.Measures[index].Time = Convert.ToUInt16(((IsubMeasureInput)measureInput).Time);
            }

            if (measureInput is ItouchMeasureInput)
            {
                funcionType = FunctionTypeEnum.FunctionIT;
                index = (int)Ranges.RANGE_ITOUCH;
                testParameters.Measures[index].Time = Convert.ToUInt16(((ItouchMeasureInput)measureInput).Time);
            }

            if (measureInput is RisoMeasureInput)
            {
                switch (((RisoMeasureInput)measureInput).RisoUn)
                {
                    case RisoGeneratorVoltage.Riso250V:
                        {
                            index = (int)Ranges.RANGE_RISOLOW;
                            funcionType = FunctionTypeEnum.FunctionRiso250V;
                        }
                        break;

                    case RisoGeneratorVoltage.Riso500V:
                        {
                            index = (int)Ranges.RANGE_RISOHIGH;
                            funcionType = FunctionTypeEnum.FunctionRiso500V;
                        }
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("Incorrect Riso voltage");
                }

                testParameters.Measures[index].Time = Convert.ToUInt16(((RisoMeasureInput)measureInput).Time);
            }

            if (measureInput is RpeMeasureInput)
            {
                switch (((RpeMeasureInput)measureInput).RpeCurrent)
                {
                    case RpeCurrent.I200mA:
                        {
                            index = (int)Ranges.RANGE_RPE200mA;
                            funcionType = FunctionTypeEnum.FunctionRpe200mA;
                        }
                        break;

                    case RpeCurrent.I10A:
                        {
                            index = (int)Ranges.RANGE_RPE10A;
                            funcionType = FunctionTypeEnum.FunctionRpe10A;
                        }
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("Incorrect Rpe current");
                }

                testParameters.Measures[index].Time = Convert.ToUInt16(((RpeMeasureInput)measureInput).Time);
            }

            // Start test cofing

            WriteTestParamters(testParameters);

            // Start scheduled measure

            while (startMeasure)
            {
                var infoResult = GetStatusInfo();

                if (infoResult.MainError > 0)
                    throw new Exception(@"Main error: " + infoResult.MainError.ToString());

                if (infoResult.Udet)
                    throw new Telbetor.Devices.Communication.Exceptions.VoltageOnConnectorsException();

                if (infoResult.BatteryState == BatteryStateEnum.BatteryDead ||
                    infoResult.BatteryState == BatteryStateEnum.BatteryDisconnected ||
                    infoResult.BatteryState == BatteryStateEnum.BatteryError ||
                    infoResult.BatteryState == BatteryStateEnum.BatteryWait ||
                    infoResult.BatteryState == BatteryStateEnum.BatteryDead) 
                    throw new Exception(@"Battery sate: " + Enum.GetName(typeof(BatteryStateEnum), infoResult.BatteryState));

                if (infoResult.MeterState == MeterStateEnum.WaitForKey ||
                    infoResult.MeterState == MeterStateEnum.WaitForTuronOnPrcd)
                    throw new Exception(@"Meter sate: " + Enum.GetName(typeof(MeterStateEnum), infoResult.MeterState));

                // The first WaitForMeasure pass sends Stop and schedules Start. The next block
                // sends Start in that same pass and breaks out, so startMeasure is never cleared
                // here.
                if (infoResult.MeterState == MeterStateEnum.WaitForMeasure && measureStarted)
                {
                    SetFunctionKey(funcionType, KeysOrderEnum.Stop);
                    measureStarted = false;
                    isSheduledStart = true;
                    startMeasure = true;
                    System.Threading.Thread.Sleep(100);
                }

                if (infoResult.MeterState == MeterStateEnum.WaitForMeasure && isSheduledStart)
                {
                    SetFunctionKey(funcionType, KeysOrderEnum.Start);
                    break;
                }

                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Collects a result without pressing any key. It checks only the main error and battery
        /// state, not Udet or the waiting-for-key states, and it polls with no deadline until page
        /// 255/255 shows bit 28 or 29.
        /// </summary>
        private void ReadMeasurment<TmeasureResult>(ref TmeasureResult measureResult)
        {
            while (true)
            {
                var infoResult = GetStatusInfo();

                if (infoResult.MainError > 0)
                    throw new Exception(@"Main error: " + infoResult.MainError.ToString());

                if (infoResult.BatteryState == BatteryStateEnum.BatteryDead ||
                    infoResult.BatteryState == BatteryStateEnum.BatteryDisconnected ||
                    infoResult.BatteryState == BatteryStateEnum.BatteryError ||
                    infoResult.BatteryState == BatteryStateEnum.BatteryWait ||
                    infoResult.BatteryState == BatteryStateEnum.BatteryDead) 
                    throw new Exception(@"Battery sate: " + Enum.GetName(typeof(BatteryStateEnum), infoResult.BatteryState));

                if (infoResult.MeterState == MeterStateEnum.WaitForMeasure)
                {
                    MeasureMemoryResultContainer memoryResultContainer = ReadMeasureMemoryPage(255, 255);
                    byte count = memoryResultContainer.Counter;

                    if (memoryResultContainer.Bank == 255 && memoryResultContainer.Cell == 255)
                    {
                        if ((memoryResultContainer.Results & (1 << 28)) != 0 || (memoryResultContainer.Results & (1 << 29)) != 0)
                        {
                            // An else-if chain, unlike ManualMeasurment. A result type outside the
                            // five listed throws ArgumentOutOfRangeException, but only once a
                            // finished result is present in memory.
                            if (measureResult is RisoMeasureResult)
                            {
                                measureResult = (TmeasureResult)(object)new RisoMeasureResult(((RisoMeasureType)memoryResultContainer.MeasuresArray[count - 1]).RisoR,
                                                                                              ((RisoMeasureType)memoryResultContainer.MeasuresArray[count - 1]).RisoU, //-V3085
                                                                                              ((RisoMeasureType)memoryResultContainer.MeasuresArray[count - 1]).RisoI,
                                                                                              ((RisoMeasureType)memoryResultContainer.MeasuresArray[count - 1]).LimitkOhm * 1000, false);
                            }

                            else
                                if (measureResult is IdeltaMeasureResult)
                            {
                                measureResult = (TmeasureResult)(object)new IdeltaMeasureResult(((IDeltaMeasureType)memoryResultContainer.MeasuresArray[count - 1]).IDelta,
                                                                                                ((IDeltaMeasureType)memoryResultContainer.MeasuresArray[count - 1]).LimituA * 0.000001);
                            }

                            else
                                if (measureResult is IsubMeasureResult)
                            {
                                measureResult = (TmeasureResult)(object)new IsubMeasureResult(((ISubMeasureType)memoryResultContainer.MeasuresArray[count - 1]).ISub,
                                                                                              ((ISubMeasureType)memoryResultContainer.MeasuresArray[count - 1]).LimituA * 0.000001);
                            }

                            else
                                if (measureResult is ItouchMeasureResult)
                            {
                                measureResult = (TmeasureResult)(object)new ItouchMeasureResult(((ITMeasureType)memoryResultContainer.MeasuresArray[count - 1]).IT,
                                                                                                ((ITMeasureType)memoryResultContainer.MeasuresArray[count - 1]).LimituA * 0.000001, false);
                            }

                            else
                                if (measureResult is RpeMeasureResult)
                            {
                                measureResult = (TmeasureResult)(object)new RpeMeasureResult(((RpeMeasureType)memoryResultContainer.MeasuresArray[count - 1]).RpeR,
                                                                                             ((RpeMeasureType)memoryResultContainer.MeasuresArray[count - 1]).LimitmOhm * 0.001);
                            }

                            else
                            {
                                throw new ArgumentOutOfRangeException("Incorrect measure type");
                            }

                            // A short pause before returning spaces this read from whatever
                            // command the caller sends next.
                            System.Threading.Thread.Sleep(100);
                            return;
                        }
                    }
                }

                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Reads the status snapshot and rejects a main error or an unusable battery before taking
        /// the mains voltages. No loop is involved, so it returns at once.
        /// </summary>
        private void ReadPreVoltage<TmeasureResult>(ref TmeasureResult measureResult)
        {
            var infoResult = GetStatusInfo();
            infoResult = GetStatusInfo();
            if (infoResult.MainError > 0)
                throw new Exception(@"Main error: " + infoResult.MainError.ToString());

            if (infoResult.BatteryState == BatteryStateEnum.BatteryDead ||
                infoResult.BatteryState == BatteryStateEnum.BatteryDisconnected ||
                infoResult.BatteryState == BatteryStateEnum.BatteryError ||
                infoResult.BatteryState == BatteryStateEnum.BatteryWait ||
                infoResult.BatteryState == BatteryStateEnum.BatteryDead) 
                throw new Exception(@"Battery sate: " + Enum.GetName(typeof(BatteryStateEnum), infoResult.BatteryState));

            // Only a PreVoltageMeasureResult is filled with the L-N and N-PE mains voltages from
            // the snapshot; any other result type is left unchanged.
            if (measureResult is PreVoltageMeasureResult)
            {
                {
                    measureResult = (TmeasureResult)(object)new PreVoltageMeasureResult(infoResult.UMainsLN, infoResult.UMainsNPe);
                }
            }
        }

        #endregion
    }
}
