/*
 * Settings for an Rpe measurement: current, time, limit, two auto-zero values and the measure
 * method. All are fixed at construction.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// reprezentuje ustawienia parametrów pomiaru RPE
    /// </summary>
    public class RpeMeasureInput
    {
        /// <summary>
        /// The argument order is current, time, limit, auto-zero, auto-zero correction, then
        /// method. Four adjacent double arguments mean a swap would go unnoticed.
        /// </summary>
        public RpeMeasureInput(RpeCurrent rpeCurrent, double time, double limit, double autoZero, double autoZeroRefCorrection, MeasureMethod measureMethod)
        {
            RpeCurrent = rpeCurrent;
            Time = time;
            MeasureMethod = measureMethod;
            Limit = limit;
            AutoZero = autoZero;
            AutoZeroRefCorrection = autoZeroRefCorrection;
        }

        public double Limit
        {
            get;
            private set;
        }

        public double Time
        {
            get;
            private set;
        }

        public RpeCurrent RpeCurrent
        {
            get;
            private set;
        }

        public MeasureMethod MeasureMethod
        {
            get;
            private set;
        }

        public double AutoZero
        {
            get;
            private set;
        }

        public double AutoZeroRefCorrection
        {
            get;
            private set;
        }
    }
}
