using Telbetor.Devices.Products.Communication.PQM.Containers;

namespace Telbetor.Devices.Products.Communication.PQM.Interfaces
{
    /// <summary>
    /// Interface of Accessories operation
    /// </summary>
    public interface IAccessories
    {
        /// <summary>
        /// Read info of accessories
        /// </summary>
        /// <returns>ReadAccessoriesResult</returns>
        ReadAccessoriesResult ReadAccessories();
    }
}
