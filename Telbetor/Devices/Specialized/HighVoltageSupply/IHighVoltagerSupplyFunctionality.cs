/*
 * Declares DC supply control: set the voltage with or without a current limit, read the voltage
 * back, set the current limit, and switch outputs off or to standby.
 */
using NationalInstruments.VisaNS;
using Telbetor.Devices.Specialized.HighVoltageSupply;
using System.Diagnostics.CodeAnalysis;

namespace Telbetor.Devices.Specialized.HighVoltageSupply
{
    public interface IHighVoltagerSupplyFunctionality
    {
        void SetDCVoltage(double voltage, double maxCurrent);
        void SetDCVoltage(double voltage);
        double GetDCVoltage();
        void SetDCMaxCurrent(double current);
        void SetAllPowerSupplyOutputsOff();
        void SetPowerSupplyStandby(bool state);
    }
}
