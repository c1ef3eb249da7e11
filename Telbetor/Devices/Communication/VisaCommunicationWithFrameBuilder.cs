/*
 * Typed VISA transport. It creates a new TFrameBuilder for the base and exposes it through a
 * hiding FrameBuilder property that casts with as, returning null for other builder types.
 */
namespace Telbetor.Devices.Communication;

public abstract class VisaCommunicationWithFrameBuilder<TFrameBuilder> : VisaCommunicationBase where TFrameBuilder : DeviceCommunicationFrameBuilder, new()
{
    protected VisaCommunicationWithFrameBuilder()
        : base(new TFrameBuilder())
    {
    }

    public new TFrameBuilder FrameBuilder
    {
        get => base.FrameBuilder as TFrameBuilder;
        set => base.FrameBuilder = value;
    }
}
