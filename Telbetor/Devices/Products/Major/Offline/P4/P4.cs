/*
 * Declares P-4 with system id 75, a fixed non-localized name and no uncertainty support.
 */
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.Offline.P4
{
    [ComponentDataStoragePlace("P4")]
    public class P4 : Product<P4SerialController>
    {
        public override int DeviceSystemId => 75;
        public override string Name => "P-4";
    }
}
