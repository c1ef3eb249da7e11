/*
 * Abstract HID transport that keeps a Hid handle in a read/write property. No constructor sets the
 * handle, so it stays null until a caller assigns one. The frame builder can be supplied through
 * the protected constructor.
 */
using Telbetor.IO.HidCommunication;

namespace Telbetor.Devices.Communication;

public abstract class HidCommunicationBase : CommunicationBase
{
    private Hid m_Hid;

    protected HidCommunicationBase()
    {
    }

    protected HidCommunicationBase(DeviceCommunicationFrameBuilder frameBuilder)
        : this()
    {
        FrameBuilder = frameBuilder;
    }

    public Hid Hid
    {
        get => m_Hid;
        set => m_Hid = value;
    }
}
