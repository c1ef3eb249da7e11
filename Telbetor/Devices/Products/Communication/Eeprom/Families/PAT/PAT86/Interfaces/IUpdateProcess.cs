/*
 * Two contracts: IUpdateProcess runs an update from a file path and reports progress as a decimal,
 * and IUpdateProcessComplete adds preparation, instructions and a communication check after the
 * update.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;

public interface IUpdateProcess
{
    decimal UpdateProgress { get; }

    void UpdateProcess(string path);

    bool CheckBootloaderMode();
}

public interface IUpdateProcessComplete : IUpdateProcess
{
    string GetUpgradeInstruction();
    bool CheckCommunicationAfterUpgrade();
    int GetTimeToStartAfterUpdate();
    void PreparationForUpdate();
}
