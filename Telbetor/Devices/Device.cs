using System.Drawing;

namespace Telbetor.Devices
{
    /// <summary>
    /// Base for all devices; each gives a name and a schema picture.
    /// </summary>
    public abstract class Device
    {
        /// <summary>
        /// Gets the device name.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets the schema image.
        /// </summary>
        public abstract Image SchemaImage { get; }
    }
}
