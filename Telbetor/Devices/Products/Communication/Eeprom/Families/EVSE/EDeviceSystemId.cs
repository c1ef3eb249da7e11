namespace Telbetor.Devices.Products.Communication;

/// <summary>
/// System ids of the EVSE devices and boards that name theirs through this enum. The USB/charger
/// board of the EVSE-100 shares the id of the tester's other boards.
/// </summary>
public enum EDeviceSystemId
{
    DeviceUsbEvseBoard = 124,
    DeviceKuUkEvse = 142
}
