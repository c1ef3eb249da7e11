/*
 * Holds the preliminary Rpe readings taken at 200 mA, 10 A and 25 A during auto-zero.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// reprezentuje wynik wstępnych pomiarów rpe w ramach funkcji autozero
    /// </summary>
    public class RpeAutoZeroMeasureResult
    {
        /// <summary>
        /// NaN marks a reading that has not been taken.
        /// </summary>
        public RpeAutoZeroMeasureResult()
        {
            Rpe200mA = double.NaN;
            Rpe10A = double.NaN;
            Rpe25A = double.NaN;
        }

        public RpeAutoZeroMeasureResult(double rpe200mA, double rpe10A, double rpe25A)
        {
            Rpe200mA = rpe200mA;
            Rpe10A = rpe10A;
            Rpe25A = rpe25A;
        }

        /// <summary>
        /// The setters are protected rather than private, so a derived class may change these
        /// readings after construction.
        /// </summary>
        public double Rpe200mA
        {
            get;
            protected set;
        }

        public double Rpe10A
        {
            get;
            protected set;
        }

        public double Rpe25A
        {
            get;
            protected set;
        }
    }
}
