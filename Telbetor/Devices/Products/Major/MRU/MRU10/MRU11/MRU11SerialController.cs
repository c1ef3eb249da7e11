/*
 * Extends the shared MRU10 parameter map with five COEFF_U_SES A/B pairs, for 33 named offsets in
 * all.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU10;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MRU.MRU10.MRU11
{
    [ComponentDataStoragePlace(nameof(MRU11SerialController))]
    [ComponentDescription("CID_" + nameof(MRU11SerialController))]
    [DeviceControllerOpenAccessTime(Telbetor.SF.DeviceControllerOpenAccessTime.Delayed)]
    public class MRU11SerialController : MRU10PatternSerialController
    {
        /// <summary>
        /// The base constructor runs first, so these ten entries are added after the 23 shared
        /// ones. They fill the 40 to 76 gap, with pair n at 40 + 8n and 44 + 8n. For example, pair
        /// 3 sits at 64 and 68.
        /// </summary>
        public MRU11SerialController()
            : base()
        {
            DeviceParameterMemoryLocation.Add("COEFF_U_SES_0_A", 40);
            DeviceParameterMemoryLocation.Add("COEFF_U_SES_0_B", 44);
            DeviceParameterMemoryLocation.Add("COEFF_U_SES_1_A", 48);
            DeviceParameterMemoryLocation.Add("COEFF_U_SES_1_B", 52);
            DeviceParameterMemoryLocation.Add("COEFF_U_SES_2_A", 56);
            DeviceParameterMemoryLocation.Add("COEFF_U_SES_2_B", 60);
            DeviceParameterMemoryLocation.Add("COEFF_U_SES_3_A", 64);
            DeviceParameterMemoryLocation.Add("COEFF_U_SES_3_B", 68);
            DeviceParameterMemoryLocation.Add("COEFF_U_SES_4_A", 72);
            DeviceParameterMemoryLocation.Add("COEFF_U_SES_4_B", 76);
        }
    }
}
