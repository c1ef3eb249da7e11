/*
 * Base for device controllers that reach their device over HID. It creates the typed HID
 * communication object with a fresh Hid, points that Hid at the path held in the settings, and
 * opens or closes it on request. The usual order is ApplySettings to set the path, then OpenAccess
 * to store the user interface and open the Hid, then work, then CloseAccess. The user interface
 * passed to OpenAccess also serves as the background procedure runner, and the Run methods only
 * forward to it.
 */
using System.Globalization;
using JetBrains.Annotations;
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Enums;
using Telbetor.IO.HidCommunication;
using Telbetor.Security;
using Telbetor.UI;

namespace Telbetor.Devices;

public abstract class HidController<THidCommunication, TFrameBuilder> : ParameterizedDeviceController<HidControllerSettings>, IBackgroundProcedureController
    where THidCommunication : HidCommunicationWithFrameBuilder<TFrameBuilder>, new()
    where TFrameBuilder : DeviceCommunicationFrameBuilder, new()
{
    /// <summary>
    /// Each controller gets its own communication object and Hid instance. The Hid property below
    /// reads and writes the Hid held by HidCommunication, so replacing HidCommunication also
    /// changes what Hid returns.
    /// </summary>
    protected HidController()
    {
        HidCommunication = new THidCommunication();
        HidCommunication.Hid = new Telbetor.IO.HidCommunication.Hid();
    }

    public THidCommunication HidCommunication { get; set; }

    public Hid Hid
    {
        get => HidCommunication.Hid;
        set => HidCommunication.Hid = value;
    }

    public IBackgroundProcedureController BackgroundProcedureController { get; set; }

    /// <summary>
    /// An open Hid is closed first so that the new path takes effect on the next open. If closing
    /// fails, the old path is kept and false is returned. The Hid is not reopened here, so
    /// OpenAccess has to follow.
    /// </summary>
    public override bool ApplySettings()
    {
        var result = true;

        if (Hid.IsOpen)
        {
            result = Hid.Close();
        }

        if (result)
        {
            Hid.DevicePath = ControllerSettings.HidIdentityPath;
        }

        return result;
    }


    public override bool OpenAccess(IDeviceControllerUserInterface userInterface)
    {
        UserInterface = userInterface;
        var result = true;
        // The user interface doubles as the runner for background procedures, and access is
        // refused without one. With a null interface no message can be shown, so false is returned
        // silently.
        BackgroundProcedureController = userInterface;
        if (BackgroundProcedureController is null)
        {
            var diagInfo = Device is null
                ? string.Empty
                : string.Format(CultureInfo.InvariantCulture, "[{0} - {1} ]:", Device.Name, Device.GetControllerName(GetType()));
            userInterface?.ShowInfo(
                string.Format(CultureInfo.InvariantCulture, "{0} {1}", diagInfo,
                    Properties.Resources.M_InvalidUserInterfaceForThisTypeOfDeviceController),
                MessageBoxButtonsCross.None, SystemIconsCross.Exclamation);
            return false;
        }

        // An Hid that is already open is left as it is and counts as success.
        if (!Hid.IsOpen)
        {
            if (userInterface != null)
            {
                // Only the three listed exception types become a message and a false result. Any
                // other exception from Open propagates to the caller.
                try
                {
                    result = Hid.Open();
                }
                catch (FormatException ex)
                {
                    var diagInfo = Device is null
                        ? string.Empty
                        : string.Format(CultureInfo.InvariantCulture, "[{0} - {1} ]:", Device.Name, Device.GetControllerName(GetType()));

                    userInterface.ShowInfo(
                        string.Format(CultureInfo.InvariantCulture, "{0} {1}", diagInfo,
                            ex.Message),
                        MessageBoxButtonsCross.None, SystemIconsCross.Exclamation);
                    result = false;
                }
                catch (CannotOpenHidException ex)
                {
                    var diagInfo = Device is null
                        ? string.Empty
                        : string.Format(CultureInfo.InvariantCulture, "[{0} - {1} ]:", Device.Name, Device.GetControllerName(GetType()));

                    userInterface.ShowInfo(
                        string.Format(CultureInfo.InvariantCulture, "{0} {1}", diagInfo,
                            ex.Message),
                        MessageBoxButtonsCross.None, SystemIconsCross.Exclamation);
                    result = false;
                }
                catch (HidCommunicationAlreadyOpenException ex)
                {
                    var diagInfo = Device is null
                        ? string.Empty
                        : string.Format(CultureInfo.InvariantCulture, "[{0} - {1} ]:", Device.Name, Device.GetControllerName(GetType()));

                    userInterface.ShowInfo(
                        string.Format(CultureInfo.InvariantCulture, "{0} {1}", diagInfo,
                            ex.Message),
                        MessageBoxButtonsCross.None, SystemIconsCross.Exclamation);
                    result = false;
                }
            }
            else
            {
                result = Hid.Open();
            }
        }

        return result;
    }


    /// <summary>
    /// The user interface argument is not used. The result depends only on the Hid state, and an
    /// Hid that is already closed counts as success.
    /// </summary>
    public override bool CloseAccess(IDeviceControllerUserInterface userInterface)
    {
        var result = true;


        if (Hid.IsOpen)
        {
            result = Hid.Close();
        }

        return result;
    }

    /// <summary>
    /// An empty string means the settings are valid; any other value is the message to show.
    /// </summary>
    public override string ValidateSettings()
    {
        if (ControllerSettings.HidIdentityPath.Length == 0)
        {
            return Properties.Resources.M_NoHidSelected;
        }

        return string.Empty;
    }


    /// <summary>
    /// The Run methods rely on a successful OpenAccess, which is what sets
    /// BackgroundProcedureController.
    /// </summary>
    public void Run([NotNull] BackgroundProcedure backgroundProcedure, string message)
    {
        BackgroundProcedureController.Run(backgroundProcedure, message);
    }

    public void Run([NotNull] BackgroundProcedure backgroundProcedure, BackgroundProcedureMessenger messenger)
    {
        BackgroundProcedureController.Run(backgroundProcedure, messenger);
    }

    public void RunWithProgress([NotNull] BackgroundProcedureWithProgress backgroundProcedure, string message)
    {
        BackgroundProcedureController.RunWithProgress(backgroundProcedure, message);
    }

    public void RunWithProgress([NotNull] BackgroundProcedureWithProgress backgroundProcedure, BackgroundProcedureMessenger messenger)
    {
        BackgroundProcedureController.RunWithProgress(backgroundProcedure, messenger);
    }
}
