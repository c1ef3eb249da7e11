/*
 * Decodes a status reply into meter function, state, battery state, error codes, flags and two
 * mains voltages, and formats the voltages as clamped text. The array is read in order as four
 * bytes, two ushorts and two floats, 16 bytes in all, little-endian as BinaryReader reads them.
 */
using System.IO;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers;

public class GetStatusInfoResult
{
    public GetStatusInfoResult( byte[] array )
    {
        // A null reply gives idle defaults with NaN voltages, which the text properties show as
        // the lowest band.
        if ( array == null )
        {
            Function = FunctionTypeEnum.FunctionIdle;
            MeterState = MeterStateEnum.NotDefined;
            BatteryState = BatteryStateEnum.BatteryIdle;
            ChargingError = 0;
            MainError = 0;
            Flags = 0;
            UMainsLN = float.NaN;
            UMainsNPe = float.NaN;
        }
        else
        {
            MemoryStream ms = new();
            BinaryReader br = new( ms );
            BinaryWriter bw = new( ms );
            bw.Write( array );
            ms.Position = 0;

            // An array shorter than 16 bytes makes one of these reads throw EndOfStreamException;
            // extra bytes are ignored.
            Function = ( FunctionTypeEnum )br.ReadByte();
            MeterState = ( MeterStateEnum )br.ReadByte();
            BatteryState = ( BatteryStateEnum )br.ReadByte();
            ChargingError = br.ReadByte();
            MainError = br.ReadUInt16();
            Flags = br.ReadUInt16();
            UMainsLN = br.ReadSingle();
            UMainsNPe = br.ReadSingle();
        }
    }

    public FunctionTypeEnum Function { get; private set; }
    public MeterStateEnum MeterState { get; private set; }
    public BatteryStateEnum BatteryState { get; private set; }
    public byte ChargingError { get; private set; }
    public ushort MainError { get; private set; }
    public ushort Flags { get; private set; }
    public float UMainsLN { get; private set; }
    public string UMainsLNText
    {
        get
        {
            // NaN fails every comparison, so it needs its own test. A value of 230.04 gives "230.0
            // V", with the decimal separator of the current culture.
            if ( UMainsLN < 185 || float.IsNaN( UMainsLN ) )
                return "< 185.0 V";

            if ( UMainsLN > 265 )
                return "> 265.0 V";

            return string.Format( "{0:0.0} V", UMainsLN );
        }
    }

    public float UMainsNPe { get; private set; }
    public string UMainsNPeText
    {
        get
        {
            if ( UMainsNPe < 0 || float.IsNaN( UMainsNPe ) )
                return "0.0 V";

            if ( UMainsNPe > 50 )
                return "> 50.0 V";

            return string.Format( "{0:0.0} V", UMainsNPe );
        }
    }

    public bool Udet { get { return ( Flags & m_FlagUdet ) > 0; } }
    /// <summary>
    /// Bit 8 is value 256, the lowest bit of the second Flags byte, which is array index 7.
    /// </summary>
    ushort m_FlagUdet = 1 << 8;
}
