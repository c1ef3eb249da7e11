/*
 * Front panel keys by number. The numbers do not follow digit order, e.g. Button0 is 2, Button1 is
 * 12 and Button3 is 3.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.HV.Srp.Enums
{
    public enum FrontButton
    {
        ButtonGOhm = 0,
        ButtonShift = 1,
        Button0 = 2,
        Button3 = 3,
        Button2 = 4,
        Button9 = 5,
        Button8 = 6,
        Button7 = 7,
        ButtonMOhm = 8,
        ButtonTOhm = 9,
        ButtonStart = 10,
        ButtonComma = 11,
        Button1 = 12,
        Button6 = 13,
        Button5 = 14,
        Button4 = 15
    }
}
