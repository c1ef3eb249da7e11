namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums
{
    /// <summary>
    /// 0 means success; 2 to 4 and 5 to 7 follow the same order of Rh, then Rs, then both.
    /// </summary>
    public enum ReErrorNumber : int
    {
        NoError = 0,
        Interrupted = 1, // User interrupted
        RhTooBig = 2, // Limit exceeded for RH
        RsTooBig = 3, // Limit exceeded for RS
        RhRsTooBig = 4, // Limit exceeded for RH and RS
        RhDisconnected = 5, // Contact with RH lost
        RsDisconnected = 6, // Contact with RS lost
        RhRsDisconnected = 7, // Contact with RH and RS lost
        ReTooBig = 8, // Limit exceeded for Re
        CurrentTooLow = 9, // Minimum current required for measurement not reached
    }
}
