/*
 * Turns one poll of the FT01 board's measurement container into a Status, setting meter state,
 * flags and measure results for fast and ramp flash tests. Each GetFtStatus call reads the
 * container once. While the premeasurement entry is present, it fills the premeasurement voltage,
 * the ready flag and any error or warning display; otherwise SetMeasureState and SetMeterState map
 * the board's measurement state to result flags and send stop, final or restart events back to the
 * board. Measures built from a poll are cached in fields and reused on later polls that bring no
 * new values. A stopwatch and a saved meter state keep an alert on display for up to 2000 ms, and
 * a static counter counts each test once.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Major.FT.FT01;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.IStatus
{
    /// <summary>
    /// Instance fields carry the cached measures, the adapter latch and the warning hold from one
    /// poll to the next, while the test counter and its arming flag are static and so shared by
    /// every instance of this class.
    /// </summary>
    public class FT01GetStatus
    {
        /// <summary>
        /// Board that is polled for measurements and that receives the stop, final and
        /// start-premeasurement events sent from SetMeasureState.
        /// </summary>
        private readonly FT01FlashTestBoard _ft;
        /// <summary>
        /// Threshold compared with the absolute DC and AC readings in DetectUdet; a reading above
        /// it on either channel turns the premeasurement state into AlertOverloadPTG.
        /// </summary>
        private const uint _udetVolatgeThershold = 50;
        /// <summary>
        /// Test counter copied into every Status; being static, every instance reads and bumps the
        /// same value.
        /// </summary>
        private static int _counter;
        /// <summary>
        /// Arms IncrementCounter: while true, further polls of the same test do not count again. It
        /// is cleared on each premeasurement poll and for measure types other than fast or ramp.
        /// </summary>
        private static bool _counterWasSet;
        /// <summary>
        /// Last fast measure built from a poll that carried FT01_ASK_MEASURES_FAST; reused as
        /// status.Measure on polls without new values until the default branch clears it.
        /// </summary>
        private FlashTestFastMeasure _flashTestFastMeasure;
        /// <summary>
        /// Last ramp measure built from a poll that carried FT01_ASK_MEASURES_RAMP; kept and
        /// cleared the same way as the fast measure.
        /// </summary>
        private FlashTestRampMeasure _flashTestRampMeasure;
        /// <summary>
        /// Hold timer for alert states. It is restarted when a warning or a voltage interruption is
        /// seen; while it runs and has not passed _warningWaitMs, CheckIdle and the premeasurement
        /// branch report _meterStateWarning instead of their own state. Reset both stops and zeroes
        /// it.
        /// </summary>
        private readonly Stopwatch _sw;
        /// <summary>
        /// Hold time in milliseconds, compared with _sw.Elapsed.TotalMilliseconds.
        /// </summary>
        private const uint _warningWaitMs = 2000;
        /// <summary>
        /// Meter state saved when a hold starts; its default value counts as no saved warning in
        /// the premeasurement branch.
        /// </summary>
        private MeterState _meterStateWarning;
        /// <summary>
        /// Latch set once the USB charging status reads 2 while the test is idle or in progress;
        /// cleared on each premeasurement poll.
        /// </summary>
        private bool _wasMeasureWithAdapter;

        /// <summary>
        /// The stopwatch starts running here, so on the first premeasurement poll it is running
        /// with a short elapsed time, and only the default _meterStateWarning makes that branch
        /// reset it.
        /// </summary>
        public FT01GetStatus(FT01FlashTestBoard ft)
        {
            _ft = ft;
            _sw = Stopwatch.StartNew();
        }

        /// <summary>
        /// Builds a fresh Status from one container read. The two TestParameters arguments are
        /// passed by ref but never assigned here; only isMainsVoltage is written back. The
        /// premeasurement block runs before the measure-type switch, so a poll carrying both
        /// premeasurement and measure values gets both, but SetMeasureState is skipped for it.
        /// </summary>
        public Status GetFtStatus(
            ref TestParameters testParameterMeasureActuall,
            ref TestParameters testParameterPreMeasureActuall,
            ref bool isMainsVoltage)
        {
            Status status = new Status();
            // All later reads come from this one snapshot, so each Status reflects a single poll.
            MeasurementsContainer containerFull = _ft.GetMeasurments();
            System.Collections.Hashtable containerResults = containerFull.ContainerResults;
            // Copied before any increment below, so the poll that bumps the counter still reports
            // the previous value; the new value shows on the next poll.
            status.MeasureCounter = _counter;

            // ASK_VOLTAGE is read without a Contains check, so it must be present and boxed as a
            // byte; unboxing null or another type throws. Any nonzero byte counts as mains
            // present.
            isMainsVoltage = (byte)containerFull.ContainerResults[IdValueEnum.FT01_ASK_VOLTAGE] > 0;
            status.ChargingStatus = (SmsContainerChargingStatus)(isMainsVoltage ? 1 : 0);

            // A missing USB charging entry leaves the adapter-ready flag cleared instead of
            // throwing.
            bool usbbatteryChargingStatus = containerResults.Contains(IdValueEnum.FT01_ASK_USB_CHARGING_STATUS) &&
                                            (byte)containerResults[IdValueEnum.FT01_ASK_USB_CHARGING_STATUS] > 0;
            status.SetStatusFlags((uint)Status.FlagAdapterReady, usbbatteryChargingStatus);


            // Premeasurement polls rearm the counter and clear the adapter latch, so the next
            // measured test counts once and starts with no latched adapter.
            if (CheckPremeasurement(containerFull))
            {
                _counterWasSet = false;
                _wasMeasureWithAdapter = false;
                // Both entries must be boxed as float; NaN readings pass through and make
                // PremeasProcessing return NaN, which keeps the ready flag off.
                float fVDc = (float)containerResults[IdValueEnum.FT01_ASK_VDC];
                float fVAc = (float)containerResults[IdValueEnum.FT01_ASK_VAC];
                var isAc = DetectAc(fVDc, fVAc);
                // PremeasProcessing sets MeterState first; CheckErrorsAndWarnings may then
                // overwrite it with a display error or, for warnings seen during premeasurement,
                // set PreMeasure again.
                var premeasProcessingVolatage = PremeasProcessing(containerFull, status, testParameterPreMeasureActuall, isAc, isMainsVoltage);
                CheckErrorsAndWarnings(status, containerFull);
                // && binds tighter than ||: the timer is reset and the state from above stands
                // when the hold has run past 2000 ms, when the timer is stopped, or when no
                // warning was saved. Example: a warning saved 500 ms ago with the timer running
                // keeps MeterState on that warning; at 2100 ms the timer is reset.
                if (_sw.IsRunning && _sw.Elapsed.TotalMilliseconds > _warningWaitMs || !_sw.IsRunning || _meterStateWarning == 0)
                {
                    _sw.Reset();
                }
                else
                {
                    status.MeterState = _meterStateWarning;
                }
                // A counted error overrides any held warning.
                if (containerFull.ErrorsCount > 0)
                {
                    status.MeterState = MeterState.Error;
                }
                // Runs last so the ready flag sees the final MeterState; an Error or a held alert
                // keeps it cleared.
                CheckReady(status, premeasProcessingVolatage, containerFull);
            }

            // Chosen by the premeasurement parameters' type, while SetMeterState picks Ihv by the
            // measure parameters' type.
            switch (testParameterPreMeasureActuall.MeasureType)
            {
                case MeasureType.FlashTestFast:
                    // Only polls that carry the fast-measure block rebuild the measure; every key
                    // read below must then be present and boxed with the cast type, or unboxing
                    // throws.
                    if (containerFull.ContainerResults.Contains(IdValueEnum.FT01_ASK_MEASURES_FAST))
                    {
                        // Counts this test at most once; later polls of the same test find
                        // _counterWasSet already true.
                        IncrementCounter();

                        float uTestedVoltage = (float)containerResults[IdValueEnum.FT01_ASK_VAC];
                        float ihvCurrent = (float)containerResults[IdValueEnum.FT01_ASK_IHV];
                        uint timeV = (uint)containerResults[IdValueEnum.FT01_ASK_TIME];
                        float iRampCurrent = (float)containerResults[IdValueEnum.FT01_ASK_IR];
                        float icCurrent = (float)containerResults[IdValueEnum.FT01_ASK_IC];
                        float iBreakDown = (float)containerResults[IdValueEnum.FT01_ASK_BREAKDOWN];
                        float U_preset_measured = (float)containerResults[IdValueEnum.FT01_ASK_OUT_STATUS_MEASURES_U_PRESET];

                        uint flagsResults = 0;
                        // The board time is divided by 1000 and capped at TimeMax; see
                        // ValidateTimeValue.
                        ushort timeValue = ValidateTimeValue(timeV, testParameterMeasureActuall);
                        // Each reading goes through FT01Ranges under its own key and then
                        // FloatToDeciPat; a NaN reading becomes a default DeciPat instead.
                        // Ubreakdown is filled from the U_PRESET reading, not from the breakdown
                        // key.
                        _flashTestFastMeasure = new FlashTestFastMeasure(testParameterPreMeasureActuall.MeasureType,
                            testParameterPreMeasureActuall.FlagsGlobal,
                            testParameterPreMeasureActuall.FlagsType, flagsResults, timeValue,
                            testParameterMeasureActuall.TimeSetled, testParameterMeasureActuall.LimitSetledUp,
                            testParameterMeasureActuall.LimitSetledDown, testParameterMeasureActuall.ParameterSetled)
                        {
                            Uiso = float.IsNaN(uTestedVoltage) ? new DeciPat() : DeciPatRanges.FloatToDeciPat(FT01Ranges.Ft01MeasRanges(IdValueEnum.FT01_ASK_VAC, uTestedVoltage)),
                            Ihv = float.IsNaN(ihvCurrent) ? new DeciPat() : DeciPatRanges.FloatToDeciPat(FT01Ranges.Ft01MeasRanges(IdValueEnum.FT01_ASK_IHV, ihvCurrent)),
                            Ibreakdown = float.IsNaN(iBreakDown) ? new DeciPat() : DeciPatRanges.FloatToDeciPat(FT01Ranges.Ft01MeasRanges(IdValueEnum.FT01_ASK_BREAKDOWN, iBreakDown)),
                            Ic = float.IsNaN(icCurrent) ? new DeciPat() : DeciPatRanges.FloatToDeciPat(FT01Ranges.Ft01MeasRanges(IdValueEnum.FT01_ASK_IC, icCurrent)),
                            Ir = float.IsNaN(iRampCurrent) ? new DeciPat() : DeciPatRanges.FloatToDeciPat(FT01Ranges.Ft01MeasRanges(IdValueEnum.FT01_ASK_IR, iRampCurrent)),
                            Ubreakdown = float.IsNaN(U_preset_measured) ? new DeciPat() : DeciPatRanges.FloatToDeciPat(FT01Ranges.Ft01MeasRanges(IdValueEnum.FT01_ASK_OUT_STATUS_MEASURES_U_PRESET, U_preset_measured))
                        };
                    }

                    // Polls without new fast values reuse the measure cached from an earlier poll;
                    // with none cached yet, a NoneMeasure takes its place so the Results updates
                    // below have an object to work on.
                    status.Measure = _flashTestFastMeasure ?? (MeasurePrototype)new NoneMeasure(null);
                    // Result and meter-state mapping run only outside premeasurement; during
                    // premeasurement the block above already set MeterState.
                    if (!CheckPremeasurement(containerFull))
                    {
                        SetMeasureState(testParameterMeasureActuall, ref status, containerFull, status.Measure);
                    }
                    // For a NoneMeasure both casts yield null, so Noise is added to it.
                    status.Measure.Results |= CheckNoise((status.Measure as FlashTestFastMeasure)?.Ic, (status.Measure as FlashTestFastMeasure)?.Ir);
                    break;
                case MeasureType.FlashTestRamp:
                    if (containerFull.ContainerResults.Contains(IdValueEnum.FT01_ASK_MEASURES_RAMP))
                    {
                        // Same flow as the fast case, with three extra current readings and the
                        // sum of three settled times.
                        IncrementCounter();
                        float uTestedVoltage = (float)containerResults[IdValueEnum.FT01_ASK_VAC];
                        float ihvCurrent = (float)containerResults[IdValueEnum.FT01_ASK_IHV];
                        uint timeV = (uint)containerResults[IdValueEnum.FT01_ASK_TIME];
                        float iRampCurrent = (float)containerResults[IdValueEnum.FT01_ASK_IR];
                        float icCurrent = (float)containerResults[IdValueEnum.FT01_ASK_IC];
                        float iBreakDown = (float)containerResults[IdValueEnum.FT01_ASK_BREAKDOWN];
                        float UPresetMeasured = (float)containerResults[IdValueEnum.FT01_ASK_OUT_STATUS_MEASURES_U_PRESET];
                        float i1 = (float)containerResults[IdValueEnum.FT01_ASK_I1];
                        float i2 = (float)containerResults[IdValueEnum.FT01_ASK_I2];
                        float i3 = (float)containerResults[IdValueEnum.FT01_ASK_I3];

                        uint flagsResults = 0;
                        ushort timeValue = ValidateTimeValue(timeV, testParameterMeasureActuall);
                        // Overall duration passed where the fast case passes TimeSetled alone.
                        // Example: settled times 5, 10 and 5 give 20.
                        var overallTime = (ushort)(testParameterMeasureActuall.TimeSetled + testParameterMeasureActuall.Time2Setled + testParameterMeasureActuall.Time3Setled);
                        _flashTestRampMeasure = new FlashTestRampMeasure(testParameterPreMeasureActuall.MeasureType,
                            testParameterPreMeasureActuall.FlagsGlobal,
                            testParameterPreMeasureActuall.FlagsType, flagsResults, timeValue, overallTime,
                            testParameterMeasureActuall.LimitSetledUp, testParameterMeasureActuall.LimitSetledDown,
                            testParameterMeasureActuall.ParameterSetled)
                        {
                            Uiso = float.IsNaN(uTestedVoltage) ? new DeciPat() : DeciPatRanges.FloatToDeciPat(FT01Ranges.Ft01MeasRanges(IdValueEnum.FT01_ASK_VAC, uTestedVoltage)),
                            Ihv = float.IsNaN(ihvCurrent) ? new DeciPat() : DeciPatRanges.FloatToDeciPat(FT01Ranges.Ft01MeasRanges(IdValueEnum.FT01_ASK_IHV, ihvCurrent)),
                            Ibreakdown = float.IsNaN(iBreakDown) ? new DeciPat() : DeciPatRanges.FloatToDeciPat(FT01Ranges.Ft01MeasRanges(IdValueEnum.FT01_ASK_BREAKDOWN, iBreakDown)),
                            Ic = float.IsNaN(icCurrent) ? new DeciPat() : DeciPatRanges.FloatToDeciPat(FT01Ranges.Ft01MeasRanges(IdValueEnum.FT01_ASK_IC, icCurrent)),
                            Ir = float.IsNaN(iRampCurrent) ? new DeciPat() : DeciPatRanges.FloatToDeciPat(FT01Ranges.Ft01MeasRanges(IdValueEnum.FT01_ASK_IR, iRampCurrent)),
                            Ubreakdown = float.IsNaN(UPresetMeasured) ? new DeciPat() : DeciPatRanges.FloatToDeciPat(FT01Ranges.Ft01MeasRanges(IdValueEnum.FT01_ASK_OUT_STATUS_MEASURES_U_PRESET, UPresetMeasured)),
                            I1 = float.IsNaN(i1) ? new DeciPat() : DeciPatRanges.FloatToDeciPat(FT01Ranges.Ft01MeasRanges(IdValueEnum.FT01_ASK_I1, i1)),
                            I2 = float.IsNaN(i2) ? new DeciPat() : DeciPatRanges.FloatToDeciPat(FT01Ranges.Ft01MeasRanges(IdValueEnum.FT01_ASK_I2, i2)),
                            I3 = float.IsNaN(i3) ? new DeciPat() : DeciPatRanges.FloatToDeciPat(FT01Ranges.Ft01MeasRanges(IdValueEnum.FT01_ASK_I3, i3))
                        };
                    }

                    // Same reuse rule as the fast case: cached ramp measure, or a NoneMeasure when
                    // none has been built.
                    status.Measure = _flashTestRampMeasure ?? (MeasurePrototype)new NoneMeasure(null);
                    if (!CheckPremeasurement(containerFull))
                    {
                        SetMeasureState(testParameterMeasureActuall, ref status, containerFull, status.Measure);
                    }
                    // The noise check reads Ic and Ir from the ramp measure; for a NoneMeasure
                    // both are null and Noise is added.
                    status.Measure.Results |= CheckNoise((status.Measure as FlashTestRampMeasure)?.Ic, (status.Measure as FlashTestRampMeasure)?.Ir);
                    break;

                // Any other measure type clears the cached measures and the warning hold and
                // rearms the counter, so returning to a flash test starts from a NoneMeasure until
                // new values arrive.
                default:
                    {
                        _sw.Reset();
                        _flashTestFastMeasure = null;
                        _flashTestRampMeasure = null;
                        _counterWasSet = false;
                        break;
                    }
            }

            return status;
        }

        /// <summary>
        /// Static like its fields, so all instances share one count; the arming flag is only
        /// cleared in GetFtStatus.
        /// </summary>
        private static void IncrementCounter()
        {
            if (_counterWasSet) return;
            _counterWasSet = true;
            _counter++;
        }

        /// <summary>
        /// SetMeterState runs first, so Results and MeterState are set before any event goes to the
        /// board; the board's measurement state then decides which event, if any, to send.
        /// </summary>
        private void SetMeasureState(TestParameters testParameterMeasureActuall, ref Status status,
            MeasurementsContainer container, MeasurePrototype measure)
        {
            System.Collections.Hashtable containerResults = container.ContainerResults;
            // MEAS_STATE must be present and boxed as a byte, or the unboxing throws.
            var state = (IdMeasStateTypeEnum)(byte)containerResults[IdValueEnum.FT01_ASK_MEAS_STATE];
            SetMeterState(ref status, container, testParameterMeasureActuall);

            switch (state)
            {
                default:
                    {
                        break;
                    }
                case IdMeasStateTypeEnum.MEAS_STATE_IDLE:
                    {
                        // Latches on the value 2; once true it stays true until the next
                        // premeasurement poll, because it is only ever ORed.
                        _wasMeasureWithAdapter |= containerResults.Contains(IdValueEnum.FT01_ASK_USB_CHARGING_STATUS) && (byte)containerResults[IdValueEnum.FT01_ASK_USB_CHARGING_STATUS] == 2;
                        break;
                    }
                case IdMeasStateTypeEnum.MEAS_STATE_IN_PROGRESS:
                    {
                        _wasMeasureWithAdapter |= containerResults.Contains(IdValueEnum.FT01_ASK_USB_CHARGING_STATUS) && (byte)containerResults[IdValueEnum.FT01_ASK_USB_CHARGING_STATUS] == 2;
                        // If the adapter was seen earlier in this test and is now gone, the test
                        // is stopped. A missing status counts as gone.
                        if (_wasMeasureWithAdapter && containerResults[IdValueEnum.FT01_ASK_USB_CHARGING_STATUS] as byte? != 2)
                        {
                            _ft.SetEvent(new PredefinedEventContainer.StopEventContainer());
                        }
                        break;
                    }

                case IdMeasStateTypeEnum.MEAS_STATE_COMPLETED:
                case IdMeasStateTypeEnum.MEAS_STATE_INTERRUPTED:
                case IdMeasStateTypeEnum.MEAS_STATE_INTERRUPTED_OVER_CURRENT:
                case IdMeasStateTypeEnum.MEAS_STATE_INTERRUPTED_OVER_VOLTAGE:
                case IdMeasStateTypeEnum.MEAS_STATE_INTERRUPTED_UNDER_VOLTAGE:
                case IdMeasStateTypeEnum.MEAS_STATE_INTERRUPTED_OVER_TEMPERATURE:
                    {
                        // A finished or interrupted test closes with a final event and, after a
                        // 100 ms pause that blocks the calling thread, a request to start
                        // premeasurement again, which returns later polls to the premeasurement
                        // branch.
                        _ft.SetEvent(new PredefinedEventContainer.FinalEventContainer());
                        Thread.Sleep(100);
                        _ft.SetEvent(new PredefinedEventContainer.StartPreFlashTestEventContainer());
                        break;
                    }

                // These states send no event; SetMeterState also leaves Results unchanged for
                // them.
                case IdMeasStateTypeEnum.MEAS_STATE_UDET:
                case IdMeasStateTypeEnum.MEAS_STATE_COMPLETED_UDET:
                case IdMeasStateTypeEnum.MEAS_STATE_INTERRUPTED_OVER_CAPACITANCE:
                case IdMeasStateTypeEnum.MEAS_STATE_INTERRUPTED_UNDER_CURRENT:
                    break;
            }
        }

        /// <summary>
        /// Errors take precedence over warnings, and both over the measurement state.
        /// status.Measure must not be null; GetFtStatus sets it before calling in.
        /// </summary>
        private void SetMeterState(ref Status status, MeasurementsContainer container,
            TestParameters testParameterMeasureActuall)
        {
            MeasurePrototype measure = status.Measure;
            DeciPat ihv;

            switch (testParameterMeasureActuall.MeasureType)
            {
                case MeasureType.FlashTestFast:
                    // For a NoneMeasure the cast yields null, which ValidateLimitsValue treats as
                    // Indefinable and CheckBreakdown ignores.
                    ihv = (measure as FlashTestFastMeasure)?.Ihv;
                    break;
                case MeasureType.FlashTestRamp:
                    ihv = (measure as FlashTestRampMeasure)?.Ihv;
                    break;
                default:
                    // A default DeciPat is used when the measure parameters name neither flash
                    // test type, even though the caller's switch used the premeasurement
                    // parameters' type.
                    ihv = new DeciPat();
                    break;
            }

            // Recomputes the display error or alert for this poll; here the premeasurement key is
            // absent, so warnings map to their alert states.
            CheckErrorsAndWarnings(status, container);
            if (container.ErrorsCount > 0)
            {
                status.MeterState = MeterState.Error;
                // Results is replaced, not ORed, so flags from earlier polls are dropped.
                measure.Results = (uint)(ResultsFlags.Fail | ResultsFlags.Interrupted);
                measure.Results |= CheckBreakdown(ihv, testParameterMeasureActuall);
                return;
            }

            if (container.WarningsCount > 0)
            {
                if (!_sw.IsRunning)
                {
                    _sw.Restart();
                }

                // Holds the alert that CheckErrorsAndWarnings just set, so CheckIdle keeps showing
                // it once the warning clears. The timer is only restarted when stopped, so a
                // warning lasting many polls does not extend the hold past its first 2000 ms.
                _meterStateWarning = status.MeterState;
                measure.Results = (uint)(ResultsFlags.Fail | ResultsFlags.Interrupted);
                measure.Results |= CheckBreakdown(ihv, testParameterMeasureActuall);
                return;
            }

            var state = (IdMeasStateTypeEnum)(byte)container.ContainerResults[IdValueEnum.FT01_ASK_MEAS_STATE];

            switch (state)
            {
                default:
                    {
                        break;
                    }

                case IdMeasStateTypeEnum.MEAS_STATE_IDLE:
                    {
                        // CheckIdle shows Idle unless a hold is active.
                        CheckIdle(ref status);
                        break;
                    }

                case IdMeasStateTypeEnum.MEAS_STATE_IN_PROGRESS:
                    {
                        // Replaces earlier flags with InProgress; CheckBreakdown may add
                        // IBreakdown while the test runs.
                        measure.Results = (uint)ResultsFlags.InProgress;
                        measure.Results |= CheckBreakdown(ihv, testParameterMeasureActuall);
                        status.MeterState = MeterState.Measure;
                        break;
                    }

                case IdMeasStateTypeEnum.MEAS_STATE_COMPLETED:
                    {
                        CheckIdle(ref status);
                        // Judges the Ihv reading against the set limits; ValidateLimitsValue
                        // replaces Results.
                        measure.Results = ValidateLimitsValue(ihv, testParameterMeasureActuall);
                        measure.Results |= CheckBreakdown(ihv, testParameterMeasureActuall);
                        break;
                    }
                case IdMeasStateTypeEnum.MEAS_STATE_INTERRUPTED_OVER_CURRENT:
                    {
                        CheckIdle(ref status);
                        // Over-current is judged exactly like a completed test.
                        measure.Results = ValidateLimitsValue(ihv, testParameterMeasureActuall);
                        measure.Results |= CheckBreakdown(ihv, testParameterMeasureActuall);
                        break;
                    }

                case IdMeasStateTypeEnum.MEAS_STATE_INTERRUPTED:
                    {
                        CheckIdle(ref status);
                        // ORed, so flags already on the measure stay and Interrupted is added.
                        measure.Results |= (uint)ResultsFlags.Interrupted;
                        measure.Results |= CheckBreakdown(ihv, testParameterMeasureActuall);
                        break;
                    }

                case IdMeasStateTypeEnum.MEAS_STATE_INTERRUPTED_OVER_VOLTAGE:
                case IdMeasStateTypeEnum.MEAS_STATE_INTERRUPTED_UNDER_VOLTAGE:
                    {
                        // Sets the hold state itself, so after the board goes idle CheckIdle keeps
                        // showing the voltage alert for up to 2000 ms.
                        status.MeterState = _meterStateWarning = MeterState.AlertInterruptedByVoltage;
                        if (!_sw.IsRunning)
                        {
                            _sw.Restart();
                        }
                        measure.Results |= (uint)(ResultsFlags.Fail | ResultsFlags.Interrupted);
                        measure.Results |= CheckBreakdown(ihv, testParameterMeasureActuall);
                        break;
                    }

                case IdMeasStateTypeEnum.MEAS_STATE_UDET:
                case IdMeasStateTypeEnum.MEAS_STATE_COMPLETED_UDET:
                case IdMeasStateTypeEnum.MEAS_STATE_INTERRUPTED_OVER_CAPACITANCE:
                case IdMeasStateTypeEnum.MEAS_STATE_INTERRUPTED_UNDER_CURRENT:
                    break;
            }
        }

        /// <summary>
        /// Checks run in a fixed priority order and stop at the first match, so only the
        /// highest-ranked error or warning reaches the status. Example: a CRC error together with
        /// an open safety lock shows CRC. Errors come from container.Errors and warnings from
        /// container.Warnings; the device-current check instead looks at the results table.
        /// </summary>
        private static void CheckErrorsAndWarnings(Status status, MeasurementsContainer container)
        {
            if (container.Errors.Contains(IdValueEnum.FT01_ERROR_FAIL_CRC))
            {
                status.SetDisplayError(ErrorDisplay.CRC);
                return;
            }

            if (container.Errors.Contains(IdValueEnum.FT01_ERROR_FAIL_CALLIBRATION))
            {
                status.SetDisplayError(ErrorDisplay.CALIBRATION);
                return;
            }

            if (container.Errors.Contains(IdValueEnum.FT01_ERROR_FAIL_SPI))
            {
                status.SetDisplayError(ErrorDisplay.SPI);
                return;
            }

            if (container.Errors.Contains(IdValueEnum.FT01_ERROR_FAIL_I2C))
            {
                status.SetDisplayError(ErrorDisplay.I2C);
                return;
            }

            if (container.Errors.Contains(IdValueEnum.FT01_ERROR_FAIL_BATTERY_DEAD))
            {
                status.SetDisplayError(ErrorDisplay.BATTERY_DEAD);
                return;
            }

            if (container.Errors.Contains(IdValueEnum.FT01_ERROR_FAIL_MEMORY))
            {
                status.SetDisplayError(ErrorDisplay.MEMORY);
                return;
            }

            if (container.Errors.Contains(IdValueEnum.FT01_ERROR_SOFTWARE))
            {
                status.SetDisplayError(ErrorDisplay.CRC);
                return;
            }

            if (container.Errors.Contains(IdValueEnum.FT01_ERROR_FAIL_COMMUNICATION))
            {
                status.SetDisplayError(ErrorDisplay.COMMUNICATION);
                return;
            }

            if (container.Errors.Contains(IdValueEnum.FT01_ERROR_FAIL_RESET_MCU) ||
                container.Errors.Contains(IdValueEnum.FT01_ERROR_INIT))
            {
                status.SetDisplayError(ErrorDisplay.INIT_TEST);
                return;
            }

            if (container.Errors.Contains(IdValueEnum.FT01_ERROR_FAIL_VOLTAGE_LN_TOO_HIGH))
            {
                status.SetDisplayError(ErrorDisplay.VOLT_LN_TOO_HIGH);
                return;
            }

            if (container.Errors.Contains(IdValueEnum.FT01_ERROR_FAIL_VOLTAGE_N_PE_TOO_HIGH))
            {
                status.SetDisplayError(ErrorDisplay.TN_VOLT_NPE_TOO_HIGH);
                return;
            }

            if (container.Errors.Contains(IdValueEnum.FT01_ERROR_FAIL_BAD_FREQ))
            {
                status.SetDisplayError(ErrorDisplay.VOLT_BAD_FREQ);
                return;
            }

            if (container.Errors.Contains(IdValueEnum.FT01_ERROR_FAIL_SUPPLY))
            {
                status.SetDisplayError(ErrorDisplay.VOLT_SUPPLY);
                return;
            }

            if (container.Errors.Contains(IdValueEnum.FT01_ERROR_FAIL_LN_INV))
            {
                status.SetDisplayError(ErrorDisplay.VOLT_LN_INV);
                return;
            }

            if (container.Errors.Contains(IdValueEnum.FT01_ERROR_FAIL_RELAY))
            {
                status.SetDisplayError(ErrorDisplay.RELAY);
                return;
            }

            if (container.Errors.Contains(IdValueEnum.FT01_ERROR_OPEN_SAFETY_LOCK))
            {
                status.SetDisplayError(ErrorDisplay.SAFETY_LOCK);
                return;
            }

            if (container.Errors.Contains(IdValueEnum.FT01_ERROR_INIT_CALIBRATION))
            {
                status.SetDisplayError(ErrorDisplay.CALIBRATION);
                return;
            }

            if (container.Errors.Contains(IdValueEnum.FT01_ERROR_NO_AUX_POWER))
            {
                status.SetDisplayError(ErrorDisplay.TEMPERATURE);
                return;
            }

            // Keyed on the results table rather than the error list; the program index comes from
            // container.ErrorProgram.
            if (container.ContainerResults.Contains(IdValueEnum.FT01_ASK_DEVICE_CURRENT_ERROR_FAIL))
            {
                status.SetDisplayError(ErrorDisplay.PROGRAM);
                status.MainErrorProgramIndex = (ushort)container.ErrorProgram;
                return;
            }

            if (container.Errors.Contains(IdValueEnum.FT01_ERROR_PROGRAM_INIT) ||
                container.Errors.Contains(IdValueEnum.FT01_ERROR_PROGRAM_GLOBAL_FLAGS) ||
                container.Errors.Contains(IdValueEnum.FT01_ERROR_PROGRAM_TYPE_FLAGS) ||
                container.Errors.Contains(IdValueEnum.FT01_ERROR_PROGRAM_PARAMETER) ||
                container.Errors.Contains(IdValueEnum.FT01_ERROR_PROGRAM_TIME) ||
                container.Errors.Contains(IdValueEnum.FT01_ERROR_PROGRAM_I_SET) ||
                container.Errors.Contains(IdValueEnum.FT01_ERROR_PROGRAM_LIMIT_DOWN) ||
                container.Errors.Contains(IdValueEnum.FT01_ERROR_PROGRAM_LIMIT_UP) ||
                container.Errors.Contains(IdValueEnum.FT01_ERROR_PROGRAM_MEASURE_GLOBAL_FLAGS) ||
                container.Errors.Contains(IdValueEnum.FT01_ERROR_PROGRAM_MEASURE_TYPE_FLAGS) ||
                container.Errors.Contains(IdValueEnum.FT01_ERROR_PROGRAM_MEASURE_TIME_LAST) ||
                container.Errors.Contains(IdValueEnum.FT01_ERROR_PROGRAM_MEASURE_TIME) ||
                container.Errors.Contains(IdValueEnum.FT01_ERROR_PROGRAM_MEASURE_LIMIT_DOWN) ||
                container.Errors.Contains(IdValueEnum.FT01_ERROR_PROGRAM_MEASURE_LIMIT_UP) ||
                container.Errors.Contains(IdValueEnum.FT01_ERROR_PROGRAM_MEASURE_CRC))
            {
                status.SetDisplayError(ErrorDisplay.PROGRAM);
                // The index is the first entry of the error list cast to ushort, whichever program
                // error matched.
                status.MainErrorProgramIndex = (ushort)container.Errors.FirstOrDefault();
                return;
            }

            // Warnings change only MeterState, not the display error. During premeasurement they
            // leave the state at PreMeasure; CheckReady then sets the ready flag only when
            // WarningsCount carries no value.
            if (container.Warnings.Contains(IdValueEnum.FT01_ALERT_SHORT))
            {
                status.MeterState = (CheckPremeasurement(container)
                    ? MeterState.PreMeasure
                    : MeterState.AlertShortCircuit);
                return;
            }

            if (container.Warnings.Contains(IdValueEnum.FT01_ALERT_UDET))
            {
                status.MeterState = (CheckPremeasurement(container)
                    ? MeterState.PreMeasure
                    : MeterState.AlertOverloadPTG);
                return;
            }

            if (container.Warnings.Contains(IdValueEnum.FT01_ALERT_OVER_CAPACITANCE))
            {
                status.MeterState = (CheckPremeasurement(container)
                    ? MeterState.PreMeasure
                    : MeterState.AlertOverCapacitance);
            }
        }

        /// <summary>
        /// Example: an alert saved 1500 ms ago keeps showing; at 2500 ms, or with the timer
        /// stopped, the timer is reset and the state becomes Idle.
        /// </summary>
        private void CheckIdle(ref Status status)
        {
            if (_sw.IsRunning && _sw.Elapsed.TotalMilliseconds > _warningWaitMs || !_sw.IsRunning)
            {
                _sw.Reset();
                status.MeterState = MeterState.Idle;
            }
            else
            {
                status.MeterState = _meterStateWarning;
            }
        }

        /// <summary>
        /// t is compared with TimeMax * 1000 and divided by 1000 with integer division. Example:
        /// with TimeMax 60, t 12500 gives 12; t 75000 exceeds 60000 and gives 60.
        /// </summary>
        private static ushort ValidateTimeValue(uint t, TestParameters testParameterMeasureActuall)
        {
            if (t <= testParameterMeasureActuall.TimeMax * 1000)
            {
                return (ushort)(t / 1000);
            }

            return testParameterMeasureActuall.TimeMax;
        }

        /// <summary>
        /// Example with both limits enabled, LimitSetledDown 2 and LimitSetledUp 10: a value of 12
        /// gives Fail and Limit, 5 gives Pass, and 1 gives Fail and Limit. decipat.Value is
        /// compared with the Value of each limit.
        /// </summary>
        private static uint ValidateLimitsValue(DeciPat decipat, TestParameters testParameterMeasureActuall)
        {
            uint flag = 0;
            var limitDownFlag = testParameterMeasureActuall.Is(MeasureFlagsGlobal.LimitDown);
            var limitUpFlag = testParameterMeasureActuall.Is(MeasureFlagsGlobal.LimitUp);
            var limitUp = testParameterMeasureActuall.LimitSetledUp.Value;
            var limitDown = testParameterMeasureActuall.LimitSetledDown.Value;

            // With no reading, or with neither limit enabled, the result is Indefinable. A reading
            // out of range on the side that has no limit counts as a pass; for example, too high
            // with only a lower limit enabled. Any other out-of-range reading fails, even on the
            // side that has no limit.
            if (decipat == null || !limitDownFlag && !limitUpFlag)
            {
                flag |= (uint)ResultsFlags.Indefinable;
            }
            else if (decipat.IsTooHigh && !limitUpFlag && limitDownFlag)
            {
                flag |= (uint)ResultsFlags.Pass;
            }
            else if (decipat.IsTooLow && limitUpFlag && !limitDownFlag)
            {
                flag |= (uint)ResultsFlags.Pass;
            }
            else if ((decipat.Value > limitUp && limitUpFlag) || (decipat.Value < limitDown && limitDownFlag) || decipat.IsTooLow || decipat.IsTooHigh)
            {
                flag |= (uint)ResultsFlags.Fail;
                flag |= (uint)ResultsFlags.Limit;
            }
            else
            {
                flag |= (uint)ResultsFlags.Pass;
            }

            return flag;
        }

        /// <summary>
        /// Only the upper limit counts. With LimitUp enabled at 5, a value of 6 or an over-range
        /// reading adds IBreakdown; with LimitUp disabled, or a null reading, nothing is added.
        /// </summary>
        private static uint CheckBreakdown(DeciPat decipat, TestParameters testParameterMeasureActuall)
        {
            uint flag = 0;
            var limitUpFlag = testParameterMeasureActuall.Is(MeasureFlagsGlobal.LimitUp);
            var limitUp = testParameterMeasureActuall.LimitSetledUp.Value;

            if (decipat != null && (decipat.Value > limitUp || decipat.IsTooHigh) && limitUpFlag)
            {
                flag |= (uint)ResultsFlags.IBreakdown;
            }

            return flag;
        }

        /// <summary>
        /// Noise is added unless both currents are present and not Empty; a null on either side
        /// counts as missing because null == false evaluates to false.
        /// </summary>
        private static uint CheckNoise(DeciPat iC, DeciPat iR)
        {
            return (iC?.Empty == false && iR?.Empty == false) ? 0 : (uint)ResultsFlags.Noise;
        }

        /// <summary>
        /// Only the presence of the premeasurement key decides the branch; its value is never read.
        /// </summary>
        private static bool CheckPremeasurement(MeasurementsContainer container)
        {
            return container.ContainerResults.Contains(IdValueEnum.FT01_ASK_PREMEASUREMENT);
        }

        /// <summary>
        /// AC when the DC part is under 20 % of the sum of AC and absolute DC, and that sum exceeds
        /// 0.5. Example: DC 0.1 and AC 230 give 0.1 &lt; 46.02, so AC; DC 10 and AC 5 give 10 ≥ 3,
        /// so DC; DC 0 and AC 0.3 fail the 0.5 floor. NaN inputs make both comparisons false.
        /// </summary>
        private static bool DetectAc(float fDc, float fAc)
        {
            return Math.Abs(fDc) < 0.20 * (fAc + Math.Abs(fDc)) && (fAc + Math.Abs(fDc)) > 0.5;
        }

        /// <summary>
        /// Example: DC 60 or AC −70 exceeds 50 and reports true; NaN on both channels gives false,
        /// since comparisons with NaN are false.
        /// </summary>
        private static bool DetectUdet(float fDc, float fAc)
        {
            return Math.Abs(fDc) > _udetVolatgeThershold || Math.Abs(fAc) > _udetVolatgeThershold;
        }

        /// <summary>
        /// Ready requires PreMeasure, a non-NaN voltage and a WarningsCount with no value;
        /// otherwise the flag is cleared.
        /// </summary>
        private static void CheckReady(Status status, float volatage, MeasurementsContainer container)
        {
            status.SetStatusFlags((uint)Status.FlagReady, status.MeterState == MeterState.PreMeasure
                && !float.IsNaN(volatage)
                && !container.WarningsCount.HasValue);
        }

        /// <summary>
        /// Returns the voltage that CheckReady judges. Without mains it sets
        /// AlertIncorrectMainsVoltage, stores an empty U and returns NaN, which keeps the ready
        /// flag off.
        /// </summary>
        private static float PremeasProcessing(MeasurementsContainer container, Status status, TestParameters testParameterPreMeasureActuall, bool isAc, bool isMainsVoltage)
        {
            float iVoltage = float.NaN;
            if (!isMainsVoltage)
            {
                status.MeterState = MeterState.AlertIncorrectMainsVoltage;
                status.PreMeasure = new PreFlashTestMeasure(testParameterPreMeasureActuall.MeasureType,
                                                            testParameterPreMeasureActuall.FlagsGlobal,
                                                            testParameterPreMeasureActuall.FlagsType, 0)
                { U = new DeciPat() };
                return iVoltage;
            }

            float fVDc = (float)container.ContainerResults[IdValueEnum.FT01_ASK_VDC];
            float fVAc = (float)container.ContainerResults[IdValueEnum.FT01_ASK_VAC];
            // The overload check uses the raw readings on both channels, whatever isAc says.
            bool udet = DetectUdet(fVDc, fVAc);
            status.MeterState = udet ? MeterState.AlertOverloadPTG : MeterState.PreMeasure;

            // Picks the AC reading when DetectAc found AC, else the DC reading; a NaN on either
            // channel makes the result NaN. The range lookup uses the VDC key together with isAc
            // for either channel.
            iVoltage = float.IsNaN(fVDc) || float.IsNaN(fVAc) ? float.NaN : isAc ? fVAc : fVDc;
            status.PreMeasure = new PreFlashTestMeasure(testParameterPreMeasureActuall.MeasureType,
                                                        testParameterPreMeasureActuall.FlagsGlobal,
                                                        testParameterPreMeasureActuall.FlagsType, 0)
            { U = float.IsNaN(iVoltage) ? new DeciPat() : DeciPatRanges.FloatToDeciPat(FT01Ranges.Ft01PreMeasRanges(IdValueEnum.FT01_ASK_VDC, iVoltage, isAc)) };
            return iVoltage;
        }
    }
}
