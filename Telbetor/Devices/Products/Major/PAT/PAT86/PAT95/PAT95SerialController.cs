/*
 * Declares the PAT95 serial controller, which inherits the PAT86 pattern controller and, when
 * constructed, extends the inherited DeviceParameterMemoryLocation table with four more named
 * parameter addresses.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.ComponentModel;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PAT.PAT86.PAT95
{
    [ComponentDataStoragePlace("PAT95SerialController")]
    [ComponentDescription("CID_PAT95SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Permanently)]
    public class PAT95SerialController : PAT86PatternSerialController
    {
        /// <summary>
        /// The base constructor has run before this body, so these entries join the inherited
        /// table.
        /// </summary>
        public PAT95SerialController()
        {
            // The addresses step by 4: 0x01FE (510), 0x0202 (514), 0x0206 (518), 0x020A (522).
            DeviceParameterMemoryLocation.Add("U_HV_0_I_SUB_A", 0x01FE);
            DeviceParameterMemoryLocation.Add("U_HV_0_I_SUB_B", 0x0202);
            DeviceParameterMemoryLocation.Add("U_HV_1_I_SUB_A", 0x0206);
            DeviceParameterMemoryLocation.Add("U_HV_1_I_SUB_B", 0x020A);
        }
    }
}
