using System.Collections.ObjectModel;
using Telbetor.Devices;

namespace Telbetor.SF.Specialized
{
    /// <summary>
    /// What a step-process session records: the info of each described step and the devices used.
    /// </summary>
    public class StepProcessSessionInfo
    {
        public StepProcessSessionInfo()
        {
            StepsInfo = new Collection<SessionStepInfo>();
            UsedDevices = new Collection<DeviceDiscoveryResult>();
        }

        public Collection<SessionStepInfo> StepsInfo { get; private set; }

        public Collection<DeviceDiscoveryResult> UsedDevices { get; private set; }
    }
}
