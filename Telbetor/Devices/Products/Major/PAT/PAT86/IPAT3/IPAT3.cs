/*
 * Defines the iPAT3 device on the shared PAT86 pattern, tied to IPAT3SerialController through the
 * generic argument; it reports system id 86 and takes its display name from resources.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.PAT.PAT86.IPAT3
{
    [ComponentDataStoragePlace("iPAT3")]
    public class IPAT3 : PAT86Pattern<IPAT3SerialController>
    {
        public override int DeviceSystemId
        {
            get { return 86; }
        }
        
        public override string Name
        {
            get { return Properties.Resources.iPAT3; }
        }
    }
}
