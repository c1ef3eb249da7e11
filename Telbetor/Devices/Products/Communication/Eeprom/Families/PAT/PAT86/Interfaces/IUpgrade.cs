/*
 * Device controller contract for firmware upgrade. It supplies keys, the packet length, flash
 * content markers and firmware bounds, and the erase, page send and CRC completion steps are
 * separate calls.
 */
using Telbetor.Devices.CrossDevice.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;

public interface IUpgrade : IDiscoverableDeviceController, IControllerTestability
{
    bool CheckCommunicationAfterUpgrade();
    int GetTimeToStartAfterUpdate();
    int GetTimeToDelayStartAfterUpdate();

    /// <summary>
    /// The RC4 key, the XOR key and the two index values come from separate getters, and this
    /// contract fixes no lengths or ranges for any of them.
    /// </summary>
    byte[] GetUpgradeKeyValueRC4();

    int GetUpgradeRC4IndexRandomValue1();

    int GetUpgradeRC4IndexRandomValue2();

    byte[] GetUpgradeKeyXor();

    void UpgradeEraseMemoryEnterCalibrationMode();

    void UpgradeSendPage(ushort pageNumber, byte[] quarterPage);

    void UpgradeSendCrcAndComplete(ushort crc);

    ushort GetUpgradePacketLength();

    bool CheckBootloaderMode();

    byte GetFlashContentCharDefaultValue();

    byte GetFlashContentCharLF();

    byte GetFlashContentCharCR();

    uint GetFirmwarePositionStart();

    uint GetFirmwarePositionEnd();

    string GetFirmwareFileName(string deviceTypes);

    string ObtainDeviceType();

    List<string> GetDeviceName();
    List<string> GetDeviceTypes();

    string GetUpgradeInstruction();

    FirmwareVerificationType GetFirmwareVerificationType();
}
