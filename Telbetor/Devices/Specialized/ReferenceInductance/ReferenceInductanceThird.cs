/*
 * Third reference-inductance variant; only its storage place differs, and a name is required.
 */
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.ReferenceInductance
{
    [ComponentDataStoragePlace("ReferenceInductanceThird")]
    public class ReferenceInductanceThird : ReferenceInductance
    {
        public ReferenceInductanceThird(string deviceName) : base(deviceName)
        {

        }
    }
}
