/*
 * Dispatches a PAT95R event to the measurement board, the charger USB board, or both, and on Start
 * records which test parameters are now being measured. The charger board's Realizer receives
 * predefined event containers, while the measurement board receives the event together with test
 * parameters.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Major.PAT.PAT9XR.PAT95R.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.PAT.PAT9XR.PAT95R.MeasBoard;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT95R.IStatus
{
    /// <summary>
    /// Set event to pat 95r
    /// </summary>
    public class PAT95RSetEvent
    {
        /// <summary>
        /// mb field
        /// </summary>
        private readonly PAT95RMeasBoard _mb;
        private readonly PAT95RChargerUsbBoard _cu;

        /// <param name="mb">mb field</param>
        public PAT95RSetEvent(PAT95RMeasBoard mb, PAT95RChargerUsbBoard cu)
        {
            _mb = mb;
            _cu = cu;
        }

        /// <summary>
        /// Set event to device
        /// </summary>
        /// <param name="eventPat">event</param>
        /// <param name="testParameter">container for event</param>
        /// <param name="testParameterMeasureActuall">measure actual</param>
        public void Set(Event eventPat, TestParameters testParameter, ref TestParameters testParameterMeasureActuall)
        {
            switch (eventPat)
            {
                case Event.Start:
                    if (eventPat == Event.Start)
                    {
                        // Hands the started parameters back through the ref argument;
                        // PAT95RGetStatus.GetPatStatus takes the same kind of ref argument and
                        // copies its FlagsType into the status it returns.
                        testParameterMeasureActuall = testParameter;
                    }
                    _mb.SetEvent(eventPat, testParameter);
                    break;
                case Event.ClearErrorsStateIdle:
                    _mb.SetEvent(eventPat, testParameter);
                    break;
                case Event.ClearKeyPowerPressed:
                    // A power-key clear goes only to the charger board; the measurement board is
                    // not told about it.
                    _cu.Realizer.SetEvent(new ResetKeyEventContainer());
                    break;
                case Event.PowerDown:
                    // The measurement board gets empty parameters, and it is told before the
                    // charger board is sent its power-off container.
                    _mb.SetEvent(eventPat, new TestParameters());
                    _cu.Realizer.SetEvent(new PowerOffEventContainer());
                    break;
                case Event.StartPreMeasure:
                    // Pre-measurement starts are ignored for this device, so no board receives
                    // anything.
                    break;
                default:
                    _mb.SetEvent(eventPat, testParameter);
                    break;
            }
        }
    }
}
