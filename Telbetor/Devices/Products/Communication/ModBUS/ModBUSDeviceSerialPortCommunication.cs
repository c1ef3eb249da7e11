using System;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.PQM;
using Telbetor.IO.SerialCommunication;

namespace Telbetor.Devices.Products.Communication.ModBUS;

/// <summary>
/// Modbus RTU master over a serial port: register reads (function 3) and writes (functions 6 and
/// 16), each frame ended by the Modbus CRC, low byte first. Register values travel high byte
/// first, as the standard says.
/// </summary>
public abstract class ModBUSDeviceSerialPortCommunication<TFrameBuilder> : SerialPortDeviceCommunicationWithFrameBuilder<TFrameBuilder>
    where TFrameBuilder : ModBUSDeviceFrameBuilder, new()
{
    /// <summary>
    /// Times a request is sent again when the answer is missing or fails its CRC.
    /// </summary>
    protected virtual int CommunicationAttempts => 3;

    public abstract string ObtainDeviceName(byte slaveAddress);

    /// <summary>
    /// Returns the data bytes of count registers from startAddress, two bytes per register.
    /// </summary>
    public byte[] ReadRegisters(byte slaveAddress, ushort startAddress, ushort count)
    {
        var answer = Communicate(slaveAddress, ModBusFunctionCode.ReadHoldingRegisters,
            new[] { (byte)(startAddress >> 8), (byte)startAddress, (byte)(count >> 8), (byte)count });
        if (answer[2] != 2 * count)
        {
            throw new AnswerIncorrectException(Device);
        }
        var data = new byte[answer[2]];
        Array.Copy(answer, 3, data, 0, data.Length);
        return data;
    }

    public void WriteSingleRegister(byte slaveAddress, ushort address, ushort value)
    {
        Communicate(slaveAddress, ModBusFunctionCode.WriteSingleRegister,
            new[] { (byte)(address >> 8), (byte)address, (byte)(value >> 8), (byte)value });
    }

    /// <summary>
    /// Writes data into consecutive registers from startAddress; an odd byte count is padded with
    /// a zero byte.
    /// </summary>
    public void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, byte[] data)
    {
        int count = (data.Length + 1) / 2;
        var package = new byte[5 + 2 * count];
        package[0] = (byte)(startAddress >> 8);
        package[1] = (byte)startAddress;
        package[2] = (byte)(count >> 8);
        package[3] = (byte)count;
        package[4] = (byte)(2 * count);
        data.CopyTo(package, 5);
        Communicate(slaveAddress, ModBusFunctionCode.WriteMultipleRegisters, package);
    }

    /// <summary>
    /// Sends the request and returns the whole answer, CRC included. The answer must come from the
    /// same slave with the same function; an exception answer (function | 0x80) is a refusal.
    /// </summary>
    protected byte[] Communicate(byte slaveAddress, ModBusFunctionCode functionCode, byte[] package)
    {
        var frame = FrameBuilder.CreateCommunicationFrame(slaveAddress, functionCode, package);
        for (int attempt = 1; ; attempt++)
        {
            SerialPort.SetOutputBuffer(frame);
            if (!SerialPort.Write(frame.Length))
            {
                throw new PortOperationException();
            }
            var answer = ReadAnswer(functionCode);
            if (answer != null && PQMStandardCrcHelper.DataCorrectMsb(answer, answer.Length - 2))
            {
                if (answer[0] != slaveAddress || (answer[1] & 0x7F) != (byte)functionCode)
                {
                    throw new AnswerIncorrectException(Device);
                }
                if ((answer[1] & 0x80) != 0)
                {
                    throw new CommandRefusedException(Device);
                }
                return answer;
            }
            if (attempt >= CommunicationAttempts)
            {
                if (answer == null)
                {
                    throw new NoResponseException(Device);
                }
                throw new AnswerIncorrectException(Device);
            }
        }
    }

    /// <summary>
    /// Reads the three header bytes first, then the rest, whose length the header gives: the byte
    /// count of a read answer, two CRC bytes of an exception answer, five more bytes of a write
    /// echo. Returns null when the answer is cut short.
    /// </summary>
    private byte[] ReadAnswer(ModBusFunctionCode functionCode)
    {
        if (!SerialPort.Read(3) || SerialPort.BytesRead < 3)
        {
            return null;
        }
        var header = SerialPort.GetInputBuffer();
        int rest = (header[1] & 0x80) != 0 ? 2
            : functionCode == ModBusFunctionCode.ReadHoldingRegisters || functionCode == ModBusFunctionCode.ReadInputRegister ? header[2] + 2
            : 5;
        if (!SerialPort.Read(rest, 3) || SerialPort.BytesRead < 3 + rest)
        {
            return null;
        }
        var answer = new byte[3 + rest];
        Array.Copy(SerialPort.GetInputBuffer(), answer, answer.Length);
        return answer;
    }
}
