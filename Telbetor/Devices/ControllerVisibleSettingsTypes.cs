/*
 * Three explicit values; NotDefined is zero, so an unset field holds it by default.
 */
namespace Telbetor.Devices
{
    public enum ControllerVisibleSettingsTypes
    {
        NotDefined = 0,
        NeverHide = 1,
        HideOthers = 2
    }

} // namespace Telbetor.Devices
