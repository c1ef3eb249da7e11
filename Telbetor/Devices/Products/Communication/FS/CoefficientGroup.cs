namespace Telbetor.Devices.Products.Communication.FS;

/// <summary>
/// One calibration slot of an FS meter: its index, how many of the three coefficients it holds
/// and their values.
/// </summary>
public class CoefficientGroup
{
    public ushort Index { get; set; }
    public ushort NumberOfParams { get; set; }
    public float CoeffA { get; set; }
    public float CoeffB { get; set; }
    public float CoeffC { get; set; }
}
