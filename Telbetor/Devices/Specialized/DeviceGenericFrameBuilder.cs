/*
 * Collects shared device types: a series-measurement contract, electrode-resistance enums whose
 * values are in ohms, and enums for measurement rate, current and voltage ranges, and trigger
 * modes.
 */
using Telbetor.Utilities;
using System.Diagnostics.CodeAnalysis;

namespace Telbetor.Devices.Specialized
{
    public interface ISeriesMeasurements
    {
        /// <summary>
        /// Takes the time span in milliseconds and the number of samples; GetWholeDataSeries
        /// returns the series as a list of doubles.
        /// </summary>
        void PrepareForSeriesMeasurements(int timeSpanMiliSeconds, int samples);
        void TriggerMeasurementSeries();
        System.Collections.Generic.List<double> GetWholeDataSeries();
        void SetReset();
    }

    /// <summary>
    /// Each value equals the resistance in ohms it describes, for example R_1k is 1000, and the
    /// Description text is its label.
    /// </summary>
    public enum ResistanceElectrodeE_ES : ulong
    {
        [System.ComponentModel.Description("E=ES=0Ohm")]
        R_0 = 0,
        [System.ComponentModel.Description("E=ES=100Ohm")]
        R_100 = 100,
        [System.ComponentModel.Description("E=ES=500Ohm")]
        R_500 = 500,
        [System.ComponentModel.Description("E=ES=1kOhm")]
        R_1k = 1000,
    }

    public enum ResistanceElectrodeH_S : ulong
    {
        [System.ComponentModel.Description("H=S=0Ohm")]
        R_0 = 0,
        [System.ComponentModel.Description("H=S=5Ohm")]
        R_5 = 5,
        [System.ComponentModel.Description("H=S=50Ohm")]
        R_50 = 50,
        [System.ComponentModel.Description("H=S=100Ohm")]
        R_100 = 100,
        [System.ComponentModel.Description("H=S=500Ohm")]
        R_500 = 500,
        [System.ComponentModel.Description("H=S=1kOhm")]
        R_1k = 1000,
        [System.ComponentModel.Description("H=S=10kOhm")]
        R_10k = 10000,
        [System.ComponentModel.Description("H=S=45kOhm")]
        R_45k = 45000,

        /// <summary>
        /// The mixed settings and the second 100 Ohm element take 45001 to 45003, just above R_45k.
        /// This keeps them distinct from every plain resistance, so their numbers are not ohms.
        /// </summary>
        [System.ComponentModel.Description("H=10kOhm S=0Ohm")]
        R_H_10k_S_0     = 45001,
        [System.ComponentModel.Description("H=0Ohm S=10kOhm")]
        R_H_0_S_10k     = 45002,

        /// <summary>
        /// Second 100 Ohm element on its own relay; it cannot reuse the value of R_100.
        /// </summary>
        [System.ComponentModel.Description("H=S=100Ohm (2)")]
        R_100R          = 45003
    }

    public enum MeasurementRate
    {
        Slow,
        Medium,
        Fast
    }

    /// <summary>
    /// Counts from 0 in declared order, so AutoRange is 3.
    /// </summary>
    public enum CurrentRangeEnum { VeryLowCurrent, LowCurrent, HighCurrent, AutoRange };
    public enum VoltageRangeEnum { 
        /// <summary>
        /// Values start at 1, so default(VoltageRangeEnum), which is 0, names no range.
        /// </summary>
        Range300mV_100mV = 1,
        Range3V_1V = 2,
        Range30V_10V = 3,
        Range300V_100V = 4,
        Range1000V = 5,
    };
    
    /// <summary>
    /// Every alias equals one of the three base values, so a switch on OFF, DELAY_SETTLING_ON and
    /// DELAY_SETTLING_OFF covers every name; for example, OUT is 1 and IN is 2.
    /// </summary>
    public enum TriggerEnum  { OFF = 0, DELAY_SETTLING_ON = 1, DELAY_SETTLING_OFF = 2,
        // Names the meters use for the same three settings: no trigger, or one of the two triggered modes.
        NoTriger = OFF, None = OFF, IMMEDIATE = OFF,
        TriggerFromButton = DELAY_SETTLING_ON, AfterDelay = DELAY_SETTLING_ON, OUT = DELAY_SETTLING_ON,
        UniversalTriggerFromBus = DELAY_SETTLING_OFF, ImmediatelyAfterArming = DELAY_SETTLING_OFF, IN = DELAY_SETTLING_OFF };

}
