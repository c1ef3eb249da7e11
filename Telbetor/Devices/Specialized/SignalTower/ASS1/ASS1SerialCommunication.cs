/*
 * Binds the shared signal tower serial protocol to the ASS1 frame builder, with no additions.
 */
namespace Telbetor.Devices.Specialized.SignalTower.ASS1;

public class ASS1SerialCommunication : SignalTowerSerialCommunication<ASS1FrameBuilder>
{
}
