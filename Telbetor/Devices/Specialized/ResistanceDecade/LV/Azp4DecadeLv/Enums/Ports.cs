namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.Azp4DecadeLv.Enums
{
    /// <summary>
    /// Values below 32 are direct pins; values from 100 lie on expander chips, in blocks named by
    /// the FREE entries.
    /// </summary>
    public enum Ports
    {
        R5_K2 = 00, // r5_k2
        R5_K1 = 01, // r5_k1
        R4_K3 = 02, // r4_k3
        R4_K2 = 03, // r4_k2
        R4_K1 = 04, // r4_k1
        R3_K3 = 05, // r3_k3
        R3_K2 = 06, // r3_k2
        R3_K1 = 07, // r3_k1
        R5_K3 = 8,
        R6_K1 = 9,
        R6_K2 = 10,
        R6_K3 = 11,
        PB4_FREE = 12,
        PB5_FREE = 13,
        PB6_FREE = 14,
        PB7_FREE = 15,
        R2_K3 = 22, // r2_k3
        R1_K1 = 27, // r1_k1
        R1_K2 = 28, // r1_k2
        R1_K3 = 29, // r1_k3
        R2_K1 = 30, // r2_k1
        R2_K2 = 31, // r2_k2
        /// <summary>
        /// This block starts at 100 to keep it apart from the direct pins below 32.
        /// </summary>
        PCA00_PORT00_FREE = 100,
        K114 = 101, // k114
        K123 = 102, // k123
        K101 = 103, // k101
        K100 = 104, // k100
        K102 = 105, // k102
        K124 = 106, // k124
        K115 = 107, // k115
        PCA00_PORT10_FREE = 108,
        K126 = 109, // k126
        K125 = 110, // k125
        K116 = 111, // k116
        K117 = 112, // k117
        K118 = 113, // k118
        K119 = 114, // k119
        K103 = 115, // k103
        K104 = 116, // k104
        K105 = 117, // k105
        K106 = 118, // k106
        K107 = 119, // k107
        K108 = 120, // k108
        K120 = 121, // k120
        K109 = 122, // k109
        K110 = 123, // k110
        K111 = 124, // k111
        K112 = 125, // k112
        K121 = 126, // k121
        K113 = 127, // k113
        K122 = 128, // k122
        PCA01_PORT15_FREE = 129,
        PCA01_PORT16_FREE = 130,
        PCA01_PORT17_FREE = 131,
        R12_K1 = 132, // r12_k1
        R12_K2 = 133, // r12_k2
        R13_K1 = 134, // r13_k1
        R13_K2 = 135, // r13_k2
        R14_K1 = 136, // r14_k1
        R14_K2 = 137, // r14_k2
        R15_K1 = 138, // r15_k1
        R15_K2 = 139, // r15_k2
        R16_K1 = 140, // r16_k1
        R16_K2 = 141, // r16_k2
        R17_K1 = 142, // r17_k1
        R17_K2 = 143, // r17_k2
        /// <summary>
        /// One value drives the K3 relay of six resistors at once, so they cannot be switched
        /// apart.
        /// </summary>
        R12_R13_R14_R15_R16_R17_K3 = 144, // r12_k3 r13_k3 r14_k3 r15_k3 r16_k3 r17_k3
        PCA10_PORT15_FREE = 145,
        PCA10_PORT16_FREE = 146,
        PCA10_PORT17_FREE = 147,
        R7_K1 = 148, // r7_k1
        R7_K2 = 149, // r7_k2
        R7_K3 = 150, // r7_k3
        R8_K1 = 151, // r8_k1
        R8_K2 = 152, // r8_k2
        R8_K3 = 153, // r8_k3
        R9_K1 = 154, // r9_k1
        R9_K2 = 155, // r9_k2
        R9_K3 = 156, // r9_k3
        R10_K1 = 157, // r10_k1
        R10_K2 = 158, // r10_k2
        R10_K3 = 159, // r10_k3
        R11_K1 = 160, // r11_k1
        R11_K2 = 161, // r11_k2
        /// <summary>
        /// The highest value, 163, ends the last expander block.
        /// </summary>
        R11_K3 = 162, // r11_k3
        PCA11_PORT17_FREE = 163
    }
}
