/*
 * Defines the PAT95 device on the shared PAT86 pattern, tied to PAT95SerialController through the
 * generic argument; it reports system id 101 and takes its display name from resources.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.PAT.PAT86.PAT95
{
    [ComponentDataStoragePlace("PAT95")]
    public class PAT95 : PAT86Pattern<PAT95SerialController>
    {
        public override int DeviceSystemId
        {
            get { return 101; }
        }

        public override string Name
        {
            get { return Properties.Resources.PAT95; }
        }
    }
}
