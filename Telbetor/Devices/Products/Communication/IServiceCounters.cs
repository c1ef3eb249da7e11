namespace Telbetor.Devices.Products.Communication;

/// <summary>
/// Reads the meter's service counters (measurements, switchings and the like).
/// </summary>
public interface IServiceCounters
{
    List<ServiceCountersContainer> ServiceCountersGet();
}
