/*
 * A single call that returns a DebugStatus snapshot from the implementing device.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;


public interface IDebug
{
    DebugStatus GetDebugStatus();
}
