/*
 * Drives a family of meters over a serial link: it sets up the port, identifies the meter from its
 * device-name reply, and runs Riso, Rcont, loop, RCD, Re and pre-measurements. Each measurement
 * method fetches the meter's test-parameter list and picks one entry. It hands that entry to
 * StartMeasurement or StartPreMeasurement, which check the meter state, raise any reported error
 * and send events through SetEvent. The method then polls GetStatusInfo and returns the typed
 * result or throws. GetStatusInfo fixes the protocol version once and returns an empty status
 * while UpdateProcess's worker thread holds the link.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Measurements.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Containers.Measures;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Runtime.ExceptionServices;
using Ranges = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums.Ranges;
using RelayId = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums.RelayId;
using StateId = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums.StateId;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506 {
    /// <summary>
    /// Generic over the port-communication and frame-builder types; both constraints demand a
    /// public parameterless constructor. The class adds meter-specific measurement flows and passes
    /// calibration, service and upgrade commands straight to SerialCommunication.
    /// </summary>
    public abstract class MPI506SerialController<TSerialPortCommunication, TFrameBuilder>
        : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : MPI506SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : MPI506FrameBuilder, new() {
        #region Properties

        /// <summary>
        /// Returns the enum member's own name, e.g. "U_SD0_BATTERY_A", rather than its numeric
        /// value; CoeffBBattery does the same for the B member.
        /// </summary>
        public override string CoeffABattery {
            get {
                return Enum.GetName(typeof(Coefficients), Coefficients.U_SD0_BATTERY_A);
            }
        }

        public override string CoeffBBattery {
            get {
                return Enum.GetName(typeof(Coefficients), Coefficients.U_SD0_BATTERY_B);
            }
        }

        /// <summary>
        /// A new list is built on each read; TestOpenedController accepts a reply whose 7-character
        /// name field contains any one of these entries.
        /// </summary>
        public List<string> MeterDeviceNames {
            get {
                return new List<string>() { "MPI-506", "MPI-50x", "MPI-502", "MZC-304", "MPI-507"};
            }
        }

        /// <summary>
        /// Also built fresh on each read, so changing the returned list has no effect on later
        /// reads.
        /// </summary>
        public List<string> MeterHwTypes {
            get {
                return new List<string>() { "1916", "2003", "2013", "2044"};
            }
        }

        /// <summary>
        /// Written only by UpdateProcess's polling loop, which copies the upgrader's Progress
        /// value; it keeps its last value after the upgrade ends.
        /// </summary>
        public decimal UpdateProgress { get; private set; }

        protected override string AutodetectPortName {
            get {
                return "Bluetooth";
            }
        }

        #endregion

        #region Fields
        /// <summary>
        /// Firmware thresholds that GetStatusInfo compares with the parsed software version. A
        /// float literal and Single.Parse of "1.13" both round to the same float, so version 1.13
        /// itself counts as V3.
        /// </summary>
        public const float PatV2MinimalVersion = 1.12f;
        public const float PatV3MinimalVersion = 1.13f;

        /// <summary>
        /// Set and cleared by the upgrade worker thread and read by GetStatusInfo on the calling
        /// thread, so status requests stop while firmware is written.
        /// </summary>
        private bool _updateInProgress = false;

        #endregion

        #region Methods

        /// <summary>
        /// Returns false without changing any setting when ImportPortProperties fails. Otherwise it
        /// either returns true or throws InvalidPortSettingsException, so a false result always
        /// means the import step failed.
        /// </summary>
        public override bool ConfigureSerialPortInitialParameters() {
            bool result = SerialPort.ImportPortProperties();

            if (result) {
                DeviceControlBlock dcb = SerialPort.DeviceControlBlock;
                CommunicationTimeouts timeouts = SerialPort.Timeouts;
                CommunicationDelays delays = SerialPort.Delays;

                // Fixed link format: 115200 baud, 8 data bits, even parity and one stop bit, with
                // RTS, DTR and every hardware and software flow control switched off.
                dcb.BaudRate = Baudrate.Bauds115200;
                dcb.Parity = Parity.EvenParity;
                dcb.StopBits = StopBits.One;
                dcb.ByteSize = 8;
                dcb.EofCharacter = 200;
                dcb.RtsControl = RtsControl.Disable;
                dcb.DtrControl = DtrControl.Disable;
                dcb.OutXCtsFlow = false;
                dcb.OutXDsrFlow = false;
                dcb.InX = false;
                dcb.OutX = false;

                // These fields mirror the Win32 COMMTIMEOUTS model: a zero interval timeout sets
                // no limit between bytes, and a read may take 1500 ms plus 1 ms per requested
                // byte. For example, a 20-byte read allows 1520 ms, and a 20-byte write allows 500
                // + 40 = 540 ms.
                timeouts.ReadIntervalTimeout = 0;
                timeouts.ReadTotalTimeoutConstant = 1500;
                timeouts.ReadTotalTimeoutMultiplier = 1;
                timeouts.WriteTotalTimeoutConstant = 500;
                timeouts.WriteTotalTimeoutMultiplier = 2;

                // The edited control block and timeouts are handed back and the buffers purged
                // before SetPortProperties applies everything. The delays object is passed back as
                // it was read.
                SerialPort.SetDeviceControlBlock(dcb);
                SerialPort.SetTimeouts(timeouts, delays);
                SerialPort.Purge(true, true, true, true);

                if (SerialPort.SetPortProperties()) {
                    result = true;
                } else {
                    throw new InvalidPortSettingsException();
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the battery channel unscaled and returns only the average from the RMS/average
        /// pair.
        /// </summary>
        public override double GetSupplyVoltageBit() {
            return MeasureNoScaleRmsAvg(Ranges.U_SD0_BAT).Avg;
        }

        public Status GetStatusInfo() {
            // While firmware is being written the serial link belongs to the upgrade thread, so no
            // status request is sent and an empty status is returned.
            if (_updateInProgress) {
                return new Status(null);
            }

            // The protocol version is chosen once, from the firmware version, and then kept; a
            // version parse failure throws from here because discovery stores no version on error.
            if (SerialCommunication.PatProtocolVersion == PatProtocolVersion.None) {
                var versionCulture = new CultureInfo("en-US");
                // This branch sends a device-name request each time it runs, and it runs only
                // while the version is still None.
                string softwareVersion = ObtainDeviceDiscoveryParameters().SoftwareVersion;
                // The en-US culture makes "." the decimal separator whatever the machine locale
                // is, so "1.13" parses as 1.13 and not as 113.
                float fSoftwareVersion = Single.Parse(softwareVersion, versionCulture);

                // Thresholds are checked from highest to lowest: 1.13 and up is V3, 1.12 up to
                // 1.13 is V2, anything below is V1.
                if (fSoftwareVersion >= PatV3MinimalVersion) {
                    SerialCommunication.PatProtocolVersion = PatProtocolVersion.V3;
                } else if (fSoftwareVersion >= PatV2MinimalVersion) {
                    SerialCommunication.PatProtocolVersion = PatProtocolVersion.V2;
                } else {
                    SerialCommunication.PatProtocolVersion = PatProtocolVersion.V1;
                }
            }
            // Once the version is set, calls come straight here, and the raw reply from the
            // communication object is wrapped in a Status.
            return new Status(SerialCommunication.GetStatusInfo());
        }

        /// <summary>
        /// Every event sent from this class passes through this check, including the
        /// StartPreMeasure and Start pair inside StartMeasurement. An RCD entry is therefore
        /// validated twice for each started measurement.
        /// </summary>
        public void SetEvent(Event eventPat, TestParameters testParameters) {
            // The meter takes no command for FinishPremeasure, so it is dropped here.
            if (eventPat == Event.FinishPremeasure) {
                return;
            }
            if (eventPat == Event.Start || eventPat == Event.StartPreMeasure) {
                // Some RCD current, waveform and multiplier combinations are refused before
                // anything is sent to the meter.
                if (testParameters.MeasureType == MeasureType.Rcd && !IsAllowedValueCurrentRcd(testParameters)) {
                    throw new InvalidOperationException();
                }
            }
            // Any other event, and any Start for a non-RCD entry, is forwarded unchanged with the
            // given parameters.
            SerialCommunication.SetEvent(eventPat, testParameters);
        }

        /// <summary>
        /// Sends a device-name request first and discards its result. It then converts each raw
        /// byte array into one TestParameters, keeping the meter's order.
        /// </summary>
        public List<TestParameters> GetAllTestParameters() {
            ObtainDeviceDiscoveryParameters();

            List<byte[]> byteStements = SerialCommunication.GetAllTestParameters();
            List<TestParameters> results = new List<TestParameters>();
            byteStements.ForEach(test => {
                results.Add(new TestParameters(test));
            });
            return results;
        }

        public SetupContainerBase GetSetup() {
            return this.SerialCommunication.GetSetup();
        }

        /// <summary>
        /// Every measurement method gets its entry list from here. Unlike GetAllTestParameters, it
        /// first checks that the open port answers as a known meter and skips the discovery
        /// request.
        /// </summary>
        public List<TestParameters> GetCheckingTestParameters() {
            // If the opened port does not answer as a known meter, the port is restarted up to
            // about three times; the third failure to restart is rethrown.
            IControllerTestability testability = Device.Controller as IControllerTestability;
            // Trace: restarts run with counter 1, 2 and 3, and a throw at 3 or above is rethrown.
            // Because the loop continues while the counter is at most 3, a fourth restart can
            // still run. When the loop ends with the meter still silent, the parameter list is
            // requested anyway.
            if (!testability.TestOpenedController().TestResult) {
                int restartPortCounter = 0;
                do
                {
                    try
                    {
                        restartPortCounter++;
                        SerialPort.RestartPort();
                    }
                    catch
                    {
                        if(restartPortCounter >= 3)
                            throw;
                    }
                }
                while(!testability.TestOpenedController().TestResult && restartPortCounter <=3);
            }

            // The list keeps the meter's order, and the measurement methods rely on it because
            // each takes the first entry that matches.
            List<byte[]> byteStements = SerialCommunication.GetAllTestParameters();
            List<TestParameters> results = new List<TestParameters>();
            byteStements.ForEach(test => {
                results.Add(new TestParameters(test));
            });
            return results;
        }

        /// <summary>
        /// Returns the same instance, with the settle time written in, only when its voltage flag
        /// matches; otherwise it returns a new empty set, so a caller can test a match by
        /// reference.
        /// </summary>
        private TestParameters GetRisoTest(double risoVolatege, TestParameters testParameter, ushort time) {
            // The voltage is compared exactly, so 100.0 matches but 99.9 does not. An entry of any
            // other measurement type never matches.
            if (testParameter.MeasureType.Equals(MeasureType.Riso)) {
                if (risoVolatege == 100 && testParameter.Is(MeasureFlagsType.Riso100V)) {
                    // TimeSetled is written only into a matching entry; a non-matching entry is
                    // left unchanged.
                    testParameter.TimeSetled = time;
                    return testParameter;
                } else if (risoVolatege == 250 && testParameter.Is(MeasureFlagsType.Riso250V)) {
                    testParameter.TimeSetled = time;
                    return testParameter;
                } else if (risoVolatege == 500 && testParameter.Is(MeasureFlagsType.Riso500V)) {
                    testParameter.TimeSetled = time;
                    return testParameter;
                } else {
                    return new TestParameters();
                }
            } else {
                return new TestParameters();
            }
        }

        /// <summary>
        /// Selects the Riso entry for the requested voltage and starts it with 230 V mains. It
        /// returns the status read right after the start, without waiting for a result.
        /// </summary>
        public Status StartVoltageConverterMeasure(double risoVolatege, ushort time) {
            TestParameters testParametersConfig = new TestParameters();

            // The lambda assigns testParametersConfig of the enclosing method. The work and a
            // caption made of the operating text and the device name go to
            // BackgroundProcedureController.Run.
            BackgroundProcedureController.Run(
                () => {
                    // Entries are visited in list order. For a Riso entry the helper returns
                    // either this same entry, which ends the loop at the reference check, or a
                    // fresh empty set that can never equal a later entry.
                    foreach (TestParameters testParameter in GetCheckingTestParameters()) {
                        if (testParameter.MeasureType == MeasureType.Riso) {
                            // Only 100, 250 and 500 V are supported; any other voltage throws when
                            // the first Riso entry is reached.
                            switch (risoVolatege) {
                                case 100:
                                    testParametersConfig = GetRisoTest(risoVolatege, testParameter, time);
                                    break;
                                case 250:
                                    testParametersConfig = GetRisoTest(risoVolatege, testParameter, time);
                                    break;
                                case 500:
                                    testParametersConfig = GetRisoTest(risoVolatege, testParameter, time);
                                    break;
                                default:
                                    throw new NotImplementedException();
                            }
                        }

                        // The loop stops on a reference match; when nothing matches, the last
                        // empty set is used to start the measurement.
                        if (testParametersConfig == testParameter) {
                            break;
                        }
                    }

                    // Before sending, StartMeasurement writes the 230 V mains, frequency60Hz
                    // false, WireL1_2m and the Ik-from-Un setting into the chosen entry.
                    StartMeasurement(Event.Start,
                                    testParametersConfig,
                                    MainsVoltages.Un230V);

                    return null;
                }, string.Format("{0} : {1}",
                Devices.Properties.Resources.M_Operating, Device.Name));

            return GetStatusInfo();
        }

        /// <summary>
        /// Uses the same entry selection as StartVoltageConverterMeasure, then waits for the
        /// measurement to finish and returns only a non-empty Riso result.
        /// </summary>
        public RisoMeasure GetRisoMeasurement(double risoVolatege, ushort time) {
            TestParameters testParametersConfig = new TestParameters();

            BackgroundProcedureController.Run(
                () => {
                    foreach (TestParameters testParameter in GetCheckingTestParameters()) {
                        if (testParameter.MeasureType == MeasureType.Riso) {
                            switch (risoVolatege) {
                                case 100:
                                    testParametersConfig = GetRisoTest(risoVolatege, testParameter, time);
                                    break;
                                case 250:
                                    testParametersConfig = GetRisoTest(risoVolatege, testParameter, time);
                                    break;
                                case 500:
                                    testParametersConfig = GetRisoTest(risoVolatege, testParameter, time);
                                    break;
                                default:
                                    throw new NotImplementedException();
                            }
                        }

                        if (testParametersConfig == testParameter) {
                            break;
                        }
                    }

                    StartMeasurement(Event.Start,
                                    testParametersConfig,
                                    MainsVoltages.Un230V);

                    Status measure;
                    do {
                        // Polls every 500 ms until the meter leaves the Measure state; there is no
                        // timeout, so a meter stuck in Measure blocks this call.
                        Thread.Sleep(500);
                        measure = GetStatusInfo();
                    } while (measure.MeterState ==
                               MeterState.Measure
                    );

                    return null;
                }, string.Format("{0} : {1}",
                            Devices.Properties.Resources.M_Operating, Device.Name)
            );

            // A fresh status is read after Run, so the result returned is what the meter holds now
            // rather than the last status seen while polling.
            Status measureStatus = GetStatusInfo();

            bool measureEmpty = true;
            // A missing or different measurement type makes the cast give null and the access
            // throw; that is treated as an empty result.
            try {
                measureEmpty = (measureStatus.Measure as RisoMeasure).RisoR.Empty;
            } catch {
                measureEmpty = true;
            }

            if (!measureEmpty) {
                return measureStatus.Measure as RisoMeasure;
            } else {
                // The single-string constructor of ArgumentNullException stores this text as
                // ParamName. Callers get this exception type whenever the Riso reading is missing.
                throw new ArgumentNullException("Riso measurement is empty");
            }
        }

        /// <summary>
        /// Takes the first RCont entry, or the empty set when none exists, and polls every 100 ms
        /// until the meter leaves Measure.
        /// </summary>
        public RcontRbeepMeasure GetRcontMeasurement() {
            TestParameters testParametersConfig = new TestParameters();

            BackgroundProcedureController.Run(
                () => {
                    foreach (TestParameters testParameter in GetCheckingTestParameters()) {
                        if (testParameter.MeasureType == MeasureType.RCont) {
                            testParametersConfig = testParameter;
                            break;
                        }
                    }

                    StartMeasurement(Event.Start,
                                     testParametersConfig,
                                     MainsVoltages.Un230V);

                    Status measureStatus;
                    do {
                        Thread.Sleep(100);
                        measureStatus = GetStatusInfo();
                    } while (measureStatus.MeterState == 
                             MeterState.Measure
                    );

                    return null;
                }, string.Format("{0} : {1}", 
                    Devices.Properties.Resources.M_Operating, Device.Name)
            );

            Status measureStatus = GetStatusInfo();

            bool measureEmpty = true;
            try {
                // Only the Rcont field decides whether the result counts as present.
                measureEmpty = (measureStatus.Measure as RcontRbeepMeasure).Rcont.Empty;
            } catch {
                measureEmpty = true;
            }

            if (!measureEmpty) {
                return measureStatus.Measure as RcontRbeepMeasure;
            } else {
                throw new ArgumentNullException("Rcont measurement is empty");
            }
        }
        
        /// <summary>
        /// The flags are ORed into the parameter set taken from the device list, so a match changes
        /// that instance for later use.
        /// </summary>
        private TestParameters GetRcdTaTestParameters(TestParameters testParameter, double rcdCurrent, double multipler) {
            // No flag already on the entry is tested, so the first Rcd entry in the list matches
            // whenever the multiplier is 0.5, 1, 2 or 5. With any other multiplier the current
            // flag is still ORed in, yet null is returned. For example, 0.03 with multiplier 3
            // leaves Rcd30mA set on every Rcd entry.
            if (testParameter.MeasureType.Equals(MeasureType.Rcd)) {
                // The current is compared exactly as a double, so only the listed amp values map
                // to a current flag; any other value adds no current flag.
                if (rcdCurrent == 0.01) {
                    testParameter.FlagsType |= (ulong)MeasureFlagsType.Rcd10mA;
                } else if (rcdCurrent == 0.015) {
                    testParameter.FlagsType |= (ulong)MeasureFlagsType.Rcd15mA;
                } else if (rcdCurrent == 0.03) {
                    testParameter.FlagsType |= (ulong)MeasureFlagsType.Rcd30mA;
                } else if (rcdCurrent == 0.1) {
                    testParameter.FlagsType |= (ulong)MeasureFlagsType.Rcd100mA;
                } else if (rcdCurrent == 0.3) {
                    testParameter.FlagsType |= (ulong)MeasureFlagsType.Rcd300mA;
                } else if (rcdCurrent == 0.5) {
                    testParameter.FlagsType |= (ulong)MeasureFlagsType.Rcd500mA;
                }

                // The multiplier alone decides the outcome. For example, 0.03 A with multiplier 2
                // adds Rcd30mA and RcdTAMul2 and returns the same instance.
                if (multipler == 0.5) {
                    testParameter.FlagsType |= (ulong)MeasureFlagsType.RcdTAMul0_5;
                    return testParameter;
                } else if (multipler == 1) {
                    testParameter.FlagsType |= (ulong)MeasureFlagsType.RcdTAMul1;
                    return testParameter;
                } else if (multipler == 2) {
                    testParameter.FlagsType |= (ulong)MeasureFlagsType.RcdTAMul2;
                    return testParameter;
                } else if (multipler == 5) {
                    testParameter.FlagsType |= (ulong)MeasureFlagsType.RcdTAMul5;
                    return testParameter;
                } else {
                    return null;
                }
            } else {
                return null;
            }
        }

        /// <summary>
        /// When the chosen entry carries RcdTA, IsAllowedValueCurrentRcd in SetEvent refuses some
        /// combinations. For example, 300 mA at x2 throws InvalidOperationException before the
        /// pre-measure event is sent.
        /// </summary>
        public RcdTAMeasure GetRcdTAMeasurement(double rcdCurrnet, double multipler) {
            TestParameters testParametersConfig = new TestParameters();

            BackgroundProcedureController.Run(
                () => {
                    // Division is correctly rounded, so 30 / 1000 and 15 / 1000 equal the literals
                    // 0.03 and 0.015 that the helper compares against.
                    foreach (TestParameters testParameter in GetCheckingTestParameters()) {
                        // The caller gives the current in mA; it is divided by 1000 so the
                        // comparison is in amps, e.g. 30 becomes 0.03.
                        if (GetRcdTaTestParameters(testParameter, rcdCurrnet / 1000, multipler) != null) {
                            testParametersConfig = testParameter;
                            break;
                        }
                    }

                    StartMeasurement(Event.Start,
                                    testParametersConfig,
                                    MainsVoltages.Un230V);

                    Status measureStatus;
                    do {
                        Thread.Sleep(100);
                        measureStatus = GetStatusInfo();
                    } while (measureStatus.MeterState ==
                                MeterState.Measure
                    );

                    return null;
                }, string.Format("{0} : {1}",
                    Devices.Properties.Resources.M_Operating, Device.Name)
            );

            Status measureStatus = GetStatusInfo();

            bool measureEmpty = true;
            try {
                measureEmpty = (measureStatus.Measure as RcdTAMeasure).TA.Empty;
            } catch {
                measureEmpty = true;
            }

            if (!measureEmpty) {
                return measureStatus.Measure as RcdTAMeasure;
            } else {
                throw new ArgumentNullException("RcdTa measurement is empty");
            }
        }

        /// <summary>
        /// Marks the entry as an Re test before checking the current. With an unlisted current
        /// every Rcd entry keeps RcdRe and null comes back each time. With a listed current the
        /// first Rcd entry is always chosen.
        /// </summary>
        private TestParameters GetRcdReTestParameters(TestParameters testParameter, double rcdCurrent) {
            if (testParameter.MeasureType.Equals(MeasureType.Rcd)) {
                testParameter.FlagsType |= (ulong)MeasureFlagsType.RcdRe;
                if (rcdCurrent == 0.01) {
                    testParameter.FlagsType |= (ulong)MeasureFlagsType.Rcd10mA;
                    return testParameter;
                } else if (rcdCurrent == 0.015) {
                    testParameter.FlagsType |= (ulong)MeasureFlagsType.Rcd15mA;
                    return testParameter;
                } else if (rcdCurrent == 0.03) {
                    testParameter.FlagsType |= (ulong)MeasureFlagsType.Rcd30mA;
                    return testParameter;
                } else if (rcdCurrent == 0.1) {
                    testParameter.FlagsType |= (ulong)MeasureFlagsType.Rcd100mA;
                    return testParameter;
                } else if (rcdCurrent == 0.3) {
                    testParameter.FlagsType |= (ulong)MeasureFlagsType.Rcd300mA;
                    return testParameter;
                } else if (rcdCurrent == 0.5) {
                    testParameter.FlagsType |= (ulong)MeasureFlagsType.Rcd500mA;
                    return testParameter;
                } else {
                    return null;
                }
            } else {
                return null;
            }
        }

        /// <summary>
        /// Passing 30 for 30 mA matches no listed current, so every Rcd entry gains RcdRe and the
        /// empty set is started. Passing 0.03 selects the first Rcd entry with Rcd30mA added.
        /// </summary>
        public RcdReMeasure GetRcdReMeasurement(double rcdCurrnet) {
            TestParameters testParametersConfig = new TestParameters();

            BackgroundProcedureController.Run(
                () => {
                    foreach (TestParameters testParameter in GetCheckingTestParameters()) {
                        // Unlike the tA path, the current is passed as given, so here the value
                        // must already be in amps.
                        if (GetRcdReTestParameters(testParameter, rcdCurrnet) != null) {
                            testParametersConfig = testParameter;
                            break;
                        }
                    }

                    // When the entry has neither the tA nor the IA flag, the Re rule in
                    // IsAllowedValueCurrentRcd applies: an RcdUl12_5V entry without RcdSelective
                    // is refused in SetEvent.
                    StartMeasurement(Event.Start,
                                    testParametersConfig,
                                    MainsVoltages.Un230V);

                    Status measureStatus;
                    do {
                        Thread.Sleep(100);
                        measureStatus = GetStatusInfo();
                    } while (measureStatus.MeterState ==
                                MeterState.Measure
                    );

                    return null;
                }, string.Format("{0} : {1}",
                    Devices.Properties.Resources.M_Operating, Device.Name)
            );

            Status measureStatus = GetStatusInfo();

            bool measureEmpty = true;
            try {
                // The Re result counts as present only if both Re and Ub hold a value.
                measureEmpty = (measureStatus.Measure as RcdReMeasure).Re.Empty
                    || (measureStatus.Measure as RcdReMeasure).Ub.Empty;
            } catch {
                measureEmpty = true;
            }

            if (!measureEmpty) {
                return measureStatus.Measure as RcdReMeasure;
            } else {
                throw new ArgumentNullException("RcdRe measurement is empty");
            }
        }

        /// <summary>
        /// Follows the same contract as GetRisoTest but sets no time: it returns the entry itself
        /// on a 25 V or 50 V flag match and a new empty set otherwise, so callers compare by
        /// reference.
        /// </summary>
        private TestParameters GetRe3pTest(double re3PVoltage, TestParameters testParameter) {
            if (testParameter.MeasureType.Equals(MeasureType.Re)) {
                 if (re3PVoltage == 25 && testParameter.Is(MeasureFlagsType.ReUn25V)) {
                    return testParameter;
                } else if (re3PVoltage == 50 && testParameter.Is(MeasureFlagsType.ReUn50V)) {
                    return testParameter;
                } else {
                    return new TestParameters();
                }
            } else {
                return new TestParameters();
            }
        }

        /// <summary>
        /// Polls every 200 ms after starting; only the Re field decides whether the result counts
        /// as present.
        /// </summary>
        public ReMeasure GetRe3PMeasurement(double re3PVoltage) {
            TestParameters testParametersConfig = new TestParameters();

            BackgroundProcedureController.Run(
                () => {
                    foreach (TestParameters testParameter in GetCheckingTestParameters()) {
                        if (testParameter.MeasureType == MeasureType.Re) {
                            switch (re3PVoltage) {
                                case 25:
                                    testParametersConfig = GetRe3pTest(re3PVoltage, testParameter);
                                    break;
                                case 50:
                                    testParametersConfig = GetRe3pTest(re3PVoltage, testParameter);
                                    break;
                                default:
                                    throw new NotImplementedException();
                            }
                        }

                        if (testParametersConfig == testParameter) {
                            break;
                        }
                    }

                    StartMeasurement(Event.Start,
                                     testParametersConfig,
                                     MainsVoltages.Un230V);

                    Status measure;
                    do {
                        System.Threading.Thread.Sleep(200);
                        measure = GetStatusInfo();
                    } while (measure.MeterState ==
                               MeterState.Measure
                    );

                    return null;
                }, string.Format("{0} : {1}",
                            Devices.Properties.Resources.M_Operating, Device.Name)
            );

            Status measureStatus = GetStatusInfo();

            bool measureEmpty = true;
            try {
                measureEmpty = (measureStatus.Measure as ReMeasure).Re.Empty;
            } catch {
                measureEmpty = true;
            }

            if (!measureEmpty) {
                return measureStatus.Measure as ReMeasure;
            } else {
                throw new ArgumentNullException("Re3P measurement is empty");
            }
        }

        /// <summary>
        /// Selects the entry as GetRe3PMeasurement does, but passes frequency60Hz through to
        /// StartMeasurement. It returns the status read right after starting instead of waiting for
        /// the result.
        /// </summary>
        public Status StartRe3PMeasurement(double re3PVoltage, bool frequency60Hz) {
            TestParameters testParametersConfig = new TestParameters();

            BackgroundProcedureController.Run(
                () => {
                    foreach (TestParameters testParameter in GetCheckingTestParameters()) {
                        if (testParameter.MeasureType == MeasureType.Re) {
                            switch (re3PVoltage) {
                                case 25:
                                    testParametersConfig = GetRe3pTest(re3PVoltage, testParameter);
                                    break;
                                case 50:
                                    testParametersConfig = GetRe3pTest(re3PVoltage, testParameter);
                                    break;
                                default:
                                    throw new NotImplementedException();
                            }
                        }

                        if (testParametersConfig == testParameter) {
                            break;
                        }
                    }

                    StartMeasurement(Event.Start,
                                     testParametersConfig,
                                     MainsVoltages.Un230V,
                                     false,
                                     frequency60Hz);

                    return null;
                }, string.Format("{0} : {1}",
                            Devices.Properties.Resources.M_Operating, Device.Name)
            );

            return GetStatusInfo();
        }

        /// <summary>
        /// Runs the autozero entry in two steps and waits for it to end; nothing is returned and no
        /// result is checked.
        /// </summary>
        public void GetAutoZero() {
            TestParameters testParametersConfig = new TestParameters();

            BackgroundProcedureController.Run(
                () => {
                    foreach (TestParameters testParameter in GetCheckingTestParameters()) {
                        if (testParameter.MeasureType == MeasureType.RxRcontAutozero) {
                            testParametersConfig = testParameter;
                            break;
                        }
                    }

                    // Because the event is StartPreMeasure, StartMeasurement sends it with an
                    // empty TestParameters and does not wait. The entry's own settings are written
                    // only by the later Start call.
                    StartMeasurement(Event.StartPreMeasure,
                                     testParametersConfig,
                                     MainsVoltages.Un230V,
                                     false,
                                     false);

                    // Pre-measure, then a short pause, then Start; the fixed 3 s sleep afterwards
                    // lets the meter enter Measure before polling begins.
                    Thread.Sleep(400);

                    // The meter may still be in PreMeasure here, which StartMeasurement accepts.
                    // StartMeasurement then sends its own StartPreMeasure with the entry and waits
                    // for mains measured before sending Start.
                    StartMeasurement(Event.Start,
                                     testParametersConfig,
                                     MainsVoltages.Un230V,
                                     false,
                                     false);

                    Thread.Sleep(3000);

                    Status measureStatus;
                    do {
                        Thread.Sleep(100);
                        measureStatus = GetStatusInfo();
                    } while (measureStatus.MeterState ==
                                MeterState.Measure
                    );

                    return null;
                }, string.Format("{0} : {1}", 
                    Devices.Properties.Resources.M_Operating, Device.Name)
            );
        }

        /// <summary>
        /// Maps a measurement point to the loop flag an entry must carry. A mismatch yields a new
        /// empty set, which callers detect by reference comparison.
        /// </summary>
        private TestParameters GetLoopTest(TestParameters testParameters, MeasurementPoints measurementPoint) {
            if (testParameters.MeasureType.Equals(MeasureType.ZLoop)) {
                if (measurementPoint.Equals(MeasurementPoints.AtPlug) ||
                    measurementPoint.Equals(MeasurementPoints.AtDevice) ||
                    measurementPoint.Equals(MeasurementPoints.AtDeviceBeforeFuse)) {
                        // At plug, device or device-before-fuse, only an L-N loop entry is
                        // accepted.
                        if (testParameters.Is(MeasureFlagsType.ZloopLN)) {
                            return testParameters;
                        }
                    }

                // Plug, device and device-before-fuse entries without ZloopLN also reach this
                // chain, where no branch matches them, so they get an empty set. AtFuse needs
                // ZloopLPe, AtRCD needs ZloopLPeRcd and AtSocket needs ZloopLPeRcdEv.
                if (measurementPoint == MeasurementPoints.AtFuse && testParameters.Is(MeasureFlagsType.ZloopLPe)) {
                    return testParameters;
                } else if (measurementPoint == MeasurementPoints.AtRCD && testParameters.Is(MeasureFlagsType.ZloopLPeRcd)) {
                    return testParameters;
                } else if (measurementPoint == MeasurementPoints.AtSocket && testParameters.Is(MeasureFlagsType.ZloopLPeRcdEv)) {
                    return testParameters;
                } else {
                    return new TestParameters();
                }
            } else {
                return new TestParameters();
            }
        }

        /// <summary>
        /// Returns a non-empty loop result. For the plug point it throws ThermalProtectionException
        /// when the meter reports thermal protection during or after the test.
        /// </summary>
        public LoopMeasure GetLoopMeasurement(MeasurementPoints measurePoint) {
            TestParameters testParametersConfig = new TestParameters();
            bool checkIfReady = false;

            BackgroundProcedureController.Run(
                () => {
                    foreach (TestParameters testParameter in GetCheckingTestParameters()) {
                        if (testParameter.MeasureType == MeasureType.ZLoop) {
                            // A point outside the six listed ones throws only once a ZLoop entry
                            // is reached; without ZLoop entries the empty set is started instead.
                            switch (measurePoint) {
                                case MeasurementPoints.AtPlug:
                                    testParametersConfig = GetLoopTest(testParameter, measurePoint);
                                    // Only the plug point waits for the meter's Ready flag before
                                    // Start.
                                    checkIfReady = true;
                                    break;
                                case MeasurementPoints.AtDevice:
                                case MeasurementPoints.AtDeviceBeforeFuse:
                                    testParametersConfig = GetLoopTest(testParameter, measurePoint);
                                    break;
                                case MeasurementPoints.AtFuse:
                                    testParametersConfig = GetLoopTest(testParameter, measurePoint);
                                    break;
                                case MeasurementPoints.AtRCD:
                                    testParametersConfig = GetLoopTest(testParameter, measurePoint);
                                    break;
                                case MeasurementPoints.AtSocket:
                                    testParametersConfig = GetLoopTest(testParameter, measurePoint);
                                    break;
                                default:
                                    throw new NotImplementedException();
                            }
                        }

                        if (testParametersConfig == testParameter) {
                            break;
                        }
                    }

                    StartMeasurement(Event.Start,
                                     testParametersConfig,
                                     MainsVoltages.Un230V,
                                     checkIfReady,
                                     false);

                    Status measure;
                    do {
                        Thread.Sleep(200);
                        measure = GetStatusInfo();
                        
                        // Thermal protection is checked both while polling and after, since it can
                        // trip during or at the end of the loop test.
                        if(measure.ThermalProtection && measurePoint == MeasurementPoints.AtPlug)
                           throw new ThermalProtectionException();

                    } while (measure.MeterState == 
                               MeterState.Measure
                    );

                    return null;
                }, string.Format("{0} : {1}", 
                            Devices.Properties.Resources.M_Operating, Device.Name)
            );

            Status measureStatus = GetStatusInfo();

            bool measureEmpty = true;

            if(measureStatus.ThermalProtection && measurePoint == MeasurementPoints.AtPlug)
                throw new ThermalProtectionException();

            try {
                measureEmpty = (measureStatus.Measure as LoopMeasure).LoopZ.Empty;
            } catch {
                measureEmpty = true;
            }

            if (!measureEmpty) {
                return measureStatus.Measure as LoopMeasure;
            } else {
                throw new ArgumentNullException("LoopZ measurement is empty");
            }
        }

        /// <summary>
        /// Picks the Riso entry for 100, 250 or 500 V inline. Any other voltage matches nothing, so
        /// the empty set is pre-measured and no NotImplementedException is raised, unlike in
        /// GetRisoMeasurement.
        /// </summary>
        public PreRisoMeasure GetPreRisoMeasure(double risoVoltage) {
            TestParameters testParametersConfig = new TestParameters();

            BackgroundProcedureController.Run(
                () => {
                    foreach (TestParameters testParameter in GetCheckingTestParameters()) {
                        if (testParameter.MeasureType == MeasureType.Riso) {
                            if (risoVoltage == 100 && testParameter.Is(MeasureFlagsType.Riso100V)) {
                                testParametersConfig = testParameter;
                                break;
                            } else if (risoVoltage == 250 && testParameter.Is(MeasureFlagsType.Riso250V)) {
                                testParametersConfig = testParameter;
                                break;
                            } else if (risoVoltage == 500 && testParameter.Is(MeasureFlagsType.Riso500V)) {
                                testParametersConfig = testParameter;
                                break;
                            }
                        }
                    }

                    // Event.Start makes StartPreMeasurement write the mains settings into the
                    // entry and send StartPreMeasure; no Start event follows here.
                    StartPreMeasurement(Event.Start,
                                        testParametersConfig,
                                        MainsVoltages.Un230V);

                    // A pre-measurement is polled at most 10 times, about 1 s, then the status is
                    // read whether or not it is finished.
                    int loop = 10;
                    Status measureStatus;
                    do {
                        Thread.Sleep(100);
                        measureStatus = GetStatusInfo();
                        loop--;
                    } while (measureStatus.MeterState ==
                               MeterState.PreMeasure &&
                                loop > 0
                    );

                    return null;
                }, string.Format("{0} : {1}",
                    Devices.Properties.Resources.M_Operating, Device.Name)
            );

            // The result is taken from the PreMeasure part of this final status, not from Measure.
            Status measureStatus = GetStatusInfo();
            
            bool measureEmpty = true;

            try {
                measureEmpty = (measureStatus.PreMeasure as PreRisoMeasure).U.Empty;
            } catch {
                // Hazardous voltage is reported only when the pre-measurement result is missing,
                // so a present reading is returned even under that alert.
                if (measureStatus.MeterState == MeterState.AlertHazardouseVoltage) {
                    throw new Exception("Alert hazardouse voltage");
                }

                measureEmpty = true;
            }
            
            if (!measureEmpty) {
                return (measureStatus.PreMeasure as PreRisoMeasure);
            } else {
                throw new ArgumentNullException("Riso measurement is empty");
            }
        }

        /// <summary>
        /// Pre-measures the first Rx entry, or the empty set when none exists, and returns the
        /// Rbeep reading.
        /// </summary>
        public PreRbeepMeasure GetRbeepPremeasure() {
            TestParameters testParametersConfig = new TestParameters();

            BackgroundProcedureController.Run(
               () => {
                   foreach (TestParameters testParameter in GetCheckingTestParameters()) {
                       if (testParameter.MeasureType == MeasureType.Rx) {
                           testParametersConfig = testParameter;
                           break;
                       }
                   }

                   StartPreMeasurement(Event.Start,
                                       testParametersConfig,
                                       MainsVoltages.Un230V);

                   int loop = 10;
                   Status measureStatus;
                   do {
                       Thread.Sleep(100);
                       measureStatus = GetStatusInfo();
                       loop--;
                   } while (measureStatus.MeterState ==
                              MeterState.PreMeasure &&
                               loop > 0
                   );

                   return null;
               }, string.Format("{0} : {1}",
                    Devices.Properties.Resources.M_Operating, Device.Name)
            );

            Status measureStatus = GetStatusInfo();
            
            bool measureEmpty = true;
            try {
                measureEmpty = (measureStatus.PreMeasure as PreRbeepMeasure).Rbeep.Empty;
            } catch {
                measureEmpty = true;
            }

            if (!measureEmpty) {
                return measureStatus.PreMeasure as PreRbeepMeasure;
            } else {
                throw new ArgumentNullException("Rbeep measurement is empty");
            }
        }

        /// <summary>
        /// Uses the same pre-measure pattern with the first U entry; its U field is the one checked
        /// for emptiness.
        /// </summary>
        public PreUMeasure GetVoltagePreMeasurement() {
            TestParameters testParametersConfig = new TestParameters();

            BackgroundProcedureController.Run(
               () => {
                   foreach (TestParameters testParameter in GetCheckingTestParameters()) {
                       if (testParameter.MeasureType == MeasureType.U) {
                           testParametersConfig = testParameter;
                           break;
                       }
                   }

                   StartPreMeasurement(Event.Start,
                                       testParametersConfig,
                                       MainsVoltages.Un230V);

                   int loop = 10;
                   Status measureStatus;
                   do {
                       Thread.Sleep(100);
                       measureStatus = GetStatusInfo();
                       loop--;
                   } while (measureStatus.MeterState ==
                               MeterState.PreMeasure &&
                                loop > 0
                   );

                   return null;
               }, string.Format("{0} : {1}", 
                    Devices.Properties.Resources.M_Operating, Device.Name)
            );

            Status measureStatus = GetStatusInfo();
            
            bool measureEmpty = true;
            try {
                measureEmpty = (measureStatus.PreMeasure as PreUMeasure).U.Empty;
            } catch {
                measureEmpty = true;
            }

            if (!measureEmpty) {
                return measureStatus.PreMeasure as PreUMeasure;
            } else {
                throw new ArgumentNullException("U measurement is empty");
            }
        }

        /// <summary>
        /// Uses the same pre-measure pattern with the first DirectionPhase entry; only U12 decides
        /// whether the result counts as present.
        /// </summary>
        public PrePhaseDirectionMeasure GetPhaseDirectionMeasurement() {
            TestParameters testParametersConfig = new TestParameters();

            BackgroundProcedureController.Run(
               () => {
                   foreach (TestParameters testParameter in GetCheckingTestParameters()) {
                       if (testParameter.MeasureType == MeasureType.DirectionPhase) {
                           testParametersConfig = testParameter;
                           break;
                       }
                   }

                   StartPreMeasurement(Event.Start,
                                       testParametersConfig,
                                       MainsVoltages.Un230V);

                   int loop = 10;
                   Status measureStatus;
                   do {
                       Thread.Sleep(100);
                       measureStatus = GetStatusInfo();
                       loop--;
                   } while (measureStatus.MeterState ==
                               MeterState.PreMeasure &&
                                loop > 0
                   );

                   return null;
               }, string.Format("{0} : {1}",
                    Devices.Properties.Resources.M_Operating, Device.Name)
            );

            Status measureStatus = GetStatusInfo();
            
            bool measureEmpty = true;
            try {
                measureEmpty = (measureStatus.PreMeasure as PrePhaseDirectionMeasure).U12.Empty;
            } catch {
                measureEmpty = true;
            }

            if (!measureEmpty) {
                return measureStatus.PreMeasure as PrePhaseDirectionMeasure;
            } else {
                throw new ArgumentNullException("PrePhaseDirection measurement is empty");
            }
        }

        /// <summary>
        /// Returns true only for NONE; every other error code throws, so callers go on only when
        /// the meter reports no error.
        /// </summary>
        private bool CheckError() {
            // Each call sends a fresh status request. I2C, CRC and UDET codes use dedicated
            // exception types; the others use a plain Exception carrying the code name and
            // MainErrorText.
            Status measure = GetStatusInfo();
            switch (measure.ErrorDisplay) {
                case ErrorDisplay.NONE:
                    return true;
                case ErrorDisplay.INIT_TEST:
                    throw new Exception("Init test " + measure.MainErrorText);
                case ErrorDisplay.SPI:
                    throw new Exception("SPI " + measure.MainErrorText);
                case ErrorDisplay.I2C:
                    throw new I2CErrorException(Device, measure.MainErrorText);
                case ErrorDisplay.CALIBRATION:
                    throw new Exception("CALIBRATION " + measure.MainErrorText);
                case ErrorDisplay.BATTERY_DEAD:
                    throw new Exception("BATTERY_DEAD " + measure.MainErrorText);
                case ErrorDisplay.MEMORY:
                    throw new Exception("MEMORY " + measure.MainErrorText);
                case ErrorDisplay.CRC:
                    throw new MemoryCrcErrorException(Device, measure.MainErrorText);
                case ErrorDisplay.VOLT_LN_TOO_HIGH:
                    throw new Exception("VOLT_LN_TOO_HIGH " + measure.MainErrorText);
                case ErrorDisplay.TN_VOLT_NPE_TOO_HIGH:
                    throw new Exception("TN_VOLT_NPE_TOO_HIGH " + measure.MainErrorText);
                case ErrorDisplay.VOLT_BAD_FREQ:
                    throw new Exception("VOLT_BAD_FREQ " + measure.MainErrorText);
                case ErrorDisplay.VOLT_SUPPLY:
                    throw new Exception("VOLT_SUPPLY " + measure.MainErrorText);
                case ErrorDisplay.VOLT_LN_INV:
                    throw new Exception("VOLT_LN_INV " + measure.MainErrorText);
                case ErrorDisplay.RELAY:
                    throw new Exception("RELAY " + measure.MainErrorText);
                case ErrorDisplay.PROGRAM:
                    throw new Exception("PROGRAM " + measure.MainErrorText);
                case ErrorDisplay.UDET:
                    throw new VoltageOnConnectorsException();
                case ErrorDisplay.IT_VOLT_NPE_INCORRECT:
                    throw new Exception("IT_VOLT_NPE_INCORRECT " + measure.MainErrorText);
                default:
                    // An error code not listed above is also raised as an exception, never
                    // ignored.
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Sends a measurement only from an accepted state: Idle, PreMeasure or one of eight alert
        /// states. Other states throw, wait or defer to CheckError. The two optional flags default
        /// to false.
        /// </summary>
        private void StartMeasurement(Event eventMpi, TestParameters testParametersConfig, MainsVoltages mainsVoltages, 
                bool checkIfReady = false, bool frequency60Hz = false) {
            Status status = GetStatusInfo();
            switch (status.MeterState) {
                case MeterState.Idle:
                case MeterState.PreMeasure:
                case MeterState.AlertIncorrectLN:
                case MeterState.AlertIncorrectLPe:
                case MeterState.AlertIncorrectNPe:
                case MeterState.AlertTooHighVoltage:
                case MeterState.AlertIncorrectUTouch:
                case MeterState.AlertHazardouseVoltage:
                case MeterState.AlertAdapter:
                case MeterState.AlertIncorrectPe:
                    // Loop and RCD tests load the mains, so they are refused while thermal
                    // protection is active; other measurements go on.
                    if(status.ThermalProtection)
                        if(testParametersConfig.MeasureType == MeasureType.ZLoop || testParametersConfig.MeasureType == MeasureType.Rcd)
                            throw new ThermalProtectionException();

                    // CheckError either returns true or throws, so this condition never skips the
                    // block by itself. The status it reads comes from a second request after the
                    // one above.
                    if (CheckError()) {
                        if (eventMpi == Event.Start) {
                            // These settings are written into the caller's TestParameters object,
                            // so the instance taken from the device list is changed too.
                            testParametersConfig.SetMainsVoltage(mainsVoltages);
                            testParametersConfig.SetMainsFrequency60Hz(frequency60Hz);
                            testParametersConfig.SetWireLength(WireLength.WireL1_2m);                        
                            testParametersConfig.SetIkCalculateUn(true);

                            // The meter needs a pre-measure phase before Start; it only accepts
                            // Start after it reports PreMeasure with mains measured, or Ready when
                            // checkIfReady is set.
                            SetEvent(Event.StartPreMeasure, testParametersConfig);
                            int time_ms = 0;
                            // The default pre-measure wait is 700 ms polled every 50 ms; with
                            // checkIfReady it is 7000 ms polled every 200 ms, about 35 polls,
                            // before MeasurmentNotStartedException.
                            int timeout_ms = 700;

                            if(checkIfReady)
                            {
                                timeout_ms = 7000;
                                Status readyInfo;
                                do
                                {
                                    Thread.Sleep(200);
                                    time_ms += 200;
                                    readyInfo = GetStatusInfo();

                                    // The timeout check runs before the Ready test, so a reply
                                    // read at 7200 ms throws even when it shows Ready.
                                    if(time_ms > timeout_ms)
                                        throw new MeasurmentNotStartedException();

                                } while(!readyInfo.Ready);
                            }
                            else
                            {
                                Status preMeasureInfo;
                                do {
                                    Thread.Sleep(50);
                                    time_ms+=50;
                                    preMeasureInfo = GetStatusInfo();

                                    // Trace: after the 14th poll time_ms is 700, which is not over
                                    // the limit. The 15th poll brings it to 750 and throws, even
                                    // if that reply shows PreMeasure with mains measured.
                                    if(time_ms > timeout_ms)
                                        throw new MeasurmentNotStartedException();

                                } while (preMeasureInfo.MeterState !=
                                                MeterState.PreMeasure ||
                                            (preMeasureInfo.Flags &
                                                Status.FlagMainsMeasured) <= 0
                                );
                            }
                            
                            // Start is sent with the same entry, now updated; SetEvent runs the
                            // RCD check on it again.
                            SetEvent(Event.Start, testParametersConfig);
                        } else {
                            // Any other event, such as the StartPreMeasure from GetAutoZero, is
                            // sent with an empty parameter set and without waiting.
                            SetEvent(eventMpi, new TestParameters());
                        }
                    }
                    break;
                // When a previous measurement is still running, this waits for it to end and then
                // retries with the same checkIfReady and frequency60Hz settings.
                case MeterState.Measure:
                    // Polls every 200 ms, with no limit, while the earlier measurement runs. The
                    // retry then rereads the state, so whatever follows Measure is handled by its
                    // own case; for example, Error goes to CheckError.
                    Status measurement;
                    do {
                        Thread.Sleep(200);
                        measurement = GetStatusInfo();
                    } while (measurement.MeterState ==
                            MeterState.Measure);
                    StartMeasurement(eventMpi, testParametersConfig, mainsVoltages, checkIfReady, frequency60Hz);
                    break;
                // Udet and NoMains are mapped to dedicated exceptions before anything is sent.
                case MeterState.Udet:
                    throw new VoltageOnConnectorsException();
                case MeterState.NoMains:
                    throw new NoMainsException();
                // In the Error state CheckError throws for any code except NONE. For NONE nothing
                // is sent and the method returns.
                case MeterState.Error:
                    CheckError();
                    break;
                case MeterState.IncorrectMeasure:
                    // The message carries the name of the measurement the meter reports; any state
                    // not listed throws with the state's own enum name.
                    throw new Exception("Incorrect measurement: " + status.Measure.MeasureName);
                default:
                    throw new Exception(Enum.GetName(typeof(MeterState), status.MeterState));
            }
        }

        /// <summary>
        /// Unlike StartMeasurement, only Idle leads to sending, and a meter in Measure throws
        /// through the default case. Every call in this class leaves checkIfReady and frequency60Hz
        /// at false.
        /// </summary>
        private void StartPreMeasurement(Event eventMpi, TestParameters testParametersConfig, MainsVoltages mainsVoltages, 
                bool checkIfReady = false, bool frequency60Hz = false) {
            Status status = GetStatusInfo();
            // A meter left in PreMeasure is first sent back to idle, so the new pre-measurement
            // starts from the Idle branch.
            if (status.MeterState == MeterState.PreMeasure) {
                SetEvent(Event.ClearErrorsStateIdle, testParametersConfig);
                // The status is read again after the clear event, so the switch below sees the
                // state that event produced.
                status = GetStatusInfo();
            }

            switch (status.MeterState) {
                case MeterState.Idle:
                    // With checkIfReady, the Ready wait runs before CheckError and the send: up to
                    // 7000 ms in 200 ms steps.
                    if (checkIfReady) {
                        int timeout_ms = 7000;
                        int time_ms = 0;
                        Status readyInfo;
                        do {
                            Thread.Sleep(200);
                            time_ms += 200;
                            readyInfo = GetStatusInfo();

                            if(time_ms > timeout_ms)
                                throw new MeasurmentNotStartedException();

                        } while (!readyInfo.Ready);
                    }

                    // This is reached only from Idle, yet CheckError still throws on any error
                    // code other than NONE.
                    if (CheckError()) {
                        if (eventMpi == Event.Start) {
                            testParametersConfig.SetMainsVoltage(mainsVoltages);
                            testParametersConfig.SetMainsFrequency60Hz(frequency60Hz);
                            testParametersConfig.SetWireLength(WireLength.WireL1_2m);
                            testParametersConfig.SetIkCalculateUn(true);

                            SetEvent(Event.StartPreMeasure, testParametersConfig);
                            
                            // Trace: a reply that is still outside PreMeasure and has no Ready
                            // flag at the 15th poll, at 750 ms, throws
                            // MeasurmentNotStartedException. The Ready flag alone also ends the
                            // wait.
                            int timeout_ms = 700;
                            int time_ms = 0;
                            Status preMeasureInfo;
                            do {
                                Thread.Sleep(50);
                                time_ms += 50;
                                preMeasureInfo = GetStatusInfo();

                                if(time_ms > timeout_ms)
                                    throw new MeasurmentNotStartedException();

                                // Reaching PreMeasure ends the wait; otherwise polling goes on
                                // until the Ready flag is set or 700 ms pass.
                                if (preMeasureInfo.MeterState == MeterState.PreMeasure) {
                                    break;
                                }
                            } while ((preMeasureInfo.Flags &
                                            Status.FlagReady) <= 0);
                        } else {
                            // Non-Start events go out with an empty parameter set and without
                            // waiting, as in StartMeasurement.
                            SetEvent(eventMpi, new TestParameters());
                        }
                    }
                    break;
                case MeterState.Udet:
                    throw new VoltageOnConnectorsException();
                case MeterState.NoMains:
                    throw new NoMainsException();
                case MeterState.Error:
                    CheckError();
                    break;
                // Reports the measurement name from the status; the message says premeasurement,
                // unlike the one in StartMeasurement.
                case MeterState.IncorrectMeasure:
                    throw new Exception("Incorrect premeasurement: " + status.Measure.MeasureName);
                // These alert states are accepted without sending anything; the caller then reads
                // whatever status the meter reports.
                case MeterState.AlertIncorrectLPe:
                case MeterState.AlertHazardouseVoltage:
                    break;
                default:
                    throw new Exception(Enum.GetName(typeof(MeterState), status.MeterState));
            }
        }

        /// <summary>
        /// Goes through SetEvent with an empty set; the RCD check does not apply to this event.
        /// </summary>
        public void EnterCalibration() {
            SetEvent(Event.CalibrationMode, new TestParameters());
        }

        /// <summary>
        /// Sends ClearErrorsStateIdle, the same event StartPreMeasurement uses to take the meter
        /// out of PreMeasure.
        /// </summary>
        public void EnterUserMode() {
            SetEvent(Event.ClearErrorsStateIdle, new TestParameters());
        }

        public DebugStatus GetDebugStatus() {
            return new DebugStatus(SerialCommunication.GetDebugStatus());
        }

        /// <summary>
        /// The enum value is cast to byte for the call; RelayId, StateId and Ranges are passed the
        /// same way below.
        /// </summary>
        public void SetRisoGenerator(RisoVoltage voltage) {
            SerialCommunication.SetRisoGenerator((byte) voltage);
        }

        public void SetRxGenerator() {
            SerialCommunication.SetRxGenerator();
        }

        public void SetRContGenerator() {
            SerialCommunication.SetRContGenerator();
        }
        public void SetReGenerator(ReGeneratorSettings generatorSettings) {
            SerialCommunication.SetReGenerator(generatorSettings);
        }

        public void SetLoopBigForNextCalibrationMeasure() {
            SerialCommunication.SetLoopBigForNextCalibrationMeasure();
        }
        
        public IntMeasureResults GetIntResults() {
            return SerialCommunication.GetIntResults();
        }

        public void SetDacGenerator(UInt16 dacValue) {
            SerialCommunication.SetDacGenerator(dacValue);
        }
       
        public void ResetAllGenerators() {
            SerialCommunication.ResetAllGenerators();
        }

        public void SetRelay(RelayId relayId, bool state) {
            SerialCommunication.SetRelay((byte) relayId, state);
        }

        public bool CheckRelay(RelayId relayId) {
            return SerialCommunication.CheckRelay((byte) relayId);
        }

        public void SetState(StateId stateId, bool state) {
            SerialCommunication.SetState((byte) stateId, state);
        }

        public bool CheckState(StateId stateId) {
            return SerialCommunication.CheckState((byte) stateId);
        }

        public void ClearAll() {
            SerialCommunication.ClearAll();
        }

        public float VoltageNoScaleMeasure(Ranges channel) {
            return SerialCommunication.VoltageNoScaleMeasure((byte) channel);
        }

        public float CheckMeasure(Ranges channel) {
            return SerialCommunication.CheckMeasure((byte) channel);
        }

        public RmsAvgResult CheckMeasureRmsAvg(Ranges range) {
            return SerialCommunication.CheckMeasureRmsAvg((byte) range);
        }

        /// <summary>
        /// GetSupplyVoltageBit also uses this method for the battery channel.
        /// </summary>
        public RmsAvgResult MeasureNoScaleRmsAvg(Ranges range) {
            return SerialCommunication.MeasureNoScaleRmsAvg((byte) range);
        }

        /// <summary>
        /// One step of the firmware upgrade sequence, alongside UpgradeSendPage and
        /// UpgradeSendCrcAndComplete; none of the three checks the call order here.
        /// </summary>
        public void UpgradeEraseMemoryEnterCalibrationMode() {
            SerialCommunication.UpgradeEraseMemoryEnterCalibrationMode();
        }

        /// <summary>
        /// Each call sends one block tagged with its page number; the quarterPage array is passed
        /// through as given.
        /// </summary>
        public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage) {
            SerialCommunication.UpgradeSendPage(pageNumber, quarterPage);
        }

        public void UpgradeSendCrcAndComplete(ushort crc) {
            SerialCommunication.UpgradeSendCrcAndComplete(crc);
        }

        /// <summary>
        /// Applies PAT86Upgrade's bootloader test to the ObtainDeviceName result.
        /// ObtainDeviceDiscoveryParameters uses the same test to choose its serial-number field.
        /// </summary>
        public bool CheckBootloaderMode() {
            return PAT86Upgrade.CheckBootloaderMode(ObtainDeviceName());
        }

        public DateTime GetNextCalibrationTime() {
            return SerialCommunication.GetNextCalibrationTime();
        }

        public void SetNextCalibrationTime(DateTime nextCalibrationTime) {
            SerialCommunication.SetNextCalibrationTime(nextCalibrationTime);
        }

        public SelfTestResult MeasureSelfTest(SelfTestMPI506 selfTest) {
            return SerialCommunication.MeasureSelfTest(selfTest);
        }

        public Mpi506EmcAdditionalResults GetEmcAdditionalValues() {
            int offset = 0;
            Mpi506EmcAdditionalResults mpi506EmcResults = new Mpi506EmcAdditionalResults();

            // The 6-byte report holds a 16-bit keys bitfield followed by a 32-bit float voltage,
            // both read in the host byte order.
            byte[] additionalReport = SerialCommunication.GetEmcAdditionalValues(6);

            mpi506EmcResults.KeysFlags = BitConverter.ToUInt16(additionalReport, offset);
            // The float starts right after the two key bytes, at offset 2, and fills bytes 2 to 5
            // of the six requested.
            offset += sizeof(ushort);

            mpi506EmcResults.AcuVoltage = BitConverter.ToSingle(additionalReport, offset);
            return mpi506EmcResults;
        }

        public void SetMacAddress(MacAddressInterfaceEnum typeInterface, string macAddress) {
            SerialCommunication.SetAddressMac(typeInterface, macAddress);
        }

        /// <summary>
        /// The coefficient's enum value is the 16-bit argument given to ReadSingle;
        /// WriteCoefficient passes the same argument to WriteSingle.
        /// </summary>
        public float ReadCoefficient(Coefficients coeff) {
            return ReadSingle((UInt16) coeff);
        }

        public void WriteCoefficient(Coefficients coeff, float value) {
            WriteSingle((UInt16) coeff, value);
        }

        public void SetRcdGenerator(float current, RcdShape rcdShape) {
            SerialCommunication.SetRcdGenerator(current, rcdShape);
        }

        public void SetRcdGeneratorWithoutConfirmation(float current, RcdShape rcdShape) {
            SerialCommunication.SetRcdGeneratorWithoutConfirmation(current, rcdShape);
        }

        /// <summary>
        /// Both methods call RcdRe with the same range; the flag is false for calibration and true
        /// for scaling.
        /// </summary>
        public float RcdReCalibration(RcdReRange rcdReRange) {
            return SerialCommunication.RcdRe(rcdReRange, false);
        }

        public float RcdReScale(RcdReRange rcdReRange) {
            return SerialCommunication.RcdRe(rcdReRange, true);
        }

        public void ResetDiagnosticTimers() {
            SerialCommunication.ResetDiagnosticTimers();
        }        
        
        public void ClearMemory() {
            SerialCommunication.ClearMemory();
        }

        public List<ServiceCountersContainer> GetServiceCounters() {
             return SerialCommunication.GetServiceCounters();
        }

        public void ResetAllSetup() {
            SerialCommunication.ResetAllSetup();
        }

        public void BluetoothUpdateName() {
            SerialCommunication.BluetoothUpdateName();
        }

        public void ResetSetupSettings() {
            SerialCommunication.ResetSetupSettings();
        }

        public List<LoopMeasureDebugResults> LoopMeasureDebug() {
            return SerialCommunication.LoopMeasureDebug();
        }

        /// <summary>
        /// Requests CellSize bytes from the given bank and cell and wraps them, so the container
        /// defines the cell length.
        /// </summary>
        public MeasureMemoryResultContainer ReadMeasureMemoryPage(byte bank, byte cell) {
            return new MeasureMemoryResultContainer(
                    SerialCommunication.ReadMeasureMemoryPage(bank, cell, MeasureMemoryResultContainer.CellSize)
                );
        }

        public string ObtainDeviceType() {
            return SerialCommunication.ObtainDeviceType();
        }

        /// <summary>
        /// Example: a reply whose characters 10 to 16 read "MPI-506" passes, because that name
        /// contains the list entry "MPI-506". An unknown name throws AnswerIncorrectException,
        /// which the catch below turns into a failed test.
        /// </summary>
        public override ControllerTestResult TestOpenedController() {
            ControllerTestResult result = new ControllerTestResult();
            try {
                string deviceInfo = SerialCommunication.ObtainDeviceName();
                // The device name is the 7 characters at offset 10 of the reply; a reply shorter
                // than 17 characters makes Substring throw, and that is reported as a failed test.
                string deviceName = deviceInfo.Substring(10, 7);
                if (MeterDeviceNames.Where(device => deviceName.Contains(device)).Count() == 0)
                    throw new Telbetor.Devices.Communication.Exceptions.AnswerIncorrectException(Device);

                result.TestResult = true;
                result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}",
                    Devices.Properties.Resources.M_ConnectionSetWith, deviceName);

            } catch (Exception ex) {
                // The caught exception's message becomes the test message; for a short reply that
                // is Substring's out-of-range message.
                result.TestMessage = ex.Message;
                result.TestResult = false;
            }

            // The port is marked busy for this device only when the meter answered with a known
            // name.
            SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);

            return result;
        }

        /// <summary>
        /// Fields are filled in order, so a failure keeps whatever was set before it. For example,
        /// an 18-character reply sets the name, serial and version; then Substring(17, 4) throws
        /// and OperationResult becomes false.
        /// </summary>
        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters() {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();
            try {
                string deviceString = SerialCommunication.ObtainDeviceName();
                // The reply is a fixed-layout string: serial number at 0..5, version digits at
                // 6..8, device name at 10..16 and hardware version at 17..20, so a reply under 21
                // characters lands in the catch block.
                result.DeviceName = deviceString.Substring(10, 7);
                // In bootloader mode the serial-number field is replaced by a fixed marker.
                result.SerialNumber =
                    PAT86Upgrade.CheckBootloaderMode(deviceString) ?
                        ElvaLixConsts.Update :
                        deviceString.Substring(0, 6);
                // The version is built from one major digit and two minor digits, e.g. "112" at
                // offset 6 gives "1.12", which GetStatusInfo then parses as a float.
                result.SoftwareVersion = deviceString[6] + "." + deviceString.Substring(7, 2);

                result.HardwareVersion = deviceString.Substring(17, 4);
                result.OperationResult = true;
            } catch (Exception ex) {
                result.OperationResult = false;
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Blocks the caller until the worker thread finishes, then rethrows the worker's error on
        /// the calling thread.
        /// </summary>
        public void UpdateProcess(string artifactsPath) {
            ExceptionDispatchInfo exceptionInfo = null;
            PAT86Upgrade upgrade = null;
            
            // The upgrade runs on its own thread while this caller polls its progress.
            Thread thread = new Thread(() => {
                try {
                    bool updateComplete = false;

                    _updateInProgress = true;

                    int counter = 0;
                    
                    // Each attempt builds a new upgrader after a 500 ms pause; the sixth failure
                    // is rethrown.
                    while(updateComplete != true)
                    {
                        try
                        {
                            Thread.Sleep(500);
                            // A new upgrader is created for each attempt and stored in the shared
                            // variable, so the progress loop below reads the newest one.
                            upgrade = new PAT86Upgrade(Device as IUpgrade);
                            upgrade.UpgradeFinalFirmware(artifactsPath);
                            updateComplete = true;
                        }
                        catch(Exception)
                        {
                            // The counter is compared before it is incremented, so failures with
                            // counter 0 to 4 are swallowed and retried.
                            if(counter >= 5)
                                throw;
                        }

                        counter++;
                    }

                } catch (Exception ex) {
                    // Capturing the exception lets the waiting thread rethrow it; the worker
                    // itself then ends normally.
                    exceptionInfo = ExceptionDispatchInfo.Capture(ex);
                } finally {
                    // The flag is cleared in finally so status requests resume even when the
                    // upgrade fails.
                    _updateInProgress = false;
                }
            });

            // The thread name only labels the thread in debuggers and thread listings.
            thread.Name = "MPI50x_serial_upgrade";
            thread.Start();

            while (thread.IsAlive) {
                // Busy-waits in 1 ms steps and copies the upgrader progress into UpdateProgress
                // for readers.
                System.Threading.Thread.Sleep(1);
                if (upgrade != null) {
                    UpdateProgress = upgrade.Progress;
                }
            }

            if (exceptionInfo != null) {
                // The worker exception is rethrown here with its original stack trace.
                exceptionInfo.Throw();
            }
        }
       
        /// <summary>
        /// Returns false for combinations the meter must not be asked to run; any non-RCD parameter
        /// set passes.
        /// </summary>
        private static bool IsAllowedValueCurrentRcd(TestParameters testParameter) {
            // The branches are exclusive: an entry with the tA flag gets only the tA rules, even
            // if it also carries RcdIA or RcdRe.
            if (testParameter.MeasureType == MeasureType.Rcd) {
                // Checking the selected Ta type
                if ((testParameter.FlagsType & (ulong)MeasureFlagsType.RcdTA) > 0) {
                    // In the tA mode: 500 mA with DC bias at x1, 100 mA with DC bias at x5, and
                    // 300 or 500 mA at x2 or x5 are all refused.
                    if ((testParameter.FlagsType & (ulong)MeasureFlagsType.Rcd500mA) > 0 &&
                        (testParameter.FlagsType & (ulong)(MeasureFlagsType.RcdWaveBiasPlus | MeasureFlagsType.RcdWaveBiasMinus)) > 0 &&
                        (testParameter.FlagsType & (ulong)MeasureFlagsType.RcdTAMul1) > 0) {
                        return false;
                    }
                    else if ((testParameter.FlagsType & (ulong)MeasureFlagsType.Rcd100mA) > 0 &&
                        (testParameter.FlagsType & (ulong)(MeasureFlagsType.RcdWaveBiasPlus | MeasureFlagsType.RcdWaveBiasMinus)) > 0 &&
                        (testParameter.FlagsType & (ulong)MeasureFlagsType.RcdTAMul5) > 0) {
                        return false;
                    }
                    // This rule runs even when neither earlier rule matched. For example, tA with
                    // Rcd300mA and RcdTAMul5 is refused here whatever the waveform.
                    if ((testParameter.FlagsType & (ulong)(MeasureFlagsType.Rcd300mA | MeasureFlagsType.Rcd500mA)) > 0 &&
                        (testParameter.FlagsType & (ulong)(MeasureFlagsType.RcdTAMul2 | MeasureFlagsType.RcdTAMul5)) > 0) {
                        return false;
                    }
                }
                // Checking the choice of type characteristics IA
                else if (testParameter.Is(MeasureFlagsType.RcdIA) ||
                    testParameter.Is(MeasureFlagsType.RcdtAI)) {
                    // In IA or tAI mode only 500 mA with a DC-biased waveform is refused; every
                    // other combination passes.
                    if ((testParameter.FlagsType & (ulong)MeasureFlagsType.Rcd500mA) > 0 &&
                        (testParameter.FlagsType & (ulong)(MeasureFlagsType.RcdWaveBiasPlus | MeasureFlagsType.RcdWaveBiasMinus)) > 0) {
                        return false;
                    }
                } else if (testParameter.Is(MeasureFlagsType.RcdRe)) {
                    // An Re test at 12.5 V is allowed only together with a selective RCD.
                    if ((testParameter.FlagsType & (ulong)MeasureFlagsType.RcdUl12_5V) > 0 &&
                        (testParameter.FlagsType & (ulong)MeasureFlagsType.RcdSelective) == 0) {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Always returns an empty dictionary.
        /// </summary>
        public Dictionary<AdapterCode, AdapterStates> GetAdapters() {
            Dictionary<AdapterCode, AdapterStates> adapterCollection = new Dictionary<AdapterCode, AdapterStates>();

            return adapterCollection;
        }
        #endregion
    }
}
