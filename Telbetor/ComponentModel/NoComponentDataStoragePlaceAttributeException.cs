/*
 * Carries a default message read from the localized resources, or a message the caller gives; the
 * protected constructor rebuilds the exception from SerializationInfo when it is deserialized.
 */
using System;
using System.Runtime.Serialization;
using Telbetor.Properties;

namespace Telbetor.ComponentModel;

/// <summary>
/// Thrown when a component type has no ComponentDataStoragePlaceAttribute.
/// </summary>
[Serializable]
public class NoComponentDataStoragePlaceAttributeException : Exception
{
    public NoComponentDataStoragePlaceAttributeException() : base(Resources.E_NoComponentDataStoragePlaceAttribute)
    {
    }

    public NoComponentDataStoragePlaceAttributeException(string message) : base(message)
    {
    }

    protected NoComponentDataStoragePlaceAttributeException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
