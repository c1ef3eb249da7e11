/*
 * Splits the 84-byte PAT-86 setup block into typed fields, reading them one after another from the
 * same stream. The DeciPat, Counters and RtcTime decoders each get their own byte slice. Readers
 * then test the Rpe autozero bit through RpeAutoZeroEnable or take a list of labelled values for
 * display.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;

/// <summary>
/// Decodes the fixed PAT-86 setup block, read in block order with BinaryReader (little-endian):
/// |-4 Flags-|-2 AutoOffTimeout-|-6 free-|-2 next calibration-|-2 last calibration-|-6 + 6 Rpe autozero-|-40 counters-|-12 last full charging-|-2 work time to fast charge-|-2 CRC-|
/// </summary>
public class SetupContainerPat86 : SetupContainerBase
{
    /// <summary>
    /// 4+2+6+2+2+6+6+12+2+2 = 44 bytes, plus Counters.Size, which must be 40 for this total to
    /// hold.
    /// </summary>
    public const int FrameLength = 84;

    /// <summary>
    /// 0x20000000 = 1: Rpe autozero on.
    /// </summary>
    private const uint SetupFlagsRpeAutozeroOn = 0x20000000;

    public SetupContainerPat86(byte[] frame)
    {
        // Only an exact-size block is accepted, because every field sits at a fixed offset.
        if (frame.Length != FrameLength) throw new ArgumentOutOfRangeException();

        var reader = new BinaryReader(new MemoryStream(frame));
        // Each read moves the stream forward, so reordering any of these reads shifts every field
        // after it.
        Flags = reader.ReadUInt32();
        AutoOffTimeout = reader.ReadUInt16();
        Free00 = reader.ReadBytes(6);
        TimeOfNextCalibrationDaysFrom2000 = reader.ReadUInt16();
        TimeOfLastCalibrationDaysFrom2000 = reader.ReadUInt16();
        // Each DeciPat gets exactly 6 bytes; six zero bytes make it Empty, and its TextValue then
        // shows as empty text.
        AutoZeroRpeProbe200mA = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
        AutoZeroRpeProbe25A = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
        Counters = new Counters(reader.ReadBytes(Counters.Size));
        TimeOfLastFullCharging = new RtcTime(reader.ReadBytes(RtcTime.Size));
        TimeMeterWorkToFastCharge = reader.ReadUInt16();
        // The CRC is only stored here; nothing in this constructor checks it against the block.
        CRC = reader.ReadUInt16();
    }

    public uint Flags { get; set; }

    public ushort AutoOffTimeout { get; set; }

    public DeciPat AutoZeroRpeProbe200mA { get; set; }

    public DeciPat AutoZeroRpeProbe25A { get; set; }

    public Counters Counters { get; set; }

    public RtcTime TimeOfLastFullCharging { get; set; }

    public ushort TimeMeterWorkToFastCharge { get; set; }

    /// <summary>
    /// For example, Flags 0x20000001 gives true, and 0x00000001 gives false.
    /// </summary>
    public bool RpeAutoZeroEnable => (Flags & SetupFlagsRpeAutozeroOn) != 0;

    /// <summary>
    /// The list is rebuilt on every get. TimeOfLastFullCharging and CRC are not in it, and Counters
    /// contributes only NumberOfPowersUp.
    /// </summary>
    public override List<Tuple<object, string>> ValuesToShow => new()
    {
        Tuple.Create<object, string>("0x" + Flags.ToString("X8"), nameof(Flags)),
        Tuple.Create<object, string>(AutoOffTimeout, nameof(AutoOffTimeout)),
        Tuple.Create<object, string>(TimeOfNextCalibrationDaysFrom2000, nameof(TimeOfNextCalibrationDaysFrom2000)),
        Tuple.Create<object, string>(TimeOfLastCalibrationDaysFrom2000, nameof(TimeOfLastCalibrationDaysFrom2000)),
        Tuple.Create<object, string>(AutoZeroRpeProbe200mA.TextValue, nameof(AutoZeroRpeProbe200mA)),
        Tuple.Create<object, string>(AutoZeroRpeProbe25A.TextValue, nameof(AutoZeroRpeProbe25A)),
        Tuple.Create<object, string>(Counters.NumberOfPowersUp, nameof(Counters.NumberOfPowersUp)),
        Tuple.Create<object, string>(TimeMeterWorkToFastCharge, nameof(TimeMeterWorkToFastCharge)),
    };
}
