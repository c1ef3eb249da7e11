using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.MIC2ObvoLix.MICRS
{
    /// <summary>
    /// Inherits id, controller and uncertainty from MIC2ObvoLix.
    /// </summary>
    [ComponentDataStoragePlace("MICRS")]
    public class MICRS : MIC2ObvoLix
    {
        public override string Name => Resources.MICRS;
    }
}
