/*
 * Command codes run 0 to 9 with no gaps; SendEvent is 0 and so is the default value of Command.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.HV.Srp.Enums
{
    public enum Command
    {
        SendEvent = 0,
        Update = 1,
        SaveSettings = 2,
        Calibrate = 3,
        KeyLock = 4,
        SetValue = 5,
        UnsetValue = 6,
        SetSensitivity = 7,
        SetSleep = 8,
        ResetMemoryOffset = 9,
    };
}
