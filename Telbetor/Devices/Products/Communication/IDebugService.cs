namespace Telbetor.Devices.Products.Communication;

/// <summary>
/// Marks a board controller that offers the meter's debug service data; no caller reaches the data
/// through this interface, each controller exposes its own read.
/// </summary>
public interface IDebugService
{
}
