/*
 * Carries the two auto-zero values used in the Rpe function. Both are fixed at construction.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// reprezentuje ustawienia auto zero w funkcji RPE
    /// </summary>
    public class RpeAutoZeroMeasureInput
    {
        /// <summary>
        /// The values are stored unchecked, in argument order.
        /// </summary>
        public RpeAutoZeroMeasureInput(double autoZero, double autoZeroRefCorrection)
        {
            AutoZero = autoZero;
            AutoZeroRefCorrection = autoZeroRefCorrection;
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
