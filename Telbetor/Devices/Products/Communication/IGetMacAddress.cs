namespace Telbetor.Devices.Products.Communication;

/// <summary>
/// Reads the MAC address of one of the meter's network interfaces.
/// </summary>
public interface IGetMacAddress
{
    string GetMacAddress(MacAddressInterfaceEnum typeInterface);
}
