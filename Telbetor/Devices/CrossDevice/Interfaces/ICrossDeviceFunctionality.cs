/*
 * Adds port switching to testability, settings autodetection and discovery. Ports are set or read
 * one at a time by ResultParametersPort, or in groups as PortStates lists. It also reports work
 * time, sends flash content with progress that can be polled, and switches the boot or user mode.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.CrossDevice.Containers;
using Telbetor.Devices.CrossDevice.Enums;

namespace Telbetor.Devices.CrossDevice.Interfaces;

public interface ICrossDeviceFunctionality :
    IControllerTestability,
    ISettingsAutodetection,
    IDiscoverableDeviceController
{
    void ClearAll();

    void SetState(ResultParametersPort portResult, bool state);

    void SetGroupStates(List<PortStates> portStates);

    void GetState(ResultParametersPort portResult, out bool state);

    List<PortStates> GetGroupStates(List<ResultParametersPort> resultsParametersPort);

    TimeSpan GetWorkTime();

    void FlashSend(List<byte> flashContent);

    double GetFlashSendProgress();

    void ChangeBootUserMode(BootUserMode bootUserMode);
}
