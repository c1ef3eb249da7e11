/*
 * Holds the 134-byte settings block, decoding it field by field on construction and re-encoding
 * the same layout through Buffer, so edits made via properties can be written back. A 16-bit flag
 * word is exposed as boolean properties; most bits mean a feature is off, so their getters return
 * true when the bit is clear. Counters, charging time and function positions are private and only
 * round-tripped. A null or wrong-length array leaves MemoryArray null, which makes Buffer return
 * null and leaves every other property at its default.
 */
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers;

public class SettingsContainer
{
    #region Private consts
    /// <summary>
    /// These are bit masks within Flags; the setters repeat the same values as literals, so
    /// changing a mask means changing both places.
    /// </summary>
    private const ushort SetupBeepOff = 0x0001;
    private const ushort SetupRfOff = 0x0002;
    private const ushort SetupPrntOff = 0x0008;
    private const ushort SetupPrntFullOff = 0x0010;
    private const ushort SetupAPrntOff = 0x0004;
    private const ushort SetupFreq60Hz = 0x0020;
    private const ushort SetupRlnOff = 0x0040;
    private const ushort SetupAtstOff = 0x0080;
    private const ushort SetupRpeAutozero = 0x0100;
    private const ushort SetupIecInvFail = 0x0200;
    private const ushort SetupPrintBankCellOff = 0x0800;
    private const ushort SetupTypeMainsItOn = 0x1000;
    #endregion

    #region Constructors
    public SettingsContainer(byte[] memoryArray)
    {
        // Exactly 134 bytes are required because the reads below consume that many in a fixed
        // order.
        if (memoryArray == null || memoryArray.Length != 134)
        {
            MemoryArray = null;
            return;
        }

        var memStream = new MemoryStream();
        var textWriter = new BinaryWriter(memStream);
        var textReader = new BinaryReader(memStream);

        textWriter.Write(memoryArray);
        memStream.Position = 0;

        // Serves only as a validity marker: Buffer checks it for null but rebuilds the bytes from
        // the properties rather than copying it.
        MemoryArray = memoryArray;

        Flags = textReader.ReadUInt16();
        AutoOffTimeout = textReader.ReadUInt16();
        Un = textReader.ReadUInt16();
        Language = textReader.ReadByte();
        // This padding byte is skipped here and written back as zero, so its original value is not
        // preserved.
        textReader.ReadByte();
        ExpirationDateMonthTest = textReader.ReadUInt16();
        PrinterSN = textReader.ReadUInt16();

        // Offsets so far: 12 bytes of scalars, then five 14-byte text fields ending at offset 82,
        // four singles at 98, bank and cell at 100, counters at 118, charging time at 130, the
        // 16-bit meter at 132 and two position bytes at 134.
        TestPrinterUserName = textReader.ReadBytes(14);
        TestPrinterAditionalInfo1 = textReader.ReadBytes(14);
        TestPrinterAditionalInfo2 = textReader.ReadBytes(14);
        TestPrinterAditionalInfo3 = textReader.ReadBytes(14);
        TestPrintedExtraInfo = textReader.ReadBytes(14);

        AutoZeroRpe200mA = textReader.ReadSingle();
        AutoZeroRpe10A = textReader.ReadSingle();
        AutoZeroRpe200mAIec = textReader.ReadSingle();
        AutoZeroRpe10AIec = textReader.ReadSingle();

        Bank = textReader.ReadByte();
        Cell = textReader.ReadByte();

        Counters = textReader.ReadBytes(18);
        TimeOfLastFullCharging = textReader.ReadBytes(12);
        TimeMeterWorkToFastCharge = textReader.ReadUInt16();

        FunctionPosition = textReader.ReadByte();
        ManualFunctionPosition = textReader.ReadByte();
    }
    #endregion

    #region Public properties
    public ushort AutoOffTimeout { get; set;}
    public byte Bank { get;set;}
    public byte Cell { get; set;}
    public ushort Un { get;set;}
    public byte Language { get;set;}
    public ushort ExpirationDateMonthTest { get;set;}
    public ushort PrinterSN { get;set;}
    public byte[] TestPrinterUserName { get;set;}
    public byte[] TestPrinterAditionalInfo1 { get;set;}
    public byte[] TestPrinterAditionalInfo2 { get;set;}
    public byte[] TestPrinterAditionalInfo3 { get;set;}
    public byte[] TestPrintedExtraInfo { get;set; }

    public byte[] Buffer
    {
        get
        {
            if (MemoryArray == null)
                return null;

            var memStream = new MemoryStream();
            var textWriter = new BinaryWriter(memStream);
            var textReader = new BinaryReader(memStream);

            // The order must mirror the constructor exactly; moving any field shifts every later
            // offset in the 134-byte result.
            textWriter.Write(Flags);
            textWriter.Write(AutoOffTimeout);
            textWriter.Write(Un);
            textWriter.Write(Language);
            textWriter.Write((byte)0);
            textWriter.Write(ExpirationDateMonthTest);
            textWriter.Write(PrinterSN);
            // Each array must hold at least 14 bytes (or 18 and 12 below); a shorter or null array
            // set through the public setters makes the write throw.
            textWriter.Write(TestPrinterUserName, 0, 14);
            textWriter.Write(TestPrinterAditionalInfo1, 0, 14);
            textWriter.Write(TestPrinterAditionalInfo2, 0, 14);
            textWriter.Write(TestPrinterAditionalInfo3, 0, 14);
            textWriter.Write(TestPrintedExtraInfo, 0, 14);
            textWriter.Write(AutoZeroRpe200mA);
            textWriter.Write(AutoZeroRpe10A);
            textWriter.Write(AutoZeroRpe200mAIec);
            textWriter.Write(AutoZeroRpe10AIec);
            textWriter.Write(Bank);
            textWriter.Write(Cell);
            textWriter.Write(Counters, 0, 18);
            textWriter.Write(TimeOfLastFullCharging, 0, 12);
            textWriter.Write(TimeMeterWorkToFastCharge);
            textWriter.Write(FunctionPosition);
            textWriter.Write(ManualFunctionPosition);

            memStream.Position = 0;

            // 12 + 70 + 16 + 2 + 18 + 12 + 2 + 2 = 134, so this returns the whole stream.
            return textReader.ReadBytes(134);
        }
    }

    public bool Beep
    {
        // The sense is inverted, so bit 0x0001 set means off. Setting false ORs the bit in, while
        // setting true clears it; subtracting only when the bit is set has the same effect as
        // masking it out. For example, Flags 0x0003 with Beep = true becomes 0x0002.
        get => (Flags & SetupBeepOff) is 0;
        set
        {
            if(value is false)
            {
                Flags |= 0x01;
                return;
            }

            if ((Flags & 0x01) > 0)
                Flags -= 0x01;
        }
    }

    public bool Rf
    {
        get => (Flags & SetupRfOff) is 0;
        set
        {
            if(value is false)
            {
                Flags |= 0x02;
                return;
            }

            if ((Flags & 0x02) > 0)
                Flags -= 0x02;
        }
    }

    public bool AutoPrintEnable
    {
        get => (Flags & SetupAPrntOff) is 0;
        set
        {
            if(value is false)
            {
                Flags |= 0x04;
                return;
            }

            if ((Flags & 0x04) > 0)
                Flags -= 0x04;
        }
    }

    public bool Frequency60HzDisable 
    { 
        // Returns true when bit 0x20 is clear; setting false sets the bit and setting true clears
        // it.
        get => (Flags & SetupFreq60Hz) is 0;
        set
        {
            if (value is false)
            {
                Flags |= 0x20;
                return;
            }

            if ((Flags & 0x20) > 0)
                Flags -= 0x20;
        }
    }

    public bool RLnEnable
    {
        get => (Flags & SetupRlnOff) is 0;
        set
        {
            if (value is false)
            {
                Flags |= 0x40;
                return;
            }

            if ((Flags & 0x40) > 0)
                Flags -= 0x40;
        }
    }

    public bool AutoTest
    {
        get => (Flags & SetupAtstOff) is 0;
        set
        {
            if (value is false)
            {
                Flags |= 0x80;
                return;
            }

            if ((Flags & 0x80) > 0)
                Flags -= 0x80;
        }
    }

    public bool MainsItEnable
    {
        // Unlike most flags, this one has positive sense: bit 0x1000 set means true, so true ORs
        // it in and false clears it.
        get => (Flags & SetupTypeMainsItOn) > 0;
        set
        {
            if (value)
            {
                Flags |= 0x1000;
                return;
            }

            if ((Flags & 0x1000) > 0)
                Flags -= 0x1000;
        }
    }

    public bool RpeAutoZero
    {
        // This one also has positive sense: it is true when 0x0100 is set.
        get => (Flags & SetupRpeAutozero) > 0;
        set
        {
            if (value)
            {
                Flags |= 0x0100;
                return;
            }

            if ((Flags & 0x0100) > 0)
                Flags -= 0x0100;
        }
    }

    public bool IecInvFail
    {
        // Inverted like the off-flags, so it is true while 0x0200 is clear.
        get => (Flags & SetupIecInvFail) is 0;
        set
        {
            if (value is false)
            {
                Flags |= 0x0200;
                return;
            }

            if ((Flags & 0x0200) > 0)
                Flags -= 0x0200;
        }
    }

    public bool PrintBankCell
    {
        get => (Flags & SetupPrintBankCellOff) is 0;
        set
        {
            if (value is false)
            {
                Flags |= 0x0800;
                return;
            }

            if ((Flags & 0x0800) > 0)
                Flags -= 0x0800;
        }
    }

    public bool PrintEnable
    {
        get => (Flags & SetupPrntOff) is 0;
        set
        {
            if(value is false)
            {
                Flags |= 0x0008;
                return;
            }

            if((Flags & 0x0008) > 0)
                Flags -= 0x0008;
        }
    }

    public bool PrintFull
    {
        get => (Flags & SetupPrntFullOff) is 0;
        set
        {
            if (value is false)
            {
                Flags |= 0x0010;
                return;
            }

            if ((Flags & 0x0010) > 0)
                Flags -= 0x0010;
        }
    }

    public float AutoZeroRpe200mA { get; set; }
    public float AutoZeroRpe10A { get; set; }
    public float AutoZeroRpe200mAIec { get; set; }
    public float AutoZeroRpe10AIec {  get; set; }

    #endregion

    #region Private properties

    /// <summary>
    /// Bits 0x0400 and those above 0x1000 have no property, but they survive a round trip because
    /// the whole word is written back.
    /// </summary>
    private ushort Flags { get; set; }
    private byte[] Counters { get; set; }
    private byte[] TimeOfLastFullCharging { get; set; }
    private byte FunctionPosition { get; set; }
    private byte ManualFunctionPosition { get; set; }
    private ushort TimeMeterWorkToFastCharge { get; set; }
    private byte[] MemoryArray { get; set; }
    #endregion
}
