/*
 * Adds a button-state query to the signal tower protocol for the ASS2 model. It sends the ASS2
 * button frame through the shared CRC-checked exchange and then reads the answer from the port's
 * input buffer.
 */
using System.Text;

namespace Telbetor.Devices.Specialized.SignalTower.ASS2;

public class ASS2SerialCommunication : SignalTowerSerialCommunication<ASS2FrameBuilder>
{
    public bool GetButtonState()
    {
        CommunicateWithCrcConfirmation(this.FrameBuilder!.CreateGetButtonStateFrame());
        // Only the first answer byte is decoded. ASCII "1" gives true and any other byte gives
        // false; no ACK check is made here.
        return Encoding.ASCII.GetString(this.SerialPort!.GetInputBuffer(), 0, 1).Equals("1") ? true : false;
    }
}
