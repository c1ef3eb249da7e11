using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506;

/// <summary>
/// Class <c>MPI506FrameBuilder</c>
/// Contains all methods relative to send controller requests.
/// </summary>
public class MPI506FrameBuilder : PAT86FrameBuilder
{
    /// <summary>
    /// Measurement with no scal RMS.
    /// </summary>
    internal byte[] CreateMeasureNoScaleRmsAvgFrame(byte channel)
    {
        // Each builder passes the command byte first, then its parameters, to ResultFrameCreator,
        // which wraps them into a full frame.
        return ResultFrameCreator(new byte[] { 97, channel });
    }

    /// <summary>
    /// Check measurement RMS average.
    /// </summary>
    internal byte[] CreateCheckMeasureRmsAvgFrame(byte channel)
    {
        return ResultFrameCreator(new byte[] { 98, channel });
    }

    /// <summary>
    /// Set generator control flag on Rx.
    /// </summary>
    internal byte[] CreateSetRxGeneratorFrame()
    {
        // Command 71 selects a generator control flag; the second byte picks the target and the
        // third carries its setting.
        return ResultFrameCreator(new byte[] { 71, 120, 0 });
    }

    /// <summary>
    /// Set generator control flag on Rcont.
    /// </summary>
    internal byte[] CreateSetRContGeneratorFrame()
    {
        return ResultFrameCreator(new byte[] { 71, 99, 0 });
    }

    /// <summary>
    /// Set generator control flag on Re.
    /// </summary>
    internal byte[] CreateSetReGeneratorFrame(ReGeneratorSettings generatorSettings)
    {
        // The settings enum value is sent as one byte, so its values must fit in 0-255.
        return ResultFrameCreator(new byte[] { 71, 101, (byte)generatorSettings });
    }

    /// <summary>
    /// Sen command for make the next calibration bigger.
    /// </summary>
    internal byte[] CreateSetLoopBigForNextCalibrationMeasureFrame()
    {
        return ResultFrameCreator(new byte[] { 71, 76, 0 });
    }

    /// <summary>
    /// Get Int Results command.
    /// </summary>
    internal byte[] CreateGetIntResultsFrame()
    {
        return ResultFrameCreator(new byte[] { 73 });
    }

    /// <summary>
    /// Set DAC value.
    /// </summary>
    internal byte[] CreateSetDacGeneratorFrame(ushort dacValue)
    {
        // The DAC value goes low byte first, e.g. 0x0312 is sent as 0x12, 0x03.
        return ResultFrameCreator(new byte[] { 100, (byte)dacValue, (byte)(dacValue >> 8) });
    }

    /// <summary>
    /// Set RCD generator.
    /// </summary>
    internal byte[] CreateSetRcdGeneratorFrame(float current, RcdShape rcdShape)
    {
        // Shapes not listed below fall back to 114, the same code as a positive sine.
        byte encode = 114;
        switch (rcdShape)
        {
            case RcdShape.RcdSinPositive:
                encode = 114;
                break;
            case RcdShape.RcdSinNegative:
                encode = 107;
                break;
            case RcdShape.RcdHalfSinPositive:
                encode = 108;
                break;
            case RcdShape.RcdHalfSinNegative:
                encode = 109;
                break;
            case RcdShape.RcdDcPositive:
                encode = 115;
                break;
            case RcdShape.RcdDcNegative:
                encode = 116;
                break;
        }

        var cmdAndParameters = new byte[6];
        cmdAndParameters[0] = 87;
        cmdAndParameters[1] = encode;
        // The current is sent as a 4-byte IEEE float in the machine's byte order, little-endian on
        // common platforms, filling bytes 2-5.
        Array.Copy(BitConverter.GetBytes(current), 0, cmdAndParameters, 2, 4);

        return ResultFrameCreator(cmdAndParameters);
    }

    /// <summary>
    /// Set Re range before re-calibration.
    /// </summary>
    internal byte[] CreateRcdReCalibrationFrame(RcdReRange rcdReRange)
    {
        return ResultFrameCreator(new byte[] { 114, (byte)rcdReRange });
    }

    /// <summary>
    /// Bluetooth uption name.
    /// </summary>
    internal byte[] CreateBluetoothUpdateNameFrame()
    {
        return ResultFrameCreator(new byte[] { 75, 54 });
    }

    /// <summary>
    /// Debug measurement loop.
    /// </summary>
    internal byte[] CreateLoopMeasureDebugFrame()
    {
        return ResultFrameCreator(new byte[] { 76 });
    }

    /// <summary>
    /// Self-test create Frame.
    /// </summary>
    internal byte[] CreateSelfTestFrame(SelfTestMPI506 selfTest)
    {
        return ResultFrameCreator(new byte[] { 116, (byte)selfTest });
    }

    /// <summary>
    /// Frame for reading counters.
    /// </summary>
    public override byte[] CreateReadServiceCountersFrame()
    {
        return ResultFrameCreator(new byte[] { 99 });
    }

    /// <summary>
    /// Read setup.
    /// </summary>
    public byte[] CreateGetSetupFrame(ushort offset, ushort size)
    {
        // Offset and size are each sent low byte first, e.g. offset 0x0100 with size 0x0020 gives
        // 85, 0x00, 0x01, 0x20, 0x00.
        return ResultFrameCreator(new byte[] { 85, (byte)offset, (byte)(offset >> 8), (byte)size, (byte)(size >> 8) });
    }

    /// <summary>
    /// Clear memory.
    /// </summary>
    internal byte[] CreateClearMemoryFrame()
    {
        // Shares command 75 with the Bluetooth name update; only the second byte tells them apart.
        return ResultFrameCreator(new byte[] { 75, 56 });
    }
}
