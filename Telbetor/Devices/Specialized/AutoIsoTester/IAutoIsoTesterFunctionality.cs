/*
 * Declares one method that takes a connectors string and returns a resistance value.
 */
namespace Telbetor.Devices.Specialized.AutoIsoTester
{
    public interface IAutoIsoTesterFunctionality
    {
        double ConnectResistance(string connectors);
    }
}
