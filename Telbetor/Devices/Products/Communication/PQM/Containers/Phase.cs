/*
 * Holds one phase's thirty float measurements, either all NaN from the parameterless constructor
 * or decoded from a byte buffer. The buffer constructor reads consecutive little-endian 4-byte
 * singles, so the order of its assignments is the wire layout, and the buffer must hold at least
 * 120 bytes.
 */
using System.IO;

namespace Telbetor.Devices.Products.Communication.PQM.Containers;

public class Phase
{
    /// <summary>
    /// Every property defaults to NaN, which marks a value not yet read; the parameterless
    /// constructor leaves all thirty that way.
    /// </summary>
    public float Urms { get; set; } = float.NaN;

    public float UrmsP2P { get; set; } = float.NaN;

    public float Udc { get; set; } = float.NaN;
        
    public float Irms { get; set; } = float.NaN;
        
    public float Idc { get; set; } = float.NaN;
        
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
        
    public float UthdR { get; set; } = float.NaN;
        
    public float UthdF { get; set; } = float.NaN;
        
    public float IthdR { get; set; } = float.NaN;
        
    public float IthdF { get; set; } = float.NaN;
        
    public float UtidR { get; set; } = float.NaN;
        
    public float UtidF { get; set; } = float.NaN;
        
    public float ItidR { get; set; } = float.NaN;
        
    public float ItidF { get; set; } = float.NaN;
        
    public float Kfactor { get; set; } = float.NaN;
        
    public float Ucf { get; set; } = float.NaN;
        
    public float Icf { get; set; } = float.NaN;
        
    public float Pst { get; set; } = float.NaN;
        
    public float Plt { get; set; } = float.NaN;

    public Phase()
    {
    }

    public Phase(byte[] buffer)
    {
        var ms = new MemoryStream();
        var reader = new BinaryReader(ms);
        var binaryWriter = new BinaryWriter(ms);
        // BinaryWriter.Write(byte[]) copies the raw bytes with no length prefix, so the stream
        // content matches the buffer exactly.
        binaryWriter.Write(buffer);
        // Writing leaves the position at the end, where the first read would fail, so the stream
        // is rewound first.
        ms.Position = 0;

        // Each read takes the next four bytes: Urms from bytes 0 to 3, UrmsP2P from 4 to 7, and so
        // on up to Plt at 116 to 119. Reordering these lines changes which value lands in which
        // property, a buffer shorter than 120 bytes throws EndOfStreamException part way through,
        // and extra bytes are ignored.
        this.Urms = reader.ReadSingle();
        this.UrmsP2P = reader.ReadSingle();
        this.Udc = reader.ReadSingle();
        this.Irms = reader.ReadSingle();
        this.Idc = reader.ReadSingle();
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
        this.UthdR = reader.ReadSingle();
        this.UthdF = reader.ReadSingle();
        this.IthdR = reader.ReadSingle();
        this.IthdF = reader.ReadSingle();
        this.UtidR = reader.ReadSingle();
        this.UtidF = reader.ReadSingle();
        this.ItidR = reader.ReadSingle();
        this.ItidF = reader.ReadSingle();
        this.Kfactor = reader.ReadSingle();
        this.Ucf = reader.ReadSingle();
        this.Icf = reader.ReadSingle();
        this.Pst = reader.ReadSingle();
        this.Plt = reader.ReadSingle();
    }
}
