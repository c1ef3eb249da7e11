/*
 * Second reference-inductance variant; only its storage place differs, and it has no constructor
 * without a name.
 */
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.ReferenceInductance
{
    [ComponentDataStoragePlace("ReferenceInductanceSecond")]
    public class ReferenceInductanceSecond : ReferenceInductance
    {
        public ReferenceInductanceSecond(string deviceName) : base(deviceName)
        {

        }
    }
}
