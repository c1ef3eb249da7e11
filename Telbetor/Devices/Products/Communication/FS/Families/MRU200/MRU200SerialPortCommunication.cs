/*
 * Talks to the MRU200 over its serial port. Each method sets NumberOfBytesToRead, sends a frame
 * built by FrameBuilder, and decodes the reply from the input buffer with a BinaryReader, which
 * reads integers and doubles little-endian. Measurement results are read from offset 3 and
 * pre-measurements from offset 4. The replies end in status bytes whose bits become entries in the
 * result's Errors, keyed by ReMeasureContainterError. Several modes (2P, 3P, 4P, the two clamp
 * modes, impact and resistivity) have a pre-measurement method beside their measurement method.
 * NumberOfBytesToRead is shared base state, so every method assigns it before its own exchange.
 */
using System.IO;
using System.Threading;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200;

public class MRU200SerialPortCommunication<TFrameBuilder> : FSDeviceSerialPortCommunication<TFrameBuilder> where TFrameBuilder : MRU200FrameBuilder, new ()
{
    /// <summary>
    /// Passed as the second argument of the CRC-confirmed exchange in 14 methods; the remaining
    /// exchanges pass literal values instead.
    /// </summary>
    private uint MeasureTimeount = 10000;

    internal double MeasureIntegrator(byte mode, byte count)
    {
        NumberOfBytesToRead = 10;
        // Blocks the calling thread for 2 seconds before the frame is sent, so each integrator
        // call takes at least that long.
        Thread.Sleep(2000);
        CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureIntegratorFrame(mode, count), 15000);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        // The result is the first 8 bytes of the 10 requested, read as one double.
        writer.Write(SerialPort.GetInputBuffer());
        stream.Position = 0;
        return reader.ReadDouble();
    }

    internal void SterringGenerator(float voltage, float current, byte mode)
    {
        // Only a single acknowledgement byte is expected, and it is exchanged without CRC
        // confirmation.
        NumberOfBytesToRead = 1;
        CommunicateWithoutCrcConfirmation(FrameBuilder.CreateSterringGeneratorFrame(voltage, current, mode),
            2000);
        // Reads InputBufferBytes directly; any first byte other than SignalAck is raised as
        // AnswerIncorrectException.
        if (SerialPort.InputBufferBytes[0] != SignalAck) throw new AnswerIncorrectException(Device);
    }

    /// <summary>
    /// Impact overload that takes raw range and timing values and returns its two doubles through
    /// out parameters instead of a container.
    /// </summary>
    internal void MeasureImpact(byte range, float rising, float falling, float soft, out double offset,
        out double resistance)
    {
        NumberOfBytesToRead = 18;
        CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureImpactFrame(range, rising, falling, soft),
            10000);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        stream.Position = 0;
        // The read order fixes the meaning: offset comes from bytes 0-7 and resistance from bytes
        // 8-15 of the 18 requested.
        offset = reader.ReadDouble();
        resistance = reader.ReadDouble();
    }

    /// <summary>
    /// Decodes a single double in the same way as the integrator; the mask and mode go straight
    /// into the frame.
    /// </summary>
    internal double MeasureAdcInternal(byte adcChannelMask, byte mode)
    {
        NumberOfBytesToRead = 10;
        CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureAdcInternalFrame(adcChannelMask, mode), 7000);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        stream.Position = 0;
        return reader.ReadDouble();
    }

    internal PreMeasureContainter PreMasureRe2P()
    {
        var result = new PreMeasureContainter();
        NumberOfBytesToRead = 24;
        CommunicateWithCrcConfirmation(FrameBuilder.CreateRe2PPreMeasureFrame(), MeasureTimeount, 1);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        // Pre-measurement layout: the first 4 bytes are skipped, voltage is at 4-11, frequency at
        // 12-19 and the status byte at 20.
        stream.Position = 4;
        result.Voltage = reader.ReadDouble();
        result.Frequency = reader.ReadDouble();

        var BitState = reader.ReadByte();
        // Only bits 0 and 2 of the status byte are mapped. For example, 0x05 sets both
        // VoltageOverflow and TemperatureError, while 0x02 leaves both false.
        result.Errors.Add(ReMeasureContainterError.VoltageOverflow, (BitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.TemperatureError, (BitState & 0x04) == 0x04);
        return result;
    }

    internal Re2PMeasureContainter MeasureRe2P(FrequencyEnum frequency, double autoZeroValue, bool autoZeroEnable)
    {
        var result = new Re2PMeasureContainter();
        NumberOfBytesToRead = 26;
        CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureRe2PFrame(frequency, autoZeroValue, autoZeroEnable),
            MeasureTimeount, 1);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        // Layout: Int16 frequency at 3-4, Re at 5-12, auto-zero value at 13-20, enable flag at 21,
        // then status bytes at 22 and 23.
        stream.Position = 3;
        result.Frequency = reader.ReadInt16();
        result.Re = reader.ReadDouble();
        result.AutoZero = reader.ReadDouble();
        result.AutoZeroEnable = reader.ReadBoolean();
        var bitState = reader.ReadByte();
        // In the first status byte, bit 0 is the error state, bit 1 is a dead battery and bit 2 is
        // noise. The next byte contributes only its bit 0.
        result.Errors.Add(ReMeasureContainterError.ErrorState, (bitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.BatteryDead, (bitState & 0x02) == 0x02);
        result.Errors.Add(ReMeasureContainterError.Noise, (bitState & 0x04) == 0x04);

        bitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.TemperatureTooHigh_Re, (bitState & 0x01) == 0x01);

        return result;
    }

    internal AutoZeroMeasureContainter MeasureAutoZero()
    {
        var result = new AutoZeroMeasureContainter();
        NumberOfBytesToRead = 16;
        CommunicateWithCrcConfirmation(FrameBuilder.CrateMeasureAutoZeroFrame(), MeasureTimeount, 1);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        // Auto-zero value at 3-10, completion flag at 11, status bytes at 12 and 13.
        stream.Position = 3;
        result.AutoZero = reader.ReadDouble();
        result.AutoZeroComplete = reader.ReadBoolean();
        var bitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.ErrorState, (bitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.BatteryDead, (bitState & 0x02) == 0x02);
        bitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.TemperatureTooHigh_Re, (bitState & 0x01) == 0x01);
        return result;
    }

    internal PreMeasureContainter PreMasureRe3P()
    {
        var result = new PreMeasureContainter();
        NumberOfBytesToRead = 23;
        CommunicateWithCrcConfirmation(FrameBuilder.CreateRe3PPreMeasureFrame(), MeasureTimeount, 1);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        // Same offsets as the 2P pre-measurement, here within 23 requested bytes.
        stream.Position = 4;
        result.Voltage = reader.ReadDouble();
        result.Frequency = reader.ReadDouble();

        var BitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.VoltageOverflow, (BitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.TemperatureError, (BitState & 0x04) == 0x04);
        return result;
    }

    internal Re3PMeasureContainter MeasureRe3P(FrequencyEnum frequency, VoltateEnum voltage)
    {
        var result = new Re3PMeasureContainter();
        NumberOfBytesToRead = 89;
        CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureRe3PFrame(frequency, voltage), MeasureTimeount, 1);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        // Fields: frequency 3-4, Re 5-12, Rh 13-20, Rs 21-28, Delta 29-36, battery flag 37, status
        // bytes 38 and 39.
        stream.Position = 3;
        result.Frequency = reader.ReadInt16();
        result.Re = reader.ReadDouble();
        result.Rh = reader.ReadDouble();
        result.Rs = reader.ReadDouble();
        result.Delta = reader.ReadDouble();
        result.BatteryState = reader.ReadBoolean();
        // Bits 0 through 3 of the first byte are mapped. For example, 0x0C marks only Limit and
        // Noise.
        var bitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.ErrorState, (bitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.BatteryDead, (bitState & 0x02) == 0x02);
        result.Errors.Add(ReMeasureContainterError.Limit, (bitState & 0x04) == 0x04);
        result.Errors.Add(ReMeasureContainterError.Noise, (bitState & 0x08) == 0x08);

        // In the second byte, bit 0 is temperature and bits 1-3 flag Rs, Rh, and both together, as
        // too high.
        bitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.TemperatureTooHigh_Re, (bitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.ResistanceTooHighRs_Re, (bitState & 0x02) == 0x02);
        result.Errors.Add(ReMeasureContainterError.ResistanceTooHighRh_Re, (bitState & 0x04) == 0x04);
        result.Errors.Add(ReMeasureContainterError.ResistanceTooHighRhRs_Re, (bitState & 0x08) == 0x08);
        return result;
    }

    internal PreMeasureContainter PreMasureRe4P()
    {
        var result = new PreMeasureContainter();
        NumberOfBytesToRead = 24;
        CommunicateWithCrcConfirmation(FrameBuilder.CreateRe4PPreMeasureFrame(), MeasureTimeount, 1);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        stream.Position = 4;
        result.Voltage = reader.ReadDouble();
        result.Frequency = reader.ReadDouble();

        var BitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.VoltageOverflow, (BitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.TemperatureError, (BitState & 0x04) == 0x04);
        return result;
    }

    internal Re4PMeasureContainter MeasureRe4P(FrequencyEnum frequency, VoltateEnum voltage)
    {
        var result = new Re4PMeasureContainter();
        NumberOfBytesToRead = 41;

        CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureRe4PFrame(frequency, voltage), MeasureTimeount, 0);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        // This reply has no battery flag, so the status bytes follow Delta directly at 37 and 38.
        stream.Position = 3;
        result.Frequency = reader.ReadInt16();
        result.Re = reader.ReadDouble();
        result.Rh = reader.ReadDouble();
        result.Rs = reader.ReadDouble();
        result.Delta = reader.ReadDouble();

        var bitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.ErrorState, (bitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.BatteryDead, (bitState & 0x02) == 0x02);
        result.Errors.Add(ReMeasureContainterError.Limit, (bitState & 0x04) == 0x04);
        result.Errors.Add(ReMeasureContainterError.Noise, (bitState & 0x08) == 0x08);

        bitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.TemperatureTooHigh_Re, (bitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.ResistanceTooHighRs_Re, (bitState & 0x02) == 0x02);
        result.Errors.Add(ReMeasureContainterError.ResistanceTooHighRh_Re, (bitState & 0x04) == 0x04);
        result.Errors.Add(ReMeasureContainterError.ResistanceTooHighRhRs_Re, (bitState & 0x08) == 0x08);
        return result;
    }

    internal PreMeasureContainter PreMasureRe3PClamps()
    {
        var result = new PreMeasureContainter();

        NumberOfBytesToRead = 31;

        CommunicateWithCrcConfirmation(FrameBuilder.CreateRe3PClampsPreMeasureFrame(), 1);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        stream.Position = 4;
        result.Voltage = reader.ReadDouble();
        result.Frequency = reader.ReadDouble();
        // Current is read as a third double, so this reply needs 4 + 24 + 1 = 29 bytes before its
        // 2 CRC bytes, which makes the 31 requested.
        result.Current = reader.ReadDouble();

        var BitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.VoltageOverflow, (BitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.TemperatureError, (BitState & 0x04) == 0x04);
        return result;
    }

    internal Re3PClampsMeasureContainter MeasureRe3PClamps(FrequencyEnum frequency, VoltateEnum voltage,
        double clampCalibration)
    {
        var result = new Re3PClampsMeasureContainter();
        NumberOfBytesToRead = 89;
        CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureRe3PCFrame(frequency, voltage, clampCalibration),
            MeasureTimeount, 0);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        // Frequency is read unsigned here, while the other modes read it signed; both reads take
        // bytes 3-4.
        stream.Position = 3;
        result.Frequency = reader.ReadUInt16();
        result.Re = reader.ReadDouble();
        // These six doubles (bytes 13-60) are read and discarded only to advance the stream.
        // Dropping any of them would shift Rh, Rs and Delta onto the wrong bytes.
        reader.ReadDouble();
        reader.ReadDouble();
        reader.ReadDouble();
        reader.ReadDouble();
        reader.ReadDouble();
        reader.ReadDouble();
        // Rh is at 61-68, Rs at 69-76 and Delta at 77-84, with status bytes at 85 and 86, leaving
        // 2 of the 89 requested bytes after them.
        result.Rh = reader.ReadDouble();
        result.Rs = reader.ReadDouble();
        result.Delta = reader.ReadDouble();

        var bitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.ErrorState, (bitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.BatteryDead, (bitState & 0x02) == 0x02);
        result.Errors.Add(ReMeasureContainterError.Limit, (bitState & 0x04) == 0x04);
        result.Errors.Add(ReMeasureContainterError.Noise, (bitState & 0x08) == 0x08);


        bitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.TemperatureTooHigh_Re, (bitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.ResistanceTooHighRs_Re, (bitState & 0x02) == 0x02);
        result.Errors.Add(ReMeasureContainterError.ResistanceTooHighRh_Re, (bitState & 0x04) == 0x04);
        result.Errors.Add(ReMeasureContainterError.ResistanceTooHighRhRs_Re, (bitState & 0x08) == 0x08);
        // Bit 4 flags a clamp current that is too low; only the two clamp measurement modes map
        // this error.
        result.Errors.Add(ReMeasureContainterError.CurrentTooLow_Clamps, (bitState & 0x10) == 0x10);
        return result;
    }

    internal PreMeasureContainter PreMasureRe2Clamps()
    {
        var result = new PreMeasureContainter();
        NumberOfBytesToRead = 23;

        CommunicateWithCrcConfirmation(FrameBuilder.CreateRe2ClampsPreMeasureFrame(), 1);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        stream.Position = 4;

        // Unlike the other pre-measurements, the first double is stored as Current and Voltage is
        // left unset.
        result.Current = reader.ReadDouble();
        result.Frequency = reader.ReadDouble();

        var BitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.VoltageOverflow, (BitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.TemperatureError, (BitState & 0x04) == 0x04);
        return result;
    }

    internal Re2ClampsMeasureContainter MeasureRe2C(FrequencyEnum frequency, double clampsCalibration)
    {
        var result = new Re2ClampsMeasureContainter();
        NumberOfBytesToRead = 17;

        CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureRe2CFrame(frequency, clampsCalibration),
            MeasureTimeount, 0);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        SerialPort.GetInputBuffer();
        writer.Write(SerialPort.GetInputBuffer());
        // Reply: frequency 3-4, Re 5-12, status bytes 13 and 14, within the 17 requested.
        stream.Position = 3;

        result.Frequency = reader.ReadInt16();
        result.Re = reader.ReadDouble();
        var bitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.ErrorState, (bitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.BatteryDead, (bitState & 0x02) == 0x02);
        // This mode takes noise from bit 3 of the first byte, where the 2P mode uses bit 2; bit 2
        // is not mapped here.
        result.Errors.Add(ReMeasureContainterError.Noise, (bitState & 0x08) == 0x08);


        bitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.TemperatureTooHigh_Re, (bitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.CurrentTooLow_Clamps, (bitState & 0x10) == 0x10);
        // In the second byte, bit 0 is temperature, bit 4 is low clamp current and bit 5 is clamps
        // not connected. For example, 0x21 sets temperature and not-connected.
        result.Errors.Add(ReMeasureContainterError.ClampsNotConnected, (bitState & 0x20) == 0x20);

        return result;
    }

    internal PreMeasureContainter PreMasureReImpact()
    {
        var result = new PreMeasureContainter();
        NumberOfBytesToRead = 24;
        CommunicateWithCrcConfirmation(FrameBuilder.CreateReImpactPreMeasureFrame(), MeasureTimeount, 1);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        stream.Position = 4;
        result.Voltage = reader.ReadDouble();
        result.Frequency = reader.ReadDouble();

        var BitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.VoltageOverflow, (BitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.TemperatureError, (BitState & 0x04) == 0x04);
        return result;
    }

    /// <summary>
    /// Overload told apart from the raw impact call by its enum parameters. It waits 25000 on the
    /// exchange, the largest value this class passes.
    /// </summary>
    internal ImpactMeasureContainter MeasureImpact(FrequencyEnum frequency, RiseTimeEnum riseTime)
    {
        var result = new ImpactMeasureContainter();
        NumberOfBytesToRead = 41;

        CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureImpactFrame(frequency, riseTime), 25000);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        // Same offsets as the 4P reply, with the first double stored as Ze.
        stream.Position = 3;
        result.Frequency = reader.ReadInt16();
        result.Ze = reader.ReadDouble();
        result.Rh = reader.ReadDouble();
        result.Rs = reader.ReadDouble();
        result.Delta = reader.ReadDouble();

        var bitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.ErrorState, (bitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.BatteryDead, (bitState & 0x02) == 0x02);
        result.Errors.Add(ReMeasureContainterError.Limit, (bitState & 0x04) == 0x04);
        result.Errors.Add(ReMeasureContainterError.Noise, (bitState & 0x08) == 0x08);


        bitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.TemperatureTooHigh_Re, (bitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.ResistanceRsExceeded1000Ohm, (bitState & 0x02) == 0x02);
        result.Errors.Add(ReMeasureContainterError.ResistanceRhExceeded1000Ohm, (bitState & 0x04) == 0x04);
        result.Errors.Add(ReMeasureContainterError.ResistanceRhRsExceeded1000Ohm, (bitState & 0x08) == 0x08);
        // Bits 0-3 of the second byte map to the errors named for 1000 Ohm, and bit 7 (0x80) adds
        // the one named for 10 Ohm; bits 4-6 are ignored.
        result.Errors.Add(ReMeasureContainterError.ResistanceEsEExceeded10Ohm, (bitState & 0x80) == 0x80);
        return result;
    }

    internal CurrentMeasureContainter MeasureCurrent(FrequencyEnum frequency, ClampTypesEnum clampTypes)
    {
        var result = new CurrentMeasureContainter();
        NumberOfBytesToRead = 15;

        CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureCurrentFrame(frequency, clampTypes), MeasureTimeount,
            1);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        // The reply holds only frequency at 3-4 and current at 5-12, 13 of the 15 requested bytes,
        // and no status byte is read.
        stream.Position = 3;
        result.Frequency = reader.ReadInt16();
        result.Current = reader.ReadDouble();
        return result;
    }

    internal PreMeasureContainter PreMasureResistivity()
    {
        var result = new PreMeasureContainter();
        NumberOfBytesToRead = 24;
        CommunicateWithCrcConfirmation(FrameBuilder.CreatePreResistivityMeasureFrame(), MeasureTimeount, 1);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        // Same pre-measurement offsets as the other modes: voltage 4-11, frequency 12-19, status
        // 20.
        stream.Position = 4;
        result.Voltage = reader.ReadDouble();
        result.Frequency = reader.ReadDouble();

        var BitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.VoltageOverflow, (BitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.TemperatureError, (BitState & 0x04) == 0x04);
        return result;
    }

    internal ResistivityMeasureContainter MeasureResistivity(FrequencyEnum frequency, int length)
    {
        var result = new ResistivityMeasureContainter();
        NumberOfBytesToRead = 49;
        CommunicateWithCrcConfirmation(FrameBuilder.CreateResistivityMeasureFrame(frequency, length), MeasureTimeount,
            1);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        // Fields: frequency 3-4, per-meter resistivity 5-12, per-foot resistivity 13-20, Rh 21-28,
        // Rs 29-36, Delta 37-44, and status bytes 45 and 46 of the 49 requested.
        stream.Position = 3;
        result.Frequency = reader.ReadInt16();
        result.ResistivityMeter = reader.ReadDouble();
        result.ResistivityFoot = reader.ReadDouble();
        result.Rh = reader.ReadDouble();
        result.Rs = reader.ReadDouble();
        result.Delta = reader.ReadDouble();

        var bitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.ErrorState, (bitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.BatteryDead, (bitState & 0x02) == 0x02);
        result.Errors.Add(ReMeasureContainterError.Limit, (bitState & 0x04) == 0x04);
        result.Errors.Add(ReMeasureContainterError.Noise, (bitState & 0x08) == 0x08);

        bitState = reader.ReadByte();
        result.Errors.Add(ReMeasureContainterError.TemperatureTooHigh_Re, (bitState & 0x01) == 0x01);
        result.Errors.Add(ReMeasureContainterError.ResistanceTooHighRs_Re, (bitState & 0x02) == 0x02);
        result.Errors.Add(ReMeasureContainterError.ResistanceTooHighRh_Re, (bitState & 0x04) == 0x04);
        result.Errors.Add(ReMeasureContainterError.ResistanceTooHighRhRs_Re, (bitState & 0x08) == 0x08);
        // Bit 6 (0x40) of the second byte is mapped only in this mode and flags Re as too high.
        result.Errors.Add(ReMeasureContainterError.ResistanceTooHighRe, (bitState & 0x40) == 0x40);
        return result;
    }

    internal double ClampsCalibration()
    {
        NumberOfBytesToRead = 16;
        CommunicateWithCrcConfirmation(FrameBuilder.CreateClampsCalibrationFrame(), MeasureTimeount, 1);
        using var stream = new MemoryStream();
        var reader = new BinaryReader(stream);
        var writer = new BinaryWriter(stream);
        writer.Write(SerialPort.GetInputBuffer());
        // The calibration result is one double at bytes 3-10 of the 16 requested; no status byte
        // is read.
        stream.Position = 3;

        return reader.ReadDouble();
    }
}
