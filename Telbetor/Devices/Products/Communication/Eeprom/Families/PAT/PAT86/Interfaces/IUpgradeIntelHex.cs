/*
 * Extends IUpgrade with whole-file flashing, switching between boot and user mode, progress as a
 * percentage, and a success check after the upgrade.
 */
using Telbetor.Devices.CrossDevice.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;

public interface IUpgradeIntelHex : IUpgrade
{
    void FlashSend(List<byte> file);
    void ChangeBootUserMode(BootUserMode bootUserMode);

    bool CheckSuccesUpgrade();

    int GetTimeToDelayToChangeBootMode();

    double GetFlashSendProgressPercent();

    void EnterBootMode();

    void SetAdjustmentMode();
}
