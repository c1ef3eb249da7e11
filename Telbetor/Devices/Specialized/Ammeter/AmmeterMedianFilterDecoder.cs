namespace Telbetor.Devices.Specialized.Ammeter
{

    /// <summary>
    /// Decoder for median filter
    /// </summary>
    public abstract class AmmeterMedianFilterDecoder
    {
        #region Properties

        /// <summary>
        /// Index of share
        /// </summary>
        public byte Index
        {
            // Set only by device subclasses from their median-filter enum.
            get;
            protected set;
        }

        #endregion Properties
    }
}
