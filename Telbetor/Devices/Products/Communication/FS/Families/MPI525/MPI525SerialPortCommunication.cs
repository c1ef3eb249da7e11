/*
 * Sends the MPI525 integrator request frames and decodes each reply into a double. Each method
 * sets NumberOfBytesToRead to 10 and exchanges the frame from FrameBuilder with CRC confirmation.
 * It then copies the input buffer into a MemoryStream and reads the first 8 bytes as a
 * little-endian double.
 */
using System.IO;
using Telbetor;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.FS.Families.MPI525;

public class MPI525SerialPortCommunication<TFrameBuilder> : FSDeviceSerialPortCommunication<TFrameBuilder> where TFrameBuilder : MPI525FrameBuilder, new()
{
    internal double MeasureIntegrator(byte mode, byte count, ushort time, ushort zeroTime, byte shots, byte calibrate, ushort coeffID)
    {
        // Set before the exchange because this base-class state is shared, and every measurement
        // method overwrites it with its own reply length.
        NumberOfBytesToRead = 10;
        CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureIntegratorFrame(mode, count, time, zeroTime, shots, calibrate, coeffID), 20000, 5);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        // Rewinds to the start so that the double is read from buffer bytes 0-7.
        stream.Position = 0;
        return reader.ReadDouble();
    }

    internal double MeasureIntegratorRe(byte mode,byte count, ushort IntTime, ushort ZeroTime, byte Shots)
    {
        NumberOfBytesToRead = 10;
        CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureIntegratorReFrame(mode, count, IntTime, ZeroTime, Shots), 20000, 5);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        stream.Position = 0;
        return reader.ReadDouble();
    }
}
