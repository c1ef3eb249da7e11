using System;
using System.IO;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X;

/// <summary>
/// Usage counters stored in the MPI51X setup block. The layout is a UInt16 power-up count, then
/// seven UInt32 measure counts in the order read below, then 20 spare bytes. That is 2 + 7×4 + 20 =
/// 50 bytes, which equals Size (0x32).
/// </summary>
public class CountersContainerMPI51X : CountersContainerBase
{
    #region Properties

    /// <summary>
    /// Получает/задает кол-во измерений `2-х провод. RCONT`
    /// </summary>
    public UInt32 NumberOfMeasuresRcont { get; set; }

    /// <summary>
    /// Получает/задает кол-во измерений `ZLPE-RCD`
    /// </summary>
    public UInt32 NumberOfMeasuresZlpeRcd { get; set; }

    /// <summary>
    /// Получает/задает кол-во измерений `ZLN-ZLPE`
    /// </summary>
    public UInt32 NumberOfMeasuresZlnZlpe { get; set; }

    /// <summary>
    /// Получает/задает кол-во измерений `RCD`
    /// </summary>
    public UInt32 NumberOfMeasuresRcd { get; set; }

    /// <summary>
    /// Получает/задает кол-во измерений `RISO`
    /// </summary>
    public UInt32 NumberOfMeasuresRiso { get; set; }

    /// <summary>
    /// Получает/задает кол-во измерений `RE`
    /// </summary>
    public UInt32 NumberOfMeasuresRe { get; set; }

    /// <summary>
    /// Получает/задает кол-во измерений `IMD`
    /// </summary>
    public UInt32 NumberOfMeasuresImd { get; set; }

    /// <summary>
    /// Получает размер последовательности байтов в контейнере [байтов]
    /// </summary>
    public new static Int32 Size => 0x32;

    #endregion

    /// <summary>
    /// A null frame leaves every counter at zero; SetupContainerMPI51X relies on this for its empty
    /// instance. Any other length than Size throws.
    /// </summary>
    public CountersContainerMPI51X(Byte[] frame)
    {
        if (frame == null) return;

        if (frame.Length != Size)
            throw new ArgumentOutOfRangeException();

        // BinaryReader reads little-endian, so the frame must hold the device bytes in that order.
        // The read order here is the byte layout; reordering these lines changes which bytes land
        // in which counter.
        var ms = new MemoryStream();
        var br = new BinaryReader(ms);
        var bw = new BinaryWriter(ms);

        bw.Write(frame);
        ms.Position                 = 0;

        // NumberOfPowersUp is only 16 bits wide, unlike the 32-bit measure counters.
        NumberOfPowersUp            = br.ReadUInt16();
        NumberOfMeasuresRcont       = br.ReadUInt32();
        NumberOfMeasuresZlpeRcd     = br.ReadUInt32();
        NumberOfMeasuresZlnZlpe     = br.ReadUInt32();
        NumberOfMeasuresRcd         = br.ReadUInt32();
        NumberOfMeasuresRiso        = br.ReadUInt32();
        NumberOfMeasuresRe          = br.ReadUInt32();
        NumberOfMeasuresImd         = br.ReadUInt32();
        Free00                      = br.ReadBytes(20);
    }
}
