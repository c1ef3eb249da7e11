/*
 * Signal tower frame builder for the ASS1 model; it adds nothing to the shared frames.
 */
using Telbetor.Security;

namespace Telbetor.Devices.Specialized.SignalTower.ASS1;

public class ASS1FrameBuilder : SignalTowerFrameBuilder
{
}
