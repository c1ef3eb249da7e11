using System;
using System.Globalization;
using Telbetor.Devices.Products.Communication.CEM.Families.CMP1015PV.Commands;
using Telbetor.Devices.Products.Communication.CEM.Families.CMP1015PV.Enums;

namespace Telbetor.Devices.Products.Communication.CEM.Families.CMP1015PV;

/// <summary>
/// Decodes the measurement frames the clamp meter notifies (see Cmp1015PvFrameBuilder).
/// </summary>
public class Cmp1015PvFrameDecoder
{
    private const int MeasurementFrameLength = 8;

    /// <summary>
    /// False for a frame of another length, header or checksum.
    /// </summary>
    public bool TryDecode(byte[] frame, out DmmMeasureFunction function, out float value)
    {
        function = DmmMeasureFunction.None;
        value = float.NaN;
        if (frame == null || frame.Length != MeasurementFrameLength
            || frame[0] != Cmp1015PvFrameBuilder.Header1 || frame[1] != Cmp1015PvFrameBuilder.Header2
            || frame[7] != Cmp1015PvFrameBuilder.Checksum(frame, 7))
        {
            return false;
        }

        function = (DmmMeasureFunction)frame[2];
        value = BitConverter.ToSingle(frame, 3);
        return true;
    }

    /// <summary>
    /// The reading as text with its unit, for example "12.5 V AC".
    /// </summary>
    public string ToText(DmmMeasureFunction function, float value) =>
        value.ToString(CultureInfo.InvariantCulture) + function switch
        {
            DmmMeasureFunction.CurrentAc => " A AC",
            DmmMeasureFunction.CurrentDc => " A DC",
            DmmMeasureFunction.VoltageAc => " V AC",
            DmmMeasureFunction.VoltageDc => " V DC",
            DmmMeasureFunction.VoltageLoZ => " V LoZ",
            DmmMeasureFunction.Frequency => " Hz",
            DmmMeasureFunction.Resistance => " Ω",
            DmmMeasureFunction.Capacitance => " F",
            DmmMeasureFunction.Temperature => " °C",
            _ => string.Empty
        };
}
