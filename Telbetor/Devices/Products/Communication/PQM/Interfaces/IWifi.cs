namespace Telbetor.Devices.Products.Communication.PQM.Interfaces
{
    /// <summary>
    /// Discription of IWifi-service methods for PQM
    /// </summary>
    public interface IWifi
    {
        /// <summary>
        /// Returns the Wi-Fi module version as text.
        /// </summary>
        string ObtainVersionModuleWifi();
    }
}
