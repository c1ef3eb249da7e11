/*
 * Byte-backed states; ADJUSTMENT 1, BOOTLOADER 32 and POWEROFF 64 each occupy a separate bit.
 */
namespace Telbetor.Devices.ElvaLix.Containers;

public enum IdStateTypeEnum : byte
{
    SMS_STATE_IDLE = 0,
    SMS_STATE_ADJUSTMENT = 1,
    SMS_STATE_BOOTLOADER = 32,
    SMS_STATE_POWEROFF = 64
}
