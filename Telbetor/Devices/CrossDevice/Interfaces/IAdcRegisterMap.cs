/*
 * Sends commands that take no arguments and reads or writes 16-bit register values, either one
 * address at a time or as an array for an address. It returns the whole map as a list of
 * containers.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.CrossDevice.Interfaces;

public interface IAdcRegisterMap
{
    void SetNoOperation();

    void SetReset();

    void SetStandby();

    void SetWakeup();

    void SetLock();

    void SetUnlock();

    void SetRegister(byte address, ushort registerValue);

    void GetRegister(byte address, out ushort registerValue);

    void SetRegisterMap(byte adress, ushort[] registerValue);

    List<RegisterMapContainer> GetRegisterMap();
}
