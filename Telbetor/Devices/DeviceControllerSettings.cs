using System.ComponentModel;

using Telbetor.ComponentModel;

namespace Telbetor.Devices
{
    /// <summary>
    /// Settings shown nested under ControlledDeviceSettings; SetDefault is used when stored
    /// settings fail to load.
    /// </summary>
    [RefreshProperties(RefreshProperties.All)]
	/// <summary>
	/// Class that contains the device controller settings
	/// </summary>
    public abstract class DeviceControllerSettings : GlobalizedPropertiesContainer
    {
		/// <summary>
		/// Sets the device controller settings to default
		/// </summary>
		public abstract void SetDefault();
    }
}
