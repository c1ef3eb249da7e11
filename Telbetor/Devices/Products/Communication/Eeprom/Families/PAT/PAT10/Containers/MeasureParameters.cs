/*
 * Decodes an 8-byte memory block into a measure type, a flag byte, a 16-bit time and a 32-bit
 * limit, and lists the set flags as text.
 */
using System.IO;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers;

public class MeasureParameters
{
    
    public MeasureParameters( byte[] memoryArray )
    {
        // A null array or any other length leaves all properties at their zero defaults without
        // raising an error.
        if ( memoryArray != null && memoryArray.Length == 8 )
        {
            MemoryStream ms = new();
            BinaryWriter bw = new( ms );
            BinaryReader br = new( ms );
            bw.Write( memoryArray );
            ms.Position = 0;

            // Fields are read little-endian: byte 0 is the type, byte 1 the flags, bytes 2 and 3
            // the time, and bytes 4 to 7 the limit.
            MeasureType = ( MemoryMeasureType )br.ReadByte();
            Flags = br.ReadByte();
            Time = br.ReadUInt16();
            Limit = br.ReadUInt32();
        }
    }

    public MemoryMeasureType MeasureType { get; set; }
    public byte Flags { get; set; }
    public string FlagText
    {
        get
        {
            // Labels follow bit order, each with a trailing "; ". Flags 5 gives "IEC; 180st; ",
            // and 0 gives an empty string.
            return string.Empty + ( ( ( Flags & MeasureFlagIec ) > 0 ) ? "IEC; " : string.Empty ) + ( ( ( Flags & MeasureFlagProbe ) > 0 ) ? "Probe; " : string.Empty ) +
                              ( ( ( Flags & MeasureFlagRcdPhase180 ) > 0 ) ? "180st; " : string.Empty ) + ( ( ( Flags & MeasureFlagRcdMul5 ) > 0 ) ? "x5; " : string.Empty );
        }
    }
    
    public ushort Time { get; set; }
    public uint Limit { get; set; }

    private const int MeasureFlagIec = 1;
    private const int MeasureFlagProbe = 2;
    private const int MeasureFlagRcdPhase180 = 4;
    private const int MeasureFlagRcdMul5 = 8;
}
