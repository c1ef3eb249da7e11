/*
 * Modes passed to ChangeBootUserMode; Boot is zero, so an unset value reads as Boot.
 */
namespace Telbetor.Devices.CrossDevice.Enums;

public enum BootUserMode
{
    Boot = 0,
    User = 1,
    UserForce = 2
}
