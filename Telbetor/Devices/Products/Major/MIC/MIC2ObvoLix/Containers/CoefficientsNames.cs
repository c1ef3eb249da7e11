/*
 * Holds the string keys for the device's stored coefficients. MIC2ObvoLixPatternSerialController
 * maps every key here to a byte offset in DeviceParameterMemoryLocation, so a key passed to
 * GetFromInternalMemory or SetIntoInternalMemory reaches a fixed memory slot. Most keys come in A
 * and B pairs per channel index 0 to 3. A key added here has no address until the controller
 * constructor registers it.
 */
namespace Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.Containers
{
    public class CoefficientsNames
    {
        /// <summary>
        /// The battery pair sits at offsets 136 and 140, after the RCONT pair, even though it is
        /// declared first here.
        /// </summary>
        public const string BatA = "EE_A_CAL_BAT";
        public const string BatB = "EE_B_CAL_BAT";

        /// <summary>
        /// AC voltage keys for index n map to offset 8n for A and 8n+4 for B; for example, VoltAc2B
        /// is 8*2+4 = 20.
        /// </summary>
        public const string VoltAc0A = "EE_A_VOLT_0_AC";
        public const string VoltAc0B = "EE_B_VOLT_0_AC";
        public const string VoltAc1A = "EE_A_VOLT_1_AC";
        public const string VoltAc1B = "EE_B_VOLT_1_AC";
        public const string VoltAc2A = "EE_A_VOLT_2_AC";
        public const string VoltAc2B = "EE_B_VOLT_2_AC";
        public const string VoltAc3A = "EE_A_VOLT_3_AC";
        public const string VoltAc3B = "EE_B_VOLT_3_AC";

        public const string VoltDc0A = "EE_A_VOLT_0_DC";
        public const string VoltDc0B = "EE_B_VOLT_0_DC";
        public const string VoltDc1A = "EE_A_VOLT_1_DC";
        public const string VoltDc1B = "EE_B_VOLT_1_DC";
        public const string VoltDc2A = "EE_A_VOLT_2_DC";
        public const string VoltDc2B = "EE_B_VOLT_2_DC";
        public const string VoltDc3A = "EE_A_VOLT_3_DC";
        public const string VoltDc3B = "EE_B_VOLT_3_DC";

        public const string Curr0AcA = "EE_A_CURR_0_AC";
        public const string Curr0AcB = "EE_B_CURR_0_AC";
        public const string Curr1AcA = "EE_A_CURR_1_AC";
        public const string Curr1AcB = "EE_B_CURR_1_AC";
        public const string Curr2AcA = "EE_A_CURR_2_AC";
        public const string Curr2AcB = "EE_B_CURR_2_AC";
        public const string Curr3AcA = "EE_A_CURR_3_AC";
        public const string Curr3AcB = "EE_B_CURR_3_AC";

        public const string Curr0DcA = "EE_A_CURR_0_DC";
        public const string Curr0DcB = "EE_B_CURR_0_DC";
        public const string Curr1DcA = "EE_A_CURR_1_DC";
        public const string Curr1DcB = "EE_B_CURR_1_DC";
        public const string Curr2DcA = "EE_A_CURR_2_DC";
        public const string Curr2DcB = "EE_B_CURR_2_DC";
        public const string Curr3DcA = "EE_A_CURR_3_DC";
        public const string Curr3DcB = "EE_B_CURR_3_DC";

        public const string RcontA = "EE_A_RCONT";
        public const string RcontB = "EE_B_RCONT";

        /// <summary>
        /// These eight keys lack the EE_ prefix and the A/B split, and each maps to a single slot
        /// from 144 to 172.
        /// </summary>
        public const string Bat25 = "BAT_25";
        public const string Bat50 = "BAT_50";
        public const string Bat75 = "BAT_75";
        public const string Bat100 = "BAT_100";
        public const string Acu25 = "ACU_25";
        public const string Acu50 = "ACU_50";
        public const string Acu75 = "ACU_75";
        public const string Acu100 = "ACU_100";
    }
}
