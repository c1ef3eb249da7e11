namespace Telbetor.Devices.Interfaces;

/// <summary>
/// Интерфейс для результата стабилизации
/// </summary>
public interface IStabilisationResult
{
    /// <summary>
    /// Get Time Stabilization
    /// </summary>
    double StabilisationTime { get; }
    
    /// <summary>
    /// Get Cv Value
    /// </summary>
    double Cv { get; }
}
