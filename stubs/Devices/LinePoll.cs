// Waiting for data on a serial line with a time limit (poll of the C library), so that a
// stand-in's reader can be stopped before its line is closed: a read left blocked on a closed
// descriptor is restarted by the runtime's signals on whatever file reuses that number.
using System.Runtime.InteropServices;

namespace Stubs.Devices
{
    internal static class LinePoll
    {
        /// <summary>
        /// True when data (or a hang-up) has come on the line within timeout ms.
        /// </summary>
        public static bool Wait(FileStream line, int timeout)
        {
            var wait = new PollFd { Fd = (int)line.SafeFileHandle.DangerousGetHandle(), Events = 1 };
            return poll(ref wait, 1, timeout) > 0;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int Fd;
            public short Events;
            public short Revents;
        }

        [DllImport("libc")]
        private static extern int poll(ref PollFd fd, uint count, int timeout);
    }
}
