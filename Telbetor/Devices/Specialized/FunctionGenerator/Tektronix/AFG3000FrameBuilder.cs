/*
 * Frame builder for the AFG3000 VISA communication; it adds no members to its base.
 */
using Telbetor.Devices.Communication;

namespace Telbetor.Devices.Specialized.FunctionGenerator.Tektronix
{
    public class AFG3000FrameBuilder : DeviceCommunicationFrameBuilder
    {
    }
}
