namespace Telbetor.Devices.Products.Communication;

/// <summary>
/// Writes the MAC address of one of the meter's network interfaces ("XX:XX:XX:XX:XX:XX").
/// </summary>
public interface ISetMacAddress
{
    void SetMacAddress(MacAddressInterfaceEnum interfaceType, string macAddress);
}
