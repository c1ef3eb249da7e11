using System;

namespace Telbetor.Devices
{
    /// <summary>
    /// Types the uncertainty tables take as arguments.
    /// </summary>
    public static partial class UncertaintyOfMeasurement
    {
        /// <summary>
        /// Message of the last reading the ES126Z formulas could not evaluate.
        /// </summary>
        public static string errorsResult;

        /// <summary>
        /// Measuring mode of an MDS megohmmeter.
        /// </summary>
        public enum Mode
        {
            VoltageAC,
            VoltageDC,
            CurrentDC,
            CurrentForA,
            Resistance,
            Capacity,
            Accuracy,
            CountOfTurns,
            FrequencyWithA,
            FrequencyWithAC
        }

        /// <summary>
        /// Serie of an MDS megohmmeter.
        /// </summary>
        public enum MainDeviceSerie
        {
            MDS_01,
            MDS_30,
            MDS_31
        }

        /// <summary>
        /// Calibration set-up of the AC voltage tables: the voltage divider ratio, for example "1000:1".
        /// </summary>
        public class Calibration
        {
            public string Division { get; set; }
        }

        /// <summary>
        /// FI-21A tester: the reference instruments its readings are taken with.
        /// </summary>
        public static class FI21A
        {
            /// <summary>
            /// Not (0) means no instrument.
            /// </summary>
            public enum KyoceraType
            {
                Not, BPF_D, BPF_B, BPF_C_, GT_D_, GT_E_, GT_L_, KEITH, MK10_H, MK13_A, MK23_D, MK27_K, MK41,
                MK_23H, MK_35H, MK_38H, MK_40, MK_40A, MK_52, MK22_C3, MK09, MK09_1_1, MK09_1_2, MK_31, MK_32,
                MK_33, MK_720, MK_730, MK_730_2_1, MK_750, MK_780, MK_PRO, MK_PRO_2, MK_V, MK_V_1, MK_V_2,
                MK_V_3, MK_V_4, MK_V_5
            }
        }
    }

    /// <summary>
    /// A reading with the resolution and the error bound of the range it falls in.
    /// </summary>
    public record ExpandedPoint(double Value, double Resolution, double Error);
}

namespace Telbetor.Devices.ClampMeter
{
    public static class Measure
    {
        /// <summary>
        /// Clamp meter measurement: TRMS AC+DC voltage or current, by current range and clamp.
        /// </summary>
        public enum Type
        {
            TrueRms_AcDc_V,
            TrueRms_AcDc_A,
            TrueRms_AcDc_A_20A,
            TrueRms_AcDc_A_200A,
            TrueRms_AcDc_A_2000A,
            TrueRms_AcDc_A_20A_Clamp_S,
            TrueRms_AcDc_A_200A_Clamp_S,
            TrueRms_AcDc_A_2000A_Clamp_S
        }
    }
}
