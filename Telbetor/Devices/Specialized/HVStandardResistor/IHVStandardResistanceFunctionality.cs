/*
 * Declares connecting a resistance with a current limit, both passed by reference, and
 * disconnecting it.
 */
using Telbetor.Enums;

namespace Telbetor.Devices.Specialized.HVStandardResistor
{
    public interface IHVStandardResistanceFunctionality
    {
        void ConnectResistance(ref double resistance, ref double imax);
        void DisconnectResistance();
    }
}
