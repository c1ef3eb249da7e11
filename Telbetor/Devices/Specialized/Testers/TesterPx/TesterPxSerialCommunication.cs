using Telbetor.Devices.CrossDevice;

namespace Telbetor.Devices.Specialized.Testers.TesterPx;

/// <summary>
/// Represents object which supports communication with device using serial port.
/// </summary>
public class TesterPxSerialCommunication : CrossSerialCommunication<TesterPxFrameBuilder>
{
    /// <inheritdoc/>
    public override string DeviceNameToSearch
    {
        get { return "TesterPxDevice"; }
    }

    internal byte[] Eg8010Steering(Enums.Eg8010Codes code, byte data)
    {
        // Four reply bytes are taken from offset 2 of the input buffer, after the two leading
        // bytes of the reply.
        var result = new byte[4];
        // The 2000 ms timeout is longer than the 500 and 1500 ms used for the other commands; 8 is
        // the expected reply length.
        CommunicateWithCrcConfirmation(FrameBuilder.CreateEg8010SteeringFrame(code, data), 2000, 8);
        Array.Copy(SerialPort.GetInputBuffer(), 2, result, 0, result.Length);
        // The order is reversed so that the last byte received ends up first in the result.
        Array.Reverse(result);
        return result;
    }

    /// <summary>
    /// Sets wiper value.
    /// </summary>
    internal void SetWiper(byte value)
    {
        CommunicateWithCrcConfirmation(FrameBuilder.CreateSetWiper(value), 500, 5);
        // The wiper reply has no payload, so its content is only checked for correctness.
        CheckAnswerCorrect();
    }

    /// <summary>
    /// Запрашивает у устройства текущее значение напряжения.
    /// </summary>
    /// <param name="voltages">Маска измеряемых напряжений или температура</param>
    /// <param name="notScaledResult">Полученное не масштабированное напряжение</param>
    /// <param name="scaledResult">Полученное масштабированное напряжение</param>
    public void GetVoltage(byte voltages, out float notScaledResult, out float scaledResult)
    {
        // The reply is 12 bytes long; the 8 bytes at offset 2 hold two 4-byte floats.
        CommunicateWithCrcConfirmation(FrameBuilder.CreateGetVoltageFrame(voltages), 1500, 12);
        var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        // Copies bytes 2 to 9 of the input buffer; the stream is rewound before the floats are
        // read.
        writer.Write(SerialPort.GetInputBuffer(), 2, 8);
        stream.Position = 0;
        // BinaryReader reads little-endian, so the unscaled value comes first and the scaled value
        // second.
        notScaledResult = reader.ReadSingle();
        scaledResult = reader.ReadSingle();
    }
}
