using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;

/// <summary>
/// Interface for sending the adapters status
/// </summary>
public interface IAdapters
{
    /// <summary>
    /// Sends Adapters status to device
    /// </summary>
    /// <returns>Adapters dictionary status</returns>
    Dictionary<AdapterCode, AdapterStates> GetAdapters();
}
