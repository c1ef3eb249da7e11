/*
 * Defines the PAT90 device on the shared PAT86 pattern, tied to PAT90SerialController through the
 * generic argument; it reports system id 100 and takes its display name from resources.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.PAT.PAT86.PAT90
{
    [ComponentDataStoragePlace("PAT90")]
    public class PAT90 : PAT86Pattern<PAT90SerialController>
    {
        public override int DeviceSystemId
        {
            get { return 100; }
        }
        
        public override string Name
        {
            get { return Properties.Resources.PAT90; }
        }
    }
}
