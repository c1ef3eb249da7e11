/*
 * Explicit codes appear out of declaration order. They cover 0 and 3 to 9, plus two further codes
 * at 129 and 130.
 */
namespace Telbetor.Devices.Products.Major.Others.MRP201.Enums;
public enum RContRBeepChannel
{
    SetRelayOn = 0,
    SetDACValue = 9,
    SetGeneratorOFF = 5,
    SetGeneratorRBeep = 3,
    SetGeneratorRCont = 4,
    SetMeasureRBeep = 6,
    SetMeasureRContForward = 7,
    SetMeasureRContBackward = 8,
    SetRBeepGeneratorOffset = 129,
    SetRContGeneratorOffset = 130
}
