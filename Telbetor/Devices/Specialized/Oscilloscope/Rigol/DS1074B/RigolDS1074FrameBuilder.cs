/*
 * Empty frame-builder type supplied as the type argument to the communication and controller
 * classes.
 */
using Telbetor.Devices.Communication;

namespace Telbetor.Devices.Specialized.Oscilloscope.Rigol.DS1074B
{
    public class RigolDS1074FrameBuilder : DeviceCommunicationFrameBuilder
    {
    }
}
