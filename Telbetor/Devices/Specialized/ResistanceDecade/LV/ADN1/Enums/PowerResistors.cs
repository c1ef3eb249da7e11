/*
 * Power resistor choices: ByPass is 1, and the rest follow as 2, 3 and 4.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.ADN1.Enums
{
     public enum PowerResistors
     {
         None = 0,
         ByPass = 1,
         Resistor10Ohm,
         Resistor100Ohm,
         Resistor1kOhm
     }
}
