/*
 * Holds seven float measurement values that each start as NaN, so a value the caller never sets
 * stays distinguishable from a real zero.
 */
namespace Telbetor.Devices.Products.Communication.PQM.Containers;

public class PQMMeasurementResult
{
    public PQMMeasurementResult()
    {
        Udc = float.NaN;
        Urms = float.NaN;
        Irms = float.NaN;
        K = float.NaN;
        KU = float.NaN;
        KI = float.NaN;
        Frequency = float.NaN;
    }

    public float Urms { get; set; }

    public float Udc { get; set; }

    public float Irms { get; set; }

    public float K { get; set; }

    public float KU { get; set; }

    public float KI { get; set; }

    public float Frequency { get; set; }
}
