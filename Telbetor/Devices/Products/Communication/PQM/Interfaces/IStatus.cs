using Telbetor.Devices.Products.Communication.PQM.Containers;

namespace Telbetor.Devices.Products.Communication.PQM.Interfaces
{
    /// <summary>
    /// Interface of getting status
    /// </summary>
    public interface IStatus
    {
        /// <summary>
        /// Get status of PQM
        /// </summary>
        Status GetStatus();
    }
}
