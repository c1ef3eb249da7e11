/*
 * Translates serial-port settings in both directions between the DCB enums and System.IO.Ports
 * values, for SerialPortMultiPlatform when it reads port settings into its DCB and applies the DCB
 * back to the port. Values with no counterpart fall to a default, so a round trip does not always
 * return the input.
 */
using Telbetor.IO.SerialCommunication.Advanced;

namespace Telbetor.Hal.MultiPlatform;

/// <summary>
/// Maps the DCB enums of Telbetor.IO.SerialCommunication.Advanced to and from the values of
/// System.IO.Ports.
/// </summary>
public static class SerialPortConverter
{
    public static DtrControl ConvertDtr(bool dtrEnable)
    {
        return dtrEnable ? DtrControl.Enabled : DtrControl.Disabled;
    }

    public static RtsControl ConvertRts(bool rtsEnable)
    {
        return rtsEnable ? RtsControl.Enabled : RtsControl.Disabled;
    }

    /// <summary>
    /// Any value other than Disabled counts as enabled, and the RTS overload below keeps the same
    /// rule, so RtsControl.Handshake also gives true.
    /// </summary>
    public static bool Convert(DtrControl dtrControl)
    {
        return dtrControl != DtrControl.Disabled;
    }

    public static bool Convert(RtsControl rtsControl)
    {
        return rtsControl != RtsControl.Disabled;
    }

    public static StopBits Convert(System.IO.Ports.StopBits stopBits)
    {
        switch (stopBits)
        {
            case System.IO.Ports.StopBits.OnePointFive:
                return StopBits.OnePointFiveStopBit;
            case System.IO.Ports.StopBits.Two:
                return StopBits.TwoStopBits;
            // StopBits.None and StopBits.One both land here as OneStopBit, and converting back
            // gives One, not None.
            default:
                return StopBits.OneStopBit;
        }
    }

    public static System.IO.Ports.StopBits Convert(StopBits stopBits)
    {
        switch (stopBits)
        {
            case StopBits.OnePointFiveStopBit:
                return System.IO.Ports.StopBits.OnePointFive;
            case StopBits.TwoStopBits:
                return System.IO.Ports.StopBits.Two;
            // Any DCB value not listed, including OneStopBit, gives One.
            default:
                return System.IO.Ports.StopBits.One;
        }
    }

    public static Parity Convert(System.IO.Ports.Parity parity)
    {
        switch (parity)
        {
            case System.IO.Ports.Parity.Odd:
                return Parity.OddParity;
            case System.IO.Ports.Parity.Even:
                return Parity.EvenParity;
            case System.IO.Ports.Parity.Mark:
                return Parity.MarkParity;
            // Parity.None and Parity.Space both become NoParity, so Space comes back from the
            // reverse conversion as None.
            default:
                return Parity.NoParity;
        }
    }

    public static System.IO.Ports.Parity Convert(Parity parity)
    {
        switch (parity)
        {
            case Parity.OddParity:
                return System.IO.Ports.Parity.Odd;
            case Parity.EvenParity:
                return System.IO.Ports.Parity.Even;
            case Parity.MarkParity:
                return System.IO.Ports.Parity.Mark;
            default:
                return System.IO.Ports.Parity.None;
        }
    }
}
