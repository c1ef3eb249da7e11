using System.Threading.Tasks;

namespace Telbetor.Devices
{
    /// <summary>
    /// Open and close come in pairs around each use of a device. Both report success as a bool
    /// instead of throwing.
    /// </summary>
    public interface IAccessAsync
    {
        /// <summary>
        /// Opens access to the device – has to be called before actually using the device
        /// </summary>
        /// <returns>Success of the operation</returns>
        /// <param name="userInterface">Implementation of the user interface to interact with the user while establishing connection (confirmations of user-protection prompts etc.)</param>
        ValueTask<bool> OpenAccessAsync(IDeviceControllerUserInterface userInterface);

        /// <summary>
        /// Closes access to the device – has to be called after working with the device
        /// </summary>
        /// <returns>Success of the operation</returns>
        /// <param name="userInterface">Implementation of the user interface to interact with the user while establishing disconnection (confirmations of user-protection prompts etc.)</param>
        ValueTask<bool> CloseAccessAsync(IDeviceControllerUserInterface userInterface);
    }

} // namespace Telbetor.Devices
