using Telbetor.Devices.Eeprom;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.P3
{
    /// <summary>
    /// Represents frame builder for P3 family controllers.
    /// </summary>
    public class P3FrameBuilder : EepromDeviceFrameBuilder
    {
        #region Konstruktorzy

        /// <summary>
        /// Adds no configuration of its own. All frame behavior comes from
        /// EepromDeviceFrameBuilder.
        /// </summary>
        public P3FrameBuilder()
        {
        }
        #endregion
    }
}
