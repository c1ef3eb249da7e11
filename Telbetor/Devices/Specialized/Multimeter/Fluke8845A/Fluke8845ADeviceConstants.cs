namespace Telbetor.Devices.Specialized.Multimeter.Fluke8845A
{
    /// <summary>
    /// Constants shared by the SCPI meter drivers.
    /// </summary>
    public static class Fluke8845ADeviceConstants
    {
        public static class DeviceConstants
        {
            /// <summary>
            /// Length of the two-byte frame ending (CR LF) added to every command and cut from
            /// every reply.
            /// </summary>
            public const int FrameEndingLength = 2;
        }
    }
}
