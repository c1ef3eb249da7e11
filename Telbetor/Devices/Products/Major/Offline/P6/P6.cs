/*
 * Declares P-6 with system id 74, a fixed non-localized name and no uncertainty support.
 */
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.Offline.P6
{
    [ComponentDataStoragePlace("P6")]
    public class P6 : Product<P6SerialController>
    {
        public override int DeviceSystemId => 74;
        public override string Name => "P-6";
    }
}
