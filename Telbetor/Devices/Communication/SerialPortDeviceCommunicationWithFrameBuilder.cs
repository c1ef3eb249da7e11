/*
 * Serial transport bound to a concrete TFrameBuilder. The class is not abstract, but its protected
 * constructor still restricts creation to subclasses. The hiding FrameBuilder property casts with
 * as, giving null for a builder of another type.
 */
namespace Telbetor.Devices.Communication;

public class SerialPortDeviceCommunicationWithFrameBuilder<TFrameBuilder> : SerialPortDeviceCommunicationBase where TFrameBuilder : DeviceCommunicationFrameBuilder, new()
{
    protected SerialPortDeviceCommunicationWithFrameBuilder()
        : base(new TFrameBuilder())
    {
    }

    public new TFrameBuilder FrameBuilder
    {
        get => base.FrameBuilder as TFrameBuilder;
        set => base.FrameBuilder = value;
    }
}
