/*
 * Sends a test event to the measuring board, the charger USB board or both, and keeps the caller's
 * remembered pre-measure and measure parameters in step with it. MPI51XGetStatus later compares
 * the board's status against these parameters, so every event that starts or ends a measurement
 * must update or clear them here.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Major.MPI.MPI51X.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.MPI.MPI51X.MeasBoard;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.IStatus
{
    public class MPI51XSetEvent
    {
        private readonly MPI51XMeasBoard _mb;
        private readonly MPI51XChargerUsbBoard _cu;
        public MPI51XSetEvent(MPI51XMeasBoard mpi, MPI51XChargerUsbBoard cu)
        {
            _mb = mpi;
            _cu = cu;
        }

        public void Set(Event eventPat, TestParameters testParameter,
            ref TestParameters testParameterPreMeasureActuall,
            ref TestParameters testParameterMeasureActuall)
        {
            switch (eventPat)
            {
                case Event.Start:
                case Event.StartPreMeasure:
                {
                    // The parameters are recorded before the event is sent, so the next status
                    // read already compares against the new measurement.
                    if (eventPat == Event.StartPreMeasure) 
                        testParameterPreMeasureActuall = testParameter;
                    if (eventPat == Event.Start) 
                        testParameterMeasureActuall = testParameter;
                    _mb.SetEvent(eventPat, testParameter);
                    break;
                }
                // After clearing errors, both remembered parameter sets are emptied, which stops
                // later reads from comparing against a measurement that has ended.
                case Event.ClearErrorsStateIdle:
                    _mb.SetEvent(eventPat, testParameter);
                    testParameterPreMeasureActuall = new TestParameters();
                    testParameterMeasureActuall = new TestParameters();
                    break;
                case Event.ClearKeyPowerPressed:
                    // Only the charger USB board handles this event, and the remembered parameters
                    // stay as they are.
                    _cu.Realizer.SetEvent(new PredefinedEventContainer.ResetKeyEventContainer(0));
                    break;
                case Event.PowerDown:
                    // The measuring board is told first, then the charger USB board powers off.
                    _mb.SetEvent(eventPat, testParameter);
                    _cu.Realizer.SetEvent(new PredefinedEventContainer.PowerOffEventContainer());
                    break;
                case Event.FinishPremeasure:
                    _mb.SetEvent(eventPat, testParameter);
                    // Finishing the pre-measure empties the measure parameters as well as the
                    // pre-measure ones.
                    testParameterPreMeasureActuall = new TestParameters();
                    testParameterMeasureActuall = new TestParameters();
                    break;
                default:
                    // Other events go to the measuring board only, without changing the remembered
                    // parameters.
                    _mb.SetEvent(eventPat, testParameter);
                    break;
            }
        }
    }
}
