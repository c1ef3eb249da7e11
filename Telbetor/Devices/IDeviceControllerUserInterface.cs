using Telbetor.ComponentModel;
using Telbetor.UI;

namespace Telbetor.Devices
{
    /// <summary>
    /// What a controller may ask of the session's user interface while it opens and closes access:
    /// messages, input, schema display and running work in the background.
    /// </summary>
    public interface IDeviceControllerUserInterface : IInfoBox, IInputBox, ISchemaDisplay, IBackgroundProcedureController
    {
    }
}
