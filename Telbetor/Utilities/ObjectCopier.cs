using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Telbetor.Properties;

namespace Telbetor.Utilities;

public static class ObjectCopier
{
    /// <summary>
    ///     Perform a deep copy of the object using serialization.
    /// </summary>
    /// <typeparam name="TCopiedObject">Type of the object for copy.</typeparam>
    /// <param name="source">Instance of the object to copy.</param>
    /// <returns>Copy of the 'source' object.</returns>
    public static TCopiedObject Clone<TCopiedObject>(TCopiedObject source) where TCopiedObject : ISerializable
    {
        // BinaryFormatter is disabled by default in .NET 9, so this may throw at serialize time.
        IFormatter formatter = new BinaryFormatter();
        Stream stream = new MemoryStream();
        // make sure the object we are cloning is serializable
        if (!typeof(TCopiedObject).IsSerializable) throw new ArgumentException(Resources.M_TypeMustBeSerializable, nameof(source));
        // a null source gives a null copy
        if (source == null) return default;
        using (stream)
        {
            formatter.Serialize(stream, source);
            stream.Seek(0, SeekOrigin.Begin);
            return (TCopiedObject)formatter.Deserialize(stream);
        }
    }
}
