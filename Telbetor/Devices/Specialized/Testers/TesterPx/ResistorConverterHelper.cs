/*
 * Maps a resistor choice to the relay ports that select it and lists every port that GetPorts can
 * return. Each call builds a new list, so a caller may change the result without affecting later
 * calls.
 */
using Telbetor.Devices.Specialized.Testers.TesterPx.Enums;

namespace Telbetor.Devices.Specialized.Testers.TesterPx;

internal static class ResistorConverterHelper
{
    internal static List<Ports> GetPorts(Resistors resistor)
    {
        var result = new List<Ports>();
        // A resistor value with no case here produces an empty list rather than an error.
        switch (resistor)
        {
            case Resistors.R0Ohm: 
                result.Add(Ports.K37);
                break;
            case Resistors.R5Ohm: 
                result.Add(Ports.K31); 
                break;
            case Resistors.R10Ohm: 
                result.Add(Ports.K32); 
                break;
            case Resistors.R150Ohm: 
                result.Add(Ports.K33);
                break;
            case Resistors.R1_9kOhm: 
                result.Add(Ports.K34);
                break;
            // R375kOhm needs both K35 and K36 closed, whereas R525kOhm closes K35 alone.
            case Resistors.R375kOhm: 
                result.Add(Ports.K35);
                result.Add(Ports.K36); 
                break;
            case Resistors.R525kOhm: 
                result.Add(Ports.K35); 
                break;
        }
        return result;
    }

    /// <summary>
    /// Все порты резисторов
    /// </summary>
    internal static List<Ports> AllResistorsPorts => new List<Ports>()
    {
        Ports.K31, Ports.K32, Ports.K33, Ports.K34, Ports.K35, Ports.K36, Ports.K37 
    };
}
