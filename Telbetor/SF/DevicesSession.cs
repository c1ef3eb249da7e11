/*
 * Extends Session with a device collection that a subclass builds when settings initialization
 * parameters are prepared. Devices is null until PrepareSettingsInitializationParameters runs, so
 * that call must come before SessionPrepared or ValidateSettings.
 */
using System.Collections.ObjectModel;
using Telbetor.Devices;

namespace Telbetor.SF
{
    public abstract class DevicesSession : Session
    {
        public Collection<ControlledDevice> Devices { get; private set; }

        protected abstract Collection<ControlledDevice> CreateDevicesCollection();

        public override bool SessionPrepared()
        {
            bool result = base.SessionPrepared();
            // Controllers are touched only after base preparation succeeds.
            if (!result) return false;

            foreach (ControlledDevice device in Devices)
            {
                // The access-time setting is read from the controller's runtime type, and
                // controllers whose type is not marked for full-time access are skipped here.
                if (DeviceControllerOpenAccessTimeAttribute.GetOpenAccessTime(device.Controller.GetType()) == DeviceControllerOpenAccessTime.FullTimeJustAfterSessionPreparationTillTermination)
                {
                    result = device.Controller.OpenAccess(UserInterface);
                    // The first failed OpenAccess stops the loop and becomes the result;
                    // controllers opened earlier in the loop are not closed here.
                    if (!result) break;
                }
            }
            return result;
        }

        public override string ValidateSettings()
        {
            string message = string.Empty;
            // The condition checks the message before each step, and the iterator stores the
            // current device's message, so the first non-empty message ends the loop. With three
            // devices where the second fails, devices 0 and 1 are validated and device 2 is not.
            // An empty collection returns an empty string.
            for (int i = 0; i < Devices.Count && message.Length == 0; message = Devices[i].ValidateSettings(), i++)
            { }
            return message;
        }
        public override void PrepareSettingsInitializationParameters()
        {
            Devices = CreateDevicesCollection();
        }
    }
}
