namespace Telbetor.Devices.Products.Communication;

/// <summary>
/// Direct access to a product's serial port: prepare it, then open and close it around its use.
/// </summary>
public interface IAccess
{
    bool Open();

    bool Close();

    bool InitializeSerialPort();
}
