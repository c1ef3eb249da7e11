namespace Telbetor.Hal;

/// <summary>
/// Kind of link behind a serial port; socket adapters pick their devices by it.
/// </summary>
public enum LinkType
{
    Default,
    MPI506
}
