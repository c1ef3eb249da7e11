/*
 * Builds one status snapshot per poll by combining the measurement board's status with readings
 * from the cross-control and charger-USB boards. GetEvseStatus first reads the meter state and,
 * after more than five consecutive polls whose measure type or flags disagree with the caller's
 * test parameters, resets all three boards and the caller's parameters. It then checks mains
 * supply, output L-N voltage and CP state, and may rewrite MeterState to a hazard or alert and
 * clear the ready flag. Depending on the pre-measure type, ErrorsEvse, DiagnosticEvse or CpTime
 * fill measure containers from cross-control readings and cache them in fields, so a finished or
 * interrupted result is still returned on later polls. _wasCpFault and _premeasureWithAlerts carry
 * validation results into later steps, so validation must run before those handlers; extra CP
 * values and simulator states are attached last.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Major.EVSE.EVSE100.CrossControlBoard;
using Telbetor.Devices.Products.Major.EVSE.EVSE100.MeasBoard;
using Telbetor.Devices.Products.Properties;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Major.EVSE.EVSE100.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums.MasksBits;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.IStatus
{
    /// <summary>
    /// Instance fields keep their values between calls, so the same instance is meant to be polled
    /// repeatedly with the same three boards; the cached measure fields act as the memory of the
    /// last EVSE test across polls.
    /// </summary>
    public class Evse100GetStatus
    {
        /// <summary>
        /// Counts consecutive polls in which the measurement board reports a measure type or flags
        /// different from the requested ones; any matching poll sets it back to zero.
        /// </summary>
        private int _wrongStatusCounter;

        // It's impossible to do them in the measurement, because Status updates every 500ms
        // I do not want to do such a machinery to inform every 500ms if the next value arrived
        // It's simpler to update only Evse measurement container, because it's the one that uses more data needed for save in calc units
        private ErrorsEvseMeasure _errorsEvseMeasureStatus;
        /// <summary>
        /// Pre-measure diagnostic container that holds the CP curve points gathered while the
        /// cross-control task was running, so later pre-measure polls can copy the curve into their
        /// fresh container.
        /// </summary>
        private PreEvseDiagnosticMeasure _preEvseDiagnosticMeasure;
        /// <summary>
        /// Finished diagnostic result, returned as Status.Measure on later pre-measure and measure
        /// polls until the task status returns to none.
        /// </summary>
        private EvseDiagnosticMeasure _evseDiagnosticMeasure;
        /// <summary>
        /// Cached CP-time result, filled while measuring and restored afterwards in the same way as
        /// the ErrorsEvse cache.
        /// </summary>
        private CpTimeEvseMeasure _cpTimeEvseMeasureStatus;
        /// <summary>
        /// True once ReturnToSocketCpDefaultState has run after a CP-time measurement; a running
        /// CP-time measurement clears it so the default CP state is restored only once per
        /// measurement.
        /// </summary>
        private bool _cpDefaultStateSet;

        /// <summary>
        /// Result of the most recent CP state check; when true, output-voltage validation and
        /// hazard resets are skipped so the CP hazard or alert stays in MeterState.
        /// </summary>
        private bool _wasCpFault;


        /// <summary>
        /// The measurement board supplies Status and receives events, while the cross-control and
        /// charger-USB boards supply readings and error lists; all three are fixed at construction.
        /// </summary>
        private readonly EVSE100MeasBoard _mb;
        private readonly EVSE100CrossControlBoard _cc;
        private readonly EVSE100ChargerUsbBoard _cu;

        /// <summary>
        /// Accepted L-N window is 180 to 270 inclusive: a UL1N of 180 or 270 passes, while 179 or
        /// 271 raises HazardIncorrectLN or AlertIncorrectLN in ValidateOutVoltage.
        /// </summary>
        private const int _minMeasureVoltageLN = 180;
        private const int _maxMeasureVoltageLN = 270;
        /// <summary>
        /// Recomputed on each poll from the ForceReady flag of the pre-measure. When it is false,
        /// pre-measure problems do not produce alert states, and the ready flag is left untouched.
        /// </summary>
        private bool _premeasureWithAlerts = true;

        public Evse100GetStatus(EVSE100MeasBoard mb, EVSE100CrossControlBoard cc, EVSE100ChargerUsbBoard cu)
        {
            _mb = mb;
            _cu = cu;
            _cc = cc;
        }

        /// <summary>
        /// Both TestParameters arguments are passed by ref because they are replaced with default
        /// instances when the boards are resynchronized. errorsAdditionalBoards is refilled with
        /// this poll's cross-control and charger-USB errors.
        /// </summary>
        public Status GetEvseStatus(ref TestParameters testParameterPreMeasureActuall, ref TestParameters testParameterMeasureActuall, ref List<string> errorsAdditionalBoards)
        {
            // The list is cleared first so it holds only errors from the current poll, not errors
            // from earlier ones.
            errorsAdditionalBoards.Clear();
            var mbStatus = _mb.GetStatusInfo();

            // A mismatch is counted only in PreMeasure (pre-measure type differs) or Measure
            // (measure type or flags differ); in any other meter state the counter is reset.
            if ((mbStatus.MeterState == MeterState.PreMeasure && mbStatus.PreMeasure.MeasureType != testParameterPreMeasureActuall.MeasureType) ||
                (mbStatus.MeterState == MeterState.Measure && (mbStatus.Measure.MeasureType != testParameterMeasureActuall.MeasureType || mbStatus.Measure.FlagsType != (uint)testParameterMeasureActuall.FlagsType)))
            {
                _wrongStatusCounter++;
            }
            else
            {
                _wrongStatusCounter = 0;
            }

            // The condition needs a value of six, so five mismatched polls in a row are tolerated
            // and the sixth triggers the reset; at the 500 ms status rate mentioned above, that is
            // about three seconds.
            if (_wrongStatusCounter > 5)
            {
                // The reset clears measurement-board errors back to idle, initializes both
                // additional boards, clears socket LED flags and gives the caller default test
                // parameters, so the next poll starts from a matching state.
                _mb.SetEvent(Event.ClearErrorsStateIdle, new TestParameters());
                _cc.SetEvent(new PredefinedEventContainer.InitEventContainer());
                _cu.SetEvent(new PredefinedEventContainer.InitEventContainer());
                CcHelper.ClearSocketLedFlags();
                testParameterPreMeasureActuall = new TestParameters();
                testParameterMeasureActuall = new TestParameters();
                // Status is read again so that every check below works on the state after the
                // reset rather than on the mismatched one.
                mbStatus = _mb.GetStatusInfo(); // Read actual parameters after correction
            }

            // This must come before ValidateSupply and the CP and voltage checks, because they
            // read the flag to decide whether a pre-measure alert is raised.
            _premeasureWithAlerts = !mbStatus.PreMeasure.Is(MeasureFlagsGlobal.ForceReady);

            if (mbStatus.MeterState == MeterState.Idle)
            {
                // In Idle no test is running, so all cached results are dropped.
                SetStationMeasurementsToNull();
            }

            // The cross-control readings are read once and shared by all checks and handlers
            // below; ErrorsEvse and CpTime may replace them with a fresh read when a measurement
            // finishes.
            var ccresult = _cc.GetMeasurments();
            errorsAdditionalBoards.AddRange(ErrorConverter.ConvertErrors(Resources.C_CrossControlBoard, ccresult, true));
            // LEDs are set from the meter state as the board reported it, before any validation
            // below rewrites MeterState.
            CcHelper.SetLeds(_cc, ccresult, mbStatus);

            #region Validation about mains and socket.mains switch and mains LN

            // A nonzero value blocks several hazard rewrites and every cross-control hazard reset
            // in the ErrorsEvse, DiagnosticEvse and CpTime branches.
            var hasOutElementEvse = (byte)ccresult.ContainerResults[IdValueEnum.TASK_HAS_OUT_ELEMENT];
            // Returns false only when mains is missing and the pre-measure requests a test with
            // mains; in that case no branch below resets hazards or checks CP state.
            var validateMainsVoltageLN = ValidateSupply(testParameterPreMeasureActuall, mbStatus, ccresult);


            // Each branch ends by dropping the caches that belong to the other EVSE measure types,
            // so only the active type can be restored on later polls.
            switch (testParameterPreMeasureActuall.MeasureType)
            {
                // Если нет блоков с ББ T, Э устанавливаем флаг готовности
                case MeasureType.ErrorsEvse:
                    if (validateMainsVoltageLN)
                    {
                        // Stays true unless the output-voltage check leaves the ErrorsEvse UL1N
                        // empty; an empty reading suppresses the hazard reset below.
                        var outVoltageIsLn = true;
                        // Проверяем на наличие блоков с ББ T, Э (Х присутствие блока тестера, т.к. не важно ли мы под напряжением) и что мы в ready и premeasure, что бы не было смещения по напряжению
                        if (testParameterPreMeasureActuall.Is(MeasureFlagsType.EvseChargerOutWithMains) || testParameterPreMeasureActuall.Is(MeasureFlagsType.EvseChargerOut))
                        {
                            // The charger-out check runs when the state is a maskable hazard or a
                            // pre-measure state, or when no output element is present.
                            if (IsMeterStateHazardToMask(mbStatus.MeterState) || IsMeterStatePremeasure(mbStatus.MeterState) || hasOutElementEvse == 0)
                            {
                                mbStatus = ValidateCpHazardsBeforeMeasure(testParameterPreMeasureActuall, mbStatus, ccresult);
                                // After a CP mismatch the output-voltage check is skipped, so a CP
                                // hazard or alert is not replaced by an L-N one.
                                if (_wasCpFault == false)
                                {
                                    mbStatus = ValidateOutVoltage(mbStatus, ccresult);
                                    if (mbStatus.Measure is ErrorsEvseMeasure)
                                    {
                                        outVoltageIsLn = !(mbStatus.Measure as ErrorsEvseMeasure).UL1N.Empty;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a charger-out flag no CP check ran in this branch, so any
                            // earlier CP result is cleared.
                            _wasCpFault = false;
                        }

                        if (outVoltageIsLn)
                        {
                            // The cross-control hazard is reset only during an active test state
                            // that is not idle, not a pre-measure state and not a measure hazard,
                            // and only when there is no CP mismatch and no output element.
                            if (mbStatus.MeterState != MeterState.Idle && IsMeterStatePremeasure(mbStatus.MeterState) == false &&
                                IsMeterStateMeasureHazard(mbStatus.MeterState) == false && !_wasCpFault && hasOutElementEvse == 0)
                            {
                                _cc.SetEvent(new PredefinedEventContainer.ResetHazardEventContainer());
                            }
                        }
                    }
                    // This runs even when supply validation failed, so the cached result is still
                    // dropped, stored or restored on this poll.
                    ErrorsEvse(ref mbStatus, ref ccresult);
                    _preEvseDiagnosticMeasure = null;
                    _evseDiagnosticMeasure = null;
                    _cpTimeEvseMeasureStatus = null;
                    break;

                case MeasureType.DiagnosticEvse:
                    // Hazards are reset here only for tests that use the charger output with
                    // mains, and only when supply validation passed.
                    if (validateMainsVoltageLN && testParameterPreMeasureActuall.Is(MeasureFlagsType.EvseChargerOutWithMains))
                    {
                        // Необходимо что бы мы не попали на блок ББ Т,Э и сунули в розетку, которая на 10А
                        if (mbStatus.MeterState != MeterState.Idle
                            && IsMeterStatePremeasure(mbStatus.MeterState) == false && hasOutElementEvse == 0)
                        {
                            // ResetHazards also sends PromptOk, forces MeterState to Measure and
                            // blocks for 200 ms; unlike the other branches, no CP check or
                            // measure-hazard check comes first.
                            ResetHazards(ref mbStatus);
                        }
                    }
                    DiagnosticEvse(ref mbStatus, ref ccresult);
                    _errorsEvseMeasureStatus = null;
                    _cpTimeEvseMeasureStatus = null;
                    break;

                case MeasureType.CpTimeEvse:
                    if (validateMainsVoltageLN)
                    {
                        // CP validation runs first and sets _wasCpFault; the output-voltage check
                        // and the hazard reset below depend on it.
                        mbStatus = ValidateCpHazardsBeforeMeasure(testParameterPreMeasureActuall, mbStatus, ccresult);
                        if (_wasCpFault == false)
                        {
                            // Stays true unless the CP-inverted output check leaves the CP-time
                            // UL1N empty; an empty reading means no hazard reset on this poll.
                            bool cpIsNegative = true;
                            if (testParameterPreMeasureActuall.Is(MeasureFlagsType.CpInverted))
                            {
                                mbStatus = ValidateOutVoltage(mbStatus, ccresult);
                                if (mbStatus.Measure is CpTimeEvseMeasure)
                                {
                                    cpIsNegative = !(mbStatus.Measure as CpTimeEvseMeasure).UL1N.Empty;
                                }
                            }
                            if (cpIsNegative)
                            {
                                if (mbStatus.MeterState != MeterState.Idle && IsMeterStatePremeasure(mbStatus.MeterState) == false &&
                                    IsMeterStateMeasureHazard(mbStatus.MeterState) == false && !_wasCpFault && hasOutElementEvse == 0)
                                {
                                    _cc.SetEvent(new PredefinedEventContainer.ResetHazardEventContainer());
                                }
                            }
                        }
                    }
                    // Runs on every poll of this type, including when supply validation failed, so
                    // the CP-time lifecycle in CpTime keeps advancing.
                    CpTime(ref mbStatus, ref ccresult);
                    _errorsEvseMeasureStatus = null;
                    _preEvseDiagnosticMeasure = null;
                    _evseDiagnosticMeasure = null;
                    break;

                default:
                    if (validateMainsVoltageLN)
                    {
                        // For measure types without their own EVSE handler, the CP check runs only
                        // in maskable hazard or pre-measure states, using the EVSC/ICCB rules in
                        // ValidateCpHazardsBeforeMeasure.
                        if (IsMeterStateHazardToMask(mbStatus.MeterState) || IsMeterStatePremeasure(mbStatus.MeterState))
                        {
                            mbStatus = ValidateCpHazardsBeforeMeasure(testParameterPreMeasureActuall, mbStatus, ccresult);
                        }
                        // This reads the state after the CP check. A CP mismatch sets _wasCpFault,
                        // which keeps the new CP hazard from being reset at once.
                        if (IsMeterStateHazardToMask(mbStatus.MeterState) && !IsMeterStateMeasureHazard(mbStatus.MeterState) && _wasCpFault == false)
                        {
                            ResetHazards(ref mbStatus);
                        }
                    }
                    // No EVSE-specific container is active for these types, so all four caches are
                    // dropped.
                    SetStationMeasurementsToNull();
                    break;
            }

            #endregion

            #region Additional information

            // These raw cross-control values are attached on every poll, whatever the branch, for
            // display next to the measure results.
            var cpPositive = (float)ccresult.ContainerResults[IdValueEnum.MES_CP_FACT_P];
            var cpNegative = (float)ccresult.ContainerResults[IdValueEnum.MES_CP_FACT_N];
            var dutyCp = (float)ccresult.ContainerResults[IdValueEnum.MES_CP_FACT_DUTY];
            var frequencyCp = (float)ccresult.ContainerResults[IdValueEnum.MES_CP_FACT_FREQUENCY];
            var iEvse = (float)ccresult.ContainerResults[IdValueEnum.MES_EVSE_I];

            mbStatus.ExtraDoubleValues.Add(ExtraDoubleValues.CpPlus, cpPositive);
            mbStatus.ExtraDoubleValues.Add(ExtraDoubleValues.CpMinus, cpNegative);
            mbStatus.ExtraDoubleValues.Add(ExtraDoubleValues.Duty, dutyCp);
            mbStatus.ExtraDoubleValues.Add(ExtraDoubleValues.Frequency, frequencyCp);
            mbStatus.ExtraDoubleValues.Add(ExtraDoubleValues.IEvse, iEvse);
            // Enum.GetName returns null when the raw value matches no named constant, so an
            // unknown CP or simulator code appears as a null text value.
            mbStatus.ExtraTextValues.Add(ExtraTextValues.CpState, Enum.GetName(typeof(CpStateOptions), ccresult.ContainerResults[IdValueEnum.MES_CP_STATE]));
            mbStatus.ExtraTextValues.Add(ExtraTextValues.CpSimulator, Enum.GetName(typeof(CpSimulatorOptions), ccresult.ContainerResults[IdValueEnum.VAR_CP_SIMULATOR_STATE]));
            mbStatus.ExtraTextValues.Add(ExtraTextValues.PpSimulator, Enum.GetName(typeof(PpSimulatorOptions), ccresult.ContainerResults[IdValueEnum.VAR_PP_SIMULATOR_STATE]));

            // Charger-USB errors are appended after the cross-control ones, and CuHelper then
            // applies that board's readings to the same Status.
            var cuResult = _cu.GetMeasurments();
            errorsAdditionalBoards.AddRange(ErrorConverter.ConvertErrors(Resources.C_ChargerUsbBoard, cuResult, true));
          
            CuHelper.ModifyStatus(cuResult, mbStatus);

            #region Transfer flags from testParameter to container without validation. Some may not be validated (like AlertExtraVoltage)

            // Flags are copied from the requested parameters rather than from the board, so flags
            // the board does not validate still reach the result.
            mbStatus.PreMeasure.FlagsType = testParameterPreMeasureActuall.FlagsType;
            mbStatus.Measure.FlagsType = testParameterMeasureActuall.FlagsType;

            #endregion

            #endregion

            return mbStatus;
        }

        /// <summary>
        /// Only one branch applies, chosen in order by container type and state: an ErrorsEvse or
        /// CpTime measure outside pre-measure, or a three-phase pre-measure during pre-measure. An
        /// empty UL1N is never flagged. Example: UL1N 290 on an ErrorsEvse measure with no output
        /// element gives HazardIncorrectLN, while 230 leaves the state unchanged.
        /// </summary>
        private Status ValidateOutVoltage(Status status, MeasurementsContainer ccresult)
        {
            // Read here as well as in the caller so the measure branches can skip the hazard when
            // an output element is present.
            var hasOutElementEvse = (byte)ccresult.ContainerResults[IdValueEnum.TASK_HAS_OUT_ELEMENT];
            if (status.Measure is ErrorsEvseMeasure && !IsMeterStatePremeasure(status.MeterState))
            {
                var measure = status.Measure as ErrorsEvseMeasure;
                if (!measure.UL1N.Empty && (measure.UL1N.Value < _minMeasureVoltageLN || measure.UL1N.Value > _maxMeasureVoltageLN))
                {
                    // The measure's own type must also match, so a container of this class
                    // carrying another measure type is left alone.
                    if (hasOutElementEvse == 0 && status.Measure.MeasureType == MeasureType.ErrorsEvse)
                    {
                        status.MeterState = MeterState.HazardIncorrectLN;
                    }
                }
            }
            else if (status.Measure is CpTimeEvseMeasure && !IsMeterStatePremeasure(status.MeterState))
            {
                var measure = status.Measure as CpTimeEvseMeasure;
                if (!measure.UL1N.Empty && (measure.UL1N.Value < _minMeasureVoltageLN || measure.UL1N.Value > _maxMeasureVoltageLN))
                {
                    if (hasOutElementEvse == 0 && status.Measure.MeasureType == MeasureType.CpTimeEvse)
                    {
                        status.MeterState = MeterState.HazardIncorrectLN;
                    }
                }
            }
            else if (status.PreMeasure is PreEvseU1U2U3FreqMeasure && IsMeterStatePremeasure(status.MeterState))
            {
                var measure = status.PreMeasure as PreEvseU1U2U3FreqMeasure;
                if (!measure.UL1N.Empty)
                {
                    if (measure.UL1N.Value < _minMeasureVoltageLN || measure.UL1N.Value > _maxMeasureVoltageLN)
                    {
                        // A maskable hazard is turned into the L-N hazard first; only a plain
                        // pre-measure with alerts enabled gets the alert and loses its ready flag.
                        if (IsMeterStateHazardToMask(status.MeterState))
                        {
                            status.MeterState = MeterState.HazardIncorrectLN;
                        }
                        else if (IsMeterStatePremeasure(status.MeterState) && _premeasureWithAlerts)
                        {
                            status.MeterState = MeterState.AlertIncorrectLN;
                            status.SetStatusFlags((uint)Status.FlagReady, false);
                        }
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Picks one CP rule per poll. EVSC or ICCB tests of the listed measure types must show CP
        /// state C2 or D2. CP-time pre-measures check the state that matches the socket option.
        /// Every other case clears the CP mismatch flag.
        /// </summary>
        private Status ValidateCpHazardsBeforeMeasure(TestParameters testParameterPreMeasureActuall, Status status, MeasurementsContainer ccresult)
        {
            if (IsMeasureEvscIccb(testParameterPreMeasureActuall) && IsMeasureTypeValidateCpStateCD(status.PreMeasure.MeasureType))
            {
                ValidateCpStateCD(ref status, ccresult);
            }
            else if (testParameterPreMeasureActuall.MeasureType == MeasureType.CpTimeEvse)
            {
                _wasCpFault = false;
                // The check runs in pre-measure only while alerts are enabled, or in Measure
                // before the cross-control task reaches in-progress; once the task is running, the
                // CP state it drives is no longer checked.
                if ((IsMeterStatePremeasure(status.MeterState) && _premeasureWithAlerts) ||
                    (status.MeterState == MeterState.Measure && (byte)ccresult.ContainerResults[IdValueEnum.TASK_EVSE_STATUS] < (byte)EvseTaskStatusEnum.EvseMeasureInProgress))
                {
                    CpTimeValidate(ref status, ccresult);
                }
            }
            else
            {
                _wasCpFault = false;
            }

            return status;
        }

        /// <summary>
        /// Из-за того, что мы в premeasure не можем изменить cp, мы изменяем статус на hazard или alert
        /// </summary>
        private void CpTimeValidate(ref Status status, MeasurementsContainer ccresult)
        {
            // The expected CP letter comes from the socket option, and both numbered variants of a
            // letter are accepted. Example: socket CP_TIME_B with state C1 is a mismatch, which in
            // Measure becomes HazardIncorrectCpStateB and in pre-measure becomes
            // AlertIncorrectCpStateB with ready cleared. A matching state leaves _wasCpFault as
            // the caller set it.
            CpStateOptions cpState = (CpStateOptions)(byte)ccresult.ContainerResults[IdValueEnum.MES_CP_STATE];

            switch ((SocketOptions)(byte)ccresult.ContainerResults[IdValueEnum.SOCKET_OPTIONS])
            {
                case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_A:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_A:
                    if (cpState != CpStateOptions.A1 && cpState != CpStateOptions.A2)
                    {
                        _wasCpFault = true;
                        // Any state other than Measure gets the alert variant; the caller reaches
                        // this only from pre-measure states or Measure.
                        status.MeterState = status.MeterState == MeterState.Measure ? MeterState.HazardIncorrectCpStateA : MeterState.AlertIncorrectCpStateA;
                        if (status.MeterState == MeterState.AlertIncorrectCpStateA)
                        {
                            status.SetStatusFlags((uint)Status.FlagReady, false);
                        }
                        return;
                    }
                    break;
                case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_B:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_B:
                    if (cpState != CpStateOptions.B1 && cpState != CpStateOptions.B2)
                    {
                        _wasCpFault = true;
                        status.MeterState = status.MeterState == MeterState.Measure ? MeterState.HazardIncorrectCpStateB : MeterState.AlertIncorrectCpStateB;
                        if (status.MeterState == MeterState.AlertIncorrectCpStateB)
                        {
                            status.SetStatusFlags((uint)Status.FlagReady, false);
                        }
                        return;
                    }
                    break;
                case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_C:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_C:
                    if (cpState != CpStateOptions.C1 && cpState != CpStateOptions.C2)
                    {
                        _wasCpFault = true;
                        status.MeterState = status.MeterState == MeterState.Measure ? MeterState.HazardIncorrectCpStateC : MeterState.AlertIncorrectCpStateC;
                        if (status.MeterState == MeterState.AlertIncorrectCpStateC)
                        {
                            status.SetStatusFlags((uint)Status.FlagReady, false);
                        }
                        return;
                    }
                    break;
                case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_D:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_D:
                    if (cpState != CpStateOptions.D1 && cpState != CpStateOptions.D2)
                    {
                        _wasCpFault = true;
                        status.MeterState = status.MeterState == MeterState.Measure ? MeterState.HazardIncorrectCpStateD : MeterState.AlertIncorrectCpStateD;
                        if (status.MeterState == MeterState.AlertIncorrectCpStateD)
                        {
                            status.SetStatusFlags((uint)Status.FlagReady, false);
                        }
                        return;
                    }
                    break;
                default:
                    // Socket options without a CP-time letter have no expected CP state, so no
                    // mismatch is recorded.
                    _wasCpFault = false;
                    break;
            }
        }

        /// <summary>
        /// The order of checks sets priority: a maskable hazard becomes the mains hazard, a
        /// pre-measure with alerts becomes the mains alert and loses ready, an ErrorsEvse or CpTime
        /// measure without an output element becomes the hazard, and a diagnostic in Measure
        /// becomes the hazard. False is returned whenever mains is missing for a mains test, even
        /// if no state was changed.
        /// </summary>
        private bool ValidateSupply(TestParameters testParameterPreMeasureActuall, Status status, MeasurementsContainer ccresult)
        {
            // The supply value is compared as a number, so every code at or below SUPPLY_STATUS_WAIT_FOR_SUPPLY
            // counts as missing mains. Only tests that need mains (the charger-out or charger-in
            // flags with mains) treat this as a failure.
            if ((byte)ccresult.ContainerResults[IdValueEnum.MES_SUPPLY] <= (byte)SupplyStatus.SUPPLY_STATUS_WAIT_FOR_SUPPLY)
            {
                if (testParameterPreMeasureActuall.Is(MeasureFlagsType.EvseChargerOutWithMains) || testParameterPreMeasureActuall.Is(MeasureFlagsType.EvseChargerInWithMains))
                {
                    if (IsMeterStateHazardToMask(status.MeterState))
                    {
                        status.MeterState = MeterState.HazardIncorrectMainsVoltage;
                    }
                    else if (IsMeterStatePremeasure(status.MeterState) && _premeasureWithAlerts)
                    {
                        status.MeterState = MeterState.AlertIncorrectMainsVoltage;
                        status.SetStatusFlags((uint)Status.FlagReady, false);
                    }
                    else if ((byte)ccresult.ContainerResults[IdValueEnum.TASK_HAS_OUT_ELEMENT] == 0 && (status.Measure.MeasureType == MeasureType.ErrorsEvse || status.Measure.MeasureType == MeasureType.CpTimeEvse))
                    {
                        status.MeterState = MeterState.HazardIncorrectMainsVoltage;
                    }
                    else if (status.Measure.MeasureType == MeasureType.DiagnosticEvse && status.MeterState == MeterState.Measure)
                    {
                        status.MeterState = MeterState.HazardIncorrectMainsVoltage;
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Called in Idle and for measure types without their own EVSE handler, so results from a
        /// previous EVSE test are not restored into an unrelated status.
        /// </summary>
        private void SetStationMeasurementsToNull()
        {
            _errorsEvseMeasureStatus = null;
            _preEvseDiagnosticMeasure = null;
            _evseDiagnosticMeasure = null;
            _cpTimeEvseMeasureStatus = null;
        }

        /// <summary>
        /// Resets the hazard on the cross-control board, acknowledges on the measurement board and
        /// sets the local state to Measure without reading it back. The 200 ms sleep blocks the
        /// polling thread, presumably to give the boards time to act on the events.
        /// </summary>
        private void ResetHazards(ref Status status)
        {
            _cc.SetEvent(new PredefinedEventContainer.ResetHazardEventContainer());
            _mb.SetEvent(Event.PromptOk, new TestParameters());
            status.MeterState = MeterState.Measure;
            Thread.Sleep(200);
        }

        private static bool IsMeasureTypeValidateCpStateCD(MeasureType measureType)
        {
            // These six measure types are the ones for which an EVSC or ICCB test requires the
            // vehicle to be in CP state C2 or D2.
            return measureType == MeasureType.RcdIa ||
                   measureType == MeasureType.RcdTa ||
                   measureType == MeasureType.RcdRe ||
                   measureType == MeasureType.ZLoopEvse ||
                   measureType == MeasureType.ErrorsEvse ||
                   measureType == MeasureType.DirectionPhaseEvse;
        }

        private bool IsMeasureEvscIccb(TestParameters testParameters)
        {
            // True when either the ICCB or the EVSC flag is set; it selects the C/D CP rule in
            // ValidateCpHazardsBeforeMeasure.
            return testParameters.Is(MeasureFlagsType.EvseIccb) || testParameters.Is(MeasureFlagsType.EvseEvsc);
        }

        // Хак с нумерацией в схемах PAT
        private static bool IsPremeasureAlert(MeterState meterState)
        {
            // Relies on the numeric order of MeterState: every value from
            // AlertIncorrectMainsVoltage to AlertIncorrectCpStateD counts as a pre-measure alert
            // except AlertAdapter, so reordering or inserting enum members changes this result.
            return meterState >= MeterState.AlertIncorrectMainsVoltage && meterState <= MeterState.AlertIncorrectCpStateD && meterState != MeterState.AlertAdapter;
        }

        private void ValidateCpStateCD(ref Status status, MeasurementsContainer ccresult)
        {
            // Only C2 and D2 pass; C1, D1 and every other state are mismatches. Example: C1 during
            // pre-measure with alerts enabled gives AlertIncorrectCpStateCD and clears ready.
            switch ((CpStateOptions)(byte)ccresult.ContainerResults[IdValueEnum.MES_CP_STATE])
            {
                case CpStateOptions.C2:
                case CpStateOptions.D2:
                    _wasCpFault = false;
                    break;
                default:
                    _wasCpFault = true;
                    if (IsMeterStateHazardToMask(status.MeterState))
                    {
                        status.MeterState = MeterState.HazardIncorrectCpStateCD;
                    }
                    else if (IsMeterStatePremeasure(status.MeterState) && _premeasureWithAlerts)
                    {
                        status.MeterState = MeterState.AlertIncorrectCpStateCD;
                        status.SetStatusFlags((uint)Status.FlagReady, false);
                    }
                    else if ((byte)ccresult.ContainerResults[IdValueEnum.TASK_HAS_OUT_ELEMENT] == 0 && status.Measure.MeasureType == MeasureType.ErrorsEvse)
                    {
                        status.MeterState = MeterState.HazardIncorrectCpStateCD;
                    }
                    break;
            }
        }

        private static bool IsMeterStateHazardToMask(MeterState meterState)
        {
            // This is also a numeric range over MeterState, from HazardsIndexStart to
            // HazardsIndexStop. HazardUdet, HazardTemperature and HazardWaitConnectWires are
            // excluded, so those hazards are never overwritten or reset here.
            return meterState >= MeterState.HazardsIndexStart && meterState <= MeterState.HazardsIndexStop && meterState != MeterState.HazardUdet && meterState != MeterState.HazardTemperature && meterState != MeterState.HazardWaitConnectWires;
        }

        private static bool IsMeterStateMeasureHazard(MeterState meterState)
        {
            // Inclusive numeric range over MeterState; the ErrorsEvse, CpTime and default branches
            // of GetEvseStatus reset no hazard while the state is in this range.
            return (meterState >= MeterState.HazardVoltageUdop) && (meterState <= MeterState.HazardFuseBlow);
        }

        private static bool IsMeterStatePremeasure(MeterState meterState)
        {
            // Plain PreMeasure and the pre-measure alerts both count, so checks keep treating the
            // test as pre-measure after an alert has replaced the state.
            return meterState == MeterState.PreMeasure || IsPremeasureAlert(meterState);
        }

        /// <summary>
        /// Follows the cross-control task status. None drops the cache. In-progress or later during
        /// Measure fills the measure from cross-control readings, caches it and returns. Any other
        /// poll restores the cache as Status.Measure unless a maskable hazard is active, and closes
        /// it as interrupted if it never finished.
        /// </summary>
        private void ErrorsEvse(ref Status status, ref MeasurementsContainer ccresult)
        {
            var taskEvseStatus = (byte)ccresult.ContainerResults[IdValueEnum.TASK_EVSE_STATUS];
            if (taskEvseStatus == (byte)EvseTaskStatusEnum.EvseMeasureNone)
            {
                _errorsEvseMeasureStatus = null;
            }

            if (taskEvseStatus >= (byte)EvseTaskStatusEnum.EvseMeasureInProgress && status.MeterState == MeterState.Measure)
            {
                // First equality - without mains. Second - with mains. CC and MB measure it in threads asynchronously
                // We need to wait until isMainsMeasured flag would have been installed
                // Then we can get Ul1n, Ul2n, Ul3n and construct graphs
                if (taskEvseStatus > (byte)EvseTaskStatusEnum.EvseMeasureInProgress)
                {
                    // Because status and ccresult are ref parameters, the re-read values replace
                    // the caller's copies; the board is then stopped, so later polls leave Measure
                    // and take the restore path.
                    Thread.Sleep(500);
                    status = _mb.GetStatusInfo();
                    (status.Measure as ErrorsEvseMeasure).SetMeasureFinish();
                    ccresult = _cc.GetMeasurments();
                    _mb.SetEvent(Event.Stop, new TestParameters());
                }

                // These readings come from the cross-control read that was just refreshed if the
                // task had finished, so the final values are stored.
                var socketOption = (SocketOptions)(byte)ccresult.ContainerResults[IdValueEnum.SOCKET_OPTIONS];
                var cpPositive = (float)ccresult.ContainerResults[IdValueEnum.MES_CP_FACT_P];
                var cpNegative = (float)ccresult.ContainerResults[IdValueEnum.MES_CP_FACT_N];
                var dutyCp = (float)ccresult.ContainerResults[IdValueEnum.MES_CP_FACT_DUTY];
                var frequencyCp = (float)ccresult.ContainerResults[IdValueEnum.MES_CP_FACT_FREQUENCY];
                var iEvse = (float)ccresult.ContainerResults[IdValueEnum.MES_EVSE_I];
                var tOff = (float)ccresult.ContainerResults[IdValueEnum.MES_CP_TOFF];
                var measure = status.Measure as ErrorsEvseMeasure;
                // Exactly in-progress means only the run without mains has happened; for the CP
                // error socket options, the voltage and frequency fields are replaced with empty
                // values.
                if (taskEvseStatus.Equals((byte)EvseTaskStatusEnum.EvseMeasureInProgress))
                {
                    if (IsSocketOptionOutError(socketOption))
                    {
                        measure.UL1N = new DeciPat();
                        measure.UL2N = new DeciPat();
                        measure.UL3N = new DeciPat();
                        measure.NPe = new DeciPat();
                        measure.Frequency = new DeciPat();
                    }
                }

                // A NaN reading becomes an empty range rather than being scaled; this pattern
                // repeats for every CP reading below and in the other handlers.
                measure.TOff = DeciPatRanges.FloatToDeciPat(float.IsNaN(tOff) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_TOFF, tOff, socketOption));
                measure.CpPlus = DeciPatRanges.FloatToDeciPat(float.IsNaN(cpPositive) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_P, cpPositive, socketOption));
                measure.CpMinus = DeciPatRanges.FloatToDeciPat(float.IsNaN(cpNegative) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_N, cpNegative, socketOption));
                measure.Duty = DeciPatRanges.FloatToDeciPat(float.IsNaN(dutyCp) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_DUTY, dutyCp, socketOption));
                measure.FEvse = DeciPatRanges.FloatToDeciPat(float.IsNaN(frequencyCp) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_FREQUENCY, frequencyCp, socketOption));
                measure.IEvse = DeciPatRanges.FloatToDeciPat(float.IsNaN(iEvse) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_EVSE_I, iEvse, socketOption));
                measure.CpState = (CpStateOptions)(byte)ccresult.ContainerResults[IdValueEnum.MES_CP_STATE];

                // Сохраним состояние флагов, по нему будет составлятся некоторой список информации
                // Нужно возвращать не все результаты тестов в таком закосе - там какие-то тесты не актуальны, но остаются в флагах, поэтому их результаты отфильтровываем через битовую маску
                _errorsEvseMeasureStatus = measure;
                return;
            }

            // A maskable hazard keeps its own Measure from the board; otherwise the cached result
            // replaces it.
            if (_errorsEvseMeasureStatus != null && IsMeterStateHazardToMask(status.MeterState) == false)
            {
                if (_errorsEvseMeasureStatus.Is(ResultsFlags.InProgress))
                {
                    _errorsEvseMeasureStatus.SetMeasureFinish();
                    // A cached result still marked in progress never got its final read, so it is
                    // closed and its Interrupted bit is set alongside the existing result bits.
                    _errorsEvseMeasureStatus.Results |= (uint)ResultsFlags.Interrupted.Value;
                }
                status.Measure = _errorsEvseMeasureStatus;
            }
        }

        /// <summary>
        /// Handles three stages. In pre-measure before the task starts, CP chart collection is
        /// requested and the readings are copied along with any curve gathered earlier. In
        /// pre-measure while running, the curve arrays are fetched and cached. In Measure, the
        /// result is finished once mains is measured. A cached finished result then overrides
        /// Status.Measure in pre-measure and measure states.
        /// </summary>
        private void DiagnosticEvse(ref Status status, ref MeasurementsContainer ccresult)
        {
            var taskEvseDiagnosticStatus = (byte)ccresult.ContainerResults[IdValueEnum.TASK_EVSE_STATUS];
            var socketOption = (SocketOptions)(byte)ccresult.ContainerResults[IdValueEnum.SOCKET_OPTIONS];
            var cpPositive = (float)ccresult.ContainerResults[IdValueEnum.MES_CP_FACT_P];
            var cpNegative = (float)ccresult.ContainerResults[IdValueEnum.MES_CP_FACT_N];
            var dutyCp = (float)ccresult.ContainerResults[IdValueEnum.MES_CP_FACT_DUTY];
            var frequencyCp = (float)ccresult.ContainerResults[IdValueEnum.MES_CP_FACT_FREQUENCY];
            var iEvse = (float)ccresult.ContainerResults[IdValueEnum.MES_EVSE_I];
            // PreMeasure
            if (taskEvseDiagnosticStatus == (byte)EvseTaskStatusEnum.EvseMeasureNone && IsMeterStatePremeasure(status.MeterState))
            {
                // Collection is requested again on every such poll, since this branch runs each
                // time the task status is none during pre-measure.
                _cc.SetEvent(new PredefinedEventContainer.EvseCollectCpChartDataContainer());
                var measure = (PreEvseDiagnosticMeasure)status.PreMeasure;
                measure.CpPlus = DeciPatRanges.FloatToDeciPat(float.IsNaN(cpPositive) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_P, cpPositive, socketOption));
                measure.CpMinus = DeciPatRanges.FloatToDeciPat(float.IsNaN(cpNegative) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_N, cpNegative, socketOption));
                measure.Duty = DeciPatRanges.FloatToDeciPat(float.IsNaN(dutyCp) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_DUTY, dutyCp, socketOption));
                measure.FEvse = DeciPatRanges.FloatToDeciPat(float.IsNaN(frequencyCp) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_FREQUENCY, frequencyCp, socketOption));
                measure.IEvse = DeciPatRanges.FloatToDeciPat(float.IsNaN(iEvse) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_EVSE_I, iEvse, socketOption));
                measure.CpState = (CpStateOptions)(byte)ccresult.ContainerResults[IdValueEnum.MES_CP_STATE];
                // The fresh pre-measure container from the board has no curve, so the points
                // gathered during the earlier in-progress stage are carried over.
                if (_preEvseDiagnosticMeasure != null)
                {
                    measure.CurveCpX = _preEvseDiagnosticMeasure.CurveCpX;
                    measure.CurveCpY = _preEvseDiagnosticMeasure.CurveCpY;
                }
                status.PreMeasure = measure;
            }
            else if (taskEvseDiagnosticStatus >= (byte)EvseTaskStatusEnum.EvseMeasureInProgress && IsMeterStatePremeasure(status.MeterState))
            {
                var pointsApproximationCountChartCp = (ushort)ccresult.ContainerResults[IdValueEnum.EVSE_ARRAY_COUNT_APPROX_CHART_CP];
                var approximationCount = (ushort)ccresult.ContainerResults[IdValueEnum.EVSE_ARRAY_APPROX_COUNT];
                var arrayv = (IdVarEnum)(byte)ccresult.ContainerResults[IdValueEnum.EVSE_ARRAY_VO];
                var arrayh = (byte)ccresult.ContainerResults[IdValueEnum.EVSE_ARRAY_HARMONICS_COUNT];
                // The array is requested with the point count, approximation count, variable and
                // harmonics count reported by the cross-control board; array[0] holds Y values and
                // array[1] holds X values.
                var array = _cc.GetArrayMeasurements(arrayv, pointsApproximationCountChartCp, approximationCount, arrayh);

                var measure = (PreEvseDiagnosticMeasure)status.PreMeasure;
                measure.CpPlus = DeciPatRanges.FloatToDeciPat(float.IsNaN(cpPositive) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_P, cpPositive, socketOption));
                measure.CpMinus = DeciPatRanges.FloatToDeciPat(float.IsNaN(cpNegative) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_N, cpNegative, socketOption));
                measure.Duty = DeciPatRanges.FloatToDeciPat(float.IsNaN(dutyCp) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_DUTY, dutyCp, socketOption));
                measure.FEvse = DeciPatRanges.FloatToDeciPat(float.IsNaN(frequencyCp) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_FREQUENCY, frequencyCp, socketOption));
                measure.IEvse = DeciPatRanges.FloatToDeciPat(float.IsNaN(iEvse) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_EVSE_I, iEvse, socketOption));
                measure.CpState = (CpStateOptions)(byte)ccresult.ContainerResults[IdValueEnum.MES_CP_STATE];
                // Points are appended only when the Y array has the reported length. Example: a
                // count of 100 with 100 returned Y values appends 100 X/Y pairs; a shorter array
                // leaves the curve as it was.
                if (array[0].Length == pointsApproximationCountChartCp)
                {
                    for (int i = 0; i < pointsApproximationCountChartCp; i++)
                    {
                        measure.CurveCpX.Add((float)array[1][i]);
                        measure.CurveCpY.Add((float)array[0][i]);
                    }
                }
                status.PreMeasure = measure;
                _preEvseDiagnosticMeasure = measure;
            }
            else if (status.MeterState == MeterState.Measure)
            {
                // A new diagnostic in Measure drops the previous finished result and asks the
                // cross-control board to start collecting chart data.
                if (taskEvseDiagnosticStatus == (byte)EvseTaskStatusEnum.EvseMeasureNone)
                {
                    _evseDiagnosticMeasure = null;
                    _cc.SetEvent(new PredefinedEventContainer.EvseCollectCpChartDataContainer());
                }
                else if (taskEvseDiagnosticStatus >= (byte)EvseTaskStatusEnum.EvseMeasureInProgress && (status.Flags & Status.FlagMainsMeasured) > 0)
                {
                    // Stopping the measurement board first ends Measure, so on following polls the
                    // cached result is returned through the block at the end.
                    _mb.SetEvent(Event.Stop, new TestParameters());
                    // Измеренные данные для графиков получаем в MEASURE
                    var pointsApproximationCountChartCp = (ushort)ccresult.ContainerResults[IdValueEnum.EVSE_ARRAY_COUNT_APPROX_CHART_CP];
                    var approximationCount = (ushort)ccresult.ContainerResults[IdValueEnum.EVSE_ARRAY_APPROX_COUNT];
                    var arrayv = (IdVarEnum)(byte)ccresult.ContainerResults[IdValueEnum.EVSE_ARRAY_VO];
                    var arrayh = (byte)ccresult.ContainerResults[IdValueEnum.EVSE_ARRAY_HARMONICS_COUNT];
                    var array = _cc.GetArrayMeasurements(arrayv, pointsApproximationCountChartCp, approximationCount, arrayh);

                    var measure = (EvseDiagnosticMeasure)status.Measure;
                    measure.CpPlus = DeciPatRanges.FloatToDeciPat(float.IsNaN(cpPositive) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_P, cpPositive, socketOption));
                    measure.CpMinus = DeciPatRanges.FloatToDeciPat(float.IsNaN(cpNegative) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_N, cpNegative, socketOption));
                    measure.Duty = DeciPatRanges.FloatToDeciPat(float.IsNaN(dutyCp) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_DUTY, dutyCp, socketOption));
                    measure.FEvse = DeciPatRanges.FloatToDeciPat(float.IsNaN(frequencyCp) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_FREQUENCY, frequencyCp, socketOption));
                    measure.IEvse = DeciPatRanges.FloatToDeciPat(float.IsNaN(iEvse) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_EVSE_I, iEvse, socketOption));
                    measure.CpState = (CpStateOptions)(byte)ccresult.ContainerResults[IdValueEnum.MES_CP_STATE];
                    if (array[0].Length == pointsApproximationCountChartCp)
                    {
                        for (int i = 0; i < pointsApproximationCountChartCp; i++)
                        {
                            measure.CurveCpX.Add((float)array[1][i]);
                            measure.CurveCpY.Add((float)array[0][i]);
                        }
                    }
                    _evseDiagnosticMeasure = measure;
                    _evseDiagnosticMeasure.SetMeasureFinish();
                    // The pre-measure curve is no longer needed after the full diagnostic
                    // finishes.
                    _preEvseDiagnosticMeasure = null;
                    status.Measure = _evseDiagnosticMeasure;
                }
            }

            if (_evseDiagnosticMeasure != null)
            {
                // In other states, such as hazards or Idle, the board's own Measure is kept.
                if (IsMeterStatePremeasure(status.MeterState) || status.MeterState == MeterState.Measure)
                {
                    if (_evseDiagnosticMeasure.Is(ResultsFlags.InProgress))
                    {
                        _evseDiagnosticMeasure.SetMeasureFinish();
                        _evseDiagnosticMeasure.Results |= (uint)ResultsFlags.Interrupted.Value;
                    }
                    status.Measure = _evseDiagnosticMeasure;
                }
            }
        }

        /// <summary>
        /// None drops the cache and returns at once. In Measure the container is filled, cached and
        /// returned, with a final read after the task finishes. Back in pre-measure after
        /// completion, the socket's default CP state is restored once and the cached result is
        /// returned. Any other poll restores the cache unless a maskable hazard is active.
        /// </summary>
        private void CpTime(ref Status status, ref MeasurementsContainer ccresult)
        {
            byte taskEvseCpTimeStatus = (byte)ccresult.ContainerResults[IdValueEnum.TASK_EVSE_STATUS];

            if (taskEvseCpTimeStatus == (byte)EvseTaskStatusEnum.EvseMeasureNone)
            {
                _cpTimeEvseMeasureStatus = null;
                return;
            }

            if (taskEvseCpTimeStatus >= (byte)EvseTaskStatusEnum.EvseMeasureInProgress && status.MeterState == MeterState.Measure)
            {
                // Cleared while measuring so the default CP state is restored once after this
                // measurement ends.
                _cpDefaultStateSet = false;

                if (taskEvseCpTimeStatus > (byte)EvseTaskStatusEnum.EvseMeasureInProgress)
                {
                    // Waits 800 ms before the final reads, then re-reads through the ref
                    // parameters, marks the result finished and stops the measurement board.
                    Thread.Sleep(800);
                    status = _mb.GetStatusInfo();
                    (status.Measure as CpTimeEvseMeasure).SetMeasureFinish();
                    ccresult = _cc.GetMeasurments();
                    _mb.SetEvent(Event.Stop, new TestParameters());
                }

                var socketOption = (SocketOptions)(byte)ccresult.ContainerResults[IdValueEnum.SOCKET_OPTIONS];
                var cpPositive = (float)ccresult.ContainerResults[IdValueEnum.MES_CP_FACT_P];
                var cpNegative = (float)ccresult.ContainerResults[IdValueEnum.MES_CP_FACT_N];
                var dutyCp = (float)ccresult.ContainerResults[IdValueEnum.MES_CP_FACT_DUTY];
                var frequencyCp = (float)ccresult.ContainerResults[IdValueEnum.MES_CP_FACT_FREQUENCY];
                var iEvse = (float)ccresult.ContainerResults[IdValueEnum.MES_EVSE_I];
                var cpTon = (float)ccresult.ContainerResults[IdValueEnum.MES_CP_TON];
                var cpToff = (float)ccresult.ContainerResults[IdValueEnum.MES_CP_TOFF];
                var measure = status.Measure as CpTimeEvseMeasure;

                // Unlike ErrorsEvse, the voltage and frequency fields are blanked whenever the
                // task is exactly in progress, whatever the socket option.
                if (taskEvseCpTimeStatus.Equals((byte)EvseTaskStatusEnum.EvseMeasureInProgress))
                {
                    measure.UL1N = new DeciPat();
                    measure.UL2N = new DeciPat();
                    measure.UL3N = new DeciPat();
                    measure.NPe = new DeciPat();
                    measure.Frequency = new DeciPat();
                }

                measure.Toff = DeciPatRanges.FloatToDeciPat(float.IsNaN(cpToff) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_TOFF, cpToff, socketOption));
                measure.Ton = DeciPatRanges.FloatToDeciPat(float.IsNaN(cpTon) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_TON, cpTon, socketOption));
                measure.CpPlus = DeciPatRanges.FloatToDeciPat(float.IsNaN(cpPositive) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_P, cpPositive, socketOption));
                measure.CpMinus = DeciPatRanges.FloatToDeciPat(float.IsNaN(cpNegative) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_N, cpNegative, socketOption));
                measure.Duty = DeciPatRanges.FloatToDeciPat(float.IsNaN(dutyCp) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_DUTY, dutyCp, socketOption));
                measure.FEvse = DeciPatRanges.FloatToDeciPat(float.IsNaN(frequencyCp) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_CP_FACT_FREQUENCY, frequencyCp, socketOption));
                measure.IEvse = DeciPatRanges.FloatToDeciPat(float.IsNaN(iEvse) ? new DeciPatRanges() : EvseRanges.Evse100Ranges(IdValueEnum.MES_EVSE_I, iEvse, socketOption));
                measure.CpState = (CpStateOptions)(byte)ccresult.ContainerResults[IdValueEnum.MES_CP_STATE];

                _cpTimeEvseMeasureStatus = measure;
                return;
            }

            // Only when the task has finished and the meter is back in pre-measure; this path
            // returns the cache without the interruption check below.
            if (taskEvseCpTimeStatus > (byte)EvseTaskStatusEnum.EvseMeasureInProgress && IsMeterStatePremeasure(status.MeterState) && !_cpDefaultStateSet)
            {
                ReturnToSocketCpDefaultState(ccresult);
                // If nothing was cached, the board's own Measure is kept.
                status.Measure = _cpTimeEvseMeasureStatus == null ? status.Measure : _cpTimeEvseMeasureStatus;
                return;
            }

            //  Сохраним состояние флагов, по нему будет составлятся некоторой список информации
            //  Нужно возвращать не все результаты тестов в таком закосе - там какие-то тесты не актуальны, но остаются в флагах,
            //  поэтому их результаты отфильтровываем через битовую маску
            if (_cpTimeEvseMeasureStatus != null && IsMeterStateHazardToMask(status.MeterState) == false)
            {
                // Covers states that skipped the pre-measure path, such as Measure after the board
                // was stopped, so the CP simulator is still returned to its default.
                if (_cpDefaultStateSet == false)
                {
                    ReturnToSocketCpDefaultState(ccresult);
                }

                if (_cpTimeEvseMeasureStatus.Is(ResultsFlags.InProgress))
                {
                    _cpTimeEvseMeasureStatus.SetMeasureFinish();
                    _cpTimeEvseMeasureStatus.Results |= (uint)ResultsFlags.Interrupted.Value;
                }
                status.Measure = _cpTimeEvseMeasureStatus;
            }
        }

        /// <summary>
        /// Restores the CP simulator to the default state reported by the cross-control board. C
        /// and D socket options switch the single or double helper relay off for CP_A and on for
        /// CP_B, and do nothing for other defaults. A and B socket options set the CP state
        /// directly. The done flag is set even when no event was sent.
        /// </summary>
        private void ReturnToSocketCpDefaultState(MeasurementsContainer ccresult)
        {
            var cpSimulatorState = (CpSimulatorOptions)(byte)ccresult.ContainerResults[IdValueEnum.VAR_CP_SIMULATOR_DEFAULT_STATE];
            switch ((SocketOptions)(byte)ccresult.ContainerResults[IdValueEnum.SOCKET_OPTIONS])
            {
                case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_C:
                case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_D:
                    if (cpSimulatorState == CpSimulatorOptions.CP_A)
                    {
                        _cc.SetEvent(new PredefinedEventContainer.CrossSetRelaysContainer((byte)EvseMhControllerOptions.SOCKET_HELPER_RELAY_OFF));
                    }
                    else if (cpSimulatorState == CpSimulatorOptions.CP_B)
                    {
                        _cc.SetEvent(new PredefinedEventContainer.CrossSetRelaysContainer((byte)EvseMhControllerOptions.SOCKET_HELPER_RELAY_ON));
                    }

                    break;
                case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_C:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_D:
                    if (cpSimulatorState == CpSimulatorOptions.CP_A)
                    {
                        _cc.SetEvent(new PredefinedEventContainer.CrossSetRelaysContainer((byte)EvseMhControllerOptions.SOCKET_DOUBLE_HELPER_OFF));
                    }
                    else if (cpSimulatorState == CpSimulatorOptions.CP_B)
                    {
                        _cc.SetEvent(new PredefinedEventContainer.CrossSetRelaysContainer((byte)EvseMhControllerOptions.SOCKET_DOUBLE_HELPER_ON));
                    }

                    break;
                case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_A:
                case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_B:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_A:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_B:
                    _cc.SetEvent(new PredefinedEventContainer.EvseSetCpContainer((byte)cpSimulatorState));
                    break;
            }
            _cpDefaultStateSet = true;
        }

        /// <summary>
        /// True for the six CP error socket options (short diode, short to PE, open PE, for both
        /// charger-out and charger-in-out); ErrorsEvse blanks the voltage fields for these while
        /// the task is exactly in progress.
        /// </summary>
        private static bool IsSocketOptionOutError(SocketOptions socketOption)
        {
            if (socketOption == SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_CP_SHORT_DIODE || socketOption ==
                SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_CP_SHORT_TO_PE || socketOption ==
                SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_CP_OPEN_PE || socketOption == SocketOptions.SOCKET_CHARGER_OUT_ERRORS_CP_SHORT_DIODE || 
                socketOption == SocketOptions.SOCKET_CHARGER_OUT_ERRORS_CP_SHORT_TO_PE || socketOption == SocketOptions.SOCKET_CHARGER_OUT_ERRORS_CP_OPEN_PE)
            {
                return true;
            }

            return false;
        }
    }
}
