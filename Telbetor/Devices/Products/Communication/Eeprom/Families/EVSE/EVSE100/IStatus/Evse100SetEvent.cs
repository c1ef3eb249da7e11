/*
 * Routes a test-sequence event to the measurement, cross-control and charger USB boards, and keeps
 * the caller's pre-measure and measure parameter snapshots in step through ref arguments. Start
 * events merge supplement flags into the parameters, store them in the matching snapshot, send a
 * cross-control event container and then forward the event to the measurement board. Clear, finish
 * and power-down events reset boards and, for clear and finish, empty both snapshots. Any event
 * not listed goes only to the measurement board.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Major.EVSE.EVSE100.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.EVSE.EVSE100.CrossControlBoard;
using Telbetor.Devices.Products.Major.EVSE.EVSE100.MeasBoard;
#pragma warning disable CS8632

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.IStatus
{
    public class Evse100SetEvent
    {
        private readonly EVSE100MeasBoard _mb;
        private readonly EVSE100CrossControlBoard _cc;
        private readonly EVSE100ChargerUsbBoard _cu;

        public Evse100SetEvent(EVSE100MeasBoard mb, EVSE100CrossControlBoard cc, EVSE100ChargerUsbBoard cu)
        {
            _mb = mb;
            _cu = cu;
            _cc = cc;
        }

        /// <summary>
        /// Both ref parameters are the caller's stored snapshots; a branch either overwrites them
        /// with testParameter, replaces them with new empty instances, or leaves them as they are.
        /// </summary>
        public void Set(Event eventPat, TestParameters testParameter, ref TestParameters testParameterPreMeasureActuall, ref TestParameters testParameterMeasureActuall)
        {
            switch (eventPat)
            {
                case Event.Start:
                case Event.StartPreMeasure:
                    {
                        var suplement = Evse100TestParameters.FindMeasureSuplementPattern(testParameter);

                        // The supplement flags are OR'd in before the snapshot assignments below,
                        // so the stored snapshot and the measurement board both carry them.
                        testParameter.FlagsType |= (uint) suplement.MeasureFlagSuplement.Value;


                        if (eventPat == Event.StartPreMeasure)
                        {
                            testParameterPreMeasureActuall = testParameter;

                            // For an EvseEvsc pre-measure of the RisoEvse, RcEvse or RContEvse
                            // type, a CP container built with 0 is sent through _cc.SetEvent
                            // directly, not through _cc.Realizer, ahead of the regular pre-measure
                            // container.
                            if (testParameterPreMeasureActuall.Is(MeasureFlagsType.EvseEvsc))
                            {
                                if (testParameterPreMeasureActuall.MeasureType == MeasureType.RisoEvse ||
                                    testParameterPreMeasureActuall.MeasureType == MeasureType.RcEvse ||
                                    testParameterPreMeasureActuall.MeasureType == MeasureType.RContEvse)
                                {
                                    _cc.SetEvent(new PredefinedEventContainer.EvseSetCpContainer(0));
                                }
                            }
                        }

                        if (eventPat == Event.Start)
                        {
                            testParameterMeasureActuall = testParameter;
                        }

                        // The same supplement supplies separate cross-control containers for the
                        // pre-measure and measure phases, chosen here by the event.
                        var eventContainer = eventPat == Event.StartPreMeasure
                            ? suplement.CcPreMeasureEventContainer
                            : suplement.CcMeasureEventContainer;
                        testParameter.SetFlagsGlobal((GlobalFlag)(uint)suplement.MeasureFlagGlobalSuplement, true);

                        // The cross-control board receives its container before the measurement
                        // board is told the event starts.
                        _cc.Realizer.SetEvent(eventContainer);

                        _mb.SetEvent(eventPat, testParameter);
                    }
                    break;

                case Event.ClearErrorsStateIdle:
                {
                    // Returning to idle initialises the cross-control board, passes the event to
                    // the measurement board, clears the socket LED flags and then empties both
                    // snapshots, so a later status read no longer sees the finished test.
                    _cc.Realizer.SetEvent(new PredefinedEventContainer.InitEventContainer());
                    _mb.SetEvent(eventPat, testParameter);

                    CcHelper.ClearSocketLedFlags();

                    testParameterPreMeasureActuall = new TestParameters();
                    testParameterMeasureActuall = new TestParameters();
                }
                    break;

                // Only the charger USB board is involved here; the snapshots and the measurement
                // board are left untouched.
                case Event.ClearKeyPowerPressed:
                    _cu.Realizer.SetEvent(new PredefinedEventContainer.ResetKeyEventContainer(0));
                    break;

                case Event.PowerDown:
                    {
                        // The measurement board gets fresh empty parameters instead of the given
                        // ones, then both other boards receive a power-off container; the
                        // snapshots are kept.
                        _mb.SetEvent(eventPat, new TestParameters());
                        _cc.Realizer.SetEvent(new PredefinedEventContainer.PowerOffEventContainer());
                        _cu.Realizer.SetEvent(new PredefinedEventContainer.PowerOffEventContainer());
                    }
                    break;

                // Finishing a pre-measure empties the measure snapshot as well as the pre-measure
                // one.
                case Event.FinishPremeasure:
                    _mb.SetEvent(eventPat, testParameter);

                    _cc.SetEvent(new PredefinedEventContainer.FinishPremeasureEventContainer());
                    testParameterPreMeasureActuall = new TestParameters();
                    testParameterMeasureActuall = new TestParameters();
                    break;

                default:
                    _mb.SetEvent(eventPat, testParameter);
                    break;
            }
        }
    }
}
