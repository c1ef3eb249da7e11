/*
 * Fills a name-to-offset table for the device's calibration memory and creates the EMC command
 * handler once per controller. Everything happens in the constructor, so a controller is fully set
 * up before any caller can use it. The table holds 120 contiguous four-byte slots covering 480
 * bytes. The EMC handler receives this controller while the constructor is still running and is
 * then exposed unchanged through a read-only property.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Emc;

namespace Telbetor.Devices.Products.Major.PAT.PAT86
{
    /// <summary>
    /// Shared base for every model controller in this family; each model's serial controller
    /// derives from it and gets the common calibration map and EMC handler built here.
    /// </summary>
    public abstract class PAT86PatternSerialController : PAT86SerialController<PAT86SerialPortCommunication<PAT86FrameBuilder>, PAT86FrameBuilder>
    {
        /// <summary>
        /// Assigned only in the constructor and marked readonly, so the reference cannot change for
        /// the life of the controller.
        /// </summary>
        private readonly IEmcOrders _EmcController;

        /// <summary>
        /// The base constructor runs before this body, and derived constructors run after it. The
        /// EMC handler is created before the table entries are added, so at the moment it receives
        /// this controller the table is still empty of these entries and the settings type is not
        /// yet set.
        /// </summary>
        public PAT86PatternSerialController()
        {
            // The EMC handler is given this controller, so it is created once per controller
            // instance and lives as long as it does.
            _EmcController = new Pat86EmcController(this);
            // Derived controller constructors run after this line, so a model can replace
            // NotDefined with its own settings type.
            ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;
            #region < Инициализация структуры памяти прибора PARAMETRS > (локальная)
            // Each calibration value occupies four bytes, so consecutive entries step by 4, e.g.
            // U_MAINS_LN_A at 0x0000 and U_MAINS_LN_B at 0x0004. A new entry after INAux_B would
            // start at 0x01E0.
            DeviceParameterMemoryLocation.Add("U_MAINS_LN_A", 0x0000);
            // The six mains-voltage slots fill 0x0000 through 0x0017 (6 × 4 = 24 bytes), so the
            // next group starts at 0x0018.
            DeviceParameterMemoryLocation.Add("U_MAINS_LN_B", 0x0004);
            DeviceParameterMemoryLocation.Add("U_MAINS_LPE_A", 0x0008);
            DeviceParameterMemoryLocation.Add("U_MAINS_LPE_B", 0x000C);
            DeviceParameterMemoryLocation.Add("U_MAINS_NPE_A", 0x0010);
            DeviceParameterMemoryLocation.Add("U_MAINS_NPE_B", 0x0014);
            // Measurement channels come in A/B pairs that always sit next to each other, A first
            // and B four bytes later.
            DeviceParameterMemoryLocation.Add("U_HV_LN_0_PREVOLTAGE_A", 0x0018);
            // Every A entry in the table sits on a multiple of 8 and its B partner on A + 4. For
            // example, U_HV_LN_0_PREVOLTAGE_A at 0x0018 (24) pairs with B at 0x001C (28).
            DeviceParameterMemoryLocation.Add("U_HV_LN_0_PREVOLTAGE_B", 0x001C);
            DeviceParameterMemoryLocation.Add("U_HV_LN_1_PREVOLTAGE_A", 0x0020);
            DeviceParameterMemoryLocation.Add("U_HV_LN_1_PREVOLTAGE_B", 0x0024);
            DeviceParameterMemoryLocation.Add("U_HV_LN_2_PREVOLTAGE_A", 0x0028);
            DeviceParameterMemoryLocation.Add("U_HV_LN_2_PREVOLTAGE_B", 0x002C);
            DeviceParameterMemoryLocation.Add("U_HV_LPE_2_PREVOLTAGE_A", 0x0030);
            DeviceParameterMemoryLocation.Add("U_HV_LPE_2_PREVOLTAGE_B", 0x0034);
            DeviceParameterMemoryLocation.Add("U_HV_NPE_2_PREVOLTAGE_A", 0x0038);
            DeviceParameterMemoryLocation.Add("U_HV_NPE_2_PREVOLTAGE_B", 0x003C);
            // The prevoltage group ends with NPE_2 B at 0x003C, so RISO takes the next eight
            // bytes, 0x0040 to 0x0047.
            DeviceParameterMemoryLocation.Add("U_HV_3_RISO_A", 0x0040);
            DeviceParameterMemoryLocation.Add("U_HV_3_RISO_B", 0x0044);
            // The low-voltage group runs from 0x0048 to 0x007F as eight A/B pairs (64 bytes).
            DeviceParameterMemoryLocation.Add("U_LV_T2I_CONPE_2_MAINS_A", 0x0048);
            DeviceParameterMemoryLocation.Add("U_LV_T2I_CONPE_2_MAINS_B", 0x004C);
            DeviceParameterMemoryLocation.Add("U_LV_T2U_PIGPE_0_RPE_A", 0x0050);
            DeviceParameterMemoryLocation.Add("U_LV_T2U_PIGPE_0_RPE_B", 0x0054);
            DeviceParameterMemoryLocation.Add("U_LV_T2U_PIGPE_1_RPE_A", 0x0058);
            DeviceParameterMemoryLocation.Add("U_LV_T2U_PIGPE_1_RPE_B", 0x005C);
            DeviceParameterMemoryLocation.Add("U_LV_IEC_PE_PIGPE_0_RPE_A", 0x0060);
            DeviceParameterMemoryLocation.Add("U_LV_IEC_PE_PIGPE_0_RPE_B", 0x0064);
            DeviceParameterMemoryLocation.Add("U_LV_IEC_PE_PIGPE_1_RPE_A", 0x0068);
            DeviceParameterMemoryLocation.Add("U_LV_IEC_PE_PIGPE_1_RPE_B", 0x006C);
            DeviceParameterMemoryLocation.Add("U_LV_T1U_T2U_0_RPE_A", 0x0070);
            DeviceParameterMemoryLocation.Add("U_LV_T1U_T2U_0_RPE_B", 0x0074);
            DeviceParameterMemoryLocation.Add("U_LV_T1U_T2U_1_RPE_A", 0x0078);
            DeviceParameterMemoryLocation.Add("U_LV_T1U_T2U_1_RPE_B", 0x007C);
            // The five welding-voltage pairs take 40 bytes: 0x0080 + 0x28 = 0x00A8, which is where
            // the next entry begins.
            DeviceParameterMemoryLocation.Add("U_UWELD_PEAK_FAST_PLUS_A", 0x0080);
            DeviceParameterMemoryLocation.Add("U_UWELD_PEAK_FAST_PLUS_B", 0x0084);
            DeviceParameterMemoryLocation.Add("U_UWELD_PEAK_FAST_MINUS_A", 0x0088);
            DeviceParameterMemoryLocation.Add("U_UWELD_PEAK_FAST_MINUS_B", 0x008C);
            DeviceParameterMemoryLocation.Add("U_UWELD_PEAK_NORM_PLUS_A", 0x0090);
            DeviceParameterMemoryLocation.Add("U_UWELD_PEAK_NORM_PLUS_B", 0x0094);
            DeviceParameterMemoryLocation.Add("U_UWELD_PEAK_NORM_MINUS_A", 0x0098);
            DeviceParameterMemoryLocation.Add("U_UWELD_PEAK_NORM_MINUS_B", 0x009C);
            DeviceParameterMemoryLocation.Add("U_UWELD_RMS_A", 0x00A0);
            DeviceParameterMemoryLocation.Add("U_UWELD_RMS_B", 0x00A4);
            DeviceParameterMemoryLocation.Add("U_LV_T1U_T1I_2_MAINS_A", 0x00A8);
            DeviceParameterMemoryLocation.Add("U_LV_T1U_T1I_2_MAINS_B", 0x00AC);
            // Four IT pairs fill 32 bytes from 0x00B0, ending just before RPE_I_0_A at 0x00D0.
            DeviceParameterMemoryLocation.Add("IT_0_A", 0x00B0);
            DeviceParameterMemoryLocation.Add("IT_0_B", 0x00B4);
            DeviceParameterMemoryLocation.Add("IT_1_A", 0x00B8);
            DeviceParameterMemoryLocation.Add("IT_1_B", 0x00BC);
            DeviceParameterMemoryLocation.Add("IT_2_A", 0x00C0);
            DeviceParameterMemoryLocation.Add("IT_2_B", 0x00C4);
            DeviceParameterMemoryLocation.Add("IT_3_A", 0x00C8);
            DeviceParameterMemoryLocation.Add("IT_3_B", 0x00CC);
            DeviceParameterMemoryLocation.Add("RPE_I_0_A", 0x00D0);
            DeviceParameterMemoryLocation.Add("RPE_I_0_B", 0x00D4);
            DeviceParameterMemoryLocation.Add("RPE_I_1_A", 0x00D8);
            DeviceParameterMemoryLocation.Add("RPE_I_1_B", 0x00DC);
            // Riso_I_3_B at 0x00FC is the last slot whose offset fits in one byte. From IDelta_0_A
            // at 0x0100 onward, offsets need at least nine bits.
            DeviceParameterMemoryLocation.Add("Riso_I_0_A", 0x00E0);
            DeviceParameterMemoryLocation.Add("Riso_I_0_B", 0x00E4);
            DeviceParameterMemoryLocation.Add("Riso_I_1_A", 0x00E8);
            DeviceParameterMemoryLocation.Add("Riso_I_1_B", 0x00EC);
            DeviceParameterMemoryLocation.Add("Riso_I_2_A", 0x00F0);
            DeviceParameterMemoryLocation.Add("Riso_I_2_B", 0x00F4);
            DeviceParameterMemoryLocation.Add("Riso_I_3_A", 0x00F8);
            DeviceParameterMemoryLocation.Add("Riso_I_3_B", 0x00FC);
            // IDelta_0_A is slot number 64 counted from zero, since 0x0100 / 4 = 64.
            DeviceParameterMemoryLocation.Add("IDelta_0_A", 0x0100);
            DeviceParameterMemoryLocation.Add("IDelta_0_B", 0x0104);
            DeviceParameterMemoryLocation.Add("IDelta_1_A", 0x0108);
            DeviceParameterMemoryLocation.Add("IDelta_1_B", 0x010C);
            DeviceParameterMemoryLocation.Add("IPe_0_A", 0x0110);
            DeviceParameterMemoryLocation.Add("IPe_0_B", 0x0114);
            DeviceParameterMemoryLocation.Add("IPe_1_A", 0x0118);
            DeviceParameterMemoryLocation.Add("IPe_1_B", 0x011C);
            // IN, then ISUB, then IClamps follow without gaps. IClamps has six pairs (48 bytes)
            // from 0x0150 to 0x017F.
            DeviceParameterMemoryLocation.Add("IN_0_A", 0x0120);
            DeviceParameterMemoryLocation.Add("IN_0_B", 0x0124);
            DeviceParameterMemoryLocation.Add("IN_1_A", 0x0128);
            DeviceParameterMemoryLocation.Add("IN_1_B", 0x012C);
            DeviceParameterMemoryLocation.Add("ISUB_0_A", 0x0130);
            DeviceParameterMemoryLocation.Add("ISUB_0_B", 0x0134);
            DeviceParameterMemoryLocation.Add("ISUB_1_A", 0x0138);
            DeviceParameterMemoryLocation.Add("ISUB_1_B", 0x013C);
            DeviceParameterMemoryLocation.Add("ISUB_2_A", 0x0140);
            DeviceParameterMemoryLocation.Add("ISUB_2_B", 0x0144);
            DeviceParameterMemoryLocation.Add("ISUB_3_A", 0x0148);
            DeviceParameterMemoryLocation.Add("ISUB_3_B", 0x014C);
            DeviceParameterMemoryLocation.Add("IClamps_0_A", 0x0150);
            DeviceParameterMemoryLocation.Add("IClamps_0_B", 0x0154);
            DeviceParameterMemoryLocation.Add("IClamps_1_A", 0x0158);
            DeviceParameterMemoryLocation.Add("IClamps_1_B", 0x015C);
            DeviceParameterMemoryLocation.Add("IClamps_2_A", 0x0160);
            DeviceParameterMemoryLocation.Add("IClamps_2_B", 0x0164);
            DeviceParameterMemoryLocation.Add("IClamps_3_A", 0x0168);
            DeviceParameterMemoryLocation.Add("IClamps_3_B", 0x016C);
            DeviceParameterMemoryLocation.Add("IClamps_4_A", 0x0170);
            DeviceParameterMemoryLocation.Add("IClamps_4_B", 0x0174);
            DeviceParameterMemoryLocation.Add("IClamps_5_A", 0x0178);
            DeviceParameterMemoryLocation.Add("IClamps_5_B", 0x017C);
            // Three IL pairs run from 0x0180 to 0x0197, with Battery following directly at 0x0198.
            DeviceParameterMemoryLocation.Add("IL_0_A", 0x0180);
            DeviceParameterMemoryLocation.Add("IL_0_B", 0x0184);
            DeviceParameterMemoryLocation.Add("IL_1_A", 0x0188);
            DeviceParameterMemoryLocation.Add("IL_1_B", 0x018C);
            DeviceParameterMemoryLocation.Add("IL_2_A", 0x0190);
            DeviceParameterMemoryLocation.Add("IL_2_B", 0x0194);
            // Battery and Supply are ordinary A/B pairs that share the same eight-byte spacing as
            // the measurement channels.
            DeviceParameterMemoryLocation.Add("Battery_A", 0x0198);
            DeviceParameterMemoryLocation.Add("Battery_B", 0x019C);
            DeviceParameterMemoryLocation.Add("Supply_A", 0x01A0);
            DeviceParameterMemoryLocation.Add("Supply_B", 0x01A4);
            // RLN_CORR_B at 0x01AC closes the paired run that precedes the six single offsets.
            DeviceParameterMemoryLocation.Add("RLN_CORR_A", 0x01A8);
            DeviceParameterMemoryLocation.Add("RLN_CORR_B", 0x01AC);
            // These six offsets are single values with no A/B pair, yet they still take four bytes
            // each, running from 0x01B0 to 0x01C4.
            DeviceParameterMemoryLocation.Add("RPE200MA_PROBE_OFFSET", 0x01B0);
            // A slot's zero-based index is its offset divided by four. For example,
            // RPE200MA_IEC_OFFSET at 0x01B4 (436) is slot 109.
            DeviceParameterMemoryLocation.Add("RPE200MA_IEC_OFFSET", 0x01B4);
            DeviceParameterMemoryLocation.Add("RPE200MA_PROBE_PROBE_OFFSET", 0x01B8);
            DeviceParameterMemoryLocation.Add("RPE25A_PROBE_OFFSET", 0x01BC);
            DeviceParameterMemoryLocation.Add("RPE25A_IEC_OFFSET", 0x01C0);
            DeviceParameterMemoryLocation.Add("RPE25A_PROBE_PROBE_OFFSET", 0x01C4);
            // The six single offsets take exactly 24 bytes (0x01B0 + 0x18 = 0x01C8), so the pairs
            // that follow again begin on a multiple of 8.
            DeviceParameterMemoryLocation.Add("GeneratorRcd_A", 0x01C8);
            DeviceParameterMemoryLocation.Add("GeneratorRcd_B", 0x01CC);
            DeviceParameterMemoryLocation.Add("GeneratorPrcd_A", 0x01D0);
            DeviceParameterMemoryLocation.Add("GeneratorPrcd_B", 0x01D4);
            // INAux_A at 0x01D8 is slot 118 and its B partner is slot 119, giving 120 slots in
            // total.
            DeviceParameterMemoryLocation.Add("INAux_A", 0x01D8);
            // INAux_B at 0x01DC is the last shared entry, so the common block ends at 0x01E0.
            // Models that add entries place them above that.
            DeviceParameterMemoryLocation.Add("INAux_B", 0x01DC);
            #endregion
        }
        /// <summary>
        /// Exposes the handler created in the constructor; it is never reassigned, so callers
        /// always get the same instance.
        /// </summary>
        public IEmcOrders EmcController
        {
            // Returns the stored field without creating anything, so repeated reads cost nothing
            // and always give back the handler that was built with this controller.
            get { return _EmcController; }
        }
    }
}
