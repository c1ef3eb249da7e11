namespace Telbetor.Devices.Products.Communication;

/// <summary>
/// Reads and writes the serial number stored in the meter.
/// </summary>
public interface ISerialNumber
{
    void SetSerialNumber(string serialNumber);

    string GetSerialNumber();
}
