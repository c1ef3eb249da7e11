/*
 * Base for controllers with no device connection. Its settings are always valid, applying them
 * always succeeds and closing does nothing. Opening only checks that the user interface provides
 * schema display, input and info dialogs, and refuses access with a message otherwise.
 */
using System.Globalization;
using Telbetor.Enums;
using Telbetor.UI;


namespace Telbetor.Devices;

public abstract class NoneDeviceController : ParameterizedDeviceController<NoneControllerSettings>
{
    /// <summary>
    /// Each is null when the user interface lacks that capability.
    /// </summary>
    protected IInputBox InputBox => UserInterface as IInputBox;
    protected IInfoBox InfoBox => UserInterface as IInfoBox;
    protected ISchemaDisplay SchemaDisplay => UserInterface as ISchemaDisplay;

    public override string ValidateSettings()
    {
        return string.Empty;
    }

    public override bool ApplySettings()
    {
        return true;
    }

    public override bool OpenAccess(IDeviceControllerUserInterface userInterface)
    {
        UserInterface = userInterface;
        // The interface is stored for the helpers above before it is checked.
        if (SchemaDisplay is null || InputBox is null || InfoBox is null)
        {
            var diagInfo = Device is null
                ? string.Empty
                : string.Format(CultureInfo.InvariantCulture, "[{0} - {1} ]:", Device.Name, Device.GetControllerName(GetType()));
            userInterface.ShowInfo(
                string.Format(CultureInfo.InvariantCulture, "{0} {1}", diagInfo,
                    Properties.Resources.M_InvalidUserInterfaceForThisTypeOfDeviceController),
                MessageBoxButtonsCross.None, SystemIconsCross.Exclamation);
            return false;
        }

        return true;
    }


    public override bool CloseAccess(IDeviceControllerUserInterface userInterface)
    {
        return true;
    }
}
