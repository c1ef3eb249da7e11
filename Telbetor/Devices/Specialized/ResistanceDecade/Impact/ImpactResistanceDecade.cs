/*
 * Device wrapper for an impact resistance decade that exposes its controller as the impact
 * functionality and reports its device type.
 */
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.ResistanceDecade.Impact
{
    [ComponentDataStoragePlace("ResistanceDecade\\Impact")]
    public class ImpactResistanceDecade : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, IImpactResistanceDecadeFunctionality>, IDeviceTypeIdentification
    {
        /// <summary>
        /// The as cast yields null when the controller lacks that functionality.
        /// </summary>
        public override IImpactResistanceDecadeFunctionality Realizer => Controller as IImpactResistanceDecadeFunctionality;

        public override string Name => Properties.Resources.C_ImpactResistanceDecade;

        public DeviceTypes DeviceTypeId()
        {
            return DeviceTypes.ImpactResistanceDecade;
        }
    }
}
