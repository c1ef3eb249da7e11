/*
 * Parses the fixed 254-byte device setup block into typed fields and exposes them for display. The
 * constructor reads the fields in a fixed order with BinaryReader, which reads little-endian, and
 * hands a 50-byte slice to CountersContainerMPI51X. Passing null instead yields empty six-byte MAC
 * arrays and a counters container whose own counters stay zero. Several boolean properties test
 * single bits of Flags and FlagsMeasureGlobal. ValuesToShow flattens the parsed values into value
 * and label pairs and is rebuilt on every read.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X;

public class SetupContainerMPI51X : SetupContainerBase
{
    /// <summary>
    /// Each MAC address occupies six bytes in the frame. The null path allocates arrays of the same
    /// length, so the display loop still lists six bytes for each address.
    /// </summary>
    private const Int32 AdressMacLenght = 0x06;

    /// <summary>
    /// This mask is bit 29 of Flags; the three masks below are bits 18, 30 and 31 of
    /// FlagsMeasureGlobal.
    /// </summary>
    private readonly UInt32 _setupFlagsRcontRxAutozeroOn    = 0x20000000;
    /// <summary>
    /// The mains bits are tested independently. FlagsMeasureGlobal 0xC0040000 sets bits 18, 30 and
    /// 31, so IsMainsTn, IsMainsIt and IsMainsTt all return true at once.
    /// </summary>
    private readonly UInt32 _setupFlagsMainsTn              = 0x00040000;
    private readonly UInt32 _setupFlagsMainsIt              = 0x40000000;
    private readonly UInt32 _setupFlagsMainsTt              = 0x80000000;

    public SetupContainerMPI51X(Byte[] frame = null)
    {
        // A null frame skips parsing: numeric fields keep their defaults and
        // FlagsMeasureGlobalText stays null. The arrays and the counters container are still
        // created so that CreateValuesToShowList can run.
        if(frame == null)
        {
            MacAddressLAN       = new Byte[AdressMacLenght];
            MacAddressWIFI      = new Byte[AdressMacLenght];
            MacAddressUSB       = new Byte[AdressMacLenght];
            CountersContainer   = new CountersContainerMPI51X(null);

            return;
        }

        // The frame must be exactly Size bytes. The reads below consume
        // 4+2+6+4+2+4+4+1+1+4+2+6+6+6+6+2+50+142+2 = 254 bytes.
        if (frame.Length != Size)
            throw new ArgumentOutOfRangeException();

        var ms = new MemoryStream();
        var br = new BinaryReader(ms);
        var bw = new BinaryWriter(ms);

        bw.Write(frame);
        // Writing the frame leaves the stream at its end. Rewinding to 0 lets the reads start at
        // the first byte instead of throwing EndOfStreamException.
        ms.Position                             = 0;

        Flags                                   = br.ReadUInt32();
        AutoOffTimeout                          = br.ReadUInt16();
        Free00                                  = br.ReadBytes(6);
        Free03                                  = br.ReadBytes(4);
        TimeOfNextCalibrationDaysFrom2000       = br.ReadUInt16();
        FlagsMeasureGlobal                      = br.ReadUInt32();
        AutoZeroRcont                           = br.ReadSingle();
        MemoryBank                              = br.ReadByte();
        MemoryCell                              = br.ReadByte();
        AutoZeroRx                              = br.ReadSingle();
        RisoPair                                = br.ReadUInt16();
        MacAddressLAN                           = br.ReadBytes(AdressMacLenght);
        MacAddressWIFI                          = br.ReadBytes(AdressMacLenght);
        MacAddressUSB                           = br.ReadBytes(AdressMacLenght);
        Free01                                  = br.ReadBytes(6);
        TimeOfLastCalibrationDaysFrom2000       = br.ReadUInt16();
        // Bytes 60 to 109 form the counters block, and its constructor throws unless it receives
        // exactly 50 bytes.
        CountersContainer                       = new CountersContainerMPI51X(br.ReadBytes(CountersContainerMPI51X.Size));
        Free02                                  = br.ReadBytes(142);
        // The last two bytes, at offset 252, hold CRC.
        CRC                                     = br.ReadUInt16();

        // The text is computed only here, so later changes to FlagsMeasureGlobal do not update
        // FlagsMeasureGlobalText.
        FlagsMeasureGlobalText = MeasureFlagsGlobal.GlobalFlagsText(new(FlagsMeasureGlobal));
    }

    /// <summary>
    /// Hides the base Size with 0xFE (254), the total of the field layout the constructor reads.
    /// </summary>
    public static new Int32 Size => 0xFE;

    #region Properties

    /// <summary>
    /// Получает/задает набор бит-флагов настроек
    /// </summary>
    public UInt32 Flags { get; set; }

    /// <summary>
    /// Получает/задает набор бит-флагов общих настроек измерений
    /// </summary>
    public UInt32 FlagsMeasureGlobal { get; set; } = 0;

    /// <summary>
    /// Описание Global Measure Flags в виде текста
    /// </summary>
    public String FlagsMeasureGlobalText { get; set; }

    /// <summary>
    /// Получает/задает таймаут автоматического выключения
    /// </summary>
    public UInt16 AutoOffTimeout { get; set; }

    /// <summary>
    /// Получает/задает контейнер счетчиков, связанных с базой измерений.
    /// </summary>
    public CountersContainerMPI51X CountersContainer { get; set; }

    /// <summary>
    /// Получает/задает виртуальный ноль для диапазона `Rx`
    /// </summary>
    public Single AutoZeroRx { get; set; }

    /// <summary>
    /// Получает/задает виртуальный ноль для диапазона `Rcont`
    /// </summary>
    public Single AutoZeroRcont { get; set; }

    /// <summary>
    /// Получает/задает банк памяти измерений
    /// </summary>
    public Byte MemoryBank { get; set; }

    /// <summary>
    /// Получает/задает ячейку памяти измерений
    /// </summary>
    public Byte MemoryCell { get; set; }

    /// <summary>
    /// Получает/задает Pair-сопротивления контролируемого объекта
    /// </summary>
    public UInt16 RisoPair { get; set; }

    /// <summary>
    /// Получает/задает MAC-адрес LAN
    /// </summary>
    public Byte[] MacAddressLAN { get; set; }

    /// <summary>
    /// Получает/задает MAC-адрес WIFI
    /// </summary>
    public Byte[] MacAddressWIFI { get; set; }

    /// <summary>
    /// Получает/задает MAC-адрес USB
    /// </summary>
    public Byte[] MacAddressUSB { get; set; }

    /// <summary>
    /// Включен ли автоматический ноль для `Rcont` и `Rx`
    /// </summary>
    public Boolean RcontRxAutoZeroEnable => (Flags & _setupFlagsRcontRxAutozeroOn) != 0;

    /// <summary>
    /// Выбрана сеть `TN`
    /// </summary>
    public Boolean IsMainsTn => (FlagsMeasureGlobal & _setupFlagsMainsTn) != 0;

    /// <summary>
    /// Выбрана сеть `IT`
    /// </summary>
    public Boolean IsMainsIt => (FlagsMeasureGlobal & _setupFlagsMainsIt) != 0;

    /// <summary>
    /// Выбрана сеть `TT`
    /// </summary>
    public Boolean IsMainsTt => (FlagsMeasureGlobal & _setupFlagsMainsTt) != 0;

    /// <summary>
    /// Gets values to show as output to the user
    /// </summary>
    public override List<Tuple<Object, String>> ValuesToShow => CreateValuesToShowList();

    #endregion Properties
    /// <summary>
    /// Produces 37 entries in a fixed order: eleven scalar settings, eighteen MAC bytes and eight
    /// counters. MacAddressLAN, MacAddressWIFI, MacAddressUSB and CountersContainer must be
    /// non-null, or the loops and reads throw NullReferenceException.
    /// </summary>
    private List<Tuple<Object, String>> CreateValuesToShowList()
    {
        var list = new List<Tuple<Object, String>>();

        list.Add(Tuple.Create<Object, String>(Flags, "Flags"));
        list.Add(Tuple.Create<Object, String>(FlagsMeasureGlobalText, "FlagsMeasureGlobalText"));
        list.Add(Tuple.Create<Object, String>(AutoOffTimeout, "AutoOffTimeout"));
        list.Add(Tuple.Create<Object, String>(TimeOfNextCalibrationDaysFrom2000, "TimeOfNextCalibrationDaysFrom2000"));
        list.Add(Tuple.Create<Object, String>(TimeOfLastCalibrationDaysFrom2000, "TimeOfLastCalibrationDaysFrom2000"));
        list.Add(Tuple.Create<Object, String>(FlagsMeasureGlobal, "FlagsMeasureGlobal"));
        list.Add(Tuple.Create<Object, String>(AutoZeroRcont, "AutoZeroRcont"));
        list.Add(Tuple.Create<Object, String>(MemoryBank, "MemoryBank"));
        list.Add(Tuple.Create<Object, String>(MemoryCell, "MemoryCell"));
        list.Add(Tuple.Create<Object, String>(AutoZeroRx, "AutoZeroRx"));
        list.Add(Tuple.Create<Object, String>(RisoPair, "RisoPair"));

        // Each MAC byte becomes its own entry under a repeated label, so a six-byte address yields
        // six pairs all labelled MacAddressLAN.
        foreach (var b in MacAddressLAN)
            list.Add(Tuple.Create<Object, String>(b, "MacAddressLAN"));
        foreach (var b in MacAddressWIFI)
            list.Add(Tuple.Create<Object, String>(b, "MacAddressWIFI"));
        foreach (var b in MacAddressUSB)
            list.Add(Tuple.Create<Object, String>(b, "MacAddressUSB"));

        // The counters are listed in a different order from the one CountersContainerMPI51X reads
        // them in: Rcd comes right after NumberOfPowersUp.
        list.Add(Tuple.Create<Object, String>(CountersContainer.NumberOfPowersUp, "NumberOfPowersUp"));
        list.Add(Tuple.Create<Object, String>(CountersContainer.NumberOfMeasuresRcd, "NumberOfMeasuresRcd"));
        list.Add(Tuple.Create<Object, String>(CountersContainer.NumberOfMeasuresRcont, "NumberOfMeasuresRcont"));
        list.Add(Tuple.Create<Object, String>(CountersContainer.NumberOfMeasuresRe, "NumberOfMeasuresRe"));
        list.Add(Tuple.Create<Object, String>(CountersContainer.NumberOfMeasuresRiso, "NumberOfMeasuresRiso"));
        list.Add(Tuple.Create<Object, String>(CountersContainer.NumberOfMeasuresZlnZlpe, "NumberOfMeasuresZlnZlpe"));
        list.Add(Tuple.Create<Object, String>(CountersContainer.NumberOfMeasuresZlpeRcd, "NumberOfMeasuresZlpeRcd"));
        list.Add(Tuple.Create<Object, String>(CountersContainer.NumberOfMeasuresImd, "NumberOfMeasuresImd"));

        return list;
    }
}
