/*
 * Holds three-phase total values: twenty-four floats that start as NaN and, in the buffer
 * constructor, are filled in declaration order from consecutive little-endian singles.
 */
using System;
using System.IO;

namespace Telbetor.Devices.Products.Communication.PQM.Containers;

public class TotalPhase
{
    public float F { get; set; } = float.NaN;
        
    public float P { get; set; } = float.NaN;
        
    public float Q { get; set; } = float.NaN;
        
    public float S { get; set; } = float.NaN;
        
    public float D { get; set; } = float.NaN;
        
    public float EpPlus { get; set; } = float.NaN;
        
    public float EpMinus { get; set; } = float.NaN;
        
    public float EqPlus { get; set; } = float.NaN;
        
    public float EqMinus { get; set; } = float.NaN;
        
    public float Es { get; set; } = float.NaN;
        
    public float Pf { get; set; } = float.NaN;
        
    public float Dpf { get; set; } = float.NaN;
        
    public float Tg { get; set; } = float.NaN;

    public float Kfactor { get; set; } = float.NaN;
        
    public float U0 { get; set; } = float.NaN;
        
    public float U1 { get; set; } = float.NaN;
        
    public float U2 { get; set; } = float.NaN;
        
    public float U0u1 { get; set; } = float.NaN;
        
    public float U2u1 { get; set; } = float.NaN;
        
    public float I0 { get; set; } = float.NaN;
        
    public float I1 { get; set; } = float.NaN;
        
    public float I2 { get; set; } = float.NaN;
        
    public float I0i1 { get; set; } = float.NaN;

    public float I2i1 { get; set; } = float.NaN;

    /// <summary>
    /// Leaves every value NaN, marking it as not read.
    /// </summary>
    public TotalPhase()
    {
    }

    public TotalPhase(Byte[] buffer)
    {
        var ms = new MemoryStream();
        var reader = new BinaryReader(ms);
        var binaryWriter = new BinaryWriter(ms);
        // The buffer is copied raw into the stream, and the position is reset because reads would
        // otherwise start where the write ended.
        binaryWriter.Write(buffer);
        ms.Position = 0;

        // Each read takes four bytes: F from bytes 0 to 3, P from 4 to 7, up to I2i1 at 92 to 95.
        // The buffer needs at least 96 bytes or a read throws EndOfStreamException; later bytes
        // are ignored, and reordering these lines remaps the values.
        this.F = reader.ReadSingle();
        this.P = reader.ReadSingle();
        this.Q = reader.ReadSingle();
        this.S = reader.ReadSingle();
        this.D = reader.ReadSingle();
        this.EpPlus = reader.ReadSingle();
        this.EpMinus = reader.ReadSingle();
        this.EqPlus = reader.ReadSingle();
        this.EqMinus = reader.ReadSingle();
        this.Es = reader.ReadSingle();
        this.Pf = reader.ReadSingle();
        this.Dpf = reader.ReadSingle();
        this.Tg = reader.ReadSingle();
        this.Kfactor = reader.ReadSingle();
        this.U0 = reader.ReadSingle();
        this.U1 = reader.ReadSingle();
        this.U2 = reader.ReadSingle();
        this.U0u1 = reader.ReadSingle();
        this.U2u1 = reader.ReadSingle();
        this.I0 = reader.ReadSingle();
        this.I1 = reader.ReadSingle();
        this.I2 = reader.ReadSingle();
        this.I0i1 = reader.ReadSingle();
        this.I2i1 = reader.ReadSingle();
    }
}
