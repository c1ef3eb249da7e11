/*
 * Extends the shared MRU10 parameter map with the same five COEFF_U_SES pairs as
 * MRU11SerialController plus a CoeffVersion entry, for 34 named offsets in all.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU10;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MRU.MRU10.MRU12
{
    [ComponentDataStoragePlace(nameof(MRU12SerialController))]
    [ComponentDescription("CID_" + nameof(MRU12SerialController))]
    [DeviceControllerOpenAccessTime(Telbetor.SF.DeviceControllerOpenAccessTime.Delayed)]
    public class MRU12SerialController : MRU10PatternSerialController
    {
        public MRU12SerialController()
            : base()
        {
            // Pair n sits at 40 + 8n (A) and 44 + 8n (B), filling the gap the base leaves between
            // its COEFF_U_SE and COEFF_I_RE blocks.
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

            // At 158, this entry lies beyond both the highest shared coefficient offset (128) and
            // the calibration time start address (138) returned by MRU10Pattern.
            DeviceParameterMemoryLocation.Add("CoeffVersion", 158);
        }
    }
}
