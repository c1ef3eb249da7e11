namespace Telbetor.Devices.Products.Communication;

/// <summary>
/// Network interfaces that carry a MAC address. LAN, WiFi and USB are 0, 1 and 2, the codes the
/// meters take for them.
/// </summary>
public enum MacAddressInterfaceEnum : byte
{
    LAN,
    WiFi,
    USB,
    Bluetooth,
    Eth0
}
