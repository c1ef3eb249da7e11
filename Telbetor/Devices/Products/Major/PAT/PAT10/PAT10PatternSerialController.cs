/*
 * Holds the constructor setup shared by all six concrete controllers in the PAT10 folders (PAT1,
 * PAT2, PAT2E, PAT10 and the two METRO EasiPAT ones). Each of them derives from this abstract
 * class and differs only in the communication type it passes in. The type argument must be a
 * PAT10SerialPortCommunication over PAT10FrameBuilder and, as the new() constraint demands, have a
 * parameterless constructor; the METRO controllers pass MetroIPAT10SerialPortCommunication, the
 * others the plain type. The constructor sets the visibility type and fills
 * DeviceParameterMemoryLocation, a table from parameter name to ushort address.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;

namespace Telbetor.Devices.Products.Major.PAT.PAT10
{
    /// <summary>
    /// Базовый контроллер последовательного порта устройств семейства PAT10.
    /// </summary>
    [SuppressMessage("ReSharper", "StringLiteralTypo")]
    [SuppressMessage("ReSharper", "IdentifierTypo")]
    [SuppressMessage("ReSharper", "CommentTypo")]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [SuppressMessage("ReSharper", "UseObjectOrCollectionInitializer")]
    [SuppressMessage("ReSharper", "UseObjectOrCollectionInitializer")]
    [SuppressMessage("ReSharper", "IdentifierTypo")]
    [Serializable]
    public abstract class PAT10PatternSerialController<TPAT10SerialPortCommunication> : PAT10SerialController<TPAT10SerialPortCommunication, PAT10FrameBuilder>
        where TPAT10SerialPortCommunication : PAT10SerialPortCommunication<PAT10FrameBuilder>, new()
    {
        /// <summary>
        /// Инициализация нового экземпляра класса <see cref="PAT10PatternSerialController{TPAT10SerialPortCommunication}"/>.
        /// </summary>
        public PAT10PatternSerialController()
        {
            // Every PAT10-family controller built on this pattern shares one visibility setting
            // and one EEPROM address table.
            this.ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;
            // Addresses start at 0 and rise by 4 with each entry in the order added, so an entry's
            // address is its position times 4. For example, I_RISO_2_A is at index 16, giving 16 ×
            // 4 = 64. Inserting an entry in the middle means shifting every later address by 4 to
            // keep this rule. The literals are cast to ushort to match the address type the table
            // holds.
            this.DeviceParameterMemoryLocation.Add("I_IT_0_A", (ushort)0);
            this.DeviceParameterMemoryLocation.Add("I_IT_0_B", (ushort)4);
            this.DeviceParameterMemoryLocation.Add("I_IT_1_A", (ushort)8);
            this.DeviceParameterMemoryLocation.Add("I_IT_1_B", (ushort)12);
            this.DeviceParameterMemoryLocation.Add("I_IT_2_A", (ushort)16);
            this.DeviceParameterMemoryLocation.Add("I_IT_2_B", (ushort)20);
            this.DeviceParameterMemoryLocation.Add("I_IT_3_A", (ushort)24);
            this.DeviceParameterMemoryLocation.Add("I_IT_3_B", (ushort)28);
            // I_IT ends at 28, so I_RPE continues at 32 with the same pairing: each index has an
            // _A address and, 4 above it, a _B address.
            this.DeviceParameterMemoryLocation.Add("I_RPE_0_A", (ushort)32);
            this.DeviceParameterMemoryLocation.Add("I_RPE_0_B", (ushort)36);
            this.DeviceParameterMemoryLocation.Add("I_RPE_1_A", (ushort)40);
            this.DeviceParameterMemoryLocation.Add("I_RPE_1_B", (ushort)44);
            this.DeviceParameterMemoryLocation.Add("I_RISO_0_A", (ushort)48);
            this.DeviceParameterMemoryLocation.Add("I_RISO_0_B", (ushort)52);
            this.DeviceParameterMemoryLocation.Add("I_RISO_1_A", (ushort)56);
            this.DeviceParameterMemoryLocation.Add("I_RISO_1_B", (ushort)60);
            this.DeviceParameterMemoryLocation.Add("I_RISO_2_A", (ushort)64);
            this.DeviceParameterMemoryLocation.Add("I_RISO_2_B", (ushort)68);
            this.DeviceParameterMemoryLocation.Add("I_RISO_3_A", (ushort)72);
            this.DeviceParameterMemoryLocation.Add("I_RISO_3_B", (ushort)76);
            // The digits inside the names (3, then 1, 1 here) play no part in the address; only
            // the entry's position does.
            this.DeviceParameterMemoryLocation.Add("U_MAINS_LN_3_A", (ushort)80);
            this.DeviceParameterMemoryLocation.Add("U_MAINS_LN_3_B", (ushort)84);
            this.DeviceParameterMemoryLocation.Add("U_MAINS_LPE_1_A", (ushort)88);
            this.DeviceParameterMemoryLocation.Add("U_MAINS_LPE_1_B", (ushort)92);
            this.DeviceParameterMemoryLocation.Add("U_MAINS_NPE_1_A", (ushort)96);
            this.DeviceParameterMemoryLocation.Add("U_MAINS_NPE_1_B", (ushort)100);
            // The ten U_HV entries, each name carrying a second tag after its digit, sit at 104 to
            // 140.
            this.DeviceParameterMemoryLocation.Add("U_HV_LN_0_I_SUB_A", (ushort)104);
            this.DeviceParameterMemoryLocation.Add("U_HV_LN_0_I_SUB_B", (ushort)108);
            this.DeviceParameterMemoryLocation.Add("U_HV_LN_1_MAINS_A", (ushort)112);
            this.DeviceParameterMemoryLocation.Add("U_HV_LN_1_MAINS_B", (ushort)116);
            this.DeviceParameterMemoryLocation.Add("U_HV_LPE_1_PREVOLTAGE_A", (ushort)120);
            this.DeviceParameterMemoryLocation.Add("U_HV_LPE_1_PREVOLTAGE_B", (ushort)124);
            this.DeviceParameterMemoryLocation.Add("U_HV_NPE_0_I_SUB_A", (ushort)128);
            this.DeviceParameterMemoryLocation.Add("U_HV_NPE_0_I_SUB_B", (ushort)132);
            this.DeviceParameterMemoryLocation.Add("U_HV_NPE_1_RISO_A", (ushort)136);
            this.DeviceParameterMemoryLocation.Add("U_HV_NPE_1_RISO_B", (ushort)140);
            // The U_LV group is the largest, with twelve entries from 144 to 188.
            this.DeviceParameterMemoryLocation.Add("U_LV_BAN_CONPE_0_RPE_A", (ushort)144);
            this.DeviceParameterMemoryLocation.Add("U_LV_BAN_CONPE_0_RPE_B", (ushort)148);
            this.DeviceParameterMemoryLocation.Add("U_LV_BAN_CONPE_2_MAINS_A", (ushort)152);
            this.DeviceParameterMemoryLocation.Add("U_LV_BAN_CONPE_2_MAINS_B", (ushort)156);
            this.DeviceParameterMemoryLocation.Add("U_LV_IECPE_CONPE_0_RPE_A", (ushort)160);
            this.DeviceParameterMemoryLocation.Add("U_LV_IECPE_CONPE_0_RPE_B", (ushort)164);
            this.DeviceParameterMemoryLocation.Add("U_LV_IECPE_CONPE_2_MAINS_A", (ushort)168);
            this.DeviceParameterMemoryLocation.Add("U_LV_IECPE_CONPE_2_MAINS_B", (ushort)172);
            this.DeviceParameterMemoryLocation.Add("U_LV_IECL_GND_1_I_SUB_A", (ushort)176);
            this.DeviceParameterMemoryLocation.Add("U_LV_IECL_GND_1_I_SUB_B", (ushort)180);
            this.DeviceParameterMemoryLocation.Add("U_LV_IECN_GND_1_I_SUB_A", (ushort)184);
            this.DeviceParameterMemoryLocation.Add("U_LV_IECN_GND_1_I_SUB_B", (ushort)188);
            this.DeviceParameterMemoryLocation.Add("I_DELTA_0_A", (ushort)192);
            this.DeviceParameterMemoryLocation.Add("I_DELTA_0_B", (ushort)196);
            this.DeviceParameterMemoryLocation.Add("I_DELTA_1_A", (ushort)200);
            this.DeviceParameterMemoryLocation.Add("I_DELTA_1_B", (ushort)204);
            this.DeviceParameterMemoryLocation.Add("I_N_0_A", (ushort)208);
            this.DeviceParameterMemoryLocation.Add("I_N_0_B", (ushort)212);
            this.DeviceParameterMemoryLocation.Add("I_N_1_A", (ushort)216);
            this.DeviceParameterMemoryLocation.Add("I_N_1_B", (ushort)220);
            this.DeviceParameterMemoryLocation.Add("I_SUB_0_A", (ushort)224);
            this.DeviceParameterMemoryLocation.Add("I_SUB_0_B", (ushort)228);
            this.DeviceParameterMemoryLocation.Add("I_SUB_1_A", (ushort)232);
            this.DeviceParameterMemoryLocation.Add("I_SUB_1_B", (ushort)236);
            this.DeviceParameterMemoryLocation.Add("I_SUB_2_A", (ushort)240);
            this.DeviceParameterMemoryLocation.Add("I_SUB_2_B", (ushort)244);
            this.DeviceParameterMemoryLocation.Add("I_SUB_3_A", (ushort)248);
            this.DeviceParameterMemoryLocation.Add("I_SUB_3_B", (ushort)252);
            // BATTERY and SUPPLY keep the _A/_B pairing, at 256 to 268.
            this.DeviceParameterMemoryLocation.Add("BATTERY_A", (ushort)256);
            this.DeviceParameterMemoryLocation.Add("BATTERY_B", (ushort)260);
            this.DeviceParameterMemoryLocation.Add("SUPPLY_A", (ushort)264);
            this.DeviceParameterMemoryLocation.Add("SUPPLY_B", (ushort)268);
            // RLN_CORR is the last _A/_B pair, so from 280 on each name has a single address.
            this.DeviceParameterMemoryLocation.Add("RLN_CORR_A", (ushort)272);
            this.DeviceParameterMemoryLocation.Add("RLN_CORR_B", (ushort)276);
            // These four offset entries are unpaired, so each takes one 4-step slot, from 280 to
            // 292.
            this.DeviceParameterMemoryLocation.Add("RPE200MA_OFFSET", (ushort)280);
            this.DeviceParameterMemoryLocation.Add("RPE10A_OFFSET", (ushort)284);
            this.DeviceParameterMemoryLocation.Add("RPE200MA_IEC_OFFSET", (ushort)288);
            this.DeviceParameterMemoryLocation.Add("RPE10A_IEC_OFFSET", (ushort)292);
            // The numbers in the Gen_Rcd names (10, 30, 50 and 150) do not affect their addresses,
            // which run from 296 to 308 by position alone.
            this.DeviceParameterMemoryLocation.Add("Gen_Rcd_10mA", (ushort)296);
            this.DeviceParameterMemoryLocation.Add("Gen_Rcd_30mA", (ushort)300);
            this.DeviceParameterMemoryLocation.Add("Gen_Rcd_50mA", (ushort)304);
            this.DeviceParameterMemoryLocation.Add("Gen_Rcd_150mA", (ushort)308);
            // RpeMaxPwmGenerator at 312 closes the table, bringing it to 79 entries. An entry
            // appended after it would take 316 under the 4-step rule.
            this.DeviceParameterMemoryLocation.Add("RpeMaxPwmGenerator", (ushort)312);
        }
    }
}
