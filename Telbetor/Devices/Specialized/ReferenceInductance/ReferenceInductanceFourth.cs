/*
 * Reference-inductance variant that differs from its base only by its storage place and must be
 * given a name.
 */
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.ReferenceInductance
{
    [ComponentDataStoragePlace("ReferenceInductanceFourth")]
    public class ReferenceInductanceFourth : ReferenceInductance
    {
        public ReferenceInductanceFourth(string deviceName) : base(deviceName)
        {

        }
    }
}
