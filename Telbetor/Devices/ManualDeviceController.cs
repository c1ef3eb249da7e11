/*
 * Base for controllers of devices the operator handles by hand through dialogs instead of a
 * connection. Opening access only checks that the user interface offers schema display, input and
 * info dialogs, which derived classes use through the helpers below. Discovery reports the serial
 * number typed into the settings, and in a supervisor session that serial is required.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;
using Telbetor.Diagnostics;
using Telbetor.Enums;
using Telbetor.UI;

namespace Telbetor.Devices;

public abstract class ManualDeviceController<TDeviceControllerSettings> : ParameterizedDeviceController<TDeviceControllerSettings>, IDiscoverableManualDevice
    where TDeviceControllerSettings : DeviceControllerSettings, new()
{
    /// <summary>
    /// Each is null when the current user interface lacks that capability; OpenAccess refuses
    /// access in that case.
    /// </summary>
    protected IInputBox InputBox => UserInterface as IInputBox;
    protected IInfoBox InfoBox => UserInterface as IInfoBox;
    protected ISchemaDisplay SchemaDisplay => UserInterface as ISchemaDisplay;

    /// <summary>
    /// Requires the settings to be ManualControllerSettings or derived from it. Outside supervisor
    /// sessions no check is made and the settings count as valid.
    /// </summary>
    public override string ValidateSettings()
    {
        if (ApplicationInstance.RunArguments.Contains(SessionTypesArguments.Supervisor))
        {
            if ((ControllerSettings as ManualControllerSettings).DeviceSerialNumber.Length == 0)
            {
                return Properties.Resources.M_NoDeviceSerialNumber;
            }
        }

        return string.Empty;
    }


    public override bool OpenAccess(IDeviceControllerUserInterface userInterface)
    {
        UserInterface = userInterface;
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

    public DeviceDiscoveryResult ObtainDeviceParameters()
    {
        // Discovery is supported only in supervisor sessions; elsewhere it throws
        // NotImplementedException.
        if (!ApplicationInstance.RunArguments.Contains(SessionTypesArguments.Supervisor))
        {
            throw new NotImplementedException();
        }

        var result = new DeviceDiscoveryResult();

        if (!string.IsNullOrEmpty((ControllerSettings as ManualControllerSettings).DeviceSerialNumber))
        {
            result.OperationResult = true;

            // A non-empty DeviceName from ManualSimpleControllerSettings takes precedence.
            // Otherwise the name is that of the device's current controller type.
            if (ControllerSettings is ManualSimpleControllerSettings ter &&
                !string.IsNullOrEmpty(ter.DeviceName))
            {
                result.DeviceName = ter.DeviceName;
            }
            else
            {
                result.DeviceName = Device.GetControllerName(Device.Controller.GetType());
            }

            result.SerialNumber = (ControllerSettings as ManualControllerSettings).DeviceSerialNumber;
        }
        else
        {
            result.ErrorMessage = Properties.Resources.M_NoDeviceControllerSpecified;
            result.OperationResult = false;
        }

        return result;
    }

    protected void ShowInfo(string info)
    {
        // Any answer other than OK counts as cancellation, so the calling procedure stops through
        // OperationCanceledException.
        if (InfoBox.ShowInfo(info, MessageBoxButtonsCross.OK, SystemIconsCross.Information) == DialogResultCross.OK)
        {
            return;
        }

        throw new OperationCanceledException();
    }

    protected void ShowForcingInfo(string info)
    {
        // No buttons are offered and the dialog result is ignored.
        InfoBox.ShowInfo(info, MessageBoxButtonsCross.None, SystemIconsCross.Information);
    }

    protected InputBoxResult GetDouble([NotNull] string info)
    {
        return InputBox.GetDouble(null, true, info, string.Empty);
    }
}
