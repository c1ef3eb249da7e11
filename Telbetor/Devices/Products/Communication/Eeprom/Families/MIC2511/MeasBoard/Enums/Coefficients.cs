/*
 * Byte offsets of calibration coefficients. Each range has an A and a B value four bytes apart, so
 * every pair spans eight bytes. For example, U_RCONT_1 uses A at 8 and B at 12, ending at byte 15.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard.Enums;

public enum Coefficients
{
    U_RCONT_0_A = 0,        // 0..3
    U_RCONT_0_B = 4,
    
    U_RCONT_1_A = 8,        // 8..11
    U_RCONT_1_B = 12,

    /// <summary>
    /// The voltage pairs sit at the Ranges value times 8: U_RISO_2 (2) is at 16 and U_RISO_3 (3) at
    /// 24.
    /// </summary>
    U_RISO_2_A = 16,
    U_RISO_2_B = 20,

    U_RISO_3_A = 24,
    U_RISO_3_B = 28,

    /// <summary>
    /// I_RISO_n_A is at 32 + 8n; for example, I_RISO_5_A is 32 + 40 = 72. Offsets 32 to 39, where n
    /// = 0 would fall, have no entry.
    /// </summary>
    I_RISO_1_A = 40,
    I_RISO_1_B = 44,

    I_RISO_2_A = 48,
    I_RISO_2_B = 52,
                
    I_RISO_3_A = 56,
    I_RISO_3_B = 60,
                
    I_RISO_4_A = 64,
    I_RISO_4_B = 68,
                
    I_RISO_5_A = 72,
    I_RISO_5_B = 76,
                
    I_RISO_6_A = 80,
    I_RISO_6_B = 84,
                
    I_RISO_7_A = 88,
    I_RISO_7_B = 92,
                
    /// <summary>
    /// I_RISO_UNFLT_n_A is at 96 + 8n; for example, n = 3 gives 120. Offsets 96 to 103 have no
    /// entry.
    /// </summary>
    I_RISO_UNFLT_1_A = 104,
    I_RISO_UNFLT_1_B = 108,
                        
    I_RISO_UNFLT_2_A = 112,
    I_RISO_UNFLT_2_B = 116,
                        
    I_RISO_UNFLT_3_A = 120,
    I_RISO_UNFLT_3_B = 124,
                        
    I_RISO_UNFLT_4_A = 128,
    I_RISO_UNFLT_4_B = 132,
                    
    I_RISO_UNFLT_5_A = 136,
    I_RISO_UNFLT_5_B = 140,
                
    I_RISO_UNFLT_6_A = 144,
    I_RISO_UNFLT_6_B = 148,
                
    I_RISO_UNFLT_7_A = 152,
    I_RISO_UNFLT_7_B = 156,
                
    I_RCONT_0_A = 160,
    I_RCONT_0_B = 164,
                
    I_RCONT_1_A = 168,
    I_RCONT_1_B = 172,
                
    I_RCONT_UNFLT_0_A = 176,
    I_RCONT_UNFLT_0_B = 180,
                        
    I_RCONT_UNFLT_1_A = 184,
    I_RCONT_UNFLT_1_B = 188,
                        
    DAC_RISO_2_A = 192,
    DAC_RISO_2_B = 196,
                    
    DAC_RISO_3_A = 200,
    DAC_RISO_3_B = 204,
                        
    R_RCONT_MINUS_A = 208,
    R_RCONT_MINUS_B = 212,
                        
    R_RCONT_PLUS_A = 216,
    R_RCONT_PLUS_B = 220,

    R_RX_A = 224,
    R_RX_B = 228
}
