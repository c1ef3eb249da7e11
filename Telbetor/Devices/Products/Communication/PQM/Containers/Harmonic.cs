/*
 * Holds harmonic values as a float array, either passed in directly or decoded from a byte buffer
 * as consecutive little-endian singles.
 */
using System.IO;
using Telbetor.Devices.Products.Communication.PQM.Enums;

namespace Telbetor.Devices.Products.Communication.PQM.Containers;

public class Harmonic
{
    public Harmonic(float[] harmonics)
    {
        this.Table = harmonics;
    }

    public Harmonic(byte[] buffer, HarmonicCountEnum harmonicCount)
    {
        var count = harmonicCount.HarmonicCountEnumToInt();
        Table = new float[count];

        var ms = new MemoryStream();
        var reader = new BinaryReader(ms);
        var binaryWriter = new BinaryWriter(ms);
        binaryWriter.Write(buffer);
        // Writing leaves the position at the end, so without this rewind the first ReadSingle
        // would throw.
        ms.Position = 0;

        for (var i = 0; i < count; i++)
        {
            Table[i] = reader.ReadSingle();
        }
    }

    public float[] Table { get; set; }
}
