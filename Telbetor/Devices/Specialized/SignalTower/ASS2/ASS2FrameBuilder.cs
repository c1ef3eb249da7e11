/*
 * Extends the ASS1 frame builder with one more command frame, which asks the tower for its button
 * state.
 */
using Telbetor.Security;
using Telbetor.Devices.Specialized.SignalTower.ASS1;

namespace Telbetor.Devices.Specialized.SignalTower.ASS2;

public class ASS2FrameBuilder : ASS1FrameBuilder
{
    internal byte[] CreateGetButtonStateFrame()
    {
        var frame = new byte[4];
 
        // Byte 0 is the buffer length minus 3, here 4 - 3 = 1, which is the same header rule the
        // base builder uses.
        frame[0] = (byte)(frame.Length - 3);
      
        frame[1] = 0x42;
       
        // The CRC is added only after every payload byte is set, and the returned array replaces
        // frame.
        frame = StandardCrcHelper.AppendCrc(frame);
        return frame;
    }
}
