/*
 * Language choice: Rus is 0, so it is the default value.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.HV.Srp.Enums
{
    public enum Language
    {
        Rus = 0,
        Eng = 1
    }
}
