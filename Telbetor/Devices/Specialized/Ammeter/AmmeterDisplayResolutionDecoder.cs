namespace Telbetor.Devices.Specialized.Ammeter
{

    /// <summary>
    /// Decoder for display resolution
    /// </summary>
    public abstract class AmmeterDisplayResolutionDecoder
    {
        #region Properties

        /// <summary>
        /// Index of share
        /// </summary>
        public byte Index
        {
            // Set only by device subclasses from their resolution enum.
            get;
            protected set;
        }

        #endregion Properties
    }
}
