/*
 * Connection and the three buttons take bits 0 to 3. For example, 0x03 means connected with start
 * pressed.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

[Flags]
public enum IdAdapterFlagsEnum : byte
{
    SMS_ADAPTER_FLAG_NONE = 0,
    SMS_ADAPTER_FLAG_CONNECTED = 1,
    SMS_ADAPTER_FLAG_BUTTON_START_PRESSED = 2,
    SMS_ADAPTER_FLAG_BUTTON_STOP_PRESSED = 4,
    SMS_ADAPTER_FLAG_BUTTON_ENTER_PRESSED = 8
}
