/*
 * Exposes SystemMultiPlatform as a sealed type with a parameterless constructor.
 */
using Telbetor.Hal.MultiPlatform;

namespace Telbetor.Hal;

public sealed class SystemHal : SystemMultiPlatform
{
    public SystemHal()
    {
    }
}
