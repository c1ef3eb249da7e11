/*
 * Holds the serial controller shared by the PAT815-family models shown; the PAT810, PAT815, PAT820
 * and METROiPAT controllers all derive from it with empty bodies. Its constructor fills
 * DeviceParameterMemoryLocation with named addresses in the meter's memory. CalibrationTime turns
 * one of those names back into an address through GetMemoryLocation, reads six bytes there with
 * ReadByte and decodes them into a DateTime. Each device class returns that value from
 * GetNextCalibrationDateTime through its Realizer. The CalibrationTime entry therefore has to be
 * in the table before the property is read.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PAT.PAT815
{
    /// <summary>
    /// PAT815 szablon kontrolera portu krawego
    /// </summary>
    public abstract class PAT815PatternSerialController : PAT815SerialController<PAT815SerialPortCommunication<PAT815FrameBuilder>,
            PAT815FrameBuilder>
    {
        /// <summary>
        /// Every lookup by name, such as the one CalibrationTime makes, depends on an entry added
        /// here, and the key passed to GetMemoryLocation must match the spelling used here.
        /// </summary>
        public PAT815PatternSerialController()
        {
            // The settings of this controller are shown like any other's (they neither hide nor
            // stay above the others).
            ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;
            // Hardware entries take the low addresses: HW_Version at 0x0006, HW_Upgrade at 0x0010,
            // then the six-byte checking stamp from 0x0012 to 0x0017.
            DeviceParameterMemoryLocation.Add("HW_Version", 0x0006);
            DeviceParameterMemoryLocation.Add("HW_Upgrade", 0x0010);
            // Keyed with nameof, so this key and the one CalibrationTime looks up follow a rename
            // of the property together, which two string literals would not.
            DeviceParameterMemoryLocation.Add(nameof(CalibrationTime), 0x0012);
            // Entries come in _A/_B pairs, each 4 bytes past the previous one, so a pair spans 8
            // bytes: COEFF_U_L_N_A at 0x200, _B at 0x204, and the next pair starts at 0x208.
            DeviceParameterMemoryLocation.Add("COEFF_U_L_N_A", 0x200);
            DeviceParameterMemoryLocation.Add("COEFF_U_L_N_B", 0x204);
            DeviceParameterMemoryLocation.Add("COEFF_U_L_PE_A", 0x208);
            DeviceParameterMemoryLocation.Add("COEFF_U_L_PE_B", 0x20C);
            DeviceParameterMemoryLocation.Add("COEFF_U_N_PE_A", 0x210);
            DeviceParameterMemoryLocation.Add("COEFF_U_N_PE_B", 0x214);
            DeviceParameterMemoryLocation.Add("COEFF_U_GND_GND_A", 0x218);
            DeviceParameterMemoryLocation.Add("COEFF_U_GND_GND_B", 0x21C);
            DeviceParameterMemoryLocation.Add("COEFF_U_Lpig_Npig_A", 0x220);
            DeviceParameterMemoryLocation.Add("COEFF_U_Lpig_Npig_B", 0x224);
            DeviceParameterMemoryLocation.Add("COEFF_U_Lpig_PEpig_A", 0x228);
            DeviceParameterMemoryLocation.Add("COEFF_U_Lpig_PEpig_B", 0x22C);
            DeviceParameterMemoryLocation.Add("COEFF_U_Npig_PEpig_A", 0x230);
            DeviceParameterMemoryLocation.Add("COEFF_U_Npig_PEpig_B", 0x234);
            DeviceParameterMemoryLocation.Add("COEFF_U_G2U_G1U_A", 0x238);
            DeviceParameterMemoryLocation.Add("COEFF_U_G2U_G1U_B", 0x23C);
            DeviceParameterMemoryLocation.Add("COEFF_U_G2U_PEpig_A", 0x240);
            DeviceParameterMemoryLocation.Add("COEFF_U_G2U_PEpig_B", 0x244);
            DeviceParameterMemoryLocation.Add("COEFF_U_G2I_G1I_A", 0x248);
            DeviceParameterMemoryLocation.Add("COEFF_U_G2I_G1I_B", 0x24C);
            DeviceParameterMemoryLocation.Add("COEFF_U_UPEiec_PEpig_A", 0x250);
            DeviceParameterMemoryLocation.Add("COEFF_U_UPEiec_PEpig_B", 0x254);
            DeviceParameterMemoryLocation.Add("COEFF_U_Liec_Niec_A", 0x258);
            DeviceParameterMemoryLocation.Add("COEFF_U_Liec_Niec_B", 0x25C);
            DeviceParameterMemoryLocation.Add("COEFF_U_ISO_A", 0x260);
            DeviceParameterMemoryLocation.Add("COEFF_U_ISO_B", 0x264);
            // The block above ends with COEFF_U_ISO_B at 0x264, and this entry jumps to 0x2B0, so
            // 0x268 to 0x2AF has no name in this table.
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_U_PRI_A", 0x2B0);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_U_PRI_B", 0x2B4);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_U_HV_A", 0x2B8);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_U_HV_B", 0x2BC);
            DeviceParameterMemoryLocation.Add("COEFF_RCD_U_LPE_A", 0x2C0);
            DeviceParameterMemoryLocation.Add("COEFF_RCD_U_LPE_B", 0x2C4);
            DeviceParameterMemoryLocation.Add("COEFF_RCD_U_NPE_A", 0x2C8);
            DeviceParameterMemoryLocation.Add("COEFF_RCD_U_NPE_B", 0x2CC);
            DeviceParameterMemoryLocation.Add("COEFF_RCD_Re_5000_A", 0x2D0);
            DeviceParameterMemoryLocation.Add("COEFF_RCD_Re_5000_B", 0x2D4);
            DeviceParameterMemoryLocation.Add("COEFF_RCD_Re_3330_A", 0x2D8);
            DeviceParameterMemoryLocation.Add("COEFF_RCD_Re_3330_B", 0x2DC);
            DeviceParameterMemoryLocation.Add("COEFF_RCD_Re_1660_A", 0x2E0);
            DeviceParameterMemoryLocation.Add("COEFF_RCD_Re_1660_B", 0x2E4);
            DeviceParameterMemoryLocation.Add("COEFF_RCD_GEN_A", 0x2E8);
            DeviceParameterMemoryLocation.Add("COEFF_RCD_GEN_B", 0x2EC);
            DeviceParameterMemoryLocation.Add("COEFF_I_200mA_A", 0x2F0);
            DeviceParameterMemoryLocation.Add("COEFF_I_200mA_B", 0x2F4);
            // From here, groups start on 0x10 or 0x20 boundaries: COEFF_I_200mA_B at 0x2F4 is
            // followed by 0x300, and the range-indexed COEFF_I_PE_0 to _2 fill 0x340 to 0x354
            // before the DELTA group starts at 0x360.
            DeviceParameterMemoryLocation.Add("COEFF_I_25A_0_A", 0x300);
            DeviceParameterMemoryLocation.Add("COEFF_I_25A_0_B", 0x304);
            DeviceParameterMemoryLocation.Add("COEFF_I_25A_1_A", 0x308);
            DeviceParameterMemoryLocation.Add("COEFF_I_25A_1_B", 0x30C);
            DeviceParameterMemoryLocation.Add("COEFF_I_25A_2_A", 0x310);
            DeviceParameterMemoryLocation.Add("COEFF_I_25A_2_B", 0x314);
            DeviceParameterMemoryLocation.Add("COEFF_I_25A_3_A", 0x318);
            DeviceParameterMemoryLocation.Add("COEFF_I_25A_3_B", 0x31C);
            DeviceParameterMemoryLocation.Add("COEFF_I_ISO_0_A", 0x320);
            DeviceParameterMemoryLocation.Add("COEFF_I_ISO_0_B", 0x324);
            DeviceParameterMemoryLocation.Add("COEFF_I_ISO_1_A", 0x328);
            DeviceParameterMemoryLocation.Add("COEFF_I_ISO_1_B", 0x32C);
            DeviceParameterMemoryLocation.Add("COEFF_I_ISO_2_A", 0x330);
            DeviceParameterMemoryLocation.Add("COEFF_I_ISO_2_B", 0x334);
            DeviceParameterMemoryLocation.Add("COEFF_I_ISO_3_A", 0x338);
            DeviceParameterMemoryLocation.Add("COEFF_I_ISO_3_B", 0x33C);
            DeviceParameterMemoryLocation.Add("COEFF_I_PE_0_A", 0x340);
            DeviceParameterMemoryLocation.Add("COEFF_I_PE_0_B", 0x344);
            DeviceParameterMemoryLocation.Add("COEFF_I_PE_1_A", 0x348);
            DeviceParameterMemoryLocation.Add("COEFF_I_PE_1_B", 0x34C);
            DeviceParameterMemoryLocation.Add("COEFF_I_PE_2_A", 0x350);
            DeviceParameterMemoryLocation.Add("COEFF_I_PE_2_B", 0x354);
            DeviceParameterMemoryLocation.Add("COEFF_I_DELTA_0_A", 0x360);
            DeviceParameterMemoryLocation.Add("COEFF_I_DELTA_0_B", 0x364);
            DeviceParameterMemoryLocation.Add("COEFF_I_DELTA_1_A", 0x368);
            DeviceParameterMemoryLocation.Add("COEFF_I_DELTA_1_B", 0x36C);
            DeviceParameterMemoryLocation.Add("COEFF_I_DELTA_2_A", 0x370);
            DeviceParameterMemoryLocation.Add("COEFF_I_DELTA_2_B", 0x374);
            DeviceParameterMemoryLocation.Add("COEFF_I_SUB_0_A", 0x380);
            DeviceParameterMemoryLocation.Add("COEFF_I_SUB_0_B", 0x384);
            DeviceParameterMemoryLocation.Add("COEFF_I_SUB_1_A", 0x388);
            DeviceParameterMemoryLocation.Add("COEFF_I_SUB_1_B", 0x38C);
            DeviceParameterMemoryLocation.Add("COEFF_I_SUB_2_A", 0x390);
            DeviceParameterMemoryLocation.Add("COEFF_I_SUB_2_B", 0x394);
            DeviceParameterMemoryLocation.Add("COEFF_I_T_0_A", 0x3A0);
            DeviceParameterMemoryLocation.Add("COEFF_I_T_0_B", 0x3A4);
            DeviceParameterMemoryLocation.Add("COEFF_I_T_1_A", 0x3A8);
            DeviceParameterMemoryLocation.Add("COEFF_I_T_1_B", 0x3AC);
            DeviceParameterMemoryLocation.Add("COEFF_I_T_2_A", 0x3B0);
            DeviceParameterMemoryLocation.Add("COEFF_I_T_2_B", 0x3B4);
            DeviceParameterMemoryLocation.Add("COEFF_I_CLAMP_LO_0_A", 0x3C0);
            DeviceParameterMemoryLocation.Add("COEFF_I_CLAMP_LO_0_B", 0x3C4);
            DeviceParameterMemoryLocation.Add("COEFF_I_CLAMP_LO_1_A", 0x3C8);
            DeviceParameterMemoryLocation.Add("COEFF_I_CLAMP_LO_1_B", 0x3CC);
            DeviceParameterMemoryLocation.Add("COEFF_I_CLAMP_LO_2_A", 0x3D0);
            DeviceParameterMemoryLocation.Add("COEFF_I_CLAMP_LO_2_B", 0x3D4);
            DeviceParameterMemoryLocation.Add("COEFF_I_CLAMP_HI_0_A", 0x3E0);
            DeviceParameterMemoryLocation.Add("COEFF_I_CLAMP_HI_0_B", 0x3E4);
            DeviceParameterMemoryLocation.Add("COEFF_I_CLAMP_HI_1_A", 0x3E8);
            DeviceParameterMemoryLocation.Add("COEFF_I_CLAMP_HI_1_B", 0x3EC);
            DeviceParameterMemoryLocation.Add("COEFF_I_CLAMP_HI_2_A", 0x3F0);
            DeviceParameterMemoryLocation.Add("COEFF_I_CLAMP_HI_2_B", 0x3F4);
            // The FLASH a/b groups run Hi and then Lo, 8 bytes per pair, from 0x400 to 0x43C with
            // no gaps.
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_a12Hi_A", 0x400);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_a12Hi_B", 0x404);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_b12Hi_A", 0x408);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_b12Hi_B", 0x40C);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_a23Hi_A", 0x410);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_a23Hi_B", 0x414);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_b23Hi_A", 0x418);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_b23Hi_B", 0x41C);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_a12Lo_A", 0x420);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_a12Lo_B", 0x424);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_b12Lo_A", 0x428);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_b12Lo_B", 0x42C);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_a23Lo_A", 0x430);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_a23Lo_B", 0x434);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_b23Lo_A", 0x438);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_b23Lo_B", 0x43C);
            DeviceParameterMemoryLocation.Add("COEFF_a10A_A", 0x440);
            DeviceParameterMemoryLocation.Add("COEFF_a10A_B", 0x444);
            DeviceParameterMemoryLocation.Add("COEFF_b10A_A", 0x448);
            DeviceParameterMemoryLocation.Add("COEFF_b10A_B", 0x44C);
            DeviceParameterMemoryLocation.Add("COEFF_a25A_A", 0x450);
            DeviceParameterMemoryLocation.Add("COEFF_a25A_B", 0x454);
            DeviceParameterMemoryLocation.Add("COEFF_b25A_A", 0x458);
            DeviceParameterMemoryLocation.Add("COEFF_b25A_B", 0x45C);
            DeviceParameterMemoryLocation.Add("COEFF_R_10A_A", 0x460);
            DeviceParameterMemoryLocation.Add("COEFF_R_10A_B", 0x464);
            DeviceParameterMemoryLocation.Add("COEFF_R_IEC10A_A", 0x468);
            DeviceParameterMemoryLocation.Add("COEFF_R_IEC10A_B", 0x46C);
            // COEFF_RCD_LEAK_RESIST and COEFF_RCD_GEN_IMAX have no _A/_B partner but keep the
            // 4-byte spacing, at 0x470 and 0x474.
            DeviceParameterMemoryLocation.Add("COEFF_RCD_LEAK_RESIST", 0x470);
            DeviceParameterMemoryLocation.Add("COEFF_RCD_GEN_IMAX", 0x474);
            DeviceParameterMemoryLocation.Add("COEFF_RCD_TA_A", 0x478);
            DeviceParameterMemoryLocation.Add("COEFF_RCD_TA_B", 0x47C);
            DeviceParameterMemoryLocation.Add("COEFF_I_FLASH_A", 0x480);
            DeviceParameterMemoryLocation.Add("COEFF_I_FLASH_B", 0x484);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_przek_A", 0x488);
            DeviceParameterMemoryLocation.Add("COEFF_FLASH_przek_B", 0x48C);
            DeviceParameterMemoryLocation.Add("COEFF_RCDI_GEN_A", 0x490);
            DeviceParameterMemoryLocation.Add("COEFF_RCDI_GEN_B", 0x494);
            // The last two entries carry _R_S and _R_R suffixes rather than _A/_B, and 0x49C is
            // the highest address named in the table.
            DeviceParameterMemoryLocation.Add("COEFF_RCDI_LEAK_R_S", 0x498);
            DeviceParameterMemoryLocation.Add("COEFF_RCDI_LEAK_R_R", 0x49C);
        }

        /// <summary>
        /// The checking (CTL) time stamped in the meter's memory: six BCD bytes, year from 2000,
        /// month, day, hour, minute and second, as SetCheckingTime sends them.
        /// </summary>
        public System.DateTime CalibrationTime
        {
            get
            {
                // Uses the same nameof key the constructor registered, so the address here is
                // 0x0012 unless that entry changes.
                var address = GetMemoryLocation(nameof(CalibrationTime));
                var bcd = new int[6];
                // Each field takes one ReadByte call at consecutive addresses, and nothing is
                // cached, so every get of the property repeats all six reads.
                for (var i = 0; i < bcd.Length; i++)
                {
                    // The cast to ushort keeps the sum in 16 bits; starting from 0x0012, i runs
                    // from 0 to 5 and reads 0x0012 through 0x0017.
                    var value = ReadByte((ushort)(address + i));
                    // Decodes packed BCD, with the high nibble as tens and the low nibble as
                    // units: byte 0x12 gives 1*10+2 = 12 and 0x09 gives 9. A nibble above 9 is not
                    // rejected, so 0x1A gives 20.
                    bcd[i] = (value >> 4) * 10 + (value & 0x0F);
                }

                // The fields go to DateTime in stored order. A month of 0 or above 12, a day past
                // the month's end, or an hour, minute or second out of range makes the constructor
                // throw ArgumentOutOfRangeException instead of returning a date.
                return new System.DateTime(2000 + bcd[0], bcd[1], bcd[2], bcd[3], bcd[4], bcd[5]);
            }
        }
    }
}
