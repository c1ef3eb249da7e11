/*
 * Dispatches a PAT98 event across the cross-control, measurement, MPI, flash-test and charger USB
 * boards. Start and pre-measurement start share one path: it looks up a supplement pattern for the
 * parameters, switches the cross-control board to that pattern's measure or pre-measure container,
 * then forwards the event to the measurement, MPI and flash-test boards in that order. The two ref
 * arguments track the parameters of the running measurement and pre-measurement. Each is set on
 * its matching start, and both are reset to empty TestParameters on clearing errors or finishing a
 * pre-measurement.
 */
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.IStatus;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98.IStatus;
using Telbetor.Devices.Products.Major.FT.FT01;
using Telbetor.Devices.Products.Major.PAT.PAT98;
using Telbetor.Devices.Products.Major.PAT.PAT98.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.PAT.PAT98.MeasBoard;
using Telbetor.Devices.Products.Major.PAT.PAT98.MeasBoardMPI;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT95R.IStatus
{
    /// <summary>
    /// Set event to pat 98 device
    /// </summary>
    public class PAT98SetEvent
    {
        /// <summary>
        /// MeasBoard
        /// </summary>
        private readonly PAT98MeasBoard _mb;

        /// <summary>
        /// ChargerUsbBoard
        /// </summary>
        private readonly PAT98ChargerUsbBoard _cu;
        /// <summary>
        /// Cross-control board: receives containers from the measure supplement patterns, an init
        /// container, a relay container and power-off.
        /// </summary>
        private readonly PAT98CrossControlBoard _cc;
        private readonly FT01FlashTestBoard _ft;
        private readonly Telbetor.Devices.Products.Major.PAT.PAT98.MeasBoardMPI.PAT98MPI _mpi;

        /// <param name="mb">measBoard</param>
        /// <param name="cu">chargerUsbBoard</param>
        public PAT98SetEvent(PAT98MeasBoard mb, PAT98ChargerUsbBoard cu, PAT98CrossControlBoard cc,FT01FlashTestBoard ft, Telbetor.Devices.Products.Major.PAT.PAT98.MeasBoardMPI.PAT98MPI mpi)
        {
            _mb = mb;
            _cu = cu;
            _cc = cc;
            _ft = ft;
            _mpi = mpi;
        }

        /// <summary>
        /// Set
        /// </summary>
        public void Set(Event eventPat, TestParameters testParameter, ref TestParameters testParameterMeasureActuall,
            ref TestParameters testParameterPremeasureActuall)
        {
            switch (eventPat)
            {
                case Event.Start:
                case Event.StartPreMeasure:
                    // The pattern depends only on testParameter and supplies separate
                    // cross-control containers for the measure case and the pre-measure case.
                    MeasureSuplementPatterns measureSuplementPattern = Pat98TestParameters.FindMeasureSuplementPattern(testParameter);
                    if (eventPat == Event.Start)
                    {
                        testParameterMeasureActuall = testParameter;
                    }
                    else
                    {
                        testParameterPremeasureActuall = testParameter;
                    }

                    EventContainer actualCross = eventPat == Event.Start
                        ? measureSuplementPattern.CcMeasureEventContainer
                        : measureSuplementPattern.CcPreMeasureEventContainer;
                    // The cross-control board is configured before the other boards receive the
                    // start event.
                    _cc.Realizer.SetEvent(actualCross);
                    _mb.SetEvent(eventPat, testParameter);
                    _mpi.SetEvent(eventPat, testParameter);
                    _ft.SetEvent(eventPat, testParameter);
                    break;
                case Event.Stop:
                    // Stop leaves the cross-control board and the charger board as they are.
                    _mb.SetEvent(eventPat, testParameter);
                    _mpi.SetEvent(eventPat, testParameter);
                    _ft.SetEvent(eventPat, testParameter);
                    break;
                case Event.ClearErrorsStateIdle:
                    _cc.Realizer.SetEvent(new InitEventContainer());
                    _mb.SetEvent(eventPat, testParameter);
                    _mpi.SetEvent(eventPat, testParameter);
                    _ft.SetEvent(eventPat, testParameter);
                    // Both tracked parameter sets are reset, so neither a measurement nor a
                    // pre-measurement remains recorded after an error clear.
                    testParameterPremeasureActuall = new TestParameters();
                    testParameterMeasureActuall = new TestParameters();
                    break;
                case Event.ClearKeyPowerPressed:
                    _cu.Realizer.SetEvent(new ResetKeyEventContainer());
                    break;

                case Event.FinishPremeasure:
                    _mb.SetEvent(eventPat, testParameter);
                    _mpi.SetEvent(eventPat, testParameter);
                    _ft.SetEvent(eventPat, testParameter);
                    // After the event has reached the other boards, the cross-control board is
                    // sent a relay container built with 0, through its own SetEvent rather than
                    // its Realizer.
                    _cc.SetEvent(new CrossSetRelaysContainer(0));
                    testParameterPremeasureActuall = new TestParameters();
                    testParameterMeasureActuall = new TestParameters();
                    break;
                case Event.PowerDown:
                    // Measurement and MPI boards get the event with empty parameters; the
                    // flash-test, cross-control and charger boards then get a power-off container,
                    // in that order.
                    _mb.SetEvent(eventPat, new TestParameters());
                    _mpi.SetEvent(eventPat, new TestParameters());
                    _ft.Realizer.SetEvent(new PowerOffEventContainer());
                    _cc.Realizer.SetEvent(new PowerOffEventContainer());
                    _cu.Realizer.SetEvent(new PowerOffEventContainer());
                    break;
                default:
                    // Any other event reaches only the measurement board.
                    _mb.SetEvent(eventPat, testParameter);
                    break;
            }
        }
    }
}
