namespace Telbetor.Devices.Specialized.Ammeter
{

    /// <summary>
    /// Decoder for current range
    /// </summary>
    public abstract class AmmeterCurrentRangeDecoder
    {
        #region Properties

        /// <summary>
        /// Index of share
        /// </summary>
        public byte Index
        {
            // The byte is the enum value cast in the device-specific subclass and is passed
            // unchanged as the range argument.
            get;
            protected set;
        }

        #endregion Properties
    }
}
