/*
 * Combines the tester and voltage measurement interfaces, adds open and close access calls that
 * take a user interface and return a bool, and exposes parameters as an untyped Array.
 */
using System;

using Telbetor.Devices.CrossDevice.Interfaces;
using Telbetor.Devices.Specialized.Testers.TesterPx.Interfaces;

namespace Telbetor.Devices.Specialized.Testers.TesterPx
{
    public interface ITesterPxTesterDevice : ITesterPxDeviceFunctionality, IVoltagesMeasures
    {
        bool OpenAccess(IDeviceControllerUserInterface userInterface);
        bool CloseAccess(IDeviceControllerUserInterface userInterface);

        Array ParametersArray { get; }

    }
}
