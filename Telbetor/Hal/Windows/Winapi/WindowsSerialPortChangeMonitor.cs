/*
 * Watches WMI for plug-and-play entities appearing and disappearing and re-raises each match as
 * deviceAdded or deviceRemoved, with the entity's Name and DeviceID joined by a space as the
 * payload. A match needs a fixed ClassGuid and a Name containing COM; Bluetooth-enumerated entries
 * match only when their DeviceID also carries VID and PID. Nothing is watched until
 * SubscribeForSerialPortChangeEvent starts the two watchers, and Dispose detaches their handlers.
 */
using System;
using System.Management;

namespace Telbetor.Hal.Windows.Winapi
{
    public class WindowsSerialPortChangeMonitor : IDisposable, ISerialPortChangeMonitor
    {
        private bool disposedValue;
        private ManagementEventWatcher? watcherCreation;
        private ManagementEventWatcher? watcherDeletion;

#nullable disable
        public event EventHandler<string> deviceAdded;
        public event EventHandler<string> deviceRemoved;
#nullable enable


        public WindowsSerialPortChangeMonitor()
        {
        }


        public void SubscribeForSerialPortChangeEvent()
        {
            // WITHIN 2 makes WMI poll every 2 seconds, so a plug or unplug can be reported up to
            // about 2 seconds late.
            string ScopeQuery = "SELECT * FROM __InstanceCreationEvent WITHIN 2 WHERE TargetInstance ISA 'Win32_PnPEntity' AND ((TargetInstance.ClassGuid like '{4d36e978-e325-11ce-bfc1-08002be10318}' and TargetInstance.Name like '%%COM%%' and not TargetInstance.DeviceID like '%%BTHENUM%%')OR(TargetInstance.ClassGuid like '{4d36e978-e325-11ce-bfc1-08002be10318}' and TargetInstance.Name like '%%COM%%' and TargetInstance.DeviceID like '%%BTHENUM%%VID%%PID%%'))";
            // Any ManagementException is swallowed, so callers get no error. If the creation
            // watcher fails, the deletion watcher is never created. If the deletion watcher fails,
            // the creation watcher stays running.
            try
            {
                watcherCreation = new ManagementEventWatcher(
                    new WqlEventQuery(ScopeQuery));
                watcherCreation.EventArrived += new EventArrivedEventHandler(HandleCreation);
                watcherCreation.Start();

                ScopeQuery = "SELECT * FROM __InstanceDeletionEvent WITHIN 2 WHERE TargetInstance ISA 'Win32_PnPEntity' AND ((TargetInstance.ClassGuid like '{4d36e978-e325-11ce-bfc1-08002be10318}' and TargetInstance.Name like '%%COM%%' and not TargetInstance.DeviceID like '%%BTHENUM%%')OR(TargetInstance.ClassGuid like '{4d36e978-e325-11ce-bfc1-08002be10318}' and TargetInstance.Name like '%%COM%%' and TargetInstance.DeviceID like '%%BTHENUM%%VID%%PID%%'))";
                watcherDeletion = new ManagementEventWatcher(
                    new WqlEventQuery(ScopeQuery));
                watcherDeletion.EventArrived += new EventArrivedEventHandler(HandleRemoval);
                watcherDeletion.Start();
            }
            catch (ManagementException)
            {
            }
        }

        private void HandleCreation(object sender, EventArrivedEventArgs e)
        {
            // TargetInstance holds the Win32_PnPEntity snapshot. For example, Name "Dev (COM3)"
            // and DeviceID "ID1" produce the payload "Dev (COM3) ID1".
            var instance = (ManagementBaseObject)e.NewEvent.GetPropertyValue("TargetInstance");
            var name = instance.GetPropertyValue("Name").ToString();
            var deviceId = instance.GetPropertyValue("DeviceID").ToString();
            // The sender passed on is the ManagementEventWatcher, not this monitor.
            deviceAdded?.Invoke(sender, name + " " + deviceId);
        }

        private void HandleRemoval(object sender, EventArrivedEventArgs e)
        {
            var instance = (ManagementBaseObject)e.NewEvent.GetPropertyValue("TargetInstance");
            var name = instance.GetPropertyValue("Name").ToString();
            var deviceId = instance.GetPropertyValue("DeviceID").ToString();
            // Builds the same payload format as HandleCreation, so subscribers can pair a removal
            // with its earlier addition.
            deviceRemoved?.Invoke(sender, name + " " + deviceId);
        }

        /// <summary>
        /// Only unsubscribes the handlers, so no further events are forwarded. The null checks
        /// allow Dispose before any subscription, and the flag turns repeat calls into no-ops.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (watcherCreation != null)
                    {
                        watcherCreation.EventArrived -= HandleCreation;
                    }
                    if (watcherDeletion != null)
                    {
                        watcherDeletion.EventArrived -= HandleRemoval;
                    }
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
