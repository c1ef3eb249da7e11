/*
 * Static wrappers that pass device-notification registration, its release, and device-path lookup
 * by interface GUID straight to the static HidMultiPlatform members. FindDeviceFromGuid takes the
 * path list by ref, so the callee may replace the caller's list object.
 */
using System;
using System.Collections.Generic;
using Telbetor.Hal.MultiPlatform;

namespace Telbetor.IO.HidCommunication
{
    public static class DeviceManagement
    {
        public static IntPtr RegisterForDeviceNotifications(IntPtr formHandle, Guid classId)
        {
            return HidMultiPlatform.RegisterForDeviceNotifications(formHandle, classId);
        }

        public static void StopReceivingDeviceNotifications(IntPtr deviceNotificationHandle)
        {
            HidMultiPlatform.StopReceivingDeviceNotifications(deviceNotificationHandle);
        }

        public static bool FindDeviceFromGuid(Guid myGuid, ref System.Collections.Generic.List<string> devicePaths)
        {
            return HidMultiPlatform.FindDeviceFromGuid(myGuid, ref devicePaths);
        }
    }
}
