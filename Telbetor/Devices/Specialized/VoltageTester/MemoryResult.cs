namespace Telbetor.Devices.Specialized.VoltageTester;

/// <summary>
/// Contain results of test from selected memory.
/// </summary>
public class MemoryResult
{
    /// <summary>
    /// Gets or sets the status (PASS/FAIL/ABORT/CLEARED)
    /// </summary>
    /// <value>The status.</value>
    public string Status { get; set; }

    /// <summary>
    /// Gets or sets the voltage (20 kV)
    /// </summary>
    /// <value>The voltage.</value>
    public double Voltage { get; set; }

    /// <summary>
    /// Gets or sets the current (1.0 mA)
    /// </summary>
    /// <value>The current limit.</value>
    public double CurrentLimit { get; set; }

    /// <summary>
    /// Gets or sets the dwell time (1 min)
    /// </summary>
    /// <value>The dwell time.</value>
    public double DwellTime { get; set; }

    /// <summary>
    /// Gets or sets the memory number.
    /// </summary>
    /// <value>The memory number.</value>
    public uint MemoryNumber { get; set; }
}
