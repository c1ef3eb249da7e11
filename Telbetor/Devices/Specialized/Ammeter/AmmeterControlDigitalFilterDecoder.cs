namespace Telbetor.Devices.Specialized.Ammeter
{

    /// <summary>
    /// Decoder for control digital filter
    /// </summary>
    public abstract class AmmeterControlDigitalFilterDecoder
    {
        #region Properties

        /// <summary>
        /// Index of share
        /// </summary>
        public byte Index
        {
            // Set only by device subclasses, from their filter enum; the controller sends it as
            // is.
            get;
            protected set;
        }

        #endregion Properties
    }
}
