/*
 * Abstract VISA transport that keeps a VisaNS MessageBasedSession in the Visa property. No
 * constructor opens or assigns a session, so Visa stays null until a caller sets it. The frame
 * builder can arrive through the protected constructor.
 */
using NationalInstruments.VisaNS;

namespace Telbetor.Devices.Communication;

public abstract class VisaCommunicationBase : CommunicationBase
{
    private MessageBasedSession m_VisaSession;

    protected VisaCommunicationBase()
    {
    }

    protected VisaCommunicationBase(DeviceCommunicationFrameBuilder frameBuilder)
        : this()
    {
        FrameBuilder = frameBuilder;
    }

    public MessageBasedSession Visa
    {
        get => m_VisaSession;
        set => m_VisaSession = value;
    }
}
