/*
 * Reads a voltage measurement by sending a CRC-confirmed get-voltage request, then decodes an
 * unscaled and a scaled float from the reply.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.Loop.AZP3;

public class Azp3DecadeLoopSerialCommunication : CrossDevice.CrossSerialCommunication<Azp3DecadeLoopFrameBuilder>
{    

    public override string DeviceNameToSearch => nameof(Azp3DecadeLoopDevice);

    public void GetVoltage(byte voltages, out float notScaledResult, out float scaledResult)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateGetVoltageFrame(voltages),1500, 12);
        var dataStream = new MemoryStream();
        var br = new BinaryReader(dataStream);
        var reader = new BinaryWriter(dataStream);
        // Skips the first two reply bytes and copies the next eight, which hold the two 4-byte
        // floats.
        reader.Write(SerialPort.GetInputBuffer(), 2, 8);
        // Writing left the position at the end, so without this rewind ReadSingle would throw
        // EndOfStreamException.
        dataStream.Position = 0;
        notScaledResult = br.ReadSingle();
        scaledResult = br.ReadSingle();
    }
}
