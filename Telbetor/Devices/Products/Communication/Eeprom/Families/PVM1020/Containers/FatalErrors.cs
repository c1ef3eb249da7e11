/*
 * Parses a six-byte frame into two critical-error codes, a Free word and a Crc16 word. A frame of
 * any other length throws ArgumentOutOfRangeException.
 */
using System;
using System.IO;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Enum;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Containers;

public class FatalErrors
{
    public FatalErrors(byte[] frame)
    {
        if (frame.Length != Size) throw new ArgumentOutOfRangeException();

        // The bytes are written to a memory stream and read back from position 0. BinaryReader
        // reads the ushorts little-endian, so bytes 2-3 give Free and bytes 4-5 give Crc16.
        var stream = new MemoryStream();
        var br = new BinaryReader(stream);
        var bw = new BinaryWriter(stream);

        bw.Write(frame);
        stream.Position = 0;
        this.eIGBTDamage = (CriticalErrors)br.ReadByte() ;
        this.eRelayK5Damage = (CriticalErrors)br.ReadByte() ;
        this.Free = br.ReadUInt16();
        this.Crc16 = br.ReadUInt16();
    }

    public static int Size => 6;

    public CriticalErrors eIGBTDamage { get; set; }

    public CriticalErrors eRelayK5Damage { get; set; }

    public ushort Free { get; set; }

    public ushort Crc16 { get; set; }
}
