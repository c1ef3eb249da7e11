using System;
using System.IO;
using System.Linq;
using System.Text;
using Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.LoRa.Container;
using Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.LoRa.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa;

/// <summary>
/// Decodes the frames of one module reply, as the other LoRa containers do: every valid answer
/// frame of the expected types gives one entry, starting with the serial number of the device that
/// sent it, with the RSSI and SNR reported for it. Entries past the accepted frames stay empty.
/// </summary>
public abstract class IRM1AnswerContainer
{
    protected IRM1AnswerContainer(LoRaAnswerContainer loRaAnswerContainer, int minPayloadLength, params byte[] frameTypes)
    {
        LoRaAnswerContainer = loRaAnswerContainer;
        if (!loRaAnswerContainer.Result) return;
        if (loRaAnswerContainer.TextReturnValue.Length == 0) return;

        var frames = loRaAnswerContainer.TextReturnValue.Select(x => new CommunicationFrameContainer(x)).ToList();
        Transmitter = new string[frames.Count];
        Rssi = new float[frames.Count];
        Snr = new float[frames.Count];
        CreateArrays(frames.Count);

        var j = 0;
        foreach (var frame in frames)
        {
            if (frame.Result
                && frame.RequestResponse != RequestResponseType.Request
                && frameTypes.Contains(frame.FrameType)
                && frame.Payload.Length >= minPayloadLength)
            {
                var reader = new BinaryReader(new MemoryStream(frame.Payload));
                Transmitter[j] = ReadTransmitter(reader);
                ReadEntry(j, reader);
                Rssi[j] = float.TryParse(loRaAnswerContainer.TextReturnSignalParameters[2 * j], out float parsedRssi) ? parsedRssi : float.NaN;
                Snr[j] = float.TryParse(loRaAnswerContainer.TextReturnSignalParameters[2 * j + 1], out float parsedSnr) ? parsedSnr : float.NaN;
                j++;
            }
        }
    }

    public String[] Transmitter { get; private set; }
    public Single[] Rssi { get; private set; }
    public Single[] Snr { get; private set; }
    public LoRaAnswerContainer LoRaAnswerContainer { get; private set; }

    protected virtual string ReadTransmitter(BinaryReader reader) => IRM1Converter.SerialNumberFromFramePayloadToString(reader.ReadBytes(4));

    protected abstract void CreateArrays(int count);

    protected abstract void ReadEntry(int j, BinaryReader reader);

    /// <summary>
    /// The devices confirm a command with this byte.
    /// </summary>
    protected const byte Ack = 6;
}

/// <summary>
/// Identification answer: 6 ASCII serial characters, 3 number and 1 power characters, the device
/// name in 10 bytes padded with zeros, and 4 ASCII version characters.
/// </summary>
public class IdentificationContainer(LoRaAnswerContainer loRaAnswerContainer)
    : IRM1AnswerContainer(loRaAnswerContainer, 24, (byte)LoRaAnswerType.Identification)
{
    public String[] SerialNumber => Transmitter;
    public String[] DeviceName { get; private set; }
    public String[] FirmwareVersion { get; private set; }

    protected override string ReadTransmitter(BinaryReader reader) => Encoding.ASCII.GetString(reader.ReadBytes(6));

    protected override void CreateArrays(int count)
    {
        DeviceName = new string[count];
        FirmwareVersion = new string[count];
    }

    protected override void ReadEntry(int j, BinaryReader reader)
    {
        reader.ReadBytes(4);
        DeviceName[j] = Encoding.ASCII.GetString(reader.ReadBytes(10)).TrimEnd('\0');
        FirmwareVersion[j] = Encoding.ASCII.GetString(reader.ReadBytes(4));
    }
}

/// <summary>
/// Answer to pairing, forgetting, connecting and disconnecting: the answering device, the other
/// device of the pair and the confirmation byte.
/// </summary>
public class PairingContainer(LoRaAnswerContainer loRaAnswerContainer)
    : IRM1AnswerContainer(loRaAnswerContainer, 9, (byte)LoRaAnswerType.SetPairing, (byte)LoRaAnswerType.SetPairingForgot,
        (byte)LoRaAnswerType.SetConnected, (byte)LoRaAnswerType.SetDisconnected)
{
    public String[] Pair { get; private set; }
    public Boolean[] Result { get; private set; }

    protected override void CreateArrays(int count)
    {
        Pair = new string[count];
        Result = new bool[count];
    }

    protected override void ReadEntry(int j, BinaryReader reader)
    {
        Pair[j] = IRM1Converter.SerialNumberFromFramePayloadToString(reader.ReadBytes(4));
        Result[j] = reader.ReadByte() == Ack;
    }
}

/// <summary>
/// Answer to setting the date: the confirmation byte.
/// </summary>
public class SimpleResultContainer(LoRaAnswerContainer loRaAnswerContainer)
    : IRM1AnswerContainer(loRaAnswerContainer, 5, (byte)LoRaAnswerType.SetDate)
{
    public Boolean[] Result { get; private set; }

    protected override void CreateArrays(int count) => Result = new bool[count];

    protected override void ReadEntry(int j, BinaryReader reader) => Result[j] = reader.ReadByte() == Ack;
}

/// <summary>
/// Answer to setting the mode: the mode the device is in now.
/// </summary>
public class ModeContainer(LoRaAnswerContainer loRaAnswerContainer)
    : IRM1AnswerContainer(loRaAnswerContainer, 5, (byte)LoRaAnswerType.SetMode)
{
    public Mode[] Mode { get; private set; }

    protected override void CreateArrays(int count) => Mode = new Mode[count];

    protected override void ReadEntry(int j, BinaryReader reader) => Mode[j] = (Mode)reader.ReadByte();
}

/// <summary>
/// Current or stored measurement: date (Unix milliseconds), irradiance, the two temperatures in
/// hundredths of a degree, azimuth and tilt. A date out of range gives DateTime.MaxValue and a
/// false Result.
/// </summary>
public class MeasurementsContainer(LoRaAnswerContainer loRaAnswerContainer)
    : IRM1AnswerContainer(loRaAnswerContainer, 22, (byte)LoRaAnswerType.GetCurrentMemoryMeasure, NonVolatileMemoryFrameType)
{
    private const byte NonVolatileMemoryFrameType = 0x52;

    public DateTime[] Date { get; private set; }
    public Double[] Irradiation { get; private set; }
    public Double[] TemperatureA { get; private set; }
    public Double[] TemperaturePv { get; private set; }
    public UInt16[] Azimuth { get; private set; }
    public Int16[] Tilt { get; private set; }
    public Boolean[] Result { get; private set; }

    protected override void CreateArrays(int count)
    {
        Date = new DateTime[count];
        Irradiation = new double[count];
        TemperatureA = new double[count];
        TemperaturePv = new double[count];
        Azimuth = new ushort[count];
        Tilt = new short[count];
        Result = new bool[count];
    }

    protected override void ReadEntry(int j, BinaryReader reader)
    {
        Result[j] = true;
        try
        {
            Date[j] = DateTimeOffset.FromUnixTimeMilliseconds(reader.ReadInt64()).DateTime;
        }
        catch (ArgumentOutOfRangeException)
        {
            Date[j] = DateTime.MaxValue;
            Result[j] = false;
        }

        Irradiation[j] = reader.ReadUInt16();
        TemperatureA[j] = IRM1Converter.IntMaxToNan(reader.ReadInt16()) / 100.0;
        TemperaturePv[j] = IRM1Converter.IntMaxToNan(reader.ReadInt16()) / 100.0;
        Azimuth[j] = reader.ReadUInt16();
        Tilt[j] = reader.ReadInt16();
    }
}

/// <summary>
/// Address of the last measurement saved in the temporary memory.
/// </summary>
public class TemporaryMemoryLastAddressContainer(LoRaAnswerContainer loRaAnswerContainer)
    : IRM1AnswerContainer(loRaAnswerContainer, 6, 0x74)
{
    public UInt16[] Address { get; private set; }

    protected override void CreateArrays(int count) => Address = new ushort[count];

    protected override void ReadEntry(int j, BinaryReader reader) => Address[j] = reader.ReadUInt16();
}

/// <summary>
/// Answer to a temporary-memory read; only the answering device and its signal are decoded.
/// </summary>
public class TemporaryMemoryContainer(LoRaAnswerContainer loRaAnswerContainer)
    : IRM1AnswerContainer(loRaAnswerContainer, 4, 0x54)
{
    protected override void CreateArrays(int count)
    {
    }

    protected override void ReadEntry(int j, BinaryReader reader)
    {
    }
}
