/*
 * Defines the PAT80 device on the shared PAT86 pattern, tied to PAT80SerialController through the
 * generic argument; it reports system id 78 and takes its display name from resources.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.PAT.PAT86.PAT80
{
    [ComponentDataStoragePlace("PAT80")]
    public class PAT80 : PAT86Pattern<PAT80SerialController>
    {
        public override int DeviceSystemId
        {
            get { return 78; }
        }
        
        public override string Name
        {
            get { return Properties.Resources.PAT80; }
        }
    }
}
