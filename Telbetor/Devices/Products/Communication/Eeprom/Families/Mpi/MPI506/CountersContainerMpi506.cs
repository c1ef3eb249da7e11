using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using System;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506;

/// <summary>
/// Class <c>CountersContainerMpi506</c>
/// Class with measures counters.
/// </summary>
public class CountersContainerMpi506 : CountersContainerBase
{
    /// <summary>
    /// Constructor for measures counters class.
    /// </summary>
    /// <param name="frame"> Information received from the device.</param>
    public CountersContainerMpi506(byte[] frame)
    {
        // A null frame yields an empty container with every counter at zero instead of an error.
        if (frame == null)
        {
            NumberOfPowersUp = default;
            return;
        }

        // Only an exact 26-byte frame is accepted; any other length throws before reading.
        if (frame!.Length != Size)
        {
            throw new ArgumentOutOfRangeException();
        }

        var ms = new MemoryStream();
        var reader = new BinaryReader(ms);
        var bw = new BinaryWriter(ms);
        bw.Write(frame);
        ms.Position = 0;

        // Field order and widths must match the device frame: one UInt16 then six UInt32, 2 + 6 *
        // 4 = 26 bytes, which is Size. BinaryReader reads little-endian.
        NumberOfPowersUp = reader.ReadUInt16();
        NumberOfMeasuresRcont = reader.ReadUInt32();
        NumberOfMeasuresZlpeRcd = reader.ReadUInt32();
        NumberOfMeasuresZlnZlpe = reader.ReadUInt32();
        NumberOfMeasuresRcd = reader.ReadUInt32();
        NumberOfMeasuresRiso = reader.ReadUInt32();
        NumberOfMeasuresRe = reader.ReadUInt32();
    }

    /// <summary>
    /// Number of measures results Rcont.
    /// </summary>
    public uint NumberOfMeasuresRcont { get; set; }

    /// <summary>
    /// Number of measures results ZlPE_Rcd.
    /// </summary>
    public uint NumberOfMeasuresZlpeRcd { get; set; }

    /// <summary>
    /// Number of measures results ZlN_ZlPE.
    /// </summary>
    public uint NumberOfMeasuresZlnZlpe { get; set; }

    /// <summary>
    /// Number of measures results Rcd.
    /// </summary>
    public uint NumberOfMeasuresRcd { get; set; }

    /// <summary>
    /// Number of measures results Riso.
    /// </summary>
    public uint NumberOfMeasuresRiso { get; set; }

    /// <summary>
    /// Number of measures results Re.
    /// </summary>
    public uint NumberOfMeasuresRe { get; set; }

    /// <summary>
    /// Frame size received from inspection.
    /// </summary>
    public static new int Size => 26;
}
