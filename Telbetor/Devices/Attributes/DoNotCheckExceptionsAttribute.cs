using System;

namespace Telbetor.Devices.Attributes;

/// <summary>
/// Marks a controller member whose exceptions are handled inside it, so callers need not check
/// them.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
public sealed class DoNotCheckExceptionsAttribute : Attribute
{
}
