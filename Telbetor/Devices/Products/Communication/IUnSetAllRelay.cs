namespace Telbetor.Devices.Products.Communication;

/// <summary>
/// Releases every relay of the meter.
/// </summary>
public interface IUnSetAllRelay
{
    void UnSetAllRelay();
}
