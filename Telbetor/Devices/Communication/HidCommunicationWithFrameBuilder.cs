/*
 * Typed HID transport. The constructor creates a TFrameBuilder for the base. The hiding
 * FrameBuilder property reads it back with as, so it yields null if the base property holds a
 * different builder type.
 */
namespace Telbetor.Devices.Communication;

public abstract class HidCommunicationWithFrameBuilder<TFrameBuilder> : HidCommunicationBase where TFrameBuilder : DeviceCommunicationFrameBuilder, new()
{
    protected HidCommunicationWithFrameBuilder()
        : base(new TFrameBuilder())
    {
    }

    public new TFrameBuilder FrameBuilder
    {
        get => base.FrameBuilder as TFrameBuilder;
        set => base.FrameBuilder = value;
    }
}
