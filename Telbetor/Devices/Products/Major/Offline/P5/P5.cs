/*
 * Declares P-5 with system id 73, a fixed non-localized name and no uncertainty support.
 */
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.Offline.P5
{
    [ComponentDataStoragePlace("P5")]
    public class P5 : Product<P5SerialController>
    {
        public override int DeviceSystemId => 73;

        public override string Name => "P-5";
    }
}
