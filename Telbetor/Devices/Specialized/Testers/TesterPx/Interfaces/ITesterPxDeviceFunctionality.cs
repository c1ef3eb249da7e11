/*
 * Adds port control to the voltage measurements inherited from IVoltagesMeasures. Callers can
 * clear everything, set or read one port's on/off state, or read the states of a whole collection
 * of ports.
 */
using System.Collections.ObjectModel;
using Telbetor.Devices.CrossDevice.Containers;
using Telbetor.Devices.CrossDevice.Interfaces;
using Telbetor.Devices.Specialized.Testers.TesterPx.Containers;
using Telbetor.Devices.Specialized.Testers.TesterPx.Enums;

namespace Telbetor.Devices.Specialized.Testers.TesterPx.Interfaces
{
    public interface ITesterPxDeviceFunctionality : IVoltagesMeasures
    {
        void ClearAll();

        void SetState(ResultParametersPort resultParamatersPort, bool state);
        bool GetState(ResultParametersPort resultParamatersPort);
        Collection<PortStates> GetStates(Collection<ResultParametersPort> resultsParametersPort);
    }
}
