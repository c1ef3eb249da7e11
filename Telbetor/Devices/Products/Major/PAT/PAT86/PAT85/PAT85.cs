/*
 * Defines the PAT85 device on the shared PAT86 pattern, tied to PAT85SerialController through the
 * generic argument; it reports system id 79 and takes its display name from resources.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.PAT.PAT86.PAT85
{
    [ComponentDataStoragePlace("PAT85")]
    public class PAT85 : PAT86Pattern<PAT85SerialController>
    {
        public override int DeviceSystemId
        {
            get { return 79; }
        }

        public override string Name
        {
            get { return Properties.Resources.PAT85; }
        }
    }
}
