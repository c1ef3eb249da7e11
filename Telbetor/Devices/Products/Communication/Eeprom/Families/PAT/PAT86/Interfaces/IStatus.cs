using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;

/// <summary>
/// Interface for sending meter status.
/// Converts a bytes sequence gathered by the GetContentParsedData() function from the buffer to a Status class.
/// </summary>
public interface IStatus : ISetup, IAdapters
{
    /// <summary>
    /// Parses bytes sequence and converts it to Status object.
    /// </summary>
    /// <returns>Status</returns>
    Status GetStatusInfo();

    /// <summary>
    /// Sends an event to the meter together with the test parameters that apply to it.
    /// </summary>
    void SetEvent(Event eventPat, TestParameters testParameters);

    /// <summary>
    /// Reads every set of test parameters from the meter.
    /// </summary>
    List<TestParameters> GetAllTestParameters();
}
