using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.PAT.PAT9XR.PAT95R.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.PAT.PAT9XR.PAT95R.MeasBoard;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT95R.IStatus
{
    /// <summary>
    /// Return status for pat 95r
    /// </summary>
    public class PAT95RGetStatus
    {
        /// <summary>
        /// field for mb address
        /// </summary>
        private readonly PAT95RMeasBoard _mb;
        private readonly PAT95RChargerUsbBoard _cu;

        /// <param name="mb">mb address</param>
        public PAT95RGetStatus(PAT95RMeasBoard mb, PAT95RChargerUsbBoard cu)
        {
            _mb = mb;
            _cu = cu;
        }

        /// <summary>
        /// Get status from pat 95r
        /// </summary>
        /// <param name="testParameterMeasureActuall">return actual measure type</param>
        /// <returns>Status container</returns>
        public Status GetPatStatus(ref TestParameters testParameterMeasureActuall)
        {
            // The measurement board supplies the base status, and the charger readings then
            // overwrite its power-key and charging fields.
            Status status = _mb.GetStatusInfo();
            CuHelper.ModifyStatus(_cu.GetMeasurments(), status);
            // The flags of the last started measurement are copied in; the caller must pass a
            // non-null instance.
            status.Measure.FlagsType = testParameterMeasureActuall.FlagsType;
            return status;
        }

        /// <summary>
        /// Error counter for detecting failure status
        /// </summary>
        private int _wrongStatusCounter;
    }
}
