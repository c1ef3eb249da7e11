/*
 * Defines the iPAT2 device on the shared PAT86 pattern, tied to IPAT2SerialController through the
 * generic argument; it reports system id 85 and takes its display name from resources.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.PAT.PAT86.IPAT2
{
    [ComponentDataStoragePlace("iPAT2")]
    public class IPAT2 : PAT86Pattern<IPAT2SerialController>
    {
        public override int DeviceSystemId
        {
            get { return 85; }
        }
        
        public override string Name
        {
            get { return Properties.Resources.iPAT2; }
        }
    }
}
