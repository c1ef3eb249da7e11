namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// reprezentuje wynik pomiaru RISO
    /// </summary>
    public class RisoMeasureResult
    {
        /// <summary>
        /// The default marks all four numbers as NaN, meaning no result, and sets the flag to
        /// false.
        /// </summary>
        public RisoMeasureResult()
        {
            RisoR = double.NaN;
            RisoU = double.NaN;
            RisoI = double.NaN;
            Limit = double.NaN;
            UdetError = false;
        }

        /// <summary>
        /// The argument order is R, U, I, limit, then the flag. Swapping any of the first four
        /// double arguments would go unnoticed.
        /// </summary>
        public RisoMeasureResult(double risoR, double risoU, double risoI, double limit, bool udetError)
        {
            RisoR = risoR;
            RisoU = risoU;
            RisoI = risoI;
            Limit = limit;
            UdetError = udetError;
        }

        public double Limit
        {
            get;
            private set;
        }

        public double RisoR
        {
            get;
            private set;
        }

        public double RisoU
        {
            get;
            private set;
        }

        public double RisoI
        {
            get;
            private set;
        }

        public bool UdetError
        {
            get;
            private set;
        }
    }
}
