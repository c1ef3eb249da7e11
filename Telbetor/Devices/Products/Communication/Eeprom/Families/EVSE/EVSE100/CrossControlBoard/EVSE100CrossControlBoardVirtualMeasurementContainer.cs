/*
 * Keeps a table of simulated measurement results and changes it in response to commands and polls.
 * SetEvent takes commands (relay masks, CP and PP simulation states, chart-collection and
 * hazard-reset events) and rewrites entries in one shared Hashtable. MeasurementsContainer is
 * called on each poll and advances a test state held under Id_eTestState through the values 0, 1
 * and 2, using the private counter and the _switchToC flag. Because both methods share that table,
 * what a poll returns depends on the last command and on how many polls have passed since it.
 * FakePwmSignalGenerator stands apart and builds a randomized rectangular wave.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard
{
    /// <summary>
    /// State lives in the instance across calls, so events and polls must go to the same instance
    /// for the countdown to progress.
    /// </summary>
    public class EVSE100CrossControlBoardVirtualMeasurementContainer
    {
        /// <summary>
        /// Set only when a poll starts an error-simulation result. While it is true, the poll that
        /// ends the second countdown restores Id_eWorkVoltageStatus to 5 and
        /// Id_eCurrentCpPlugInState to 2. It is cleared by an EvseSetCpContainer and by selecting a
        /// CP-time socket.
        /// </summary>
        private bool _switchToC;
        /// <summary>
        /// Number of polls still to be skipped before the test state advances. It is set to 10 by
        /// error sockets and by CP commands with bit 7, and each poll in test state 1 or 2
        /// decrements it, never below zero.
        /// </summary>
        private int _measureCounter;
        /// <summary>
        /// Список опций розеток где идет симуляция ошибок на выводе при диагностике
        /// </summary>
        private readonly List<SocketOptions> _diagnosticEvseSocketOptions = new List<SocketOptions>
        {
            SocketOptions.SOCKET_CHARGER_IN_OUT_MAINS,
            SocketOptions.SOCKET_CHARGER_OUT
        };


        /// <summary>
        /// Selecting any of these sockets through the relay mask starts an error simulation.
        /// SetEvent sets test state 1 with a 10-poll delay, and a later poll moves to state 2 with
        /// Id_eCpSwitchState 0.35 and Id_eWorkVoltageStatus 8.
        /// </summary>
        private readonly List<SocketOptions> _errorsSimulateSocketOptions = new List<SocketOptions>
        {
            SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_INVERTED_L1PE,
            SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_INVERTED_L2PE,
            SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_INVERTED_L3PE,
            SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_PHASE_ON_PE,
            SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_OPEN_PE,
            SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_OPEN_N,
            SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_OPEN_L1,
            SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_OPEN_L2,
            SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_OPEN_L3,
            SocketOptions.SOCKET_CHARGER_OUT_ERRORS_CP_OPEN_PE,
            SocketOptions.SOCKET_CHARGER_OUT_ERRORS_CP_SHORT_DIODE,
            SocketOptions.SOCKET_CHARGER_OUT_ERRORS_CP_SHORT_TO_PE,
            SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_CP_SHORT_DIODE,
            SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_CP_SHORT_TO_PE,
            SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_CP_OPEN_PE
        };

        /// <summary>
        /// Sockets for CP timing tests. The TIME_A to TIME_D suffix picks the CP state set when the
        /// relays are selected. It also picks the Id_eCpSwitchState / Id_eIcpAmplitude pair shown
        /// when the test reaches state 2.
        /// </summary>
        private readonly List<SocketOptions> _cpTimeSocketOptions = new List<SocketOptions>
        {
            SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_A,
            SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_B,
            SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_C,
            SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_D,
            SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_A,
            SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_B,
            SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_C,
            SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_D,
        };


        #region Переменные для хранения результата измерения в виртуальном защитном контейнере

        /// <summary>
        /// Holds the result table that every poll returns. It is created from an empty byte array
        /// and then seeded by the constructor. The same object is returned each time, so callers
        /// holding it see later changes.
        /// </summary>
        readonly private MeasurementsContainer _measurementsContainer = new MeasurementsContainer(new byte[0]{});
        #endregion

        /// <summary>
        /// Keys read later through an unboxing cast must exist and keep the type seeded here.
        /// Id_ePlugRelayState2, Id_eTestState, Id_eCurrentCpPlugInState and
        /// Id_ePlugOutMeasuredCpState are read as byte, so storing another numeric type under them
        /// makes that cast throw InvalidCastException. Hashtable.Add throws on a repeated key, so
        /// each id appears once.
        /// </summary>
        public EVSE100CrossControlBoardVirtualMeasurementContainer()
        {
            Containers.Add(IdValueEnum.Id_eL1PESwitchState, float.NaN);
            Containers.Add(IdValueEnum.Id_eCpIST, float.NaN);
            Containers.Add(IdValueEnum.Id_eUpdateFirmwarePercentage, 0.0f);
            Containers.Add(IdValueEnum.Id_eIcpFrequency, 0.0f);
            Containers.Add(IdValueEnum.Id_eL1PEResistance, 1000.1f); 
            Containers.Add(IdValueEnum.Id_eL2PEResistance, 62.1f); 
            Containers.Add(IdValueEnum.Id_eL3PEResistance, 12.1f); 
            Containers.Add(IdValueEnum.Id_eNPEVoltage, -11.9f); 
            Containers.Add(IdValueEnum.Id_eUpdateFirmwareTime, 0.02268731f); 
            Containers.Add(IdValueEnum.Id_eEarthResistanceItalyPowerSeparationMethod, 18.2f); 
            Containers.Add(IdValueEnum.Id_eCpSwitchState, float.NaN); 
            Containers.Add(IdValueEnum.Id_eIcpAmplitude, float.NaN); 
            Containers.Add(IdValueEnum.Id_ePlugOutMeasuredCpState, (byte)1); 
            Containers.Add(IdValueEnum.Id_ePlugInLedState0, (ushort)0); 
            Containers.Add(IdValueEnum.Id_eMenuState, (byte)0); 
            Containers.Add(IdValueEnum.Id_ePlugInMode, (byte)0);
            Containers.Add(IdValueEnum.Id_ePlugOutRelayState, (byte)0); 
            // Relay mask, read back as a SocketOptions value; CrossSetRelaysContainer events
            // replace it.
            Containers.Add(IdValueEnum.Id_ePlugRelayState2, (byte)1); 
            Containers.Add(IdValueEnum.Id_eCurrentCpPlugInState, (byte)2); 
            Containers.Add(IdValueEnum.Id_ePlugInRelayState, (byte)5); 
            Containers.Add(IdValueEnum.Id_eWorkVoltageStatus, (byte)5); 
            // Test state starts at 0, so polls change nothing until an event sets it to 1.
            Containers.Add(IdValueEnum.Id_eTestState, (byte)0); 
            Containers.Add(IdValueEnum.Id_eFirmwareVersion, (uint)1056); 
            Containers.Add(IdValueEnum.Id_ePlugInLed0State0, (ushort)768); 
            Containers.Add(IdValueEnum.Id_ePlugInLed1State0, (ushort)256); 
            Containers.Add(IdValueEnum.Id_ePlugInMeasuredCpState, (byte)0); 
            Containers.Add(IdValueEnum.Id_ePlugInResultCpState, (byte)2); 
            Containers.Add(IdValueEnum.Id_ePlugOutResultCpState, (byte)2); 
        }

        /// <summary>
        /// Shortcut to the shared result table; every read and write in this class goes through it.
        /// </summary>
        private Hashtable Containers => _measurementsContainer.ContainerResults;

        /// <summary>
        /// Advances the simulated test by one step per call and returns the table. Trace for an
        /// error socket: after SetEvent sets state 1 and the counter to 10, calls 1 to 10 only
        /// decrement. Call 11 switches to state 2 and resets the counter to 10. Calls 12 to 21
        /// decrement and return early. Call 22 and every later call write voltage status 5 and CP
        /// state 2.
        /// </summary>
        public MeasurementsContainer MeasurementsContainer()
        {
            SocketOptions socketOption = (SocketOptions)(byte)Containers[IdValueEnum.Id_ePlugRelayState2];

            // Forced to 2 on every poll, so any other value written under this key is never seen
            // by callers.
            Containers[IdValueEnum.Id_ePlugOutResultCpState] = (byte)2;

            // In state 1, wait out the counter, then choose the result from the selected socket. A
            // socket in neither list leaves state 1 with the counter at 0, so each later poll
            // checks again.
            if ((byte)Containers[IdValueEnum.Id_eTestState] == 0x01)
            {
                if (_measureCounter > 0)
                {
                    _measureCounter--;
                }
                else
                {
                    if (_cpTimeSocketOptions.Contains(socketOption))
                    {
                        Containers[IdValueEnum.Id_eTestState] = (byte)2;
                        // For TIME_A and TIME_B the amplitude gets a number and the switch state
                        // is NaN; for TIME_C and TIME_D it is the reverse.
                        switch (socketOption)
                        {
                            case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_A:
                            case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_A:
                                Containers[IdValueEnum.Id_eCpSwitchState] = float.NaN;
                                Containers[IdValueEnum.Id_eIcpAmplitude] = 0.4f;
                                break;

                            case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_B:
                            case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_B:
                                Containers[IdValueEnum.Id_eCpSwitchState] = float.NaN;
                                Containers[IdValueEnum.Id_eIcpAmplitude] = 0.1f;
                                break;

                            case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_C:
                            case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_C:
                                Containers[IdValueEnum.Id_eCpSwitchState] = 0.085f;
                                Containers[IdValueEnum.Id_eIcpAmplitude] = float.NaN;
                                break;

                            case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_D:
                            case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_D:
                                Containers[IdValueEnum.Id_eCpSwitchState] = 0.095f;
                                Containers[IdValueEnum.Id_eIcpAmplitude] = float.NaN;
                                break;
                            default:
                                break;
                        }
                    }
                    else if (_errorsSimulateSocketOptions.Contains(socketOption))
                    {
                        // Starts a second 10-poll countdown and sets _switchToC, so the state-2
                        // branch later restores the CP state after the simulated fault.
                        Containers[IdValueEnum.Id_eTestState] = (byte)2;
                        Containers[IdValueEnum.Id_eCpSwitchState] = 0.35f;
                        Containers[IdValueEnum.Id_eWorkVoltageStatus] = (byte)8;
                        _measureCounter = 10;
                        _switchToC = true;
                    }
                }
            }
            else if ((byte)Containers[IdValueEnum.Id_eTestState] == 0x02)
            {
                if (_measureCounter > 0)
                {
                    _measureCounter--;
                    return _measurementsContainer;
                }
                else
                {
                    // Nothing marks this as done, so once the counter reaches zero these two
                    // writes repeat on every poll in state 2 until an event changes the state.
                    if (_switchToC)
                    {
                        Containers[IdValueEnum.Id_eWorkVoltageStatus] = (byte)5;
                        Containers[IdValueEnum.Id_eCurrentCpPlugInState] = (byte)2;
                    }
                }
            }

            return _measurementsContainer;
        }

        /// <summary>
        /// Applies one command to the table. The type checks are independent ifs, and only the
        /// relay branch returns early. Events of any other type change nothing.
        /// </summary>
        public void SetEvent(EventContainer eventContainer)
        {
            if (eventContainer is ResetHazardEventContainer)
            {
                Containers[IdValueEnum.Id_eTestState] = (byte)1;
            }

            // Toggles the test state: 0 becomes 1, and 1 or 2 becomes 0. The counter is not reset,
            // so if it is already 0 the next poll acts at once.
            if (eventContainer is EvseCollectCpChartDataContainer)
            {
                if ((byte)Containers[IdValueEnum.Id_eTestState] == 0)
                {
                    Containers[IdValueEnum.Id_eTestState] = (byte)1;
                }
                else
                {
                    Containers[IdValueEnum.Id_eTestState] = (byte)0;
                }
            }

            EvseSetCpContainer evseSetCpContainer = eventContainer as EvseSetCpContainer;
            if (evseSetCpContainer != null)
            {
                _switchToC = false;

                // The low seven bits give the CP simulation state, and bit 7 (0x80) is a separate
                // flag checked below. For 0x82 the stored state is 0x02 and the flag is set. The
                // source id must hold a boxed byte for the cast to succeed.
                Containers[IdValueEnum.Id_eCurrentCpPlugInState] = (byte)((byte)evseSetCpContainer.ContainerResults[IdValueEnum.Id_eEvseCpSimulationState] & 0x7F);
                // Maps the CP state to a work voltage status: A gives 0, B gives 3, C gives 5 and
                // D gives 7. E, F and any other value leave the status as it was.
                switch ((CpSimulatorOptions)(byte)Containers[IdValueEnum.Id_eCurrentCpPlugInState])
                {
                    case CpSimulatorOptions.CP_A:
                        Containers[IdValueEnum.Id_eWorkVoltageStatus] = (byte)0;
                        break;
                    case CpSimulatorOptions.CP_B:
                        Containers[IdValueEnum.Id_eWorkVoltageStatus] = (byte)3;
                        break;
                    case CpSimulatorOptions.CP_C:
                        Containers[IdValueEnum.Id_eWorkVoltageStatus] = (byte)5;
                        break;
                    case CpSimulatorOptions.CP_D:
                        Containers[IdValueEnum.Id_eWorkVoltageStatus] = (byte)7;
                        break;
                    case CpSimulatorOptions.CP_E:
                        break;
                    case CpSimulatorOptions.CP_F:
                        break;
                    default:
                        break;
                }


                // With bit 7 set, a 10-poll test starts. The two assignments below set the
                // measured plug-out CP state to 0 when the CP state is 0 and to 1 when it is 1,
                // and otherwise keep it.
                if (((byte)evseSetCpContainer.ContainerResults[IdValueEnum.Id_eEvseCpSimulationState] & 0x80) > 0)
                {
                    Containers[IdValueEnum.Id_eTestState] = (byte)1;
                    Containers[IdValueEnum.Id_ePlugOutMeasuredCpState] = (byte)(((byte)Containers[IdValueEnum.Id_eCurrentCpPlugInState] == 0x00)
                        ? (byte)0
                        : (byte)Containers[IdValueEnum.Id_ePlugOutMeasuredCpState]);
                    Containers[IdValueEnum.Id_ePlugOutMeasuredCpState] = (byte)(((byte)Containers[IdValueEnum.Id_eCurrentCpPlugInState] == 0x01)
                        ? (byte)0x01
                        : (byte)Containers[IdValueEnum.Id_ePlugOutMeasuredCpState]);

                    _measureCounter = 10;
                }
            }

            EvseSetPpContainer evseSetPpContainer = eventContainer as EvseSetPpContainer;
            if (evseSetPpContainer != null)
            {
                // Copies the PP simulation value unchanged; the unboxing cast requires it to be
                // stored as a byte.
                Containers[IdValueEnum.Id_ePlugInRelayState] = (byte)(evseSetPpContainer.ContainerResults[IdValueEnum.Id_eEvsePpSimulationState]);
            }

            CrossSetRelaysContainer crossSetRelaysContainer = eventContainer as CrossSetRelaysContainer;
            if (crossSetRelaysContainer != null)
            {
                // The relay mask is stored and then reinterpreted as a SocketOptions value, which
                // decides what the next polls report. Both CP readings are cleared to NaN so no
                // result from the previous socket remains.
                Containers[IdValueEnum.Id_ePlugRelayState2] = (byte)(crossSetRelaysContainer.ContainerResults[IdValueEnum.Id_eWorkRelayMask]);
                Containers[IdValueEnum.Id_eCpSwitchState] = float.NaN;
                Containers[IdValueEnum.Id_eIcpAmplitude] = float.NaN;
                SocketOptions socketOption = (SocketOptions)(byte)Containers[IdValueEnum.Id_ePlugRelayState2];

                // Error sockets begin the countdown from state 1. Returning here keeps the last
                // statement of this branch from resetting the test state to 0.
                if (_errorsSimulateSocketOptions.Contains(socketOption))
                {
                    // Диагностика розеток
                    Containers[IdValueEnum.Id_eTestState] = (byte)0x01;
                    _measureCounter = 10;
                    return;
                }

                // CP-time sockets reset the test to 0 and preset the CP state for the chosen
                // letter. The timing values appear only after a later event sets state 1 and a
                // poll finishes the countdown. TIME_A and TIME_B also set
                // Id_ePlugOutMeasuredCpState; C and D leave it.
                if (_cpTimeSocketOptions.Contains(socketOption))
                {
                    _switchToC = false;
                    Containers[IdValueEnum.Id_eTestState] = (byte)0x00;
                    switch (socketOption)
                    {
                        case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_A:
                        case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_A:
                            Containers[IdValueEnum.Id_eWorkVoltageStatus] = (byte)0;
                            Containers[IdValueEnum.Id_eCurrentCpPlugInState] = (byte)0x00;
                            Containers[IdValueEnum.Id_ePlugOutMeasuredCpState] = (byte)0;
                            break;
                        case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_B:
                        case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_B:
                            Containers[IdValueEnum.Id_eWorkVoltageStatus] = (byte)3;
                            Containers[IdValueEnum.Id_eCurrentCpPlugInState] = (byte)0x01;
                            Containers[IdValueEnum.Id_ePlugOutMeasuredCpState] = (byte)0x01;
                            break;
                        case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_C:
                        case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_C:
                            Containers[IdValueEnum.Id_eWorkVoltageStatus] = (byte)5;
                            Containers[IdValueEnum.Id_eCurrentCpPlugInState] = (byte)0x02;
                            break;
                        case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_D:
                        case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_D:
                            Containers[IdValueEnum.Id_eWorkVoltageStatus] = (byte)7;
                            Containers[IdValueEnum.Id_eCurrentCpPlugInState] = (byte)0x03;
                            break;
                    }
                    return;
                }

                // Any other relay mask ends a running test by returning it to state 0.
                Containers[IdValueEnum.Id_eTestState] = (byte)0x00;
            }
        }

        /// <summary>
        /// Генератор меандра для имитации ШИМ сигнала
        /// </summary>
        /// <param name="frequency">Начальная частота, параметр №1 моделирующий данный сигнал</param>
        /// <param name="numberOfPeriods">Количество периодов, параметр №2 моделирующий данный сигнал</param>
        /// <param name="totalSamples">Количество семплов, параметр №3 моделирующий данный сигнал</param>
        /// <param name="amplitudeMin">Минимальная амплитуда сигнала</param>
        /// <param name="amplitudeMax">Максимальная амплитуда сигнала</param>
        /// <param name="fillFactor">Коэффициент скважности</param>
        /// <returns></returns>
        public List<object[]> FakePwmSignalGenerator(int frequency, int totalSamples, int numberOfPeriods, float amplitudeMin, float amplitudeMax, float fillFactor)
        {
            // Integer division: 1000 samples over 10 periods gives 100 per period, and 1005
            // samples would give 100 as well, with the extra 5 starting another period. If
            // totalSamples is below numberOfPeriods this is 0 and the modulo below throws
            // DivideByZeroException. A numberOfPeriods of 0 throws here.
            int samplesPerPeriod = totalSamples / numberOfPeriods;
            List<object[]> fakePulseWidthModulationSignal = new List<object[]>();
            object[] fakePwmSignalTimeArray = new object[totalSamples];
            object[] fakePwmSignalDataArray = new object[totalSamples]; // объявляем временное хранилище сэмплов

            Random random = new Random();

            // Random jitter on each call: amplitudeMax rises by up to 2, and fillFactor is scaled
            // by a factor in [0, 1), so the high part can only shrink. Frequency gains 0 to 9.
            amplitudeMax += 2 * (float)random.NextDouble();
            fillFactor *= (float)random.NextDouble();
            frequency += (int)(10 * (float)random.NextDouble());

            for (int i = 0; i < totalSamples; i++)
            {
                // frequency * samplesPerPeriod is an int product, so one period spans 1/frequency
                // time units. With frequency 1000 and 100 samples per period, sample 100 falls at
                // 0.001.
                float time = (float)i / (frequency * samplesPerPeriod);
                // A sample is at amplitudeMax while its position in the period is below fillFactor
                // * samplesPerPeriod. With 100 samples per period and an effective fillFactor of
                // 0.5, positions 0 to 49 are high and 50 to 99 sit at amplitudeMin.
                float value = amplitudeMin + (amplitudeMax - amplitudeMin) * ((i % samplesPerPeriod) < (fillFactor * samplesPerPeriod) ? 1 : 0);
                fakePwmSignalTimeArray[i] = time;
                fakePwmSignalDataArray[i] = value; // заполняем временное хранилище напряжением
            }

            // The data array goes in first and the time array second, so index 0 holds values and
            // index 1 holds times; both hold boxed floats.
            fakePulseWidthModulationSignal.Add(fakePwmSignalDataArray);
            fakePulseWidthModulationSignal.Add(fakePwmSignalTimeArray);

            return fakePulseWidthModulationSignal;
        }
    }
}
