/*
 * Names test parameters; only one member is declared, with value zero.
 */
namespace Telbetor.Devices.Specialized.Testers.TesterPx.Enums
{
    public enum ParametersNames
    {
        TODODodacParametry_TenDodanyBoKolekcjaNieMozeBycPusta,
    }
}
