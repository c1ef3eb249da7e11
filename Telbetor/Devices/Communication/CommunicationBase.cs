/*
 * Abstract transport root holding the frame builder that the serial, HID and VISA bases set.
 */
namespace Telbetor.Devices.Communication;

public abstract class CommunicationBase
{
    public DeviceCommunicationFrameBuilder FrameBuilder { get; set; }
}
