/*
 * Builds the table that maps each calibration coefficient name to its byte address, which the
 * PAT800 and PAT806 controllers inherit and PAT806 extends. The class does no I/O itself. It fixes
 * the generic base to PAT805SerialPortCommunication with PAT805FrameBuilder and fills
 * DeviceParameterMemoryLocation in its constructor. C# runs this constructor before any derived
 * constructor body, so a derived controller always adds its entries to an already complete shared
 * map. The entries form two regions, 0..223 and 256..439, and each region is a run of a/b pairs in
 * 8-byte steps.
 */
using Telbetor.Devices.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT805;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PAT.PAT805
{
	/// <summary>
	/// Base controller shared by all three models. Every coefficient is a 4-byte slot, so each
	/// name's address is the previous one plus 4, with "_a" and "_b" pairs sitting side by side.
	/// </summary>
	public abstract class PAT805PatternSerialController :  PAT805SerialController<PAT805SerialPortCommunication<PAT805FrameBuilder>, PAT805FrameBuilder>
  {
    
    /// <summary>
    /// Also sets ControllerVisibleSettingsType to NotDefined before any coefficient is registered.
    /// PAT800SerialController adds nothing, so for that model this table is the whole map.
    /// </summary>
    public PAT805PatternSerialController()
    {
      // Settings are addressed by name, so each name below must match the parameter name used
      // elsewhere exactly.
      ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;
      // Dictionary Add throws on a duplicate key, so a derived controller must not register any
      // name that already appears here.
      DeviceParameterMemoryLocation.Add("COEF_U_L_N_a", 0);
      // Pair n starts at 8·n and its b half at 8·n+4. COEF_U_L_N sits at 0 and 4, so the next
      // pair, COEF_U_L_PE, sits at 8 and 12.
      DeviceParameterMemoryLocation.Add("COEF_U_L_N_b", 4);

      DeviceParameterMemoryLocation.Add("COEF_U_L_PE_a", 8);
      DeviceParameterMemoryLocation.Add("COEF_U_L_PE_b", 12);

      DeviceParameterMemoryLocation.Add("COEF_U_N_PE_a", 16);
      DeviceParameterMemoryLocation.Add("COEF_U_N_PE_b", 20);

      DeviceParameterMemoryLocation.Add("COEF_I_PE_LN_a", 24);
      DeviceParameterMemoryLocation.Add("COEF_I_PE_LN_b", 28);

      // The four PIG pairs fill 32..63 in the order L_N, N_PE, L_PE, I2_PE, which differs from the
      // order of the non-PIG pairs above.
      DeviceParameterMemoryLocation.Add("COEF_U_L_N_PIG_a", 32);
      DeviceParameterMemoryLocation.Add("COEF_U_L_N_PIG_b", 36);

      DeviceParameterMemoryLocation.Add("COEF_U_N_PE_PIG_a", 40);
      DeviceParameterMemoryLocation.Add("COEF_U_N_PE_PIG_b", 44);

      DeviceParameterMemoryLocation.Add("COEF_U_L_PE_PIG_a", 48);
      DeviceParameterMemoryLocation.Add("COEF_U_L_PE_PIG_b", 52);

      DeviceParameterMemoryLocation.Add("COEF_U_I2_PE_PIG_a", 56);
      DeviceParameterMemoryLocation.Add("COEF_U_I2_PE_PIG_b", 60);
      
      DeviceParameterMemoryLocation.Add("COEF_U_I1_U1_a", 64);
      DeviceParameterMemoryLocation.Add("COEF_U_I1_U1_b", 68);

      DeviceParameterMemoryLocation.Add("COEF_U_I1_U2_a", 72);
      DeviceParameterMemoryLocation.Add("COEF_U_I1_U2_b", 76);
      
      // The IEC voltage pairs run 80..111 with COEF_U_I1_UPE_IEC first. Its 25A counterpart is at
      // 160.
      DeviceParameterMemoryLocation.Add("COEF_U_I1_UPE_IEC_a", 80);
      DeviceParameterMemoryLocation.Add("COEF_U_I1_UPE_IEC_b", 84);

      DeviceParameterMemoryLocation.Add("COEF_U_L_N_IEC_a", 88);
      DeviceParameterMemoryLocation.Add("COEF_U_L_N_IEC_b", 92);

      DeviceParameterMemoryLocation.Add("COEF_U_L_PE_IEC_a", 96);
      DeviceParameterMemoryLocation.Add("COEF_U_L_PE_IEC_b", 100);

      DeviceParameterMemoryLocation.Add("COEF_U_N_PE_IEC_a", 104);
      DeviceParameterMemoryLocation.Add("COEF_U_N_PE_IEC_b", 108);

      DeviceParameterMemoryLocation.Add("COEF_U_L_N_25A_a", 112);
      DeviceParameterMemoryLocation.Add("COEF_U_L_N_25A_b", 116);

      // COEF_I_10A sits between the 25A voltage pair and the 25A current pair, so names that share
      // a suffix are not always adjacent. Look addresses up by number when inserting or checking a
      // slot.
      DeviceParameterMemoryLocation.Add("COEF_I_10A_a", 120);
      DeviceParameterMemoryLocation.Add("COEF_I_10A_b", 124);

      DeviceParameterMemoryLocation.Add("COEF_I_25A_a", 128);
      DeviceParameterMemoryLocation.Add("COEF_I_25A_b", 132);

      DeviceParameterMemoryLocation.Add("COEF_U_U1_U2_25A_a", 136);
      DeviceParameterMemoryLocation.Add("COEF_U_U1_U2_25A_b", 140);

      DeviceParameterMemoryLocation.Add("COEF_U_I1_I2_25A_a", 144);
      DeviceParameterMemoryLocation.Add("COEF_U_I1_I2_25A_b", 148);

      DeviceParameterMemoryLocation.Add("COEF_U_I1_U2_25A_a", 152);
      DeviceParameterMemoryLocation.Add("COEF_U_I1_U2_25A_b", 156);

      DeviceParameterMemoryLocation.Add("COEF_U_I1_UPE_IEC_25A_a", 160);
      // This is the 21st pair. Twenty-one pairs of 8 bytes end at 168, where the next block
      // begins.
      DeviceParameterMemoryLocation.Add("COEF_U_I1_UPE_IEC_25A_b", 164);


      // From here on the pairs are named A and B in the name body instead of by an _a/_b suffix.
      // The addresses still run on in 4-byte steps.
      DeviceParameterMemoryLocation.Add("COEF_Aa10A", 168);
      DeviceParameterMemoryLocation.Add("COEF_Ba10A", 172);

      DeviceParameterMemoryLocation.Add("COEF_Ab10A", 176);
      DeviceParameterMemoryLocation.Add("COEF_Bb10A", 180);

      // The two 25A pairs take four consecutive slots, 184..199, with no gap between them.
      DeviceParameterMemoryLocation.Add("COEF_Aa25A", 184);
      DeviceParameterMemoryLocation.Add("COEF_Ba25A", 188);
      DeviceParameterMemoryLocation.Add("COEF_Ab25A", 192);
      DeviceParameterMemoryLocation.Add("COEF_Bb25A", 196);

      // This block ends at 220+4=224. The range 224..255 is left out of the shared map, and PAT806
      // places its own pair at 224 and 228.
      DeviceParameterMemoryLocation.Add("COEFF_R_10A_A", 200);
      DeviceParameterMemoryLocation.Add("COEFF_R_10A_B", 204);
      // The three R pairs take 200..223, the last six slots before the gap in the shared map.
      DeviceParameterMemoryLocation.Add("COEFF_R_IEC10A_A", 208);
      DeviceParameterMemoryLocation.Add("COEFF_R_IEC10A_B", 212);

      DeviceParameterMemoryLocation.Add("COEFF_R_10A_2P_A", 216);
      DeviceParameterMemoryLocation.Add("COEFF_R_10A_2P_B", 220);

      // The second region starts at 256 and runs up to 436+4=440. Addresses from 440 on are free
      // for model-specific coefficients.
      DeviceParameterMemoryLocation.Add("COEF_I_PE_0_a", 256);
      // 256 is 224 plus 32, so the gap holds eight slots. PAT806 uses two of them, 224 and 228,
      // and neither constructor here names 232..255.
      DeviceParameterMemoryLocation.Add("COEF_I_PE_0_b", 260);

      DeviceParameterMemoryLocation.Add("COEF_I_PE_1_a", 264);
      DeviceParameterMemoryLocation.Add("COEF_I_PE_1_b", 268);

      DeviceParameterMemoryLocation.Add("COEF_I_DELTA_0_a", 272);
      DeviceParameterMemoryLocation.Add("COEF_I_DELTA_0_b", 276);

      DeviceParameterMemoryLocation.Add("COEF_I_DELTA_1_a", 280);
      DeviceParameterMemoryLocation.Add("COEF_I_DELTA_1_b", 284);

      // COEF_I_T_0 to _2 run 288..311, while PAT806 puts COEF_I_T_minus_1 at 224, so the I_T
      // series is split across the gap.
      DeviceParameterMemoryLocation.Add("COEF_I_T_0_a", 288);
      DeviceParameterMemoryLocation.Add("COEF_I_T_0_b", 292);

      DeviceParameterMemoryLocation.Add("COEF_I_T_1_a", 296);
      DeviceParameterMemoryLocation.Add("COEF_I_T_1_b", 300);

      DeviceParameterMemoryLocation.Add("COEF_I_T_2_a", 304);
      DeviceParameterMemoryLocation.Add("COEF_I_T_2_b", 308);

      DeviceParameterMemoryLocation.Add("COEF_I_SUB_0_a", 312);
      DeviceParameterMemoryLocation.Add("COEF_I_SUB_0_b", 316);

      DeviceParameterMemoryLocation.Add("COEF_I_SUB_1_a", 320);
      DeviceParameterMemoryLocation.Add("COEF_I_SUB_1_b", 324);

      DeviceParameterMemoryLocation.Add("COEF_I_SUB_2_a", 328);
      DeviceParameterMemoryLocation.Add("COEF_I_SUB_2_b", 332);

      DeviceParameterMemoryLocation.Add("COEF_U_L_PE_PIG_SUB_a", 336);
      DeviceParameterMemoryLocation.Add("COEF_U_L_PE_PIG_SUB_b", 340);

      DeviceParameterMemoryLocation.Add("COEF_U_6mA_a", 344);
      DeviceParameterMemoryLocation.Add("COEF_U_6mA_b", 348);

      DeviceParameterMemoryLocation.Add("COEF_I_6mA_a", 352);
      DeviceParameterMemoryLocation.Add("COEF_I_6mA_b", 356);

      DeviceParameterMemoryLocation.Add("COEF_U_I1_I2_200m_a", 360);
      DeviceParameterMemoryLocation.Add("COEF_U_I1_I2_200m_b", 364);

      DeviceParameterMemoryLocation.Add("COEF_I_200mA_a", 368);
      DeviceParameterMemoryLocation.Add("COEF_I_200mA_b", 372);

      DeviceParameterMemoryLocation.Add("COEF_U_I1_PE_IEC_200m_a", 376);
      DeviceParameterMemoryLocation.Add("COEF_U_I1_PE_IEC_200m_b", 380);

      DeviceParameterMemoryLocation.Add("COEF_U_L_N_PIG_SUI_a", 384);
      DeviceParameterMemoryLocation.Add("COEF_U_L_N_PIG_SUI_b", 388);

      DeviceParameterMemoryLocation.Add("COEF_I_16A_SUI_a", 392);
      DeviceParameterMemoryLocation.Add("COEF_I_16A_SUI_b", 396);

      // COEF_U_ISO at 400 is followed by four I_ISO pairs at 408..439.
      DeviceParameterMemoryLocation.Add("COEF_U_ISO_a", 400);
      DeviceParameterMemoryLocation.Add("COEF_U_ISO_b", 404);

      DeviceParameterMemoryLocation.Add("COEF_I_ISO_0_a", 408);
      DeviceParameterMemoryLocation.Add("COEF_I_ISO_0_b", 412);

      DeviceParameterMemoryLocation.Add("COEF_I_ISO_1_a", 416);
      DeviceParameterMemoryLocation.Add("COEF_I_ISO_1_b", 420);

      DeviceParameterMemoryLocation.Add("COEF_I_ISO_2_a", 424);
      DeviceParameterMemoryLocation.Add("COEF_I_ISO_2_b", 428);

      DeviceParameterMemoryLocation.Add("COEF_I_ISO_3_a", 432);
      // This region holds (440 − 256) / 8 = 23 pairs. PAT806 registers COEF_U_WELDER_RMS_a at 440,
      // so a new shared entry there would share an address with it. Add does not catch that,
      // because the keys differ.
      DeviceParameterMemoryLocation.Add("COEF_I_ISO_3_b", 436);
    }
  }
}
