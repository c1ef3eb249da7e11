using System.ComponentModel;

namespace Telbetor.Devices
{
    /// <summary>
    /// Implementers probe the connection settings themselves. The bool result says whether a
    /// working setting was found.
    /// </summary>
    public interface ISettingsAutodetection
    {
        /// <summary>
        /// Automatically detects communication settings which might be avribuite for currently used PC a connection method
        /// </summary>
        /// <param name="worker">Backgroixund worker used for progress logging, ignored when NULL</param>
        /// <returns>True if detection was succesfull, false otherwise</returns>
        bool AutoDetectSettings(BackgroundWorker worker);
    }
}
