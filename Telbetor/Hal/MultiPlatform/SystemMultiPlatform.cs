namespace Telbetor.Hal.MultiPlatform;

/// <summary>
/// Base of SystemHal, the system-level HAL; no system service is reached through it yet.
/// </summary>
public class SystemMultiPlatform
{
}
