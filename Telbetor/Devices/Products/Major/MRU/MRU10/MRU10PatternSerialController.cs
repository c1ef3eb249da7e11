/*
 * Builds the name-to-offset map shared by every MRU10-family controller, and derived controllers
 * add their own entries after this constructor. Entries come in A/B pairs four bytes apart. For
 * example, COEFF_U_SE_2_A sits at 2 * 8 = 16 and its B partner at 20.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU10;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MRU.MRU10
{
    public abstract class MRU10PatternSerialController : MRU10SerialController<MRU10SerialPortCommunication<MRU10FrameBuilder>, MRU10FrameBuilder>
    {
        public MRU10PatternSerialController()
            : base()
        {
            DeviceParameterMemoryLocation.Add("COEFF_U_SE_0_A", 0);
            DeviceParameterMemoryLocation.Add("COEFF_U_SE_0_B", 4);
            DeviceParameterMemoryLocation.Add("COEFF_U_SE_1_A", 8);
            DeviceParameterMemoryLocation.Add("COEFF_U_SE_1_B", 12);
            DeviceParameterMemoryLocation.Add("COEFF_U_SE_2_A", 16);
            DeviceParameterMemoryLocation.Add("COEFF_U_SE_2_B", 20);
            DeviceParameterMemoryLocation.Add("COEFF_U_SE_3_A", 24);
            DeviceParameterMemoryLocation.Add("COEFF_U_SE_3_B", 28);
            DeviceParameterMemoryLocation.Add("COEFF_U_SE_4_A", 32);
            DeviceParameterMemoryLocation.Add("COEFF_U_SE_4_B", 36);

            // This constructor leaves offsets 40 to 76 unused, and MRU11SerialController and
            // MRU12SerialController fill them with COEFF_U_SES pairs. A new shared entry placed
            // there would clash with theirs.
            DeviceParameterMemoryLocation.Add("COEFF_I_RE_0_A", 80);
            DeviceParameterMemoryLocation.Add("COEFF_I_RE_0_B", 84);
            DeviceParameterMemoryLocation.Add("COEFF_I_RE_1_A", 88);
            DeviceParameterMemoryLocation.Add("COEFF_I_RE_1_B", 92);
            DeviceParameterMemoryLocation.Add("COEFF_U_SE_RMS_5_A", 96);
            DeviceParameterMemoryLocation.Add("COEFF_U_SE_RMS_5_B", 100);
            DeviceParameterMemoryLocation.Add("COEFF_U_HE_RMS_5_A", 104);
            DeviceParameterMemoryLocation.Add("COEFF_U_HE_RMS_5_B", 108);
            DeviceParameterMemoryLocation.Add("COEFF_U_BATTERY_A", 112);
            DeviceParameterMemoryLocation.Add("COEFF_U_BATTERY_B", 116);
            // The three AutoZero entries are single values rather than A/B pairs, but they keep
            // the four-byte spacing.
            DeviceParameterMemoryLocation.Add("COEFF_AutoZero_2P", 120);
            DeviceParameterMemoryLocation.Add("COEFF_AutoZero_3P", 124);
            DeviceParameterMemoryLocation.Add("COEFF_AutoZero_4P", 128);
        }
    }
}
