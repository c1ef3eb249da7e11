/*
 * Frame-builder type parameter for Tektronix VISA communication, adding no members to its base.
 */
using Telbetor.Devices.Communication;

namespace Telbetor.Devices.Specialized.Oscilloscope.Tektronix
{
    public class TektronixFrameBuilder : DeviceCommunicationFrameBuilder
    {

    }
}
