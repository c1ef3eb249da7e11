using Telbetor.Devices.Specialized.VoltageTester.GWINSTEKGPT9802;

namespace Telbetor.Devices.Specialized.VoltageTester;

/// <summary>
/// Contain memory parameters.
/// </summary>
public class MemoryParameters
{
    /// <summary>
    /// Gets or sets the voltage (20 kV).
    /// </summary>
    /// <value>The voltage.</value>
    public double Voltage { get; set; }

    /// <summary>
    /// Gets or sets the high limit (10 mA).
    /// </summary>
    /// <value>The high limit.</value>
    public double HiLimit { get; set; }

    /// <summary>
    /// Gets or sets the low limit (1 mA).
    /// </summary>
    /// <value>The low limit.</value>
    public double LoLimit { get; set; }

    /// <summary>
    /// Gets or sets the ramp up (inflow) (400 s).
    /// </summary>
    /// <value>The ramp up.</value>
    public double RampUp { get; set; }

    /// <summary>
    /// Gets or sets the dwell unit.
    /// </summary>
    /// <value>The dwell unit.</value>
    public DwellUnit DwellUnit { get; set; }

    /// <summary>
    /// Gets or sets the dwell time (1 min).
    /// </summary>
    /// <value>The dwell time.</value>
    public double DwellTime { get; set; }

    /// <summary>
    /// Gets or sets the ramp down (outflow) (400 s).
    /// </summary>
    /// <value>The ramp down.</value>
    public double RampDown { get; set; }

    /// <summary>
    /// Gets or sets the frequency.
    /// </summary>
    /// <value>The frequency.</value>
    public Frequency Frequency { get; set; }

    /// <summary>
    /// Gets or sets the arc detect.
    /// </summary>
    /// <value>The arc detect.</value>
    public bool ArcDetect { get; set; }

    /// <summary>
    /// Gets or sets the arc sense.
    /// </summary>
    /// <value>The arc sense.</value>
    public short ArcSense { get; set; }

    /// <summary>
    /// Gets or sets the connect.
    /// </summary>
    /// <value>The connect.</value>
    public bool Connect { get; set; }

    /// <summary>
    /// Gets or sets the number of memory.
    /// </summary>
    /// <value>The number of memory.</value>
    public uint MemoryNumber { get; set; }

    /// <summary>
    /// Gets or sets the type of the test.
    /// </summary>
    /// <value>The type of the test.</value>
    public ManualTestTypes TestType { get; set; }
}
